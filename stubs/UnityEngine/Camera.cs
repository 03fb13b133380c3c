// Stand-in for Unity's Camera: an orthographic camera turning screen pixels (Screen.width x Screen.height) into world units and back.
namespace UnityEngine
{
	public sealed class Camera : Behaviour
	{
		public bool orthographic = true;
		public float orthographicSize = 6.4f;
		public float nearClipPlane = 0.3f;
		public float depth;

		// the enabled camera tagged MainCamera, else the first enabled camera
		public static Camera main
		{
			get
			{
				Camera first = null;
				foreach (GameObject go in Engine.objects.ToArray())
				{
					if (go.destroyed || !go.activeInHierarchy)
					{
						continue;
					}
					Camera cam = go.GetComponent<Camera>();
					if (cam != null && cam.enabled)
					{
						if (go.tag == "MainCamera")
						{
							return cam;
						}
						if (first == null)
						{
							first = cam;
						}
					}
				}
				return first;
			}
		}

		float UnitsPerPixel { get { return 2f * orthographicSize / Screen.height; } }

		public Vector3 ScreenToWorldPoint(Vector3 position)
		{
			Vector3 eye = transform.position;
			return new Vector3(
				eye.x + (position.x - Screen.width / 2f) * UnitsPerPixel,
				eye.y + (position.y - Screen.height / 2f) * UnitsPerPixel,
				eye.z + position.z);
		}

		public Vector3 WorldToScreenPoint(Vector3 position)
		{
			Vector3 eye = transform.position;
			return new Vector3(
				(position.x - eye.x) / UnitsPerPixel + Screen.width / 2f,
				(position.y - eye.y) / UnitsPerPixel + Screen.height / 2f,
				position.z - eye.z);
		}

		public Ray ScreenPointToRay(Vector3 position)
		{
			return new Ray(ScreenToWorldPoint(new Vector3(position.x, position.y, nearClipPlane)), Vector3.forward);
		}
	}
}
