// Stand-in for HOTween's ABSTweenComponent: the clock, loops, ids and callbacks shared by tweeners and sequences.
using System;

namespace Holoville.HOTween.Core
{
	public abstract class ABSTweenComponent : IHOTweenComponent
	{
		internal string id = "";
		internal int intId = -1;
		internal int loopCount = 1;
		internal LoopType loopType = LoopType.Restart;
		internal Callback onStart;
		internal Callback onUpdate;
		internal Callback onComplete;

		internal bool isPaused;
		internal bool isComplete;
		internal bool isKilled;
		internal bool hasStarted;
		internal bool startupDone;
		internal float elapsed;
		internal int completedLoops;

		public int loops
		{
			get { return loopCount; }
			set { loopCount = value; }
		}

		public void Play()
		{
			isPaused = false;
		}

		// length of one loop
		internal abstract float Duration { get; }
		// captures the start values
		internal abstract void Startup();
		// sets the values of time t of a loop, without callbacks
		internal abstract void Apply(float t);
		// plays a loop from one time to another, with the callbacks of what it holds
		internal abstract void Render(float from, float to);
		// back to the start of a loop
		internal abstract void Rewind();
		// true when a target was destroyed by the engine
		internal abstract bool TargetLost { get; }

		internal float FullDuration
		{
			get { return Duration * Math.Max(loopCount, 1); }
		}

		internal float Position
		{
			get { return completedLoops * Duration + elapsed; }
		}

		void Begin()
		{
			if (!startupDone)
			{
				startupDone = true;
				Startup();
			}
			if (!hasStarted)
			{
				hasStarted = true;
				Callback.Fire(onStart, this);
			}
		}

		// advances by dt; true once complete
		internal bool Step(float dt)
		{
			if (isComplete || isKilled)
				return true;
			Begin();
			float d = Duration;
			float target = elapsed + dt;
			while (!isKilled)
			{
				if (target < d)
				{
					Render(elapsed, target);
					elapsed = target;
					Callback.Fire(onUpdate, this);
					return false;
				}
				Render(elapsed, d);
				elapsed = d;
				target -= d;
				completedLoops++;
				if (d <= 0f || (loopCount >= 0 && completedLoops >= Math.Max(loopCount, 1)))
				{
					Finish();
					return true;
				}
				Rewind();
				elapsed = 0f;
			}
			return true;
		}

		// jumps to the end and fires OnComplete; infinite loops are left alone
		internal void Complete()
		{
			if (isComplete || isKilled || loopCount < 0)
				return;
			Begin();
			Render(elapsed, Duration);
			elapsed = Duration;
			Finish();
		}

		void Finish()
		{
			if (isComplete)
				return;
			isComplete = true;
			Callback.Fire(onUpdate, this);
			Callback.Fire(onComplete, this);
		}

		// back to the very start, as a sequence does on its next loop
		internal void Reset()
		{
			if (startupDone && hasStarted)
				Rewind();
			elapsed = 0f;
			completedLoops = 0;
			isComplete = false;
			hasStarted = false;
		}
	}

	// one callback, with or without parameters
	internal class Callback
	{
		internal TweenDelegate.TweenCallback plain;
		internal TweenDelegate.TweenCallbackWParms withParms;
		internal object[] parms;

		internal static void Fire(Callback c, ABSTweenComponent owner)
		{
			if (c == null)
				return;
			if (c.plain != null)
				c.plain();
			if (c.withParms != null)
				c.withParms(new TweenEvent(owner, c.parms));
		}
	}

	public abstract class ABSTweenComponentParms
	{
		internal string id = "";
		internal int intId = -1;
		internal int loops = 1;
		internal LoopType loopType = LoopType.Restart;
		internal Callback onStart;
		internal Callback onUpdate;
		internal Callback onComplete;

		internal void InitializeOwner(ABSTweenComponent owner)
		{
			owner.id = id;
			owner.intId = intId;
			owner.loopCount = loops;
			owner.loopType = loopType;
			owner.onStart = onStart;
			owner.onUpdate = onUpdate;
			owner.onComplete = onComplete;
		}

		internal static Callback Make(TweenDelegate.TweenCallback f)
		{
			return new Callback { plain = f };
		}

		internal static Callback Make(TweenDelegate.TweenCallbackWParms f, object[] parms)
		{
			return new Callback { withParms = f, parms = parms };
		}
	}
}
