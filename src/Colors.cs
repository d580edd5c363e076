/*
 * Static colour triples, plus COLOR_DEFINITIONS, which holds the same array objects in order, so
 * editing DARK_FONT also changes COLOR_DEFINITIONS[0].
 */
using UnityEngine;

public class Colors
{
    public static float[] DARK_FONT = { 240, 224, 215 };
    public static float[] LIGHT_FONT = { 254, 252, 249 };
    public static float[] DARK_FONT2 = { 107, 83, 66 };
    public static float[] DARK_FONT3 = { 85, 63, 47 };
    public static float[] DARK_FONT_ACTIVE_BTN = { 84, 62, 46 };

    public static float[][] COLOR_DEFINITIONS = { DARK_FONT, LIGHT_FONT, DARK_FONT2, DARK_FONT3, DARK_FONT_ACTIVE_BTN };

}
