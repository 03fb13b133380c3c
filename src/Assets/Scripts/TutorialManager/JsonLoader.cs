/*
 * Loads a level's JSON text asset from Resources under square_level and deserializes it into a
 * TileInfo.
 */
using UnityEngine;
using JsonFx.Json;
using Data;

public class JsonLoader {

	public static TileInfo GetTileInfo(string titleName) {
		string fileName = string.Format ("square_level/{0}", titleName);
		Debug.Log ("fileName : " + fileName);
		TextAsset file = (TextAsset)Resources.Load (fileName);
		PriveLio.Diagnostics.Debugger.Assert (file != null, "find not level");

		return JsonFx.Json.JsonReader.Deserialize<TileInfo> (file.text);
	}
}
