// Tile kind: pieces[].type in a level file, and the index into BoardManager.tilePrefabs.
// 5 .. 11 are the special tiles a ball can enter (BoardManager.CheckCanMoveBall).
public enum TILETYPE
{
	NONFLIP = 0,
	HOLE = NONFLIP,			// a normal tile not crossed yet
	BLOCK_ALL = 1,
	BLOCK_UP_DOWN = 2,
	BLOCK_LEFT_RIGHT = 3,
	LOCKED = 4,				// not used in levels
	DIRECTION_LEFT = 5,
	DIRECTION_RIGHT = 6,
	DIRECTION_UP = 7,
	DIRECTION_DOWN = 8,
	MAGNETIC = 9,
	WARP = 10,
	BALLCHANGE = 11,
	FLIP = 12,				// a tile a ball has crossed
}
