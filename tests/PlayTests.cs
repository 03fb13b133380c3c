// Playing a level: the board, the tile rules, the clear, stars and records, hints, restart, pause, back, sound.
using System;
using System.Linq;
using System.Text.RegularExpressions;
using PriveLio;
using UnityEngine;
using Xunit;

public class PlayTests : GameTest
{
	const string Kinds = ".#=!?LRUDMWC";	// tiles by TILETYPE value; 'o' a ball, 'x' a reverse ball (on a normal tile)

	static BoardManager Board { get { return BoardManager.Instance; } }
	static PlaySceneHandler Handler { get { return Scene.SceneRoot.GetComponent<PlaySceneHandler>(); } }

	// a package level opened as the player does: the mode's button in the main menu (its records),
	// the package's LevelScene, then the level's widget
	string Open(int packid, int id, string mode = "playmoveBtn")
	{
		Scene.ChangeTo("MainScene");
		Do("click " + mode);
		Scene.ChangeTo("LevelScene", (packid - 1).ToString());
		return Do("click level#" + id);
	}

	// the saved record of the level (time or moves / stars) in the given mode's table
	static string Saved(string table, int index)
	{
		string json = PlayerPrefs.GetString("gameData", "").Replace("\\\"", "'");
		Match m = Regex.Match(json, "\"" + table + "\":\"[^\"]*");
		MatchCollection infos = Regex.Matches(m.Value, "'ClearTime':(-?\\d+),'StarCount':(-?\\d+)");
		return index < infos.Count ? infos[index].Groups[1].Value + "/" + infos[index].Groups[2].Value : "none";
	}

	// balls (type initial, x, y) and the board by rows ('*' a crossed tile)
	static string State()
	{
		string s = string.Join(" ", Board.GetBalls.Select(b => b.GetBallType.ToString()[0] + "" + b.GetX + "," + b.GetY));
		for (int y = 0; y < Board.cellSizey; y++)
		{
			s += "|";
			for (int x = 0; x < Board.cellSizex; x++)
			{
				TILETYPE type = Board.GetTileList[x * Board.cellSizey + y].GetTileType;
				s += type == TILETYPE.FLIP ? '*' : Kinds[(int)type];
			}
		}
		return s;
	}

	static bool Cleared { get { return Board.IsClearAnimationing || Board.IsGameClear; } }

	// a small board (rows top to bottom) loaded into the open PlayScene's board, then swiped
	string Roll(string[] rows, params string[] swipes)
	{
		while (Board.IsClearAnimationing)
			Player.Run(0.5f);
		while (Scene.PopupRoots.Count > 0)
			Scene.ClosePopup(Scene.PopupRoots.Last().name, null);
		Data.TileInfo info = new Data.TileInfo { cellSizex = rows[0].Length, cellSizey = rows.Length };
		for (int x = 0; x < info.cellSizex; x++)
			for (int y = 0; y < info.cellSizey; y++)
			{
				char c = rows[y][x];
				if (c == 'o' || c == 'x')
					info.balls.Add(new Data.ballInfo { x = x, y = y, type = c == 'o' ? 0 : 1 });
				info.pieces.Add(new Data.pieceInfo { x = x, y = y, type = Math.Max(0, Kinds.IndexOf(c)) });
			}
		Board.SetData(info, new Data.solveInfo { solve = new[] { "RIGHT" } });
		Do(swipes.Select(s => "swipe " + s).ToArray());
		return State();
	}

	// an n x n empty board with its ball in the corner, and the spiral (2n-1 swipes) that covers it
	string Spiral(int n)
	{
		string[] rows = Enumerable.Range(0, n).Select(y => (y == 0 ? "o" : ".") + new string('.', n - 1)).ToArray();
		return Roll(rows, Enumerable.Range(0, 2 * n - 1).Select(i => new[] { "right", "down", "left", "up" }[i % 4]).ToArray());
	}

	[Fact]
	public void PackageLevelClearsWithRailsAndItsRecordSaved()
	{
		Boot();
		Assert.Contains("fileName : square_level/p1_1", Open(1, 1));
		Assert.Equal("N0,0|....|....|....|....", State());
		Assert.Equal("7", Handler.txtTarget_B.text);
		Do("swipe down", "swipe up");	// the crossed tiles wall the ball in: the second swipe is no move
		Assert.Equal("N0,3|*...|*...|*...|....", State());
		Assert.Equal("1", Handler.txtMove_B.text);
		string played = Do("swipe right", "swipe up", "swipe left", "swipe down", "swipe right", "swipe up", "wait 3", "show");
		Assert.Contains("Popup: ClearPopup", played);
		Assert.Contains("sprite=block_g_bottom", played);	// the rails from the first tile
		Assert.Contains("sprite=block_r_bottom", played);	// to the last
		Assert.Equal("7", Handler.txtMove_B.text);
		Assert.Equal("7/3", Saved("clearMoveData", 0));
	}

