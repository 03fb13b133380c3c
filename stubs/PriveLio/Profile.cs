// Stand-in for the maker's player profile: advertising id, install time and version, test flags (plain values)
using System;
using UnityEngine;

namespace PriveLio
{
	public static class Profile
	{
		const string InstallTimeKey = "PriveLio.Profile.InstallTime";

		public static string ADID
		{
			get { return "00000000-0000-0000-0000-000000000000"; }
		}

		public static bool IsDummyAD
		{
			get { return false; }
		}

		public static bool IsBigMouth
		{
			get { return false; }
		}

		public static string InstallTimeStr
		{
			get
			{
				if (!PlayerPrefs.HasKey(InstallTimeKey)) PlayerPrefs.SetString(InstallTimeKey, DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"));
				return PlayerPrefs.GetString(InstallTimeKey);
			}
		}

		public static string InstallVersion
		{
			get { return NativeInterface.GetBundleVersion(); }
		}
	}
}
