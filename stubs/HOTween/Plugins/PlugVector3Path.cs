// Stand-in for HOTween's PlugVector3Path: moves a Vector3 along a path of points at an even speed.
using System.Collections.Generic;
using UnityEngine;

namespace Holoville.HOTween.Plugins
{
	public class PlugVector3Path
	{
		readonly Vector3[] path;
		readonly bool isRelative;
		List<Vector3> points;
		float[] lengths;
		float totalLength;

		public PlugVector3Path(Vector3[] p_path, PathType p_type) : this(p_path, false, p_type)
		{
		}

		public PlugVector3Path(Vector3[] p_path, bool p_isRelative, PathType p_type)
		{
			path = p_path;
			isRelative = p_isRelative;
		}

		// the path starts from the current value: a relative path is moved onto it, an absolute one gets it as its first point
		internal void Startup(Vector3 start)
		{
			points = new List<Vector3>();
			if (path.Length == 0)
				points.Add(start);
			else if (isRelative)
			{
				Vector3 diff = new Vector3(path[0].x - start.x, path[0].y - start.y, path[0].z - start.z);
				foreach (Vector3 p in path)
					points.Add(new Vector3(p.x - diff.x, p.y - diff.y, p.z - diff.z));
			}
			else
			{
				if (Distance(start, path[0]) > 0.0001f)
					points.Add(start);
				points.AddRange(path);
			}
			lengths = new float[points.Count];
			totalLength = 0f;
			for (int i = 1; i < points.Count; ++i)
			{
				totalLength += Distance(points[i - 1], points[i]);
				lengths[i] = totalLength;
			}
		}

		internal Vector3 GetPoint(float t)
		{
			if (points.Count == 1 || totalLength <= 0f || t >= 1f)
				return points[points.Count - 1];
			if (t <= 0f)
				return points[0];
			float at = t * totalLength;
			for (int i = 1; i < points.Count; ++i)
			{
				if (at <= lengths[i])
				{
					float seg = lengths[i] - lengths[i - 1];
					float k = seg > 0f ? (at - lengths[i - 1]) / seg : 1f;
					Vector3 a = points[i - 1];
					Vector3 b = points[i];
					return new Vector3(a.x + (b.x - a.x) * k, a.y + (b.y - a.y) * k, a.z + (b.z - a.z) * k);
				}
			}
			return points[points.Count - 1];
		}

		static float Distance(Vector3 a, Vector3 b)
		{
			float x = a.x - b.x, y = a.y - b.y, z = a.z - b.z;
			return (float)System.Math.Sqrt(x * x + y * y + z * z);
		}
	}
}