	[Fact]
	public void BlockTilesStopTheBallOrLetItPassOneWay()
	{
		Boot();
		Do("click okBtn");
		Assert.Equal("N1,0|*.#.|....", Roll(new[] { "o.#.", "...." }, "right"));
		Assert.Equal("N3,0|***.|....", Roll(new[] { "o=..", "...." }, "right"));	// up-down block: crossed sideways
		Assert.Equal("N0,0|....|=...", Roll(new[] { "o...", "=..." }, "down"));
		Assert.Equal("N0,0|.!..|....", Roll(new[] { "o!..", "...." }, "right"));	// left-right block
		Assert.Equal("N0,2|*.|*.|..", Roll(new[] { "o.", "!.", ".." }, "down"));
	}

	[Fact]
	public void DirectionTilesTurnTheBallAndAMagnetHoldsIt()
	{
		Boot();
		Do("click okBtn");
		Assert.Equal("N1,2|...|*D.|...", Roll(new[] { "...", "oD.", "..." }, "right"));
		Assert.Equal("N1,0|...|*U.|...", Roll(new[] { "...", "oU.", "..." }, "right"));
		Assert.Equal("N2,1|.*.|.R.|...", Roll(new[] { ".o.", ".R.", "..." }, "down"));
		Assert.Equal("N0,1|.*.|.L.|...", Roll(new[] { ".o.", ".L.", "..." }, "down"));
		// passing beside the magnet pulls the ball onto it; it leaves freely
		Assert.Equal("N2,1|***.|..M.|....|....", Roll(new[] { "o...", "..M.", "....", "...." }, "right"));
		Assert.Equal("N2,3|***.|..M.|..*.|....", Roll(new[] { "o...", "..M.", "....", "...." }, "right", "down"));
	}

	[Fact]
	public void WarpBallChangeReverseBallAndTwoBalls()
	{
		Boot();
		Do("click okBtn");
		Assert.Equal("N3,2|**W.|....|.W*.|....", Roll(new[] { "o.W.", "....", ".W..", "...." }, "right"));
		// the ball change tile makes it a reverse ball, which rolls against the swipe
		Assert.Equal("R3,3|**C*|...*|...*|....", Roll(new[] { "o.C.", "....", "....", "...." }, "right", "up"));
		Assert.Equal("R3,0|***.|....", Roll(new[] { "x...", "...." }, "left"));
		// two balls stop at each other and at the other's crossed tiles
		Assert.Equal("N1,0 R2,0|*..*|....", Roll(new[] { "o..x", "...." }, "right"));
		Assert.Equal("N0,0 N2,0|.*.*|....", Roll(new[] { ".o.o", "...." }, "left"));
	}

	[Fact]
	public void ClearWhenCoveredAndAStuckBallBouncesAButton()
	{
		Boot();
		Do("click okBtn");
		Roll(new[] { "o..", "..." }, "right");
		Assert.False(Cleared);
		Assert.True(Board.CheckCanMoveBall());
		Assert.Contains("Popup: ClearPopup", Do("swipe down", "swipe left", "wait 3"));
		Roll(new[] { "o.", "#." }, "right", "down");	// a block needs no cover
		Assert.True(Cleared);

		Scene.ChangeTo("PlayScene", Level(0, 2), true);
		Transform restart = Handler.restartBtn, hint = Handler.hintBtn;
		Do("swipe down", "swipe left", "swipe up");
		Assert.Equal("N0,0|.*..|**..|**..|**..", State());
		Assert.False(Board.CheckCanMoveBall());
		Assert.False(Cleared);
		float top = -10f;
		for (int i = 0; i < 180; i++, Player.Frame())
			top = Math.Max(top, Math.Max(restart.localPosition.y, hint.localPosition.y));
		Assert.True(top > -5.6f + 1f);
	}

