// Direction a ball rolls in; solution files (NAME_solve.txt) keep it by name.
public enum FLIPDIRECTION
{
	NONE = 0,
	UP,
	DOWN,
	LEFT,
	RIGHT,
	WARP,
}
