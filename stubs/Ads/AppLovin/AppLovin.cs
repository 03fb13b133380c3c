// Stand-in for the AppLovin plugin's static SDK calls: an interstitial preloads a second later on the engine clock, shows with a log line and closes a second later.
using UnityEngine;

public static class AppLovin
{
	static bool preloaded;

	static AppLovin()
	{
		Player.OnReset += () => preloaded = false;
	}

	public static void SetMuted(string muted)
	{
	}

	public static bool HasPreloadedInterstitial()
	{
		return preloaded;
	}

	public static void PreloadInterstitial()
	{
		TaskManager.DoSecondsAfter(() =>
		{
			preloaded = true;
			var loaded = AppLovinManager.loadCallback;
			AppLovinManager.loadCallback = null;
			if (loaded != null)
				loaded(true);
		}, 1);
	}

	public static void ShowInterstitial()
	{
		Debug.Log("Ad shown: AppLovin interstitial");
		preloaded = false;
		var shown = AppLovinManager.shownCallback;
		AppLovinManager.shownCallback = null;
		if (shown != null)
			shown();
		TaskManager.DoSecondsAfter(() =>
		{
			var closed = AppLovinManager.closeCallback;
			AppLovinManager.closeCallback = null;
			if (closed != null)
				closed(true);
		}, 1);
	}
}
