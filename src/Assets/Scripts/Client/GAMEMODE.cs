// Whether BoardManager runs a game or the level editor's play mode.
public enum GAMEMODE
{
	GAME = 0,
	EDITOR,
}
