// Stand-in for Unity's MonoBehaviour and its yield instructions: coroutines, Invoke by name and the lifecycle calls (run by Engine).
using System;
using System.Collections;

namespace UnityEngine
{
	public class MonoBehaviour : Behaviour
	{
		internal bool awoken;
		internal bool live;
		internal bool started;

		internal void AwakeAndEnable()
		{
			if (!awoken)
			{
				awoken = true;
				Engine.CallLifecycle(this, Lifecycle.Awake);
			}
			if (!destroyed && enabledValue && !live && gameObject.activeInHierarchy)
			{
				live = true;
				Engine.CallLifecycle(this, Lifecycle.OnEnable);
			}
		}

		internal void Disable()
		{
			if (live)
			{
				live = false;
				Engine.CallLifecycle(this, Lifecycle.OnDisable);
			}
		}

		internal override void OnEnabledChanged()
		{
			if (!awoken || destroyed)
			{
				return;
			}
			if (enabledValue)
			{
				AwakeAndEnable();
			}
			else
			{
				Disable();
			}
		}

		public Coroutine StartCoroutine(IEnumerator routine) { return Engine.StartCoroutine(this, routine, null); }

		public Coroutine StartCoroutine(string methodName) { return StartCoroutine(methodName, null); }

		public Coroutine StartCoroutine(string methodName, object value)
		{
			IEnumerator routine = Engine.CallCoroutineMethod(this, methodName, value);
			return routine == null ? null : Engine.StartCoroutine(this, routine, methodName);
		}

		public void StopCoroutine(Coroutine routine)
		{
			if (routine != null && routine.owner == this)
			{
				Engine.StopCoroutine(routine);
			}
		}

		public void StopCoroutine(IEnumerator routine)
		{
			foreach (Coroutine c in Engine.coroutines.ToArray())
			{
				if (c.owner == this && c.routine == routine)
				{
					Engine.StopCoroutine(c);
				}
			}
		}

		public void StopCoroutine(string methodName)
		{
			foreach (Coroutine c in Engine.coroutines.ToArray())
			{
				if (c.owner == this && c.methodName == methodName)
				{
					Engine.StopCoroutine(c);
				}
			}
		}

		public void StopAllCoroutines()
		{
			foreach (Coroutine c in Engine.coroutines.ToArray())
			{
				if (ReferenceEquals(c.owner, this))
				{
					Engine.StopCoroutine(c);
				}
			}
		}

		public void Invoke(string methodName, float time)
		{
			Engine.invokes.Add(new InvokeTimer { owner = this, methodName = methodName, due = Engine.time + time });
		}
	}

	class InvokeTimer
	{
		internal MonoBehaviour owner;
		internal string methodName;
		internal double due;
	}

	public class YieldInstruction
	{
	}

	public sealed class Coroutine : YieldInstruction
	{
		internal MonoBehaviour owner;
		internal IEnumerator routine;
		internal string methodName;
		internal bool done;
		internal object waitingFor;
		internal int resumeFrame;
		internal double resumeTime;
		internal bool endOfFrame;
		internal int endFrame;

		internal Coroutine()
		{
		}
	}

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal float seconds;

		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public sealed class WaitForEndOfFrame : YieldInstruction
	{
	}

	public abstract class CustomYieldInstruction : IEnumerator
	{
		public abstract bool keepWaiting { get; }

		public object Current { get { return null; } }
		public bool MoveNext() { return keepWaiting; }
		public virtual void Reset() { }
	}

	public class AsyncOperation : YieldInstruction
	{
		internal bool done;

		public bool isDone { get { return done; } }
	}
}
