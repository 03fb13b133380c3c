/*
 * Records the ordered path of tiles the player draws, and a separate hint path. Each PathInfo
 * links a tile to its previous and next tiles. When a tile is appended, the former last entry gets
 * its next link, and MakeRailInfo picks its rail image from the directions to its neighbours.
 * CopyByHintTile trims the drawn path back to the hint path's length and resets the tiles it
 * removes.
 */
using UnityEngine;
using System.Collections.Generic;

public class PathData {
	public class PathInfo {
		public ITile tile;
		public ITile preTile;
		public ITile postTile;
		public RAILTYPE railType;
		
		public PathInfo() {
			tile = null;
			preTile = null;
			postTile = null;
			railType = RAILTYPE.NONE;
		}
		
		public PathInfo(ITile tile, ITile preTile, ITile postTile) {
			this.tile = tile;
			this.preTile = preTile;
			this.postTile = postTile;
			railType = RAILTYPE.NONE;
		}
	}
	
	
	/// <summary>
	/// RailType is only created, exposed and cleared in this class.
	/// </summary>
	List<PathInfo> PathTile;
	List<ITile> HintPathTile;
	List<RAILTYPE> RailType;
	
	public List<PathInfo> GetPathTile {
		get { return PathTile; }
	}
	
	public List<ITile> GetHintPathTile {
		get { return HintPathTile; }
	}
	
	public List<RAILTYPE> GetRailTYpe {
		get { return RailType; }
	}
	
	public PathData() {
		PathTile = new List<PathInfo>();
		HintPathTile = new List<ITile>();
		RailType = new List<RAILTYPE>();
	}
	
	public void Clear() {
		if (PathTile != null)				PathTile.Clear();
		if (HintPathTile != null)			HintPathTile.Clear();
		if (RailType != null)				RailType.Clear();
	}
	
	/// <summary>
	/// A tile equal to the current last entry is ignored. The first tile gets no links. For later
	/// tiles, the former last entry gets its postTile and its rail built, now that both neighbours
	/// are known. The new entry waits for another tile or for MakeLastRail.
	/// </summary>
	public void AddPath(ITile tile) {
		if (PathTile.Count > 0) {
			if (PathTile[PathTile.Count-1].tile == tile) {
				return;
			}
			PathInfo pathInfo = new PathInfo();
			pathInfo.tile = tile;
			pathInfo.preTile = PathTile[PathTile.Count-1].tile;
			
			PathTile[PathTile.Count-1].postTile = tile;
			MakeRailInfo(PathTile[PathTile.Count-1]);
			
			PathTile.Add(pathInfo);
		}
		else {
			PathTile.Add( new PathInfo(tile, null, null) );
		}
	}
	
	/// <summary>
	/// Removes only the list entry, and the list must not be empty.
	/// </summary>
	public void RemoveLastPath() {
		PathTile.RemoveAt(PathTile.Count-1);
	}
	
	/// <summary>
	/// Returns NONFLIP when the path is empty.
	/// </summary>
	public TILETYPE GetLastTileType() {
		if (PathTile.Count > 0) {
			return PathTile[PathTile.Count-1].tile.GetTileType;
		}
		
		return TILETYPE.NONFLIP;
	}
	
	public ITile GetLastTile() {
		if (PathTile.Count > 0) {
			return PathTile[PathTile.Count-1].tile;
		}
		
		return null;
	}
	
	public void AddHintPath(ITile tile) {		
		if (HintPathTile.Count > 0 && HintPathTile[HintPathTile.Count-1] == tile) {
			return;
		}
		
		HintPathTile.Add (tile);
	}
	
	/// <summary>
	/// The last entry has no postTile, so MakeRailInfo gives it SetRailLastImage. The list must not
	/// be empty.
	/// </summary>
	public ITile MakeLastRail() {
		MakeRailInfo( PathTile[PathTile.Count-1] );
		return PathTile[PathTile.Count-1].tile;
	}
	
	/// <summary>
	/// Adds the direction from preTile to tile, then from tile to postTile, comparing parent local
	/// positions. A neighbour that is not on the same row or column adds nothing. For example, pre
	/// at (0,0), tile at (1,0) and post at (1,1) give RIGHT then UP, formatted as "RIGHT/UP".
	/// </summary>
	public void MakeRailInfo(PathInfo info) {
		List<FLIPDIRECTION> dirList = new List<FLIPDIRECTION>();
		if (info.preTile != null) {
			Vector3 preTilePos = info.preTile.myTransform.parent.localPosition;
			
			if (preTilePos.y == info.tile.myTransform.parent.localPosition.y) {
				if (preTilePos.x < info.tile.myTransform.parent.localPosition.x) {
					dirList.Add( FLIPDIRECTION.RIGHT );
				}
				else {
					dirList.Add( FLIPDIRECTION.LEFT );
				}
			}
			else if (preTilePos.x == info.tile.myTransform.parent.localPosition.x) {
				if (preTilePos.y < info.tile.myTransform.parent.localPosition.y) {
					dirList.Add (FLIPDIRECTION.UP);
				}
				else {
					dirList.Add (FLIPDIRECTION.DOWN);
				}
			}
		}
		
		if (info.postTile != null) {
			Vector3 postTilePos = info.postTile.myTransform.parent.localPosition;
			if (postTilePos.y == info.tile.myTransform.parent.localPosition.y) {
				if (postTilePos.x < info.tile.myTransform.parent.localPosition.x) {
					dirList.Add (FLIPDIRECTION.LEFT);
				}
				else {
					dirList.Add (FLIPDIRECTION.RIGHT);
				}
			}
			else if (postTilePos.x == info.tile.myTransform.parent.localPosition.x) {
				if (postTilePos.y < info.tile.myTransform.parent.localPosition.y) {
					dirList.Add (FLIPDIRECTION.DOWN);
				}
				else {
					dirList.Add (FLIPDIRECTION.UP);
				}
			}
		}
		
		// The first entry uses the first-image variant, the last uses the last-image variant, and
		// entries between use the plain one.
		if (info.preTile == null) {
			info.railType = info.tile.SetRailFirstImage(MakeDirFormat(dirList));
		}
		else if (info.postTile == null) {
			info.railType = info.tile.SetRailLastImage(MakeDirFormat(dirList));
		}
		else {
			info.railType = info.tile.SetRailImage(MakeDirFormat(dirList));
		}
	}
	
	/// <summary>
	/// Joins the direction names with "/". An empty list gives an empty string.
	/// </summary>
	string MakeDirFormat(List<FLIPDIRECTION> dirList) {
		string strBuf = string.Empty;
		for (int i = 0; i < dirList.Count; ++i) {
			if (i == 0) {
				strBuf = dirList[i].ToString();
			}
			else {
				strBuf = string.Format("{0}/{1}", strBuf, dirList[i].ToString());
			}
		}
		
		dirList.Clear();
		dirList = null;
		return strBuf;
	}
	
	/// <summary>
	/// Pops and resets drawn tiles beyond the hint length. It then resets the new last tile, drops
	/// its next link and marks the ball as on it.
	/// </summary>
	public void CopyByHintTile() {
		while (PathTile.Count > HintPathTile.Count) {
			PathTile[PathTile.Count-1].tile.ResetTile();
			PathTile.RemoveAt(PathTile.Count-1);
		}
		if (PathTile.Count > 0) {
			PathTile[PathTile.Count-1].postTile = null;
			PathTile[PathTile.Count-1].tile.ResetTile();
			PathTile[PathTile.Count-1].tile.SetOnBall(true);
		}
	}
}
