// The host: boots the game as the engine would, then turns typed lines into swipes, taps and keys.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;

public static class Program
{
	const BindingFlags Members = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

	static void Main(string[] args)
	{
		Boot(args);
		string line;
		while (!Player.HasQuit && (line = Console.ReadLine()) != null)
		{
			line = line.Trim();
			if (line.Length == 0 || line.StartsWith("#"))
				continue;
			if (Console.IsInputRedirected)
				Console.WriteLine("> " + line);
			Do(line);
		}
	}

	// as the engine starts: the first scene, or the scene an argument names
	public static void Boot(string[] args)
	{
		Player.SceneContent = SceneContent.Load;
		Player.Reset();
		// as in Unity, the working folder is the project's (the one holding Assets/): the editor writes levels there
		for (DirectoryInfo dir = new DirectoryInfo(AppContext.BaseDirectory); dir != null; dir = dir.Parent)
		{
			if (Directory.Exists(Path.Combine(dir.FullName, "src", "Assets")))
			{
				Directory.SetCurrentDirectory(Path.Combine(dir.FullName, "src"));
				break;
			}
		}

		if (args.Length == 0)
			SceneManager.LoadScene("EmptyScene");
		else
		{
			if (Camera.main == null)
			{
				GameObject camera = new GameObject("Main Camera");
				camera.tag = "MainCamera";
				camera.AddComponent<Camera>().orthographic = true;
			}
			// an overlay's handler is entered as the framework enters an overlay, any other as a scene
			if (typeof(IUIOverlay).IsAssignableFrom(typeof(SceneContent).Assembly.GetType(args[0] + "Handler")))
				Scene.ShowOverlay(args[0]);
			else
				Scene.ChangeTo(args[0]);
			if (!All(Player.Roots()).Any(o => o.GetComponent<InputManager>() != null))
				new GameObject("InputManager").AddComponent<InputManager>();
		}
		Player.Run(1f);
	}

	// one typed line, then the game runs a second
	public static void Do(string line)
	{
		string[] words = line.Split(' ', 2, StringSplitOptions.RemoveEmptyEntries);
		string rest = words.Length > 1 ? words[1].Trim() : "";
		float seconds = 1f;
		try
		{
			// the framework's lock holds taps off
			switch (Scene.IsLocked && new[] { "swipe", "click", "gui" }.Contains(words[0]) ? "locked" : words[0])
			{
				case "locked": Console.WriteLine("locked: " + Scene.LockMessage); break;
				case "swipe": Swipe(rest); break;
				case "click": Click(rest); break;
				case "back":
					Input.SetKey(KeyCode.Escape, true);
					Player.Frame();
					Input.SetKey(KeyCode.Escape, false);
					break;
				case "gui": GUI.Press(rest); break;
				case "set": Set(rest); break;
				case "wait": seconds = float.Parse(rest, CultureInfo.InvariantCulture); break;
				case "show": Show(); seconds = 0f; break;
				default: Console.WriteLine("unknown command: " + words[0]); seconds = 0f; break;
			}
			Player.Run(seconds);
		}
		catch (Exception e)
		{
			Console.WriteLine("error: " + (e.InnerException ?? e).Message);
		}
	}

	// the given objects and all under them, depth first
	static IEnumerable<GameObject> All(IEnumerable<GameObject> roots)
	{
		foreach (GameObject root in roots)
		{
			yield return root;
			for (int i = 0; i < root.transform.childCount; i++)
				foreach (GameObject child in All(new[] { root.transform.GetChild(i).gameObject }))
					yield return child;
		}
	}

	static GameObject TopRoot()
	{
		return Scene.PopupRoots.Count > 0 ? Scene.PopupRoots[Scene.PopupRoots.Count - 1] : Scene.SceneRoot;
	}

	static void Swipe(string direction)
	{
		Vector3 d;
		switch (direction)
		{
			case "up": d = new Vector3(0f, 1f, 0f); break;
			case "down": d = new Vector3(0f, -1f, 0f); break;
			case "left": d = new Vector3(-1f, 0f, 0f); break;
			case "right": d = new Vector3(1f, 0f, 0f); break;
			default: Console.WriteLine("swipe up|down|left|right"); return;
		}
		Camera cam = Scene.SceneCamera != null ? Scene.SceneCamera : Camera.main;
		Vector3 from = cam.WorldToScreenPoint(Vector3.zero);
		Vector3 to = cam.WorldToScreenPoint(d * 1.5f);
		const int steps = 5;
		for (int i = 0; i <= steps; i++)
		{
			Input.SetMouse(from + (to - from) * ((float)i / steps), true);
			Player.Frame();
		}
		Input.SetMouse(to, false);
		Player.Frame();
	}

