using UnityEngine;

// Turns the mouse (or a finger) into the board's input events.
public class InputManager : MonoBehaviour
{
	public delegate void MouseEvent(Vector3 mousePosition);

	public static event MouseEvent onMouseDown;
	public static event MouseEvent onMouseDrag;

	void Update()
	{
		if (Input.GetMouseButtonDown(0))
		{
			if (onMouseDown != null)
			{
				onMouseDown(Input.mousePosition);
			}
		}
		else if (Input.GetMouseButton(0))
		{
			if (onMouseDrag != null)
			{
				onMouseDrag(Input.mousePosition);
			}
		}
	}
}
