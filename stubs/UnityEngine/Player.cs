// Stand-in for Unity's player loop and Time: a headless frame loop on a virtual clock of 1/60 s frames, driven by the host through Player.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	// The host's handle on the engine (used by the console host and the tests)
	public static class Player
	{
		public static string DataPath { get; set; } = AppContext.BaseDirectory;

		// builds the objects of an engine scene by name; called by SceneManager.LoadScene and Application.LoadLevelAsync
		public static Action<string> SceneContent;

		public static event Action OnReset;

		public static float Time { get { return (float)Engine.time; } }

		// Application.Quit was called: the host stops
		public static bool HasQuit { get; internal set; }

		// destroy every object at once, clock to 0, input cleared, PlayerPrefs read again from the file
		public static void Reset()
		{
			Engine.Clear();
			Input.ResetState();
			GUI.ResetState();
			PlayerPrefs.Load();
			Random.InitState(Random.DefaultSeed);
			HasQuit = false;
			OnReset?.Invoke();
		}

		public static void Frame() { Engine.Frame(); }

		public static void Run(float seconds)
		{
			double end = Engine.time + seconds - 1e-6;
			while (Engine.time < end)
			{
				Engine.Frame();
			}
		}

		public static GameObject[] Roots()
		{
			List<GameObject> roots = new List<GameObject>();
			foreach (GameObject go in Engine.objects)
			{
				if (!go.destroyed && go.transform.parentValue == null)
				{
					roots.Add(go);
				}
			}
			return roots.ToArray();
		}

		// what a scene file would have filled in: every unset reference field (public or [SerializeField]) of a GameObject,
		// Transform or Component type on the game's components under root gets a new object named after the field
		public static void FillPlaceholders(GameObject root)
		{
			foreach (Component c in root.GetComponentsInChildren<Component>(true))
			{
				for (Type t = c.GetType(); t != null && !Copier.IsEngineType(t); t = t.BaseType)
				{
					foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					{
						Type ft = f.FieldType;
						if (f.IsInitOnly || f.IsDefined(typeof(NonSerializedAttribute), false) || (!f.IsPublic && !f.IsDefined(typeof(SerializeField), true)))
						{
							continue;
						}
						if (ft != typeof(GameObject) && (!typeof(Component).IsAssignableFrom(ft) || GameObject.Concrete(ft) == null))
						{
							continue;
						}
						if (f.GetValue(c) != null)
						{
							continue;
						}
						GameObject go = new GameObject(f.Name);
						go.transform.SetParent(root.transform, false);
						if (ft == typeof(GameObject))
						{
							f.SetValue(c, go);
						}
						else
						{
							f.SetValue(c, go.GetComponent(ft) ?? go.AddComponent(ft));
						}
					}
				}
			}
		}
	}

	public static class Time
	{
		public const float FrameTime = 1f / 60f;

		public static float time { get { return (float)Engine.time; } }
		public static float deltaTime { get { return FrameTime; } }
		public static float fixedDeltaTime { get { return FrameTime; } set { } }
		public static float realtimeSinceStartup { get { return (float)Engine.time; } }
		public static int frameCount { get { return Engine.frameCount; } }
	}

	enum Lifecycle
	{
		Awake,
		OnEnable,
		Start,
		Update,
		LateUpdate,
		OnGUI,
		OnDisable,
		OnDestroy,
		OnApplicationQuit,
		Count
	}

	// The frame loop, the objects alive, coroutines, Invoke timers and destruction
	static class Engine
	{
		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
		internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
		internal static readonly List<InvokeTimer> invokes = new List<InvokeTimer>();
		static readonly List<Object> destroyQueue = new List<Object>();
		static readonly List<KeyValuePair<double, Object>> delayedDestroys = new List<KeyValuePair<double, Object>>();
		static readonly List<KeyValuePair<string, AsyncOperation>> sceneLoads = new List<KeyValuePair<string, AsyncOperation>>();
		static readonly Dictionary<Type, MethodInfo[]> lifecycleCache = new Dictionary<Type, MethodInfo[]>();
		static readonly Dictionary<string, MethodInfo[]> methodCache = new Dictionary<string, MethodInfo[]>();

		internal static int frameCount;
		internal static double time;
		internal static bool inFrame;

		internal static void Clear()
		{
			foreach (GameObject go in objects)
			{
				go.destroyed = true;
				foreach (Component c in go.components)
				{
					c.destroyed = true;
				}
			}
			foreach (Coroutine c in coroutines)
			{
				c.done = true;
			}
			objects.Clear();
			behaviours.Clear();
			coroutines.Clear();
			invokes.Clear();
			destroyQueue.Clear();
			delayedDestroys.Clear();
			sceneLoads.Clear();
			frameCount = 0;
			time = 0;
			inFrame = false;
		}

		internal static void Frame()
		{
			ProcessDestroyQueue();
			inFrame = true;
			frameCount++;
			time = frameCount / 60.0;
			Input.BeginFrame();
			GUI.BeginFrame();

			MonoBehaviour[] current = behaviours.ToArray();
			foreach (MonoBehaviour mb in current)
			{
				if (!mb.started && IsLive(mb))
				{
					mb.started = true;
					CallLifecycle(mb, Lifecycle.Start);
				}
			}
			RunPhase(current, Lifecycle.Update);
			ResumeCoroutines();
			RunPhase(current, Lifecycle.LateUpdate);
			RunInvokes();
			foreach (KeyValuePair<double, Object> d in delayedDestroys.ToArray())
			{
				if (d.Key <= time + 1e-6)
				{
					delayedDestroys.Remove(d);
					Object.Destroy(d.Value);
				}
			}
			RunPhase(behaviours.ToArray(), Lifecycle.OnGUI);
			GUI.EndFrame();
			ResumeAtEndOfFrame();
			ProcessDestroyQueue();
			inFrame = false;
			ProcessSceneLoads();
		}

		static bool IsLive(MonoBehaviour mb)
		{
			return mb.live && !mb.destroyed && mb.enabledValue && mb.gameObject.activeInHierarchy;
		}

		static void RunPhase(MonoBehaviour[] list, Lifecycle phase)
		{
			foreach (MonoBehaviour mb in list)
			{
				if (Method(mb.GetType(), phase) != null && (mb.started || phase == Lifecycle.OnGUI) && IsLive(mb))
				{
					CallLifecycle(mb, phase);
				}
			}
		}

		static MethodInfo Method(Type type, Lifecycle phase)
		{
			MethodInfo[] methods;
			if (!lifecycleCache.TryGetValue(type, out methods))
			{
				methods = new MethodInfo[(int)Lifecycle.Count];
				for (int i = 0; i < methods.Length; i++)
				{
					methods[i] = FindMethod(type, ((Lifecycle)i).ToString(), 0);
				}
				lifecycleCache[type] = methods;
			}
			return methods[(int)phase];
		}

		static MethodInfo FindMethod(Type type, string name, int parameters)
		{
			for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
			{
				foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (m.Name == name && m.GetParameters().Length == parameters && !m.ContainsGenericParameters)
					{
						return m;
					}
				}
			}
			return null;
		}

		internal static void CallLifecycle(MonoBehaviour mb, Lifecycle phase)
		{
			MethodInfo m = Method(mb.GetType(), phase);
			if (m == null)
			{
				return;
			}
			object result = Call(mb, m, null);
			if (result is IEnumerator routine && phase == Lifecycle.Start)
			{
				StartCoroutine(mb, routine, null);
			}
		}

		static object Call(MonoBehaviour mb, MethodInfo m, object[] args)
		{
			try
			{
				return m.Invoke(mb, BindingFlags.DoNotWrapExceptions, null, args, null);
			}
			catch (Exception e)
			{
				Debug.LogException(e);
				return null;
			}
		}

		// the named methods of a behaviour (any visibility) taking no argument or one
		static MethodInfo[] Methods(Type type, string name)
		{
			string key = type.AssemblyQualifiedName + ":" + name;
			MethodInfo[] result;
			if (!methodCache.TryGetValue(key, out result))
			{
				List<MethodInfo> list = new List<MethodInfo>();
				for (Type t = type; t != null && t != typeof(object); t = t.BaseType)
				{
					foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					{
						if (m.Name == name && m.GetParameters().Length <= 1 && !m.ContainsGenericParameters
							&& !list.Exists(x => x.GetBaseDefinition() == m.GetBaseDefinition()))
						{
							list.Add(m);
						}
					}
				}
				result = list.ToArray();
				methodCache[key] = result;
			}
			return result;
		}

		// a one-argument method taking the value, else one without arguments, else (no value given) one taking a reference
		static MethodInfo Pick(MethodInfo[] methods, object value, bool allowArgument, out object[] args)
		{
			args = null;
			if (allowArgument && value != null)
			{
				foreach (MethodInfo m in methods)
				{
					ParameterInfo[] p = m.GetParameters();
					if (p.Length == 1 && p[0].ParameterType.IsInstanceOfType(value))
					{
						args = new[] { value };
						return m;
					}
				}
			}
			foreach (MethodInfo m in methods)
			{
				if (m.GetParameters().Length == 0)
				{
					return m;
				}
			}
			if (allowArgument && value == null)
			{
				foreach (MethodInfo m in methods)
				{
					ParameterInfo[] p = m.GetParameters();
					if (p.Length == 1 && !p[0].ParameterType.IsValueType)
					{
						args = new object[] { null };
						return m;
					}
				}
			}
			return null;
		}

		// SendMessage and Invoke: true when the behaviour has such a method
		internal static bool CallByName(MonoBehaviour mb, string methodName, object value, bool withArgument)
		{
			object[] args;
			MethodInfo m = Pick(Methods(mb.GetType(), methodName), value, withArgument, out args);
			if (m == null)
			{
				return false;
			}
			Call(mb, m, args);
			return true;
		}

		internal static IEnumerator CallCoroutineMethod(MonoBehaviour mb, string methodName, object value)
		{
			object[] args;
			MethodInfo m = Pick(Methods(mb.GetType(), methodName), value, true, out args);
			if (m == null || !typeof(IEnumerator).IsAssignableFrom(m.ReturnType))
			{
				Debug.LogError("Coroutine '" + methodName + "' couldn't be started!");
				return null;
			}
			return Call(mb, m, args) as IEnumerator;
		}

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string methodName)
		{
			if (routine == null)
			{
				throw new NullReferenceException("routine is null");
			}
			if (Object.IsNull(owner) || !owner.gameObject.activeInHierarchy)
			{
				Debug.LogError("Coroutine couldn't be started because the the game object '" + (owner == null ? "" : owner.name) + "' is inactive!");
				return null;
			}
			Coroutine c = new Coroutine { owner = owner, routine = routine, methodName = methodName };
			coroutines.Add(c);
			Step(c);
			return c;
		}

		internal static void StopCoroutine(Coroutine c)
		{
			if (!c.done)
			{
				c.done = true;
				coroutines.Remove(c);
			}
		}

		static void Step(Coroutine c)
		{
			if (c.done)
			{
				return;
			}
			bool more;
			try
			{
				more = c.routine.MoveNext();
			}
			catch (Exception e)
			{
				Debug.LogException(e);
				more = false;
			}
			if (c.done)
			{
				return;
			}
			if (!more)
			{
				Finish(c);
				return;
			}
			object y = c.routine.Current;
			c.resumeFrame = frameCount + 1;
			c.resumeTime = 0;
			c.endOfFrame = false;
			c.waitingFor = null;
			if (y is WaitForSeconds w)
			{
				c.resumeTime = time + w.seconds;
			}
			else if (y is WaitForEndOfFrame)
			{
				c.endOfFrame = true;
				c.endFrame = inFrame ? frameCount : frameCount + 1;
			}
			else if (y is IEnumerator nested && !(y is CustomYieldInstruction))
			{
				c.waitingFor = StartCoroutine(c.owner, nested, null);
			}
			else if (y is Coroutine || y is CustomYieldInstruction || y is AsyncOperation)
			{
				c.waitingFor = y;
			}
		}

		static void Finish(Coroutine c)
		{
			c.done = true;
			coroutines.Remove(c);
			foreach (Coroutine waiter in coroutines.ToArray())
			{
				if (!waiter.done && waiter.waitingFor == c && !OwnerGone(waiter))
				{
					Step(waiter);
				}
			}
		}

		static bool Ready(Coroutine c)
		{
			if (c.endOfFrame || c.resumeFrame > frameCount || time < c.resumeTime - 1e-6)
			{
				return false;
			}
			switch (c.waitingFor)
			{
				case Coroutine other:
					return other.done;
				case CustomYieldInstruction custom:
					return !custom.keepWaiting;
				case AsyncOperation op:
					return op.isDone;
				default:
					return true;
			}
		}

		static bool OwnerGone(Coroutine c)
		{
			if (c.owner.destroyed || !c.owner.gameObject.activeInHierarchy)
			{
				StopCoroutine(c);
				return true;
			}
			return false;
		}

		static void ResumeCoroutines()
		{
			foreach (Coroutine c in coroutines.ToArray())
			{
				if (!c.done && !OwnerGone(c) && Ready(c))
				{
					Step(c);
				}
			}
		}

		static void ResumeAtEndOfFrame()
		{
			foreach (Coroutine c in coroutines.ToArray())
			{
				if (!c.done && c.endOfFrame && c.endFrame <= frameCount && !OwnerGone(c))
				{
					Step(c);
				}
			}
		}

		static void RunInvokes()
		{
			foreach (InvokeTimer t in invokes.ToArray())
			{
				if (t.due > time + 1e-6 || !invokes.Contains(t))
				{
					continue;
				}
				invokes.Remove(t);
				if (!t.owner.destroyed && !CallByName(t.owner, t.methodName, null, false))
				{
					Debug.LogError("Trying to Invoke method: " + t.owner.GetType().Name + "." + t.methodName + " couldn't be called.");
				}
			}
		}

		internal static void DestroyLater(Object obj, float seconds)
		{
			delayedDestroys.Add(new KeyValuePair<double, Object>(time + seconds, obj));
		}

		internal static void DestroyAtEndOfFrame(Object obj)
		{
			if (!destroyQueue.Contains(obj))
			{
				destroyQueue.Add(obj);
			}
		}

		static void ProcessDestroyQueue()
		{
			while (destroyQueue.Count > 0)
			{
				Object obj = destroyQueue[0];
				destroyQueue.RemoveAt(0);
				DestroyNow(obj);
			}
		}

		internal static void DestroyNow(Object obj)
		{
			if (obj.destroyed)
			{
				return;
			}
			if (obj is GameObject go)
			{
				List<GameObject> tree = new List<GameObject>();
				Gather(go, tree);
				if (go.activeInHierarchy)
				{
					go.RunDeactivation();
				}
				foreach (GameObject g in tree)
				{
					foreach (Component c in g.components.ToArray())
					{
						if (c is MonoBehaviour mb && mb.awoken && !mb.destroyed)
						{
							CallLifecycle(mb, Lifecycle.OnDestroy);
						}
					}
				}
				go.transform.AttachTo(null);
				HashSet<object> gone = new HashSet<object>(ReferenceEqualityComparer.Instance);
				foreach (GameObject g in tree)
				{
					g.destroyed = true;
					gone.Add(g);
					foreach (Component c in g.components)
					{
						c.destroyed = true;
						gone.Add(c);
					}
				}
				objects.RemoveAll(o => gone.Contains(o));
				behaviours.RemoveAll(b => gone.Contains(b));
				invokes.RemoveAll(t => gone.Contains(t.owner));
				foreach (Coroutine c in coroutines.ToArray())
				{
					if (gone.Contains(c.owner))
					{
						StopCoroutine(c);
					}
				}
			}
			else if (obj is Component comp)
			{
				if (comp is Transform)
				{
					Debug.LogError("Destroying the transform component is not permitted. Destroy the GameObject instead.");
					return;
				}
				if (comp is MonoBehaviour mb)
				{
					mb.StopAllCoroutines();
					mb.Disable();
					if (mb.awoken)
					{
						CallLifecycle(mb, Lifecycle.OnDestroy);
					}
					behaviours.Remove(mb);
					invokes.RemoveAll(t => ReferenceEquals(t.owner, mb));
				}
				comp.gameObject.components.Remove(comp);
				comp.destroyed = true;
			}
			else
			{
				obj.destroyed = true;
			}
		}

		static void Gather(GameObject go, List<GameObject> tree)
		{
			tree.Add(go);
			foreach (Transform child in go.transform.children)
			{
				Gather(child.gameObject, tree);
			}
		}

		// outside a frame the scene loads at once, inside one at the end of the frame
		internal static AsyncOperation LoadScene(string name)
		{
			AsyncOperation op = new AsyncOperation();
			if (inFrame)
			{
				sceneLoads.Add(new KeyValuePair<string, AsyncOperation>(name, op));
			}
			else
			{
				LoadSceneNow(name, op);
			}
			return op;
		}

		static void ProcessSceneLoads()
		{
			while (sceneLoads.Count > 0)
			{
				KeyValuePair<string, AsyncOperation> load = sceneLoads[0];
				sceneLoads.RemoveAt(0);
				LoadSceneNow(load.Key, load.Value);
			}
		}

		static void LoadSceneNow(string name, AsyncOperation op)
		{
			foreach (GameObject root in Player.Roots())
			{
				if (!root.keptOnLoad)
				{
					DestroyNow(root);
				}
			}
			if (Player.SceneContent == null)
			{
				Debug.LogError("Scene '" + name + "' couldn't be loaded: no scene content");
			}
			else
			{
				try
				{
					Player.SceneContent(name);
				}
				catch (Exception e)
				{
					Debug.LogException(e);
				}
			}
			op.done = true;
		}

		internal static void Quit()
		{
			foreach (MonoBehaviour mb in behaviours.ToArray())
			{
				if (!mb.destroyed)
				{
					CallLifecycle(mb, Lifecycle.OnApplicationQuit);
				}
			}
		}
	}
}
