// Progress: the tutorial, the package and level scenes, what follows a clear, and the rating popups.
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using PriveLio;
using UnityEngine;
using Xunit;

public class ProgressTests : GameTest
{
	// saved progress made by playing: the tutorial cleared; then 39 levels of the packages
	static byte[] tutorialDone, clears39;

	static string Prefs { get { return Path.Combine(Player.DataPath, "PlayerPrefs.prefs"); } }

	// a start of the game on saved progress (null: a fresh one), its statics as a new process has them
	string Start(byte[] saved)
	{
		GameData.didShowRatePopup = false;
		Director.canShowRatePopup = false;
		if (saved != null)
			File.WriteAllBytes(Prefs, saved);
		return Boot(saved == null);
	}

	// plays levels from..to of package p (0: the tutorial) by their solutions, on with nextBtn
	string Play(int p, int from, int to)
	{
		string said = "";
		for (int i = from; i <= to; i++)
		{
			if (Scene.PopupRoots.Any(r => r.name == "TutorialPopup"))
				said += Do("show", "click okBtn");
			string s = Solve(Level(p, i));
			for (int n = 0; n < 20 && !s.Contains("Popup: ClearPopup"); n++)
				s += Do("wait 1");
			said += s + Do("wait 4");
			if (i < to)
				said += Do("click nextBtn");
		}
		return said;
	}

	byte[] TutorialDone()
	{
		if (tutorialDone == null)
		{
			Start(null);
			Play(0, 1, 9);
			tutorialDone = File.ReadAllBytes(Prefs);
		}
		return tutorialDone;
	}

	byte[] Clears39()
	{
		if (clears39 == null)
		{
			Start(TutorialDone());
			Do("click playmoveBtn", "click package(Clone)", "click level");
			Play(1, 1, 20);
			Do("click nextBtn", "click nextBtn", "click package(Clone)#2", "click level");
			Play(2, 1, 19);
			clears39 = File.ReadAllBytes(Prefs);
		}
		return clears39;
	}

	// the 40th clear is the last level of package 2: its package popup, then PackageScene
	string Clear40()
	{
		Start(Clears39());
		Do("click playmoveBtn", "click package(Clone)#2", "click level#20");
		string s = Play(2, 20, 20) + Do("click nextBtn", "show");
		Assert.Contains("pacName \"Package 2\"", s);
		return s + Do("click nextBtn", "wait 1");
	}

	[Fact]
	public void FirstRunPlaysTheTutorialWithItsPopupsAndGuidedHintAndSavesIt()
	{
		Assert.Contains("Popup: TutorialPopup", Start(null));
		string s = Do("show", "click okBtn", "show", "swipe up", "show");
		Assert.Contains("  content0\n", s);
		Assert.Contains("slideTxT", s);
		Assert.Contains("txtMove_B \"0\"", s.Substring(s.LastIndexOf("scene PlayScene")));
		s = Play(0, 1, 9);
		foreach (int page in new[] { 1, 2, 3, 4 })
			Assert.Contains("  content" + page + "\n", s);
		tutorialDone = File.ReadAllBytes(Prefs);
		s = Do("click nextBtn", "show");
		Assert.Contains("pacName \"Tutorial\"", s);
		s = Do("click nextBtn", "show");
		Assert.Contains("fileName : square_level/p1_1", s);
		Assert.Contains("txttitle \"Package 1\"", s);
		Assert.Contains("Scene: MainScene", Start(tutorialDone));
		// in packages the tutorial popups show while the setting is on
		Do("click playmoveBtn", "click package(Clone)", "click level");
		Assert.Contains("Popup: TutorialPopup", Play(1, 1, 3));
		Do("click levelBtn", "back", "back", "click settingToggle", "click tutorialToggle", "click closeBtn");
		Assert.DoesNotContain("Popup: TutorialPopup", Do("click playmoveBtn", "click package(Clone)", "click level#3"));
	}

