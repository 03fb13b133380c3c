// Stand-in for the maker's GameObject extension FadeIn: the object's renderers shown, its sprites and texts faded in from clear
using Holoville.HOTween;
using UnityEngine;

namespace PriveLio
{
	public static class GameObjectExtension
	{
		public static void FadeIn(this GameObject go, float duration)
		{
			foreach (Renderer r in go.GetComponentsInChildren<Renderer>(true)) r.enabled = true;
			foreach (tk2dBaseSprite s in go.GetComponentsInChildren<tk2dBaseSprite>(true)) Fade(s, s.color, duration);
			foreach (tk2dTextMesh t in go.GetComponentsInChildren<tk2dTextMesh>(true)) Fade(t, t.color, duration);
		}

		static void Fade(object target, Color end, float duration)
		{
			end.a = 1f;
			Color start = end;
			start.a = 0f;
			if (target is tk2dBaseSprite) ((tk2dBaseSprite)target).color = start;
			else ((tk2dTextMesh)target).color = start;
			HOTween.To(target, duration, "color", end);
		}
	}
}
