// Common limits.
public enum COMMON
{
	BALLNUM = 2,
}
