// Stand-in for the maker's data container: a table read once from Resources/Data/TYPENAME (JSON), dropped on Player.Reset
using JsonFx.Json;
using UnityEngine;

public static class DataContainer<T> where T : class
{
	static T data;

	static DataContainer()
	{
		Player.OnReset += () => data = null;
	}

	public static T Data
	{
		get
		{
			if (data == null) data = Load();
			return data;
		}
	}

	static T Load()
	{
		string path = "Data/" + typeof(T).Name;
		TextAsset asset = Resources.Load(path) as TextAsset;
		if (asset == null)
		{
			Debug.LogError("DataContainer: no resource " + path);
			return null;
		}
		return JsonReader.Deserialize<T>(asset.text);
	}
}
