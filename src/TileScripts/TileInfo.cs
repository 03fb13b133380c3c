/*
 * Serializable level data read from JSON: the grid cell size plus lists of balls and pieces, each
 * with grid x, y and a numeric type. The constructors give zeros and empty lists by default.
 */
using UnityEngine;
using System.Collections.Generic;

namespace Data {
[System.Serializable]
public class TileInfo {
	public int cellSizex;
	public int cellSizey;
	public List<ballInfo> balls;
	public List<pieceInfo> pieces;
	
	public TileInfo() {
		cellSizex = 0;
		cellSizey = 0;
		balls = new List<ballInfo>();
		pieces = new List<pieceInfo>();
	}
}

[System.Serializable]
public class pieceInfo {
	public int x;
	public int y;
	public int type;
	
	public pieceInfo() {
		x = 0;
		y = 0;
		type = 0;
	}
}

[System.Serializable]
public class ballInfo {
	public int x;
	public int y;
	public int type;
	
	public ballInfo() {
		x = 0;
		y = 0;
		type = 0;
	}
}
}
