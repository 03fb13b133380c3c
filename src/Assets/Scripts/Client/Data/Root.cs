namespace Data
{
	// The game's tables, read from Resources/Data/Root.txt through DataContainer<Root>,
	// and the player's record (gameData).
	public class Root
	{
		public LevelTable[] PackageTables;
		public LevelTable[] TutorialTables;

		public GameContext gameData = new GameContext();
	}
}
