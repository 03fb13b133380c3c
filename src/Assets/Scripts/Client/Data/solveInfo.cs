namespace Data
{
	// A level's solution: the swipes by FLIPDIRECTION name.
	public class solveInfo
	{
		public string[] solve;
	}
}
