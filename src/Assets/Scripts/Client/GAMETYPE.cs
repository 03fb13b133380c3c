// A/B game type: ATYPE time mode, BTYPE move mode.
public enum GAMETYPE
{
	NONE = 0,
	ATYPE,
	BTYPE,
}
