// Stand-in for HOTween's Tweener: moves named properties or fields of a target (Vector3, Vector2, Color, float) over time.
using System;
using System.Collections.Generic;
using System.Reflection;
using Holoville.HOTween.Core;
using Holoville.HOTween.Plugins;
using UnityEngine;

namespace Holoville.HOTween
{
	public class Tweener : ABSTweenComponent
	{
		class Prop
		{
			public string name;
			public object endValOrPlugin;
			public bool isRelative;
			public PropertyInfo property;
			public FieldInfo field;
			public object start;
			public object end;
		}

		readonly object target;
		readonly float duration;
		readonly EaseType easeType;
		readonly List<Prop> props = new List<Prop>();

		internal Tweener(object p_target, float p_duration, TweenParms p_parms)
		{
			target = p_target;
			duration = p_duration;
			p_parms.InitializeOwner(this);
			easeType = p_parms.easeType;
			foreach (TweenParms.PropData p in p_parms.props)
				props.Add(new Prop { name = p.name, endValOrPlugin = p.endValOrPlugin, isRelative = p.isRelative });
		}

		internal override float Duration
		{
			get { return duration; }
		}

		internal override bool TargetLost
		{
			get
			{
				UnityEngine.Object o = target as UnityEngine.Object;
				return target == null || (!ReferenceEquals(o, null) && o == null);
			}
		}

		internal override void Startup()
		{
			if (TargetLost)
				return;
			foreach (Prop p in props)
			{
				for (Type t = target.GetType(); t != null && p.property == null && p.field == null; t = t.BaseType)
				{
					const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
					PropertyInfo pi = t.GetProperty(p.name, flags);
					if (pi != null && pi.CanRead && pi.CanWrite && pi.GetIndexParameters().Length == 0)
						p.property = pi;
					else
						p.field = t.GetField(p.name, flags);
				}
				if (p.property == null && p.field == null)
				{
					Debug.LogWarning("HOTween: " + target.GetType().Name + " has no property or field \"" + p.name + "\"");
					continue;
				}
				p.start = p.property != null ? p.property.GetValue(target, null) : p.field.GetValue(target);
				PlugVector3Path path = p.endValOrPlugin as PlugVector3Path;
				if (path != null)
					path.Startup((Vector3)p.start);
				else
					p.end = p.isRelative ? Add(p.start, p.endValOrPlugin) : Convert(p.endValOrPlugin, p.start);
			}
		}

		internal override void Apply(float t)
		{
			if (TargetLost)
				return;
			float k = duration > 0f ? Ease(easeType, Math.Min(Math.Max(t / duration, 0f), 1f)) : 1f;
			foreach (Prop p in props)
			{
				if (p.property == null && p.field == null)
					continue;
				PlugVector3Path path = p.endValOrPlugin as PlugVector3Path;
				object value = path != null ? path.GetPoint(k) : Lerp(p.start, p.end, k);
				if (p.property != null)
					p.property.SetValue(target, value, null);
				else
					p.field.SetValue(target, value);
			}
		}

		internal override void Render(float from, float to)
		{
			Apply(to);
		}

		internal override void Rewind()
		{
			Apply(0f);
		}

		static float Ease(EaseType e, float t)
		{
			switch (e)
			{
				case EaseType.EaseInQuad:
					return t * t;
				case EaseType.EaseOutQuad:
					return -t * (t - 2f);
				case EaseType.EaseOutBounce:
					if (t < 1f / 2.75f)
						return 7.5625f * t * t;
					if (t < 2f / 2.75f)
					{
						t -= 1.5f / 2.75f;
						return 7.5625f * t * t + 0.75f;
					}
					if (t < 2.5f / 2.75f)
					{
						t -= 2.25f / 2.75f;
						return 7.5625f * t * t + 0.9375f;
					}
					t -= 2.625f / 2.75f;
					return 7.5625f * t * t + 0.984375f;
				default:
					return t;
			}
		}

		static object Lerp(object a, object b, float k)
		{
			if (a is Vector3)
			{
				Vector3 x = (Vector3)a, y = (Vector3)b;
				return new Vector3(x.x + (y.x - x.x) * k, x.y + (y.y - x.y) * k, x.z + (y.z - x.z) * k);
			}
			if (a is Vector2)
			{
				Vector2 x = (Vector2)a, y = (Vector2)b;
				return new Vector2(x.x + (y.x - x.x) * k, x.y + (y.y - x.y) * k);
			}
			if (a is Color)
			{
				Color x = (Color)a, y = (Color)b;
				return new Color(x.r + (y.r - x.r) * k, x.g + (y.g - x.g) * k, x.b + (y.b - x.b) * k, x.a + (y.a - x.a) * k);
			}
			if (a is float)
				return (float)a + ((float)b - (float)a) * k;
			return k >= 1f ? b : a;
		}

		static object Add(object a, object b)
		{
			b = Convert(b, a);
			if (a is Vector3)
			{
				Vector3 x = (Vector3)a, y = (Vector3)b;
				return new Vector3(x.x + y.x, x.y + y.y, x.z + y.z);
			}
			if (a is Vector2)
			{
				Vector2 x = (Vector2)a, y = (Vector2)b;
				return new Vector2(x.x + y.x, x.y + y.y);
			}
			if (a is Color)
			{
				Color x = (Color)a, y = (Color)b;
				return new Color(x.r + y.r, x.g + y.g, x.b + y.b, x.a + y.a);
			}
			if (a is float)
				return (float)a + (float)b;
			return b;
		}

		// the end value in the type of the tweened member
		static object Convert(object value, object like)
		{
			if (like is float && !(value is float))
				return System.Convert.ToSingle(value);
			if (like is Vector2 && value is Vector3)
			{
				Vector3 v = (Vector3)value;
				return new Vector2(v.x, v.y);
			}
			if (like is Vector3 && value is Vector2)
			{
				Vector2 v = (Vector2)value;
				return new Vector3(v.x, v.y, ((Vector3)like).z);
			}
			return value;
		}
	}
}
