// A/B level type, kept in PlayerPrefs as an int (missing = 0 = NONE).
public enum LEVELABTYPE
{
	NONE = 0,
	ATYPE = 1,
	BTYPE = 2,
}
