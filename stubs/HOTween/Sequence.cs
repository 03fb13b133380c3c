// Stand-in for HOTween's Sequence: tweens, intervals and callbacks placed on one timeline, played when Play is called.
using System;
using System.Collections.Generic;
using Holoville.HOTween.Core;

namespace Holoville.HOTween
{
	public class Sequence : ABSTweenComponent
	{
		class Item
		{
			public float time;
			public ABSTweenComponent tween;
			public TweenDelegate.TweenCallback callback;
			public bool fired;
		}

		readonly List<Item> items = new List<Item>();
		float duration;

		public Sequence() : this(null)
		{
		}

		public Sequence(SequenceParms p_parms)
		{
			if (p_parms != null)
				p_parms.InitializeOwner(this);
			isPaused = true;
			HOTween.AddTween(this);
		}

		public float Append(IHOTweenComponent p_twMember)
		{
			return Insert(duration, p_twMember);
		}

		public float AppendInterval(float p_duration)
		{
			duration += p_duration;
			return duration;
		}

		public float Insert(float p_time, IHOTweenComponent p_twMember)
		{
			ABSTweenComponent tw = (ABSTweenComponent)p_twMember;
			HOTween.RemoveTween(tw);
			tw.isPaused = false;
			Add(new Item { time = p_time, tween = tw });
			duration = Math.Max(duration, p_time + tw.FullDuration);
			return duration;
		}

		public void InsertCallback(float p_time, TweenDelegate.TweenCallback p_callback)
		{
			Add(new Item { time = p_time, callback = p_callback });
			duration = Math.Max(duration, p_time);
		}

		// kept in time order, in the order given for equal times
		void Add(Item item)
		{
			int i = items.Count;
			while (i > 0 && items[i - 1].time > item.time)
				--i;
			items.Insert(i, item);
		}

		internal override float Duration
		{
			get { return duration; }
		}

		internal override bool TargetLost
		{
			get
			{
				foreach (Item item in items)
					if (item.tween != null && item.tween.TargetLost)
						return true;
				return false;
			}
		}

		// as HOTween does: every tween takes its start values in turn by running to its end, then all go back
		internal override void Startup()
		{
			foreach (Item item in items)
			{
				if (item.tween == null)
					continue;
				item.tween.startupDone = true;
				item.tween.Startup();
				item.tween.Apply(item.tween.Duration);
			}
			for (int i = items.Count - 1; i >= 0; --i)
				if (items[i].tween != null)
					items[i].tween.Apply(0f);
		}

		internal override void Apply(float t)
		{
			if (t <= 0f)
			{
				for (int i = items.Count - 1; i >= 0; --i)
					if (items[i].tween != null)
						items[i].tween.Apply(0f);
				return;
			}
			foreach (Item item in items)
				if (item.tween != null && t >= item.time)
					item.tween.Apply(Math.Min(t - item.time, item.tween.Duration));
		}

		internal override void Render(float from, float to)
		{
			foreach (Item item in items)
			{
				if (isKilled)
					return;
				if (to < item.time)
					continue;
				if (item.callback != null)
				{
					if (!item.fired)
					{
						item.fired = true;
						item.callback();
					}
				}
				else if (!item.tween.isComplete)
					item.tween.Step(to - item.time - item.tween.Position);
			}
		}

		internal override void Rewind()
		{
			for (int i = items.Count - 1; i >= 0; --i)
			{
				items[i].fired = false;
				if (items[i].tween != null)
					items[i].tween.Reset();
			}
		}
	}
}
