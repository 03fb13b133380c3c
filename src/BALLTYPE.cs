// Ball kind: balls[].type in a level file.
// The editor's tile menu lists the tile types 0 .. COUNT-1 and skips GRANDMOTHER_BALL
// (TILETYPE.LOCKED, the one tile type no level holds).
public enum BALLTYPE
{
	NORMAL = 0,
	REVERSE = 1,
	GRANDMOTHER_BALL = (int)TILETYPE.LOCKED,
	COUNT = (int)TILETYPE.FLIP,
}
