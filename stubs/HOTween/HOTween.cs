// Stand-in for HOTween's HOTween: creates tweens and advances them on the engine clock from a hidden object kept across scenes.
using System.Collections.Generic;
using Holoville.HOTween.Core;
using UnityEngine;

namespace Holoville.HOTween
{
	public class HOTween : MonoBehaviour
	{
		public static bool showPathGizmos;

		static readonly List<ABSTweenComponent> tweens = new List<ABSTweenComponent>();
		static HOTween runner;
		static bool hooked;

		public static Tweener To(object p_target, float p_duration, string p_propName, object p_endVal)
		{
			return To(p_target, p_duration, new TweenParms().Prop(p_propName, p_endVal));
		}

		public static Tweener To(object p_target, float p_duration, TweenParms p_parms)
		{
			Tweener tw = new Tweener(p_target, p_duration, p_parms);
			AddTween(tw);
			return tw;
		}

		public static int Complete(string p_id)
		{
			return Each(tw => tw.id == p_id, tw => tw.Complete());
		}

		public static int Complete(int p_intId)
		{
			return Each(tw => tw.intId == p_intId, tw => tw.Complete());
		}

		public static int Complete(IHOTweenComponent p_tween)
		{
			return Each(tw => tw == p_tween, tw => tw.Complete());
		}

		public static int Kill(string p_id)
		{
			return Each(tw => tw.id == p_id, KillTween);
		}

		static void KillTween(ABSTweenComponent tw)
		{
			tw.isKilled = true;
			tweens.Remove(tw);
		}

		static int Each(System.Predicate<ABSTweenComponent> match, System.Action<ABSTweenComponent> action)
		{
			int count = 0;
			foreach (ABSTweenComponent tw in tweens.ToArray())
			{
				if (tw.isKilled || !match(tw))
					continue;
				action(tw);
				if (tw.isComplete)
					tweens.Remove(tw);
				count++;
			}
			return count;
		}

		internal static void AddTween(ABSTweenComponent tw)
		{
			if (!hooked)
			{
				hooked = true;
				Player.OnReset += delegate()
				{
					tweens.Clear();
					runner = null;
				};
			}
			if (runner == null)
			{
				GameObject go = new GameObject("HOTween");
				DontDestroyOnLoad(go);
				runner = go.AddComponent<HOTween>();
			}
			tweens.Add(tw);
		}

		internal static void RemoveTween(ABSTweenComponent tw)
		{
			tweens.Remove(tw);
		}

		void LateUpdate()
		{
			if (runner != this)
				return;
			float dt = Time.deltaTime;
			foreach (ABSTweenComponent tw in tweens.ToArray())
			{
				if (tw.isKilled || tw.isPaused || !tweens.Contains(tw))
					continue;
				if (tw.TargetLost)
					KillTween(tw);
				else if (tw.Step(dt))
					tweens.Remove(tw);
			}
		}
	}
}
