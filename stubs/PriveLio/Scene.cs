// Stand-in for the maker's scene manager: scenes, stacked popups and overlays built from NAME+"Handler", the tap lock and the back key
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.ExceptionServices;
using UnityEngine;
using PriveLio;

public static class Scene
{
	class Page
	{
		public string name;
		public GameObject root;
		public Component handler;
		public Action<object> callback;

		public bool Live
		{
			get { return root != null && handler != null; }
		}
	}

	static Page scene;
	static readonly List<Page> popups = new List<Page>();
	static readonly List<Page> overlays = new List<Page>();
	static readonly List<GameObject> popupRoots = new List<GameObject>();
	static bool escapeEvent;
	static SceneEscapeWatcher watcher;

	static Scene()
	{
		Player.OnReset += () =>
		{
			scene = null;
			popups.Clear();
			popupRoots.Clear();
			overlays.Clear();
			escapeEvent = false;
			watcher = null;
			IsLocked = false;
			LockMessage = null;
		};
	}

	// the open scene's root object
	public static GameObject SceneRoot
	{
		get { return scene != null ? scene.root : null; }
	}

	// the open popups' root objects, the top one last
	public static List<GameObject> PopupRoots
	{
		get { return popupRoots; }
	}

	// the open overlays' root objects
	public static List<GameObject> OverlayRoots
	{
		get { return overlays.ConvertAll(p => p.root); }
	}

	// the camera on the scene root, else the main camera
	public static Camera SceneCamera
	{
		get
		{
			Camera cam = scene != null && scene.root != null ? scene.root.GetComponentInChildren<Camera>() : null;
			return cam != null ? cam : Camera.main;
		}
	}

	// taps are held off while locked (the host asks this before it taps or swipes)
	public static bool IsLocked { get; private set; }
	public static string LockMessage { get; private set; }

	// the back key sends OnEscape to the top popup's handler, else the scene's
	public static bool EnableAndroidEscapeEvent
	{
		get { return escapeEvent; }
		set
		{
			escapeEvent = value;
			if (value && watcher == null)
			{
				GameObject go = new GameObject("SceneEscapeWatcher");
				UnityEngine.Object.DontDestroyOnLoad(go);
				watcher = go.AddComponent<SceneEscapeWatcher>();
			}
		}
	}

	// the open scene's name, null when none
	public static string CurrentScene()
	{
		return scene != null && scene.Live ? scene.name : null;
	}

	public static void ChangeTo(string name, params object[] p)
	{
		object param = p == null || p.Length == 0 ? null : (p.Length == 1 ? p[0] : p);
		for (int i = popups.Count - 1; i >= 0; i--)
		{
			Page popup = popups[i];
			popups.RemoveAt(i);
			popupRoots.RemoveAt(i);
			if (popup.Live) ((IPopupWnd)popup.handler).OnLeavePopup();
			Discard(popup.root);
		}
		if (scene != null)
		{
			Page old = scene;
			scene = null;
			AskInterstitial(old.name, false);
			if (old.Live && old.handler is IGameScene) ((IGameScene)old.handler).OnLeaveScene();
			Discard(old.root);
		}
		Page next = Build(name, null);
		if (next == null) return;
		scene = next;
		Debug.Log("Scene: " + name);
		if (next.handler is IGameScene) ((IGameScene)next.handler).OnEnterScene(param);
		AskInterstitial(name, true);
	}

	public static void ShowPopup(string name, object param = null, Action<object> callback = null)
	{
		if (popups.Exists(p => p.name == name && p.Live))
		{
			Debug.Log("Popup: " + name + " is already open");
			return;
		}
		Page page = Build(name, callback);
		if (page == null) return;
		popups.Add(page);
		popupRoots.Add(page.root);
		Debug.Log("Popup: " + name);
		if (page.handler is IPopupWnd) ((IPopupWnd)page.handler).OnEnterPopup(param);
		AskInterstitial(name, true);
	}

