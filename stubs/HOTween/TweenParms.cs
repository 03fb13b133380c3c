// Stand-in for HOTween's TweenParms: the properties, id, ease and callbacks of a tweener.
using System.Collections.Generic;
using Holoville.HOTween.Core;

namespace Holoville.HOTween
{
	public class TweenParms : ABSTweenComponentParms
	{
		internal class PropData
		{
			public string name;
			public object endValOrPlugin;
			public bool isRelative;
		}

		internal readonly List<PropData> props = new List<PropData>();
		internal EaseType easeType = EaseType.Linear;

		public TweenParms Prop(string p_propName, object p_endValOrPlugin)
		{
			return Prop(p_propName, p_endValOrPlugin, false);
		}

		public TweenParms Prop(string p_propName, object p_endValOrPlugin, bool p_isRelative)
		{
			props.Add(new PropData { name = p_propName, endValOrPlugin = p_endValOrPlugin, isRelative = p_isRelative });
			return this;
		}

		public TweenParms Id(string p_id)
		{
			id = p_id;
			return this;
		}

		public TweenParms IntId(int p_intId)
		{
			intId = p_intId;
			return this;
		}

		public TweenParms Ease(EaseType p_easeType)
		{
			easeType = p_easeType;
			return this;
		}

		public TweenParms OnStart(TweenDelegate.TweenCallback p_function)
		{
			onStart = Make(p_function);
			return this;
		}

		public TweenParms OnStart(TweenDelegate.TweenCallbackWParms p_function, params object[] p_funcParms)
		{
			onStart = Make(p_function, p_funcParms);
			return this;
		}

		public TweenParms OnUpdate(TweenDelegate.TweenCallback p_function)
		{
			onUpdate = Make(p_function);
			return this;
		}

		public TweenParms OnComplete(TweenDelegate.TweenCallback p_function)
		{
			onComplete = Make(p_function);
			return this;
		}
	}
}
