// Stand-in for HOTween's TweenEvent: what a callback with parameters receives.
namespace Holoville.HOTween
{
	public class TweenEvent
	{
		public IHOTweenComponent tween { get; private set; }
		public object[] parms { get; private set; }

		internal TweenEvent(IHOTweenComponent p_tween, object[] p_parms)
		{
			tween = p_tween;
			parms = p_parms;
		}
	}
}
