// Stand-in for the maker's sign-in service (Google Play games): sign-in succeeds, sign-out, achievements screen and sync log a line
using System;
using UnityEngine;

namespace PriveLio
{
	// the service object kept as Context.SocialPlatformBase
	public class SocialPlatform
	{
		public bool Authenticated { get; private set; }

		public void Authenticate(Action<bool> callback)
		{
			if (!Authenticated)
			{
				Authenticated = true;
				Debug.Log("Social: signed in");
			}
			if (callback != null) callback(true);
		}

		public void UnAuthenticate()
		{
			Authenticated = false;
			Debug.Log("Social: signed out");
		}

		public void ShowAchievementsUI()
		{
			Debug.Log("Social: achievements screen");
		}
	}

	public static class SocialPlatformBase
	{
		public static bool Authenticated
		{
			get { return Context.SocialPlatformBase.Authenticated; }
		}

		public static void Authenticate(Action<bool> callback)
		{
			Context.SocialPlatformBase.Authenticate(callback);
		}
	}

	public static class SocialInfoReporter
	{
		public static void SyncAchievements()
		{
			Debug.Log("Social: achievements synced");
		}
	}
}
