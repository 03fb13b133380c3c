// Stand-in for the AppLovin plugin's manager behaviour: holds the callbacks that the SDK's events answer.
using System;
using UnityEngine;

public class AppLovinManager : MonoBehaviour
{
	public static bool isInitialized;
	public static Action<bool> loadCallback;
	public static Action shownCallback;
	public static Action<bool> closeCallback;

	static AppLovinManager()
	{
		Player.OnReset += () =>
		{
			isInitialized = false;
			loadCallback = null;
			shownCallback = null;
			closeCallback = null;
		};
	}

	public void Initialize(string sdkKey)
	{
		isInitialized = true;
	}
}
