/*
 * Checks whether touches fall inside a screen rectangle. The first overload tests every current
 * touch. The second tests only the touch at a given index and returns false when fewer touches
 * exist.
 */
using System;
using UnityEngine;
using System.Linq;

public class TouchHelper
{
	public static bool IsTouchInsideArea(Rect rect)
	{
		bool isTouched = false;

		for (int i = 0; i < Input.touchCount; i++) 
		{
			Vector2 touchPosition = Input.touches[i].position;
			if(rect.Contains (touchPosition))
			{
				isTouched = true;
			}
		}

		return isTouched;
	}

	public static bool IsTouchInsideArea(Rect rect, int touchId)
	{
		bool isTouched = false;

		if(Input.touchCount > touchId)
		{
			Vector2 touchPosition = Input.touches[touchId].position;
			if(rect.Contains (touchPosition))
			{
				isTouched = true;
			}
		}

		return isTouched;
	}
}
