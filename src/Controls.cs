/*
 * Converts fixed viewport x positions, just inside and just outside the left and right screen
 * edges, into world x coordinates for a given camera.
 */
using UnityEngine;

public class Controls
{
	private static float xShiftLeft = 0.07f;
	private static float xShiftRight = 0.065f;

	public static float GetRightInPosX(Camera cam)
	{
		Vector3 srcPos = new Vector3 (1f-xShiftRight, 1f, 0);
		float posConv = cam.ViewportToWorldPoint (srcPos).x;

		return posConv;
	}

	public static float GetLeftInPosX(Camera cam)
	{
		Vector3 srcPos = new Vector3 (xShiftLeft, 1f, 0);
		float posConv = cam.ViewportToWorldPoint (srcPos).x;

		return posConv;
	}

	public static float GetLeftOutPosX(Camera cam)
	{
		// A negative viewport x lies beyond the left edge, here 7% of the view width out.
		Vector3 srcPos = new Vector3 (0f-xShiftLeft, 1f, 0);
		float posConv = cam.ViewportToWorldPoint (srcPos).x;

		return posConv;
	}

	public static float GetRightOutPosX(Camera cam)
	{
		// A viewport x of 1.065 lies 6.5% of the view width past the right edge.
		Vector3 srcPos = new Vector3 (1f+xShiftRight, 1f, 0);
		float posConv = cam.ViewportToWorldPoint (srcPos).x;

		return posConv;
	}
}
