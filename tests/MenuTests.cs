using System;
using PriveLio;
using PriveLio.Store;
using UnityEngine;
using Xunit;

public class MenuTests : GameTest
{
	const string TwoStars = "{\"infos\":[{\"ClearTime\":5,\"StarCount\":2}]}";

	static Data.GameContext Game => DataContainer<Data.Root>.Data.gameData;

	// tutorial level 1 cleared, then a later start (before: a change to the saved progress in between)
	string ToMain(Action before = null)
	{
		Boot();
		Do("click okBtn");
		Solve(Level(0, 1));
		Do("wait 3");
		before?.Invoke();
		PlayerPrefs.Save();
		return Boot(false);
	}

	[Fact]
	public void BootChoosesTypesCarriesRecordsRunsAdsAndGivesTheDailyGift()
	{
		string first = Boot();
		Assert.Contains("AdManager.Run", first);
		Assert.Contains("AdManager.SkipInterstitial : 180", first);
		Assert.Contains("Alarm: FreeGiftNotification", first);
		Assert.Contains("Scene: PlayScene", first);
		Assert.Equal(10, PlayerPrefs.GetInt("AB_TEST_KEY"));
		Assert.InRange(PlayerPrefs.GetInt("LEVEL_AB_TEST_KEY"), 1, 2);

		// an older version's save: time type, no level type, records only in clearData
		string later = ToMain(() =>
		{
			Game.record.clearData = TwoStars;
			Game.SaveContext();
			PlayerPrefs.SetInt("AB_TEST_KEY", 3);
			PlayerPrefs.SetInt("LEVEL_AB_TEST_KEY", 0);
		});
		Assert.Contains("Scene: MainScene", later);
		Assert.DoesNotContain("SkipInterstitial", later);
		Assert.DoesNotContain("FreeGift", later);
		Assert.Single(LocalNotiManager.Instance.GetMessages());
		Assert.Equal(TwoStars, Game.record.clearTimeData);
		Assert.Equal(1, PlayerPrefs.GetInt("LEVEL_AB_TEST_KEY"));

		// a player who paid sees no ads
		Action rich = () => UncleBill.IsRich = true;
		Player.OnReset += rich;
		try
		{
			Assert.DoesNotContain("AdManager.Run", Boot(false));
		}
		finally
		{
			Player.OnReset -= rich;
		}
	}

	[Fact]
	public void MainMenuButtonsOpenModesShopStoreAndService()
	{
		ToMain(() => { Game.record.clearTimeData = TwoStars; Game.SaveContext(); });
		Assert.Contains("starCount \"0\"", Do("click playmoveBtn", "show"));
		Assert.Contains("Scene: MainScene", Do("back"));
		Assert.Contains("starCount \"2\"", Do("click playtimeBtn", "show"));
		Do("back");
		Assert.Contains("Popup: ShopPopup", Do("click shopBtn"));
		Do("click closeBtn");
		Assert.Contains("OpenURL: market://", Do("click rateBtn"));
		Assert.Equal(2, PlayerPrefs.GetInt(GameData.RATE_KEY));
		Assert.Contains("dev?id=", Do("click moreBtn"));
		Assert.Contains("OpenURL: mailto:", Do("click emailBtn"));
		string service = Do("click serviceBtn");
		Assert.Contains("Social: signed in", service);
		Assert.DoesNotContain("CloudPopup", service);
		Assert.Contains("Popup: CloudPopup", Do("click serviceBtn"));
		Do("click closeBtn", "click settingToggle");
		Assert.DoesNotContain("blocker", Do("back", "show"));
		Assert.Contains("Popup: QuitPopup", Do("back"));
	}

	[Fact]
	public void SideBarSettingsAreSavedAndApplied()
	{
		ToMain();
		Assert.Contains("soundToggle [on]", Do("click settingToggle", "show"));
		string off = Do("click soundToggle", "click notificationToggle", "click conserveBatteryToggle",
			"click tutorialToggle", "click needHelpToggle");
		Assert.Contains("Alarm: all unregistered", off);
		Assert.False(BMSoundHelper.EnableSFX);
		Assert.Equal(30, Application.targetFrameRate);
		foreach (string key in new[] { "NOTIFICATION_KEY", "CONSERVE_BATTERY_KEY", "TUTORIAL_KEY", "NEEDHELP_KEY" })
			Assert.Equal(0, PlayerPrefs.GetInt(key, 1));
		string shown = Do("click messageToggle", "show");
		Assert.Contains("settingToggle [off]", shown);
		Assert.Contains("messageToggle [on]", shown);
		Assert.DoesNotContain("blocker", Do("click closeBtn", "show"));

		// the next start: notifications stay off, the toggles show what was saved
		Assert.DoesNotContain("FreeGift", Boot(false));
		shown = Do("click settingToggle", "show");
		foreach (string toggle in new[] { "sound", "notification", "conserveBattery", "tutorial", "needHelp" })
			Assert.Contains(toggle + "Toggle [off]", shown);
		Assert.Equal(30, Application.targetFrameRate);
	}

	[Fact]
	public void GiftMessagesAreClaimedOneOrAll()
	{
		// the daily gift of an earlier day is still there: two messages
		ToMain(() => PlayerPrefs.SetString("DAILYGIFT_KEY", "2020/01/01"));
		Assert.Contains("messageCount \"2\"", Do("show"));
		string list = Do("click messageToggle", "show");
		Assert.Equal(2, list.Split("\"1 Hints\"").Length - 1);
		Assert.Contains("Wallet: hint 1 (+1)", Do("click getBtn"));
		list = Do("show");
		Assert.Equal(1, list.Split("\"1 Hints\"").Length - 1);
		Assert.Contains("messageCount \"1\"", list);
		Assert.Contains("Wallet: hint 2 (+1)", Do("click getAllBtn"));
		list = Do("show");
		Assert.DoesNotContain("Hints", list);
		Assert.DoesNotContain("messageCount", list);
		Assert.Contains("noMessage", list);

		Boot(false);
		Assert.DoesNotContain("messageCount", Do("show"));
		Assert.Empty(LocalNotiManager.Instance.GetMessages());
		Assert.Equal(2, Wallet.GetItemCount("hint"));
	}

	[Fact]
	public void QuitPopupSwapsBannerForMediumRectangle()
	{
		ToMain();
		Do("wait 2");
		AdMediumRectangle rectangle = AdMediumRectangle.Instance;
		foreach (string close in new[] { "click noBtn", "click closeBtn", "back" })
		{
			string quit = Do("back");
			Assert.Contains("Popup: QuitPopup", quit);
			Assert.Contains("Banner.Hide", quit);
			Assert.True(rectangle.IsBannerVisible);
			Assert.Contains("Banner.Show", Do(close));
			Assert.False(rectangle.IsBannerVisible);
		}
		Do("back");
		Assert.Contains("Application.Quit", Do("click yesBtn"));
		Assert.True(Player.HasQuit);
	}

	[Fact]
	public void CloudPopupShowsAchievementsSignsOutAndCloses()
	{
		ToMain();
		Do("click serviceBtn", "click serviceBtn");
		string shown = Do("click achievementsBtn");
		Assert.Contains("Social: achievements screen", shown);
		Assert.DoesNotContain("signed in", shown);
		Assert.Contains("Social: signed out", Do("click signOutBtn"));
		shown = Do("click achievementsBtn");
		Assert.Contains("Social: signed in", shown);
		Assert.Contains("Social: achievements screen", shown);
		Assert.Contains("ClosePopup: CloudPopup", Do("click closeBtn"));
	}
}
