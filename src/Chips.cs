/*
 * Static chip constants: win thresholds, starting amounts and the chip denominations.
 */
using UnityEngine;

public class Chips {

	public static int GREAT_WIN_MIN_VALUE = 100000;
	public static int GREAT_WIN_MIN_MULTIPLIER = 6;
	
	public static int NEW_CHIPS = 10000;
	public static int DEFAULT_CHIPS = 3000;
	public static int REWARDED_VIDEO_CHIPS_MULTIPLIER = 3;

	public static int TOTAL_CHIPS_VALUES = 12;

	/// <summary>
	/// Values ascend. ChipsListScript loops to TOTAL_CHIPS_VALUES over this array, so its length
	/// must match.
	/// </summary>
	public static int[] CHIP_VALUE = new int[] { 10, 25, 50, 100, 500, 1000, 5000, 10000, 25000, 50000, 100000, 500000 };

}
