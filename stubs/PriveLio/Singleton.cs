// Stand-in for the maker's plain singleton: one instance made on first use, dropped on Player.Reset
using UnityEngine;

namespace PriveLio
{
	public class Singleton<T> where T : class, new()
	{
		static T instance;

		static Singleton()
		{
			Player.OnReset += () => instance = null;
		}

		public static T Instance
		{
			get
			{
				if (instance == null) instance = new T();
				return instance;
			}
		}
	}
}
