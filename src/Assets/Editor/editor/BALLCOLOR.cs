// Ball colour in the editor's menu; the same numbers as BALLTYPE.
public enum BALLCOLOR
{
	GREEN = (int)BALLTYPE.NORMAL,
	RED = (int)BALLTYPE.REVERSE,
}
