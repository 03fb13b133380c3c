/*
 * Keeps per-level clear results (time and star count) for the main levels and the tutorial as
 * static lists. It serializes each list as JSON into the shared data record and saves it, and on
 * load it reads the JSON back into the lists. The main list is stored in one of two record fields,
 * chosen by GameType, so GetABtype must set GameType before LoadClearData or SaveClearData runs.
 * Rating state and the two A/B groupings are kept in PlayerPrefs.
 */
using UnityEngine;
using System.Collections.Generic;
using JsonFx.Json;
using System.Linq;
using System;
using PriveLio.Unity;
using Data;

public class ClearInfo
{
	public int ClearTime;
	public int StarCount;

	public ClearInfo()
	{
		// -1 marks a record with no time or stars yet.
		ClearTime = -1;
		StarCount = -1;
	}

	public ClearInfo(int cleartime, int starcount)
	{
		ClearTime = cleartime;
		StarCount = starcount;
	}
}

public class ClearData
{
	public ClearInfo[] infos;
}
public class GameData
{
	static List<ClearInfo> infos = new List<ClearInfo>();
	static ClearData data = new ClearData();


	static List<ClearInfo> tutorialInfos = new List<ClearInfo>();
	static ClearData tutorialData = new ClearData();

	public static GAMETYPE GameType;
	public static LEVELABTYPE LevelType;

	public const string RATE_KEY = "RATE_ON_KEY";
	private const string AB_TEST_KEY = "AB_TEST_KEY";
	private const string LEVEL_AB_TEST_KEY = "LEVEL_AB_TEST_KEY";

	public static bool didShowRatePopup = false;
	/// <summary>
	/// 저장완료 True, 덮어씌우기 False;
	/// </summary>
	public static bool SaveClearData(int index, int starcount, int cleartime)
	{
		bool result = true;

		if (infos.Count <= index)
		{
			infos.Add(new ClearInfo(cleartime, starcount));
			result = true;
		}
		else
		{
			infos[index].ClearTime = cleartime;
			infos[index].StarCount = starcount;
			result = false;
		}

		// The whole list is written under the key "infos", so LoadClearData can read it back as
		// ClearData.
		Dictionary<string, object> dic = new Dictionary<string, object>();
		dic.Add("infos", infos);
		string json = JsonWriter.Serialize(dic);

		if (GameType == GAMETYPE.ATYPE)
		{
			DataContainer<Root>.Data.gameData.record.clearTimeData = json;
		}
		else if (GameType == GAMETYPE.BTYPE)
		{
			DataContainer<Root>.Data.gameData.record.clearMoveData = json;
		}

		DataContainer<Root>.Data.gameData.SaveContext();

		return result;
	}


	public static bool SaveTutorialClearData(int index, int starcount, int cleartime)
	{
		bool result = true;

		if (tutorialInfos.Count <= index)
		{
			tutorialInfos.Add(new ClearInfo(cleartime, starcount));
			result = true;
		}
		else
		{
			tutorialInfos[index].ClearTime = cleartime;
			tutorialInfos[index].StarCount = starcount;

			result = false;
		}

		Dictionary<string, object> dic = new Dictionary<string, object>();
		dic.Add("infos", tutorialInfos);
		string json = JsonWriter.Serialize(dic);

		DataContainer<Root>.Data.gameData.record.tutorialClearData = json;

		DataContainer<Root>.Data.gameData.SaveContext();
	
		return result;
	}

	public static void LoadClearData()
	{
		string json = null;

		if (GameType == GAMETYPE.ATYPE)
		{
			json = DataContainer<Root>.Data.gameData.record.clearTimeData;
		}
		else if (GameType == GAMETYPE.BTYPE)
		{
			json = DataContainer<Root>.Data.gameData.record.clearMoveData;
		}


		if (data == null)
		{
			data = new ClearData();
		}

		if (infos == null)
		{
			infos = new List<ClearInfo>();
		}

		// The lists are emptied before the null check, so a missing record leaves no clear data.
		infos.Clear();

		if (json == null)
			return;

		data = JsonReader.Deserialize<ClearData>(json);
		infos.AddRange(data.infos);
	}

	public static void LoadTutorialClearData()
	{
		string json = null;

		json = DataContainer<Root>.Data.gameData.record.tutorialClearData;

		if (tutorialData == null)
		{
			tutorialData = new ClearData();
		}

		if (tutorialInfos == null)
		{
			tutorialInfos = new List<ClearInfo>();
		}

		tutorialInfos.Clear();

		if (json == null)
			return;

		
		tutorialData = JsonReader.Deserialize<ClearData>(json);
		tutorialInfos.AddRange(tutorialData.infos);	
	}