	[Fact]
	public void StarsByMovesAndByTimerAndTheBestRecordIsSaved()
	{
		Boot();
		Open(1, 1);	// move mode, 7 moves to beat
		Spiral(5);	// 9 moves
		Do("wait 6");
		Assert.Equal("9/2", Saved("clearMoveData", 0));
		Do("click replayBtn");
		Spiral(6);	// 11 moves
		Do("wait 8");
		Assert.Equal("9/1", Saved("clearMoveData", 0));

		Open(1, 1, "playtimeBtn");	// time mode
		Do("wait 11");
		Assert.False(Handler.star[2].enabled);	// past the first time: the third star is gone
		Solve(Level(1, 1));
		Do("wait 5");
		string[] slow = Saved("clearTimeData", 0).Split('/');
		Assert.Equal("2", slow[1]);
		Assert.InRange(int.Parse(slow[0]), 18, 21);
		Do("click replayBtn");
		Solve(Level(1, 1));
		Do("wait 3");
		string[] fast = Saved("clearTimeData", 0).Split('/');
		Assert.Equal("3", fast[1]);
		Assert.InRange(int.Parse(fast[0]), 6, 9);
		Assert.Equal("9/1", Saved("clearMoveData", 0));
	}

	[Fact]
	public void EveryStoredLevelIsClearedByItsSolutionAndSpecialLevelsGiveAHintOnce()
	{
		Boot();
		Open(1, 1);
		Data.Root root = DataContainer<Data.Root>.Data;
		foreach (Data.Level level in root.TutorialTables[0].infos.Concat(root.PackageTables.SelectMany(t => t.infos)).Append(Level(1, 10)))
		{
			Scene.ChangeTo("PlayScene", level, level.packid == 0);
			while (Scene.PopupRoots.Count > 0)
				Do("click okBtn");	// the tutorial popups
			Solve(level);
			Assert.True(Cleared, level.stage);
			while (!Board.IsGameClear)
				Player.Run(0.5f);
			Player.Frame();
		}
		Assert.Equal("10/3", Saved("clearMoveData", 39));	// p2_20 in its 10 moves
		Assert.Equal(4, Wallet.GetItemCount("hint"));	// p1_10, p1_20, p2_10, p2_20; not p1_10 again
	}

	[Fact]
	public void HintRewindsToTheSolutionAndTakesOnlyItsNextSwipe()
	{
		Boot();
		Wallet.Gain("hint", 1);
		Open(1, 1);
		Assert.Equal("Hint(1)", Handler.hinttitle.text);
		Do("swipe right");	// the solution starts down
		Do("click hintBtn");
		Assert.Equal("Hint(0)", Handler.hinttitle.text);
		Assert.Equal(0, Wallet.GetItemCount("hint"));
		Assert.Equal("N0,0|....|....|....|....", State());
		Assert.True(Handler.hintImage.parent.activeSelf);
		Assert.Equal(270f, Handler.hintImage.transform.localEulerAngles.z);	// down
		Do("swipe right");
		Assert.Equal("N0,0|....|....|....|....", State());
		Do("swipe down");
		Assert.Equal("N0,3|*...|*...|*...|....", State());
		Assert.False(Handler.hintImage.parent.activeSelf);
		Assert.Contains("Popup: ShopPopup", Do("click hintBtn"));	// no hints left
		Assert.Contains("ClosePopup: ShopPopup", Do("click closeBtn"));
		Do("swipe right", "swipe up", "swipe left", "swipe down", "swipe right", "swipe up", "wait 3");
		Assert.Equal("7/3", Saved("clearMoveData", 0));
	}

	[Fact]
	public void RestartPauseBackAndSound()
	{
		Boot();
		Open(1, 1, "playtimeBtn");
		Do("swipe down", "swipe right");
		Do("click restartBtn");
		Assert.Equal("N0,0|....|....|....|....", State());
		Assert.Contains("Popup: PausedPopup", Do("click btnPause"));
		string time = Handler.time.text;
		Do("wait 3");
		Assert.Equal(time, Handler.time.text);	// the timer waits
		Assert.Contains("ClosePopup: PausedPopup", Do("click resumeBtn"));
		Assert.NotEqual(time, Handler.time.text);
		Assert.Contains("Popup: PausedPopup", Do("back"));
		Assert.Contains("ClosePopup: PausedPopup", Do("click closeBtn"));
		Do("swipe down");
		Assert.Equal("N0,3|*...|*...|*...|....", State());

		Do("click soundToggle");
		Assert.False(BMSoundHelper.EnableSFX);
		Assert.False(Handler.soundToggle.IsOn);
		Do("click soundToggle");
		Assert.True(BMSoundHelper.EnableSFX);
		Assert.Contains("Scene: LevelScene", Do("click backBtn"));
	}
}
