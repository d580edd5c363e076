/*
 * Returns main-camera screen x positions that sit several view widths off the left or right edge,
 * or at the left edge, and uses larger offsets on shorter screens.
 */
using UnityEngine;

public class FloatingLabel
{
	private static float POSITION_OUT = 2.0f;
	private static float POSITION_OUT_JP5mini = 4.0f;
	private static float POSITION_OUT_800x480 = 3.0f;

	public static float GetLeftPosX()
	{
		float posConv = 0f;
		Vector3 srcPos = new Vector3 (-POSITION_OUT, 1f, 1f);

		// Screens up to 272 pixels high get an offset of 4 view widths, those up to 480 get 3, and
		// taller screens get 2; for example, a 480-high screen yields viewport x -3.
		if (Screen.height <= 272) {
			srcPos = new Vector3 (-POSITION_OUT_JP5mini, 1f, 1f);
		} else if (Screen.height <= 480) {
				srcPos = new Vector3 (-POSITION_OUT_800x480, 1f, 1f);
		}

		posConv = Camera.main.ViewportToScreenPoint (srcPos).x;

		return posConv;
	}

	public static float GetRightPosX()
	{
		float posConv = 0f;
		Vector3 srcPos = new Vector3 (POSITION_OUT, 1f, 1f);

		if (Screen.height <= 272) {
			srcPos = new Vector3 (POSITION_OUT_JP5mini, 1f, 1f);
		} else if (Screen.height <= 480) {
			srcPos = new Vector3 (POSITION_OUT_800x480, 1f, 1f);
		}

		posConv = Camera.main.ViewportToScreenPoint (srcPos).x;

		return posConv;
	}

	public static float GetCenterPosX()
	{
		float posConv = 0f;
		Vector3 srcPos = new Vector3 (0f, 1f, 1f);

		// Viewport x 0 maps to the left edge of the main camera's pixel area.
		posConv = Camera.main.ViewportToScreenPoint (srcPos).x;

		return posConv;
	}
}