	static void Click(string text)
	{
		string[] words = text.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		if (words.Length == 0)
		{
			Console.WriteLine("click NAME [METHOD]");
			return;
		}
		string name = words[0];
		string method = words.Length > 1 ? words[1] : "OnClick";
		int nth = 1;
		int hash = name.LastIndexOf('#');
		if (hash > 0 && int.TryParse(name.Substring(hash + 1), out nth))
			name = name.Substring(0, hash);
		else
			nth = 1;

		GameObject top = TopRoot();
		GameObject[][] places =
		{
			Scene.PopupRoots.Count > 0 ? new[] { top } : new GameObject[0],
			Scene.SceneRoot != null ? new[] { Scene.SceneRoot } : new GameObject[0],
			Player.Roots()
		};
		foreach (GameObject[] place in places)
		{
			List<GameObject> named = All(place).Where(o => o.name == name).ToList();
			GameObject found = named.Where(o => o.activeInHierarchy).Skip(nth - 1).FirstOrDefault();
			if (found == null && named.Any(o => o.GetComponent<tk2dUIItem>() != null))
			{
				Console.WriteLine("button " + name + " is hidden");
				return;
			}
			if (found == null)
				continue;
			tk2dUIToggleButton toggle = found.GetComponent<tk2dUIToggleButton>();
			tk2dUIItem item = found.GetComponent<tk2dUIItem>();
			if (toggle != null || item != null)
			{
				if (item == null)
					item = toggle.uiItem;
				item.SimulateClick();
				return;
			}
			break;
		}

		// a button that only names itself to its handler, as the scene's button would
		if (top == null || !top.GetComponents<MonoBehaviour>().Any(b => b.GetType().GetMethods(Members).Any(m => m.Name == method)))
		{
			Console.WriteLine("no button " + words[0]);
			return;
		}
		GameObject button = new GameObject(name);
		button.transform.parent = top.transform;
		tk2dUIItem sent = button.AddComponent<tk2dUIItem>();
		top.SendMessage(method, sent);
		UnityEngine.Object.Destroy(button);
	}

	static void Set(string text)
	{
		string[] words = text.Split(' ', 2, StringSplitOptions.RemoveEmptyEntries);
		if (words.Length < 2 || Scene.SceneRoot == null)
		{
			Console.WriteLine("set FIELD VALUE (with a scene open)");
			return;
		}
		foreach (MonoBehaviour handler in Scene.SceneRoot.GetComponents<MonoBehaviour>())
		{
			for (Type type = handler.GetType(); type != null; type = type.BaseType)
			{
				FieldInfo field = type.GetField(words[0], Members | BindingFlags.DeclaredOnly);
				PropertyInfo property = field == null ? type.GetProperty(words[0], Members | BindingFlags.DeclaredOnly) : null;
				if (field == null && (property == null || !property.CanWrite))
					continue;
				Type valueType = field != null ? field.FieldType : property.PropertyType;
				object value = valueType.IsEnum ? Enum.Parse(valueType, words[1], true)
					: Convert.ChangeType(words[1], valueType, CultureInfo.InvariantCulture);
				if (field != null)
					field.SetValue(handler, value);
				else
					property.SetValue(handler, value);
				return;
			}
		}
		Console.WriteLine("no field " + words[0]);
	}

	static void Show()
	{
		Console.WriteLine(Scene.SceneRoot == null ? "no scene" : "scene " + Scene.SceneRoot.name);
		List<GameObject> roots = new List<GameObject>();
		if (Scene.SceneRoot != null)
			roots.Add(Scene.SceneRoot);
		roots.AddRange(Scene.PopupRoots);
		List<GameObject> overlays = Scene.OverlayRoots;
		roots.AddRange(overlays);
		foreach (GameObject root in roots)
		{
			bool overlay = overlays.Contains(root);
			if (root != Scene.SceneRoot)
				Console.WriteLine((overlay ? "overlay " : "popup ") + root.name);
			for (int i = 0; i < root.transform.childCount; i++)
				ShowObject(root.transform.GetChild(i).gameObject, 1, overlay);
		}
		if (GUI.Shown.Count > 0)
			Console.WriteLine("gui: " + string.Join(" | ", GUI.Shown).Replace("\n", "\\n"));
	}

	// an overlay's objects with their positions, which its code tweens
	static void ShowObject(GameObject go, int depth, bool position)
	{
		if (!go.activeInHierarchy)
			return;
		string line = new string(' ', depth * 2) + go.name;
		tk2dTextMesh mesh = go.GetComponent<tk2dTextMesh>();
		if (mesh != null && !string.IsNullOrEmpty(mesh.text))
			line += " \"" + mesh.text.Replace("\n", "\\n") + "\"";
		tk2dUIToggleButton toggle = go.GetComponent<tk2dUIToggleButton>();
		if (toggle != null)
			line += toggle.IsOn ? " [on]" : " [off]";
		tk2dBaseSprite sprite = go.GetComponent<tk2dBaseSprite>();
		if (sprite != null && !string.IsNullOrEmpty(sprite.spriteName))
			line += " sprite=" + sprite.spriteName;
		MeshRenderer renderer = go.GetComponent<MeshRenderer>();
		if (renderer != null && (!renderer.enabled || go.name.IndexOf("star", StringComparison.OrdinalIgnoreCase) >= 0))
			line += renderer.enabled ? " (shown)" : " (hidden)";
		if (position)
			line += " at " + go.transform.localPosition;
		Console.WriteLine(line);
		for (int i = 0; i < go.transform.childCount; i++)
			ShowObject(go.transform.GetChild(i).gameObject, depth + 1, position);
	}
}
