// Stand-in for Unity's Application, SceneManager and Screen: scene loading through Player.SceneContent, platform values, logged OpenURL and Quit.
using System;

namespace UnityEngine
{
	public enum RuntimePlatform
	{
		Android = 11,
		LinuxPlayer = 13
	}

	public enum NetworkReachability
	{
		NotReachable = 0,
		ReachableViaCarrierDataNetwork = 1,
		ReachableViaLocalAreaNetwork = 2
	}

	public enum SystemLanguage
	{
		English = 10,
		Korean = 23
	}

	public static class Application
	{
		// plain values; the host or a test may change them
		public static RuntimePlatform platform { get; set; } = RuntimePlatform.LinuxPlayer;
		public static SystemLanguage systemLanguage { get; set; } = SystemLanguage.English;
		public static NetworkReachability internetReachability { get; set; } = NetworkReachability.ReachableViaLocalAreaNetwork;
		public static int targetFrameRate { get; set; } = -1;

		public static AsyncOperation LoadLevelAsync(string name) { return Engine.LoadScene(name); }

		public static void OpenURL(string url) { Console.Out.WriteLine("OpenURL: " + url); }

		public static void Quit()
		{
			Engine.Quit();
			PlayerPrefs.Save();
			Player.HasQuit = true;
			Console.Out.WriteLine("Application.Quit");
		}
	}

	public static class Screen
	{
		// plain values; the host or a test may change them
		public static int width { get; set; } = 720;
		public static int height { get; set; } = 1280;
	}
}

namespace UnityEngine.SceneManagement
{
	public static class SceneManager
	{
		public static void LoadScene(string sceneName) { Engine.LoadScene(sceneName); }
	}
}
