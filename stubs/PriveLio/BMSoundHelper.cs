// Stand-in for the maker's sound helper: the SFX/BGM switches kept in PlayerPrefs; playing and stopping a sound logs a line
using UnityEngine;

public static class BMSoundHelper
{
	const string SfxKey = "BMSoundHelper.EnableSFX";
	const string BgmKey = "BMSoundHelper.EnableBGM";

	public static bool EnableSFX
	{
		get { return PlayerPrefs.GetInt(SfxKey, 1) == 1; }
		set
		{
			PlayerPrefs.SetInt(SfxKey, value ? 1 : 0);
			PlayerPrefs.Save();
		}
	}

	public static bool EnableBGM
	{
		get { return PlayerPrefs.GetInt(BgmKey, 1) == 1; }
		set
		{
			PlayerPrefs.SetInt(BgmKey, value ? 1 : 0);
			PlayerPrefs.Save();
		}
	}

	public static void Play(string name, bool loop = false, float volume = 1f)
	{
		if (EnableSFX) Debug.Log("Sound: " + name + (loop ? " (loop)" : ""));
	}

	public static void Stop(string name)
	{
		if (EnableSFX) Debug.Log("Sound: stop " + name);
	}
}
