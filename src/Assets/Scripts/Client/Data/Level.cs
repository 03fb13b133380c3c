using UnityEngine;
using JsonFx.Json;

namespace Data
{
	// One level of a table. stage names the level files in Resources/square_level:
	// STAGE.txt (the board) and STAGE_solve.txt (its solution).
	public class Level
	{
		public int id;
		public int packid;
		public string displayName;
		public string stage;

		public TileInfo stageinfo
		{
			get { return JsonLoader.GetTileInfo(stage); }
		}

		public solveInfo stagesolve
		{
			get
			{
				TextAsset file = (TextAsset)Resources.Load(string.Format("square_level/{0}_solve", stage));
				PriveLio.Diagnostics.Debugger.Assert(file != null, "find not solve");
				if (file == null)
				{
					return null;
				}
				return JsonReader.Deserialize<solveInfo>(file.text);
			}
		}
	}
}
