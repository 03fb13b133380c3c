// Stand-in for the maker's platform: Init makes the context and the kept "AdManager" object, safe callbacks, recover points, store info
using System;
using UnityEngine;
using PriveLio.Diagnostics;

namespace PriveLio
{
	public class PlatformContext
	{
		public enum StoreType
		{
			None, GoogleStore, AppleStore, AmazonStore
		}

		internal const string LaunchedKey = "PriveLio.Platform.Launched";

		public StoreType storeType = StoreType.GoogleStore;
		public string appID = "com.privelio.square";
		public string appDisplayName = "Square";
		// true on the run that finds no launch flag in PlayerPrefs (Platform.Init saves it)
		public bool isFirstRun;

		public PlatformContext()
		{
			isFirstRun = PlayerPrefs.GetInt(LaunchedKey, 0) == 0;
		}
	}

	public static class Platform
	{
		public static PlatformContext Info
		{
			get { return Context.BMPlatform; }
		}

		public static void Init()
		{
			PlatformContext info = Context.BMPlatform;
			if (info.isFirstRun)
			{
				PlayerPrefs.SetInt(PlatformContext.LaunchedKey, 1);
				PlayerPrefs.Save();
			}
			if (Context.AdManager == null)
			{
				GameObject go = new GameObject("AdManager");
				UnityEngine.Object.DontDestroyOnLoad(go);
				go.AddComponent<AdManagerV3>();
			}
			Debug.Log("Platform: init" + (info.isFirstRun ? " (first run)" : ""));
		}

		public static void SetRecoverPoint(string point)
		{
			Debug.Log("Platform: recover point " + point);
		}

		public static void SafeCallback(Action callback)
		{
			if (callback == null) return;
			try
			{
				callback();
			}
			catch (Exception e)
			{
				Debugger.LogError("Platform.SafeCallback: " + e);
			}
		}

		public static void SafeCallback<T>(Action<T> callback, T arg)
		{
			if (callback == null) return;
			try
			{
				callback(arg);
			}
			catch (Exception e)
			{
				Debugger.LogError("Platform.SafeCallback: " + e);
			}
		}
	}
}
