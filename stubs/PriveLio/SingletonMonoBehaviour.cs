// Stand-in for the maker's component singleton: the live component of the type, else a new kept object carrying it
using UnityEngine;

public class SingletonMonoBehaviour<T> : MonoBehaviour where T : MonoBehaviour
{
	static T instance;

	static SingletonMonoBehaviour()
	{
		Player.OnReset += () => instance = null;
	}

	public static T Instance
	{
		get
		{
			if (instance != null && instance.gameObject.activeInHierarchy) return instance;
			T found = FindLive();
			if (found != null) return instance = found;
			if (instance != null) return instance;
			GameObject go = new GameObject(typeof(T).Name);
			Object.DontDestroyOnLoad(go);
			instance = go.AddComponent<T>();
			return instance;
		}
	}

	static T FindLive()
	{
		foreach (GameObject root in Player.Roots())
		{
			if (root == null || !root.activeInHierarchy) continue;
			foreach (T c in root.GetComponentsInChildren<T>())
			{
				if (c != null && c.gameObject.activeInHierarchy) return c;
			}
		}
		return null;
	}
}
