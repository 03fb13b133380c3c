// Stand-in for Unity's GameObject: a named node with a Transform and components, active state, lookups and SendMessage.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool activeSelfValue = true;
		internal bool keptOnLoad;
		internal string tagValue = "Untagged";
		readonly Transform transformValue;

		public GameObject() : this("New Game Object")
		{
		}

		public GameObject(string name)
		{
			this.name = name;
			transformValue = new Transform();
			transformValue.Bind(this);
			components.Add(transformValue);
			Engine.objects.Add(this);
		}

		public Transform transform { get { return transformValue; } }
		public GameObject gameObject { get { return this; } }
		public bool activeSelf { get { return activeSelfValue; } }

		public bool activeInHierarchy
		{
			get
			{
				if (destroyed)
				{
					return false;
				}
				for (Transform t = transformValue; t != null; t = t.parentValue)
				{
					if (!t.gameObject.activeSelfValue)
					{
						return false;
					}
				}
				return true;
			}
		}

		public string tag
		{
			get { return tagValue; }
			set { tagValue = value; }
		}

		public void SetActive(bool value)
		{
			if (activeSelfValue == value)
			{
				return;
			}
			bool was = activeInHierarchy;
			activeSelfValue = value;
			bool now = activeInHierarchy;
			if (!was && now)
			{
				RunActivation();
			}
			else if (was && !now)
			{
				RunDeactivation();
			}
		}

		// Awake (once) and OnEnable for the behaviours of this object and its children now active in the hierarchy
		internal void RunActivation()
		{
			if (!activeInHierarchy)
			{
				return;
			}
			foreach (Component c in components.ToArray())
			{
				if (c is MonoBehaviour mb && !mb.destroyed)
				{
					mb.AwakeAndEnable();
				}
			}
			foreach (Transform child in transformValue.children.ToArray())
			{
				child.gameObject.RunActivation();
			}
		}

		// OnDisable for the live behaviours of this object and its children; their coroutines stop
		internal void RunDeactivation()
		{
			foreach (Component c in components.ToArray())
			{
				if (c is MonoBehaviour mb)
				{
					mb.StopAllCoroutines();
					mb.Disable();
				}
			}
			foreach (Transform child in transformValue.children.ToArray())
			{
				child.gameObject.RunDeactivation();
			}
		}

		public static GameObject FindWithTag(string tag) { return FindGameObjectWithTag(tag); }

		public static GameObject FindGameObjectWithTag(string tag)
		{
			foreach (GameObject go in Engine.objects.ToArray())
			{
				if (!go.destroyed && go.tagValue == tag && go.activeInHierarchy)
				{
					return go;
				}
			}
			return null;
		}

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

		public Component AddComponent(Type componentType)
		{
			if (componentType == typeof(Transform))
			{
				return transformValue;
			}
			foreach (RequireComponent require in componentType.GetCustomAttributes(typeof(RequireComponent), true))
			{
				if (require.m_Type0 != null && GetComponent(require.m_Type0) == null)
				{
					AddComponent(require.m_Type0);
				}
			}
			Component c = CreateComponent(componentType);
			if (c is MonoBehaviour mb && activeInHierarchy)
			{
				mb.AwakeAndEnable();
			}
			return c;
		}

		// a component without any lifecycle call yet; abstract engine types get their plain kind (Renderer: MeshRenderer)
		internal Component CreateComponent(Type type)
		{
			Type concrete = Concrete(type);
			if (concrete == null)
			{
				throw new ArgumentException("Cannot add component of abstract type " + type.Name);
			}
			Component c = (Component)Activator.CreateInstance(concrete, true);
			c.Bind(this);
			components.Add(c);
			if (c is MonoBehaviour mb)
			{
				Engine.behaviours.Add(mb);
			}
			return c;
		}

		internal static Type Concrete(Type type)
		{
			if (type == typeof(Renderer))
			{
				return typeof(MeshRenderer);
			}
			if (type == typeof(Collider))
			{
				return typeof(BoxCollider);
			}
			if (!type.IsAbstract)
			{
				return type;
			}
			foreach (Type t in type.Assembly.GetTypes())
			{
				if (!t.IsAbstract && type.IsAssignableFrom(t) && !t.ContainsGenericParameters)
				{
					return t;
				}
			}
			return null;
		}

		public T GetComponent<T>()
		{
			foreach (Component c in components)
			{
				if (c is T t && !c.destroyed)
				{
					return t;
				}
			}
			return default(T);
		}

		public Component GetComponent(Type type)
		{
			foreach (Component c in components)
			{
				if (type.IsInstanceOfType(c) && !c.destroyed)
				{
					return c;
				}
			}
			return null;
		}

		public T[] GetComponents<T>()
		{
			List<T> result = new List<T>();
			foreach (Component c in components)
			{
				if (c is T t && !c.destroyed)
				{
					result.Add(t);
				}
			}
			return result.ToArray();
		}

		public T GetComponentInChildren<T>() { return GetComponentInChildren<T>(false); }

		public T GetComponentInChildren<T>(bool includeInactive)
		{
			T[] all = GetComponentsInChildren<T>(includeInactive);
			return all.Length > 0 ? all[0] : default(T);
		}

		public T[] GetComponentsInChildren<T>() { return GetComponentsInChildren<T>(false); }

		public T[] GetComponentsInChildren<T>(bool includeInactive)
		{
			List<T> result = new List<T>();
			Collect(this, includeInactive, result);
			return result.ToArray();
		}

		static void Collect<T>(GameObject go, bool includeInactive, List<T> result)
		{
			if (go.destroyed || (!includeInactive && !go.activeInHierarchy))
			{
				return;
			}
			foreach (Component c in go.components)
			{
				if (c is T t && !c.destroyed)
				{
					result.Add(t);
				}
			}
			foreach (Transform child in go.transformValue.children)
			{
				Collect(child.gameObject, includeInactive, result);
			}
		}

		public void SendMessage(string methodName) { SendMessage(methodName, null); }

		// calls the method (any visibility, no argument or one) on every behaviour of this object; inactive objects get nothing
		public void SendMessage(string methodName, object value)
		{
			if (destroyed || !activeInHierarchy)
			{
				return;
			}
			bool received = false;
			foreach (Component c in components.ToArray())
			{
				if (c is MonoBehaviour mb && !mb.destroyed && Engine.CallByName(mb, methodName, value, true))
				{
					received = true;
				}
			}
			if (!received)
			{
				Debug.LogError("SendMessage " + methodName + " has no receiver!");
			}
		}
	}
}
