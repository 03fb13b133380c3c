// Rail shape on a crossed tile; 3 .. 10 are the eight corners (Ball.PlayClearAnimation).
public enum RAILTYPE
{
	NONE = 0,
	VERTICAL = 1,
	HORIZONTAL = 2,
	UP_LEFT = 3,
	UP_RIGHT = 4,
	DOWN_LEFT = 5,
	DOWN_RIGHT = 6,
	LEFT_UP = 7,
	LEFT_DOWN = 8,
	RIGHT_UP = 9,
	RIGHT_DOWN = 10,
	UTURN = 11,
}
