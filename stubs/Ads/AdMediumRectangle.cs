// Stand-in for the framework's medium rectangle ad (a 300x250 AdMob view): loads a second after it is made on the engine clock, shows with a log line, hides.
using UnityEngine;
using PriveLio;

public class AdMediumRectangle : SingletonMonoBehaviour<AdMediumRectangle>
{
	bool created, loaded;
	int generation;

	public bool IsBannerVisible { get; private set; }

	public void CreateMediumRectangle(bool onTop, bool show)
	{
		int made = ++generation;
		created = true;
		loaded = false;
		IsBannerVisible = show;
		TaskManager.DoSecondsAfter(() =>
		{
			if (made != generation)
				return;
			loaded = true;
			if (IsBannerVisible)
				Debug.Log("Ad shown: AdMob medium rectangle");
		}, 1);
	}

	public int GetBannerHeightInPixel()
	{
		return (int)(250 * BMTool.GetScreenDPI() / 160f);
	}

	public void ShowMediumRectangle()
	{
		if (!created)
			CreateMediumRectangle(true, true);
		else if (loaded && !IsBannerVisible)
			Debug.Log("Ad shown: AdMob medium rectangle");
		IsBannerVisible = true;
	}

	public void DestroyMediumRectangle(bool recreate)
	{
		++generation;
		created = loaded = IsBannerVisible = false;
		if (recreate)
			CreateMediumRectangle(true, false);
	}
}