	public static int GetClearCount()
	{
		if (infos == null)
		{
			return 0;
		}
		return infos.Count;
	}

	public static int GetTutorialClearCount()
	{
		if (tutorialInfos == null)
		{
			return 0;
		}
		return tutorialInfos.Count;
	}

	public static int GetStarCount(int index)
	{
		if (infos == null)
		{
			return 0;
		}

		if (infos.Count <= index)
		{
			return 0;
		}
		return infos[index].StarCount;
	}

	public static int GetTutorialStarCount(int index)
	{
		if (tutorialInfos == null)
		{
			return 0;
		}

		if (tutorialInfos.Count <= index)
		{
			return 0;
		}
		return tutorialInfos[index].StarCount;
	}

	public static float GetClearTime(int index)
	{
		// 999 stands for a level with no recorded time.
		if (infos.Count <= index)
			return 999;
		return infos[index].ClearTime;
	}

	/// <summary>
	/// Adds stars over a block of up to 20 records starting at index, stopping at the end of the
	/// list; with 25 records and index 20 it sums records 20 to 24.
	/// </summary>
	public static int GetPackageStarCount(int index)
	{
		if (infos.Count < index)
			return 0;
		int result = 0;
		for (int i = index; i < index + 20; i++)
		{
			if (i >= infos.Count)
				break;
			result += infos[i].StarCount;
		}
		return result;
	}

	public static int GetPackageClearCount(int index)
	{
		if (infos.Count < index)
			return 0;
		int result = 0;
		for (int i = index; i < index + 20; i++)
		{
			if (i >= infos.Count)
				break;
			result++;
		}
		return result;
	}

	public static int GetTotalStarCount()
	{
		int result = 0;
		for (int i = 0; i < infos.Count; i++)
		{
			result += infos[i].StarCount;
		}
		return result;
	}

	public static void SaveRate(int rate)
	{
		// The value keeps growing across calls, so CanRate stays true only until a non-zero total
		// is saved.
		int value = PlayerPrefs.GetInt(RATE_KEY, 0);
		PlayerPrefs.SetInt(RATE_KEY, value + rate);
		PlayerPrefs.Save();
	}

	public static bool CanRate()
	{
		int value = PlayerPrefs.GetInt(RATE_KEY, 0);
		if (value == 0)
			return true;
		return false;
	}

	public static GAMETYPE SaveABtest()
	{
		// The number is fixed at 10, so this stores 10 and returns BTYPE; GetABtype reads 1 to 8
		// as ATYPE and 9 to 10 as BTYPE.
		int number = 10;
		PlayerPrefs.SetInt(AB_TEST_KEY, number);
		PlayerPrefs.Save();
		if (number < 0)
			return GAMETYPE.NONE;
		else if (1 <= number && number <= 8)
			return GAMETYPE.ATYPE;
		else if (9 <= number && number <= 10)
			return GAMETYPE.BTYPE;
		return GAMETYPE.NONE;
	}

	public static void GetABtype()
	{
		int type = PlayerPrefs.GetInt(AB_TEST_KEY, -1);
		if (type < 0)
			GameType =  GAMETYPE.NONE;
		else if (1 <= type && type <= 8)
			GameType = GAMETYPE.ATYPE;
		else if (9 <= type && type <= 10)
			GameType = GAMETYPE.BTYPE;
		else
			GameType = GAMETYPE.NONE;
	}

	public static LEVELABTYPE SaveLevelAB()
	{
		// Random.Range with int bounds excludes the upper bound, so values run from 1 to 10,
		// giving ATYPE 8 times in 10 and BTYPE 2 times in 10.
		int number = UnityEngine.Random.Range(1, 11);
		if (number < 0)
			LevelType = LEVELABTYPE.NONE;
		else if (1 <= number && number <= 8)
			LevelType = LEVELABTYPE.ATYPE;
		else if (9 <= number && number <= 10)
			LevelType = LEVELABTYPE.BTYPE;
		else
			LevelType = LEVELABTYPE.NONE;

		PlayerPrefs.SetInt(LEVEL_AB_TEST_KEY, (int)LevelType);
		PlayerPrefs.Save();

		return LevelType;
	}

	public static LEVELABTYPE SaveLevelAB(LEVELABTYPE type)
	{
		LevelType = type;
		PlayerPrefs.SetInt(LEVEL_AB_TEST_KEY, (int)LevelType);
		PlayerPrefs.Save();
		return LevelType;
	}

	public static void GetLevelAB()
	{
		// The enum's integer value is stored, and a missing key reads as 0 cast to LEVELABTYPE.
		int type = PlayerPrefs.GetInt(LEVEL_AB_TEST_KEY, 0);
		LevelType = (LEVELABTYPE)type;
	}
}