	public static void ClosePopup(string name, object result)
	{
		int i = popups.FindLastIndex(p => p.name == name);
		if (i < 0)
		{
			Debug.LogWarning("ClosePopup: " + name + " is not open");
			return;
		}
		Page page = popups[i];
		popups.RemoveAt(i);
		popupRoots.RemoveAt(i);
		Debug.Log("ClosePopup: " + name + (result != null ? " " + result : ""));
		if (page.Live && page.handler is IPopupWnd) ((IPopupWnd)page.handler).OnLeavePopup();
		Retire(page.root);
		AskInterstitial(name, false);
		if (page.callback != null) page.callback(result);
	}

	public static void ShowOverlay(string name, object param = null)
	{
		Page page = Build(name, null);
		if (page == null) return;
		overlays.Add(page);
		Debug.Log("Overlay: " + name);
		if (page.handler is IUIOverlay) ((IUIOverlay)page.handler).OnEnterUIOveray(param);
	}

	public static void Lock(string message = null)
	{
		IsLocked = true;
		LockMessage = message;
	}

	public static void Unlock()
	{
		IsLocked = false;
		LockMessage = null;
	}

	internal static void CheckEscape()
	{
		if (!escapeEvent || IsLocked || !Input.GetKeyDown(KeyCode.Escape)) return;
		Page target = popups.FindLast(p => p.Live);
		if (target == null && scene != null && scene.Live) target = scene;
		if (target != null) Send(target.handler, "OnEscape");
	}

	// root inactive, its handler, the content, the placeholders, then active
	static Page Build(string name, Action<object> callback)
	{
		Type type = FindType(name + "Handler");
		if (type == null)
		{
			Debug.LogError("Scene: no handler class " + name + "Handler");
			return null;
		}
		GameObject root = new GameObject(name);
		root.SetActive(false);
		Component handler = root.AddComponent(type);
		SceneContent.Build(name, root);
		Player.FillPlaceholders(root);
		root.SetActive(true);
		return new Page { name = name, root = root, handler = handler, callback = callback };
	}

	static Type FindType(string typeName)
	{
		Type type = typeof(Scene).Assembly.GetType(typeName);
		if (type != null) return type;
		foreach (Assembly a in AppDomain.CurrentDomain.GetAssemblies())
		{
			type = a.GetType(typeName);
			if (type != null && typeof(Component).IsAssignableFrom(type)) return type;
		}
		return null;
	}

	static void Discard(GameObject root)
	{
		if (root == null) return;
		root.SetActive(false);
		UnityEngine.Object.Destroy(root);
	}

	// a closed popup's parts go at once; its root and handler stay a second so that the handler's pending Invoke still runs
	static void Retire(GameObject root)
	{
		if (root == null) return;
		foreach (BoxCollider c in root.GetComponents<BoxCollider>()) c.enabled = false;
		for (int i = 0; i < root.transform.childCount; i++) root.transform.GetChild(i).gameObject.SetActive(false);
		UnityEngine.Object.Destroy(root, 1f);
	}

	static void AskInterstitial(string zone, bool isEnter)
	{
		AdManagerV3 ads = Context.AdManager;
		if (ads != null && ads.Running) ads.ShowInterstitial(zone, isEnter);
	}

	static void Send(Component target, string method)
	{
		for (Type t = target.GetType(); t != null && t != typeof(MonoBehaviour); t = t.BaseType)
		{
			MethodInfo m = t.GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
			if (m == null) continue;
			try
			{
				m.Invoke(target, null);
			}
			catch (TargetInvocationException e)
			{
				ExceptionDispatchInfo.Capture(e.InnerException).Throw();
			}
			return;
		}
	}
}

public sealed class SceneEscapeWatcher : MonoBehaviour
{
	void Update()
	{
		Scene.CheckEscape();
	}
}
