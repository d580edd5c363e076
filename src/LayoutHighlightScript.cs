/*
 * Marks a highlight image with its shape, which LayoutPositionScript reads in Start to choose the
 * matching atlas sprite.
 */
using UnityEngine;

public class LayoutHighlightScript : MonoBehaviour
{
	public enum HighlightType
	{
		Zero,
		Number,
		GroupLine,
		GroupLongLine,
		GroupMedium,
		GroupBig,

		French0,
		French3,
		French5,
		French8,
		French10,
		French11,
		French23,
		French26,
		French30,
		French32,
		French35,
		FrenchMiddle,
	}

	public HighlightType currentHighlightType = HighlightType.Number;
}
