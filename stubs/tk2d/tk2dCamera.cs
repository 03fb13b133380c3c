// Stand-in for tk2d's tk2dCamera: the screen's extents in world units, from the screen size and the camera's orthographic size.
using UnityEngine;

[RequireComponent(typeof(Camera))]
public class tk2dCamera : MonoBehaviour
{
	public Rect ScreenExtents
	{
		get
		{
			Camera cam = GetComponent<Camera>();
			float height = (cam != null ? cam.orthographicSize : 6.4f) * 2.0f;
			float width = Screen.height > 0 ? height * Screen.width / Screen.height : height;
			return new Rect(-width * 0.5f, -height * 0.5f, width, height);
		}
	}
}
