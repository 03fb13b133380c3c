using UnityEngine;
using JsonFx.Json;

namespace Data
{
	// The player's record, kept as JSON in PlayerPrefs under "gameData".
	public class GameContext
	{
		private const string KEY = "gameData";

		private Record _record;

		public Record record
		{
			get
			{
				if (_record == null)
				{
					string json = PlayerPrefs.GetString(KEY, string.Empty);
					if (!string.IsNullOrEmpty(json))
					{
						_record = JsonReader.Deserialize<Record>(json);
					}
					if (_record == null)
					{
						_record = new Record();
					}
				}
				return _record;
			}
		}

		public void SaveContext()
		{
			PlayerPrefs.SetString(KEY, JsonWriter.Serialize(record));
			PlayerPrefs.Save();
		}
	}

	public class Record
	{
		public string clearData;
		public string clearTimeData;
		public string clearMoveData;
		public string tutorialClearData;
		public string notiMessage;
	}
}
