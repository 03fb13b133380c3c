/*
 * Classifies a swipe into one of four directions. Init records the start point and time, and
 * CheckDirection measures from that point, keeping the first direction found until Init runs
 * again.
 */
using UnityEngine;

public static class Direction 
{
	static FLIPDIRECTION direction;
	static Vector3 initPosition;
	static float initClickTime;
	static float intervalLength = 0.5f;
	
	public static void Init(Vector3 position)
	{
		direction = FLIPDIRECTION.NONE;
		initPosition = position;
		initClickTime = Time.realtimeSinceStartup;
	}
	
	public static FLIPDIRECTION CheckDirection(Vector3 position)
	{
		if(direction == FLIPDIRECTION.NONE)
		{
			
			float hor = Mathf.Pow(initPosition.x - position.x, 2);
			float ver = Mathf.Pow(initPosition.y - position.y, 2);	
			float len = Mathf.Sqrt(hor + ver);	
			float sec = Time.realtimeSinceStartup - initClickTime;
			
			
			// A direction is chosen only once the move passes 0.5 units within one second. For
			// example, from (0,0) to (0.6,0.2): hor 0.36 ≥ ver 0.04 and len ≈ 0.63, and x grew, so
			// the result is RIGHT.
			if(len > intervalLength && sec <= 1f)
			{
				if(hor >= ver)
				{
					if(initPosition.x > position.x)
						direction = FLIPDIRECTION.LEFT;
					else
						direction = FLIPDIRECTION.RIGHT;
				}
				else
				{
					if(initPosition.y > position.y)
						direction = FLIPDIRECTION.DOWN;
					else
						direction = FLIPDIRECTION.UP;				
				}		
			}
		}		
		return direction;
	}
	
}
