// Stand-in for Unity's immediate-mode GUI: labels and buttons are kept for the host (GUI.Shown); GUI.Press makes a button return true.
using System.Collections.Generic;

namespace UnityEngine
{
	public class GUIStyleState
	{
		public Texture2D background;
	}

	public class GUIStyle
	{
		public GUIStyleState normal = new GUIStyleState();
	}

	public static class GUI
	{
		static readonly List<string> pending = new List<string>();
		static readonly List<string> pressed = new List<string>();
		static readonly List<string> drawing = new List<string>();

		// the labels and buttons drawn in the last frame
		public static List<string> Shown { get; private set; } = new List<string>();

		// host: the button with this label returns true in the next frame
		public static void Press(string label) { pending.Add(label); }

		internal static void BeginFrame()
		{
			pressed.Clear();
			pressed.AddRange(pending);
			pending.Clear();
			drawing.Clear();
		}

		internal static void EndFrame()
		{
			Shown = new List<string>(drawing);
			pressed.Clear();
		}

		internal static void ResetState()
		{
			pending.Clear();
			pressed.Clear();
			drawing.Clear();
			Shown = new List<string>();
		}

		public static bool Button(Rect position, string text)
		{
			drawing.Add(text);
			return pressed.Remove(text);
		}

		public static void Label(Rect position, string text, GUIStyle style) { Label(position, text); }

		public static void Label(Rect position, string text)
		{
			if (!string.IsNullOrEmpty(text))
			{
				drawing.Add(text);
			}
		}
	}
}
