// Stand-in for HOTween's SequenceParms: the id, loops and callbacks of a sequence.
using Holoville.HOTween.Core;

namespace Holoville.HOTween
{
	public class SequenceParms : ABSTweenComponentParms
	{
		public SequenceParms Id(string p_id)
		{
			id = p_id;
			return this;
		}

		public SequenceParms Loops(int p_loops)
		{
			loops = p_loops;
			return this;
		}

		public SequenceParms Loops(int p_loops, LoopType p_loopType)
		{
			loops = p_loops;
			loopType = p_loopType;
			return this;
		}

		public SequenceParms OnStart(TweenDelegate.TweenCallback p_function)
		{
			onStart = Make(p_function);
			return this;
		}

		public SequenceParms OnComplete(TweenDelegate.TweenCallback p_function)
		{
			onComplete = Make(p_function);
			return this;
		}
	}
}