	[Fact]
	public void PackagesShowTheTutorialPageThenOpenByClearCount()
	{
		Start(null);
		Play(0, 1, 1);
		string s = Do("click levelBtn", "back", "wait 1", "show");
		Assert.Contains("clearCount \"1/9\"", s);
		Assert.DoesNotContain("package(Clone)", s);
		Assert.DoesNotContain("Button", s.Substring(s.IndexOf("scene PackageScene")).Replace("backBtn", ""));
		Assert.Contains("title \"Tutorial\"", Do("click tutorialPackage", "show"));

		Start(TutorialDone());
		s = Do("click playmoveBtn", "wait 1", "show");
		Assert.Matches("\"Package 1\"\\s+clearCount \"0/20\"\\s+starCount \"0/60\"\\s+package", s);
		Assert.Matches("\"Package 2\"\\s+clearCount \"0/20\"\\s+starCount \"0/60\"\\s+lockObj", s);
		Assert.Contains("packageName \"Package 1\"", s);
		Assert.Contains("LButton", s);
		Assert.DoesNotContain("RButton", s);
		s = Do("click package(Clone)#2", "show");
		Assert.Contains("packName \"Package 2\"", s);
		Assert.Contains("prePackName \"Package 1\"", s);
		s = Do("click closeBtn", "click LButton", "show");
		Assert.Contains("packageName \"Tutorial\"", s);
		Assert.Contains("RButton", s);
		Assert.Contains("title \"Package 1\"", Do("click package(Clone)", "show"));

		Start(Clears39());
		s = Do("click playmoveBtn", "wait 1", "show");
		Assert.Matches("clearCount \"20/20\"\\s+starCount \"60/60\"\\s+completeObj", s);
		Assert.Matches("clearCount \"19/20\"\\s+starCount \"57/60\"\\s+backBtn", s);
		Assert.Contains("starCount \"117\"", s);
		Assert.DoesNotContain("Popup: RatePopup", s);
		Assert.Contains("fileName : square_level/p2_20", Do("click package(Clone)#2", "click level#20"));
	}

	[Fact]
	public void LevelsShowLockedAndOpenWithStarsAndOpenPlayScene()
	{
		Start(TutorialDone());
		string s = Do("click playmoveBtn", "click package(Clone)", "show");
		Assert.Single(Regex.Matches(s, "unlockTitle"));
		Assert.Equal(19, Regex.Matches(s, " lockObj").Count);
		Assert.DoesNotContain("Scene:", Do("click level#2"));
		Assert.Contains("Scene: PlayScene", Do("click level"));
		Play(1, 1, 1);
		s = Do("click levelBtn", "show");
		Assert.Matches("unlockTitle \"01\"\\s+starblankObj\\s+starObj\\s+star0 \\(shown\\)\\s+star1 \\(shown\\)\\s+star2 \\(shown\\)", s);
		Assert.Contains("unlockTitle \"02\"", s);
		Assert.Contains("starCount \"3\"", s);
		Assert.Contains("Scene: PackageScene", Do("click backBtn"));
	}

	[Fact]
	public void AfterAClearStarsThenNextReplayLevelAndThePackagePopup()
	{
		Start(TutorialDone());
		Do("click playmoveBtn", "click package(Clone)", "click level");
		string s = Play(1, 1, 1) + Do("show");
		Assert.Matches("star0 \\(shown\\)\\s+star1 \\(shown\\)\\s+star2 \\(shown\\)", s);
		Assert.Contains("fileName : square_level/p1_1", Do("click replayBtn"));
		Play(1, 1, 1);
		Assert.Contains("fileName : square_level/p1_2", Do("click nextBtn"));
		Play(1, 2, 2);
		Assert.Contains("Scene: LevelScene", Do("click levelBtn"));

		Assert.Contains("Scene: PackageScene", Clear40());
		// a package cleared again: straight back to PackageScene
		Assert.Matches("\"60/60\"\\s+completeObj\\s+backBtn", Do("click closeBtn", "show"));
		Do("click package(Clone)", "click level#20");
		Play(1, 20, 20);
		s = Do("click nextBtn");
		Assert.DoesNotContain("ClearPackagePopup", s);
		Assert.Contains("Scene: PackageScene", s);
	}

	[Fact]
	public void RatePopupAtFortyClearsOnceAndItsRateFeedbackAndClose()
	{
		Assert.Contains("Popup: RatePopup", Clear40());
		int hints = Wallet.GetItemCount("hint");
		string s = Do("click loveItBtn", "click sureBtn OnClickSure");
		Assert.Contains("Popup: RateUsPopup", s);
		Assert.Contains("OpenURL: market://", s);
		Assert.Contains("Popup: ThankyouPopup", s);
		Assert.Equal(hints + 5, Wallet.GetItemCount("hint"));
		Assert.Contains("ClosePopup: ThankyouPopup", Do("click claimBtn OnClickClaim"));
		Assert.DoesNotContain("RatePopup", Do("back", "click playmoveBtn", "wait 1"));

		Assert.Contains("Popup: RatePopup", Clear40());
		hints = Wallet.GetItemCount("hint");
		s = Do("click notReallyBtn", "click sendBtn OnClickSend");
		Assert.Contains("Popup: FeedBackPopup", s);
		Assert.Contains("OpenURL: http://helpdesk.example/", s);
		Assert.Contains("Popup: ThankyouPopup", s);
		Assert.Equal(hints + 5, Wallet.GetItemCount("hint"));

		Assert.Contains("Popup: RatePopup", Clear40());
		s = Do("click closeBtn", "wait 1");
		Assert.Contains("ClosePopup: RatePopup close", s);
		Assert.DoesNotContain("Popup: ", s.Replace("ClosePopup: ", ""));
	}
}
