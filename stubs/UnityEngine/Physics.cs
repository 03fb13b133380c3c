// Stand-in for Unity's physics queries: Ray, RaycastHit, Collider, BoxCollider and Physics.Raycast against box colliders.
using System;

namespace UnityEngine
{
	public struct Ray
	{
		Vector3 m_Origin;
		Vector3 m_Direction;

		public Ray(Vector3 origin, Vector3 direction)
		{
			m_Origin = origin;
			m_Direction = direction.normalized;
		}

		public Vector3 origin { get { return m_Origin; } set { m_Origin = value; } }
		public Vector3 direction { get { return m_Direction; } set { m_Direction = value.normalized; } }
		public Vector3 GetPoint(float distance) { return m_Origin + m_Direction * distance; }
		public override string ToString() { return "Origin: " + m_Origin + ", Dir: " + m_Direction; }
	}

	public struct RaycastHit
	{
		Collider m_Collider;
		Vector3 m_Point;
		float m_Distance;

		internal RaycastHit(Collider collider, Vector3 point, float distance)
		{
			m_Collider = collider;
			m_Point = point;
			m_Distance = distance;
		}

		public Collider collider { get { return m_Collider; } }
		public Transform transform { get { return m_Collider == null ? null : m_Collider.transform; } }
		public Vector3 point { get { return m_Point; } }
		public float distance { get { return m_Distance; } }
	}

	public class Collider : Component
	{
		public bool enabled = true;

		internal virtual bool Intersect(Ray ray, out float distance)
		{
			distance = 0f;
			return false;
		}
	}

	public sealed class BoxCollider : Collider
	{
		public Vector3 center = Vector3.zero;
		public Vector3 size = Vector3.one;

		// the world box: transform position + center, size times the lossy scale (rotation left out)
		internal override bool Intersect(Ray ray, out float distance)
		{
			Vector3 scale = transform.lossyScale;
			Vector3 mid = transform.position + Vector3.Scale(center, scale);
			Vector3 half = Vector3.Scale(size, scale) * 0.5f;
			float tMin = float.NegativeInfinity;
			float tMax = float.PositiveInfinity;
			distance = 0f;
			for (int i = 0; i < 3; i++)
			{
				float o = ray.origin[i];
				float d = ray.direction[i];
				float lo = mid[i] - Math.Abs(half[i]);
				float hi = mid[i] + Math.Abs(half[i]);
				if (Math.Abs(d) < 1e-8f)
				{
					if (o < lo || o > hi)
					{
						return false;
					}
					continue;
				}
				float t1 = (lo - o) / d;
				float t2 = (hi - o) / d;
				tMin = Math.Max(tMin, Math.Min(t1, t2));
				tMax = Math.Min(tMax, Math.Max(t1, t2));
			}
			if (tMax < tMin || tMax < 0f)
			{
				return false;
			}
			distance = Math.Max(tMin, 0f);
			return true;
		}
	}

	public static class Physics
	{
		// the nearest active, enabled collider on the ray
		public static bool Raycast(Ray ray, out RaycastHit hitInfo)
		{
			hitInfo = default(RaycastHit);
			bool found = false;
			float best = float.PositiveInfinity;
			foreach (GameObject go in Engine.objects.ToArray())
			{
				if (go.destroyed || !go.activeInHierarchy)
				{
					continue;
				}
				foreach (Collider c in go.GetComponents<Collider>())
				{
					float distance;
					if (c.enabled && c.Intersect(ray, out distance) && distance <= best)
					{
						best = distance;
						hitInfo = new RaycastHit(c, ray.GetPoint(distance), distance);
						found = true;
					}
				}
			}
			return found;
		}
	}
}
