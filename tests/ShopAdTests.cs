using System.Linq;
using PriveLio;
using PriveLio.Store;
using UnityEngine;
using Xunit;

public class ShopAdTests : GameTest
{
	static T Find<T>(string name) where T : Component
	{
		return Scene.PopupRoots.Concat(new[] { Scene.SceneRoot }).SelectMany(r => r.GetComponentsInChildren<T>(true)).First(c => c.name == name);
	}

	static int Count(string text, string part)
	{
		return text.Split('\n').Count(l => l.Contains(part));
	}

	// a later start (tutorial level 1 cleared) opens the main menu; its shop button the shop
	string OpenShop()
	{
		Boot();
		Do("click okBtn");
		Solve(Level(0, 1));
		Do("wait 3");
		return Boot(false) + Do("click shopBtn");
	}

	[Fact]
	public void ShopRefusesEveryPurchaseAndRestoresNothing()
	{
		Assert.Contains("Popup: ShopPopup", OpenShop());
		Assert.Equal("0", Find<tk2dTextMesh>("hintCount").text);
		Assert.True(Find<BoxCollider>("adfreeBtn").enabled);
		Assert.False(Find<MeshRenderer>("AdBlockrender").enabled);

		string bought = Do("click hint5Btn", "click hint27Btn", "click hint55Btn", "click hint130Btn", "click adfreeBtn");
		Assert.Equal(5, Count(bought, "purchase refused"));
		Assert.DoesNotContain("Wallet:", bought);
		Assert.DoesNotContain("AdManager.Stop", bought);
		Assert.Equal(0, Wallet.GetItemCount("hint") + Wallet.GetItemCount("adfree"));
		Assert.False(Scene.IsLocked);

		Assert.Contains("restore purchases: none found", Do("click restoreBtn"));
		Assert.False(Scene.IsLocked);
		Assert.Equal(1, PlayerPrefs.GetInt("PriveLioPlatform.UncleBill.Restored"));
		Assert.Equal("0", Find<tk2dTextMesh>("hintCount").text);
		Assert.Contains("ClosePopup: ShopPopup close", Do("click closeBtn"));
	}

	[Fact]
	public void AdFreeOwnedCoversTheAdButtonAndStopsTheAds()
	{
		OpenShop();
		Do("click closeBtn");
		UncleBill.IsRich = true;
		Do("click shopBtn");
		Assert.False(Find<BoxCollider>("adfreeBtn").enabled);
		Assert.True(Find<MeshRenderer>("AdBlockrender").enabled);

		Wallet.Gain("hint", 1);
		Assert.False(Context.AdManager.Running);
		string after = Do("click closeBtn", "wait 60");
		Assert.DoesNotContain("Ad shown", after);
		Assert.False(Context.AdManager.ShowInterstitial("PausedPopup", false));
	}

	[Fact]
	public void ClaimHintOverlayGivesFiveHintsAndSlidesItsBanner()
	{
		string entered = Boot(true, "ClaimHintOverlay");
		Assert.Contains("Overlay: ClaimHintOverlay", entered);
		Assert.Contains("Wallet: hint 5 (+5)", entered);
		string shown = Do("show");
		Assert.Contains("overlay ClaimHintOverlay", shown);
		Assert.Contains("bg at (0.0, -3.0, 0.0)", shown);
		Assert.Contains("bg at (0.0, 0.0, 0.0)", Do("wait 4", "show"));
		Assert.Contains("hinttitle \"Hint(5)\"", Boot(false) + Do("show"));
	}

