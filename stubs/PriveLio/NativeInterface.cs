// Stand-in for the maker's native plugin bridge: device values as plain values, feedback mail, and quit through Application.Quit
using UnityEngine;

namespace PriveLio
{
	public static class NativeInterface
	{
		public static void InitWebReloadManager()
		{
		}

		public static int GetBannerHeightInPixel(GoogleMobileAds.Api.AdSize size)
		{
			return (int)(50 * BMTool.GetScreenDPI() / 160f);
		}

		public static string GetCurrentLocaleID()
		{
			return "en_US";
		}

		public static string GetBundleVersion()
		{
			return "1.0.0";
		}

		public static void SendFeedback(string address, string body)
		{
			Application.OpenURL("mailto:" + address);
		}

		public static void ApplicationQuit()
		{
			Application.Quit();
		}
	}
}
