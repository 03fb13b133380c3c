using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class EditorTests : GameTest
{
	// the editor writes into Assets/Resources/square_level of the working folder: a temporary one here
	void Editor(Action<string> play)
	{
		string before = Directory.GetCurrentDirectory(), dataPath = Player.DataPath;
		string dir = Path.Combine(Path.GetTempPath(), "editor" + Guid.NewGuid().ToString("N"));
		Directory.CreateDirectory(Path.Combine(dir, "Assets", "Resources", "square_level"));
		try
		{
			Boot(true, "LevelEditorScene");
			Directory.SetCurrentDirectory(dir);
			play(Path.Combine(dir, "Assets", "Resources", "square_level"));
		}
		finally
		{
			Directory.SetCurrentDirectory(before);
			Player.DataPath = dataPath;
			Directory.Delete(dir, true);
		}
	}

	static BoardManager Board { get { return BoardManager.Instance; } }

	[Fact]
	public void LevelMadeInTheEditorIsWrittenAndPlaysBackAsALevel()
	{
		Editor(folder =>
		{
			// tutorial level 4 made again: block up-down, block, block left-right, a ball at 0,0
			Do("click editorTile#5", "click 1,1", "click editorTile#4", "click 1,2", "click editorTile#6", "click 2,2",
				"click editorTile#1", "click 0,0", "gui Change Mode");
			Solve(Level(0, 4));
			string made = Do("set FileName mine", "gui Create File", "gui Create Solve");
			Assert.Contains("Create solve File", made);
			string level = "square_level/t4";
			Assert.Equal(((TextAsset)Resources.Load(level)).text.Trim(), File.ReadAllText(Path.Combine(folder, "mine.txt")).Trim());
			Assert.Equal(((TextAsset)Resources.Load(level + "_solve")).text.Trim(), File.ReadAllText(Path.Combine(folder, "mine_solve.txt")).Trim());

			// read back by the game as a level of its own
			Player.DataPath = Path.GetDirectoryName(Path.GetDirectoryName(folder));
			Data.Level mine = new Data.Level { id = 1, packid = 1, displayName = "1", stage = "mine" };
			Scene.ChangeTo("PlayScene", mine, false);
			Do("wait 1");
			Assert.Equal(new[] { 2, 1, 3 }, new[] { "1,1", "1,2", "2,2" }.Select(n => (int)Board.GetTileList.First(t => t.transform.parent.name == n).GetOriginalTileType));
			string played = Solve(mine) + Do("wait 3");
			Assert.Contains("Popup: ClearPopup", played);
		});
	}

	[Fact]
	public void BoardSizeIsClampedAndEveryMenuTileKindReachesTheBoard()
	{
		Editor(folder =>
		{
			Do("gui MakeBoard");
			Do(Enumerable.Repeat("click widthUpBtn OnClickMakeBoardWnd", 5).Concat(new[] { "click heightDownBtn OnClickMakeBoardWnd" }).ToArray());
			Do("click confirmBtn OnClickMakeBoardWnd");
			// the menu: two balls, then the tile kinds; each set on its own column
			for (int i = 3; i <= 13; i++)
				Do("click editorTile#" + i, string.Format("click {0},{1}", (i - 3) % 8, (i - 3) / 8));
			Do("click editorTile#1", "click 7,3", "gui Change Mode");
			Assert.Equal(8, Board.cellSizex);
			Assert.Equal(4, Board.cellSizey);
			int[] kinds = Board.GetTileList.Where(t => t.GetY < 2).OrderBy(t => t.GetY * 8 + t.GetX).Take(11).Select(t => (int)t.GetOriginalTileType).ToArray();
			Assert.Equal(new[] { 0, 1, 2, 3, 5, 6, 7, 8, 9, 10, 11 }, kinds);
		});
	}

	[Fact]
	public void BallsAreLimitedToTwoAndFilesAreNeverOverwritten()
	{
		Editor(folder =>
		{
			Assert.Contains("ball is 0", Do("gui Change Mode"));
			Assert.Contains("ball count is 0", Do("gui Create File"));
			// a third ball is refused; a removed one makes room again
			Do("click editorTile#1", "click 0,0", "click editorTile#2", "click 3,3", "click 2,2", "click ball#1", "click editorTile#1", "click 1,1", "gui Change Mode");
			Assert.Equal(new[] { "3,3,REVERSE", "1,1,NORMAL" }, Board.GetBalls.Select(b => b.StartX + "," + b.StartY + "," + b.GetOriginalBallType));
			Do("swipe up");
			Assert.Contains("Already exists", Do("gui Create File"));
			Do("set FileName two", "gui Create File", "gui Create Solve", "swipe left");
			string level = File.ReadAllText(Path.Combine(folder, "two.txt")), solve = File.ReadAllText(Path.Combine(folder, "two_solve.txt"));
			Assert.Contains("\"balls\":[{\"x\":3,\"y\":3,\"type\":1},{\"x\":1,\"y\":1,\"type\":0}]", level);
			Assert.Equal(2, Do("gui Create File", "gui Create Solve").Split("Already exists file : two").Length - 1);
			Assert.Equal(level, File.ReadAllText(Path.Combine(folder, "two.txt")));
			Assert.Equal(solve, File.ReadAllText(Path.Combine(folder, "two_solve.txt")));
			Assert.Equal(2, Directory.GetFiles(folder).Length);
		});
	}
}