	[Fact]
	public void InterstitialsWaitForTheFirstRunSkipAndTheirIntervalAndTheVideoRewards()
	{
		Assert.Contains("AdManager.SkipInterstitial : 180", Boot());
		Do("click okBtn");
		string early = Solve(Level(0, 1)) + Do("wait 3");
		Assert.Contains("Popup: ClearPopup", early);
		Assert.DoesNotContain("AdMob interstitial", early);

		ClearPopupHandler clear = Scene.PopupRoots.Last().GetComponent<ClearPopupHandler>();
		Assert.Contains("Ad shown: AdMob video", Do("click watch OnClickWatch"));
		Assert.Equal(Vector3.zero, clear.beforeReward.localScale);
		Assert.Equal(Vector3.one, clear.afterReward.localScale);

		string waited = Do("click replayBtn", "click okBtn", "wait 180");
		Assert.True(Count(waited, "Banner.Show") >= 4);
		Assert.Contains("Ad shown: AdMob interstitial", Do("click btnPause", "click closeBtn"));
		// taps are held off while it shows
		int from = output.GetStringBuilder().Length;
		Program.Do("click btnPause");
		string held = output.ToString().Substring(from);
		Assert.Contains("locked: ", held);
		Assert.DoesNotContain("Popup: PausedPopup", held);
		Assert.Contains("AdManagerV3.ImpressionCount : 2", held);
		string again = Do("click btnPause", "click closeBtn");
		Assert.Contains("IsIntervalPassed fail. PausedPopup", again);
		Assert.DoesNotContain("Ad shown", again);
		// once the interval has passed, a loaded interstitial is reported as shown
		Do("wait 60");
		Assert.True(Context.AdManager.ShowInterstitial("PausedPopup", false));
		Assert.Contains("Ad shown: AdMob interstitial", Do("wait 1"));

		AdTest.Perform();
		Assert.DoesNotContain(Player.Roots(), r => r.name == "AdTest");
	}

	[Fact]
	public void TutorialFingerAndTileAnimationsPlayAsTheBallsPass()
	{
		Boot();
		Do("click okBtn");
		HintInfo hint = Scene.SceneRoot.GetComponentInChildren<HintInfo>();
		Assert.True(hint.parent.activeSelf);
		Assert.Equal(270f, hint.transform.localEulerAngles.z);
		Player.Run(0.5f);
		Assert.InRange(hint.line.localScale.x, 0.1f, 0.9f);
		Assert.Equal(hint.end.localPosition.x * hint.line.localScale.x, hint.finger.localPosition.x, 3);
		Do("swipe down");
		Assert.False(hint.parent.activeSelf);

		// direction, magnet, portal and ball-change tiles: each sounds as a ball passes
		foreach (Data.Level level in new[] { Level(0, 6), Level(0, 8), Level(1, 13), Level(1, 15) })
		{
			Scene.ChangeTo("PlayScene", level, level.packid == 0);
			Do(Scene.PopupRoots.Count > 0 ? "click okBtn" : "wait 1");
			Ball ball = Scene.SceneRoot.GetComponentInChildren<Ball>();
			string played = Solve(level);
			Assert.Contains("Sound: tileAction", played);
			ITileAnimation animation = Scene.SceneRoot.GetComponentsInChildren<ITileAnimation>().First(a => a.GetType() != typeof(ITileAnimation));
			if (animation is PortalTileAnimation)
				Assert.NotEqual(0f, animation.transform.Find("front").localEulerAngles.z);
			if (animation is BCTileAnimation)
			{
				Assert.Equal(new Color(255, 0, 0), ball.ballImage.color);
				Assert.True(((BCTileAnimation)animation).images[1].enabled);
			}
			if (animation is DRTileAnimation || animation is MagnetTileAnimation)
				Assert.DoesNotContain(animation.GetComponentsInChildren<MeshRenderer>(), r => r.enabled);
			Assert.Contains("Popup: ClearPopup", Do("wait 10"));
		}
	}

	[Fact]
	public void OnlyOpenLevelsAnimateTheirPress()
	{
		Boot();
		Do("click okBtn", "click backBtn");
		ButtonAnimation[] levels = Scene.SceneRoot.GetComponentsInChildren<ButtonAnimation>().ToArray();
		Assert.Equal(9, levels.Length);
		Assert.True(levels[0].enabled);
		Assert.DoesNotContain(levels.Skip(1), b => b.enabled);
		Assert.Contains("fileName : square_level/t1", Do("click level"));
		Assert.DoesNotContain("error", Do("wait 1"));
	}
}
