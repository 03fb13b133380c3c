// Stand-in for HOTween's EaseType, LoopType and PathType enums (the values the game names).
namespace Holoville.HOTween
{
	public enum EaseType
	{
		Linear,
		EaseInQuad,
		EaseOutQuad,
		EaseOutBounce
	}

	public enum LoopType
	{
		Restart
	}

	public enum PathType
	{
		Linear
	}
}
