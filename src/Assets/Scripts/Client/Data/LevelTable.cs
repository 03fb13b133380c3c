namespace Data
{
	// A package of levels (or the tutorial).
	public class LevelTable
	{
		public string name;
		public string displayName;
		public Level[] infos;
	}
}
