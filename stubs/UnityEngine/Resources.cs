// Stand-in for Unity's Resources and TextAsset: text assets read from Player.DataPath/Resources/NAME.txt.
using System;
using System.IO;

namespace UnityEngine
{
	public class TextAsset : Object
	{
		readonly string content;

		public TextAsset() : this("")
		{
		}

		public TextAsset(string text) { content = text ?? ""; }

		public string text { get { return content; } }

		public override string ToString() { return content; }
	}

	public static class Resources
	{
		public static Object Load(string path) { return Load(path, typeof(Object)); }

		// text assets only; anything else is not there
		public static Object Load(string path, Type systemTypeInstance)
		{
			if (!systemTypeInstance.IsAssignableFrom(typeof(TextAsset)))
			{
				return null;
			}
			string file = Path.Combine(Player.DataPath, "Resources", path + ".txt");
			if (!File.Exists(file))
			{
				return null;
			}
			TextAsset asset = new TextAsset(File.ReadAllText(file));
			asset.name = Path.GetFileName(path);
			return asset;
		}
	}
}
