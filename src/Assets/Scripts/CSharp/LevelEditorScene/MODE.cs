// Level editor mode.
public enum MODE
{
	EDITOR = 0,
	PLAY,
}
