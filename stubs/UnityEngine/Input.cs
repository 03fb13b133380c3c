// Stand-in for Unity's Input: the mouse and keys as the host sets them for the next frame; down/up come from the change since the previous frame.
using System.Collections.Generic;

namespace UnityEngine
{
	public enum KeyCode
	{
		None = 0,
		Escape = 27
	}

	public static class Input
	{
		static Vector3 nextMouse;
		static bool nextPressed;
		static readonly HashSet<KeyCode> nextKeys = new HashSet<KeyCode>();

		static Vector3 mouse;
		static bool pressed;
		static bool pressedBefore;
		static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>();
		static readonly HashSet<KeyCode> keysBefore = new HashSet<KeyCode>();

		// host: the mouse (screen pixels) and its button for the next frame
		public static void SetMouse(Vector3 screenPos, bool pressed)
		{
			nextMouse = screenPos;
			nextPressed = pressed;
		}

		// host: a key held or released from the next frame on (the back key is KeyCode.Escape)
		public static void SetKey(KeyCode key, bool pressed)
		{
			if (pressed)
			{
				nextKeys.Add(key);
			}
			else
			{
				nextKeys.Remove(key);
			}
		}

		internal static void BeginFrame()
		{
			pressedBefore = pressed;
			pressed = nextPressed;
			mouse = nextMouse;
			keysBefore.Clear();
			keysBefore.UnionWith(keys);
			keys.Clear();
			keys.UnionWith(nextKeys);
		}

		internal static void ResetState()
		{
			nextMouse = mouse = Vector3.zero;
			nextPressed = pressed = pressedBefore = false;
			nextKeys.Clear();
			keys.Clear();
			keysBefore.Clear();
		}

		public static Vector3 mousePosition { get { return mouse; } }

		public static bool GetMouseButton(int button) { return button == 0 && pressed; }
		public static bool GetMouseButtonDown(int button) { return button == 0 && pressed && !pressedBefore; }
		public static bool GetMouseButtonUp(int button) { return button == 0 && !pressed && pressedBefore; }

		public static bool GetKeyDown(KeyCode key) { return keys.Contains(key) && !keysBefore.Contains(key); }
	}
}
