/*
 * Each instance is one touch spot on the betting layout. In Start it assigns every linked
 * highlight image the atlas sprite that matches that image's HighlightType. PlaceChipOnPosition
 * picks one of LayoutScript's Create methods from betType and the bet fields. HighlightPositions
 * and StopHighlightPositions turn the highlight objects on or off and show or hide the temporary
 * chip. Every public action first checks layoutScript.IsBlockedLayoutChange and does nothing while
 * the layout is blocked. They also use layoutScript, so Start must already have run.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.U2D;

public class LayoutPositionScript : MonoBehaviour
{
	[SerializeField]
	public SpriteAtlas atlasHighlights;

	/// <summary>
	/// Must carry a LayoutScript component, which is fetched in Start.
	/// </summary>
	public GameObject game;
	private LayoutScript layoutScript;
	/// <summary>
	/// Decides which of the following fields are read: InsideBet uses insideBet together with the
	/// field for that kind, and OutsideBet uses only outsideBet.
	/// </summary>
	public Bets.BetType betType;

	public Bets.InsideBet insideBet;
	/// <summary>
	/// Read only for the OneNumber inside bet.
	/// </summary>
	public int number = -1;

	public Bets.OutsideBet outsideBet;
	/// <summary>
	/// Decides whether twoNumbersHorizontal or twoNumbersVertical is passed on; the other field is
	/// ignored.
	/// </summary>
	public Bets.TwoNumbers twoNumbers;
	public Bets.TwoNumbersHorizontal twoNumbersHorizontal;
	public Bets.TwoNumbersVertical twoNumbersVertical;
	public Bets.ThreeNumbers threeNumbers;
	public Bets.FourNumbers fourNumbers;
	public Bets.SixNumbers sixNumbers;
	public Bets.Trio trio;

	/// <summary>
	/// Each entry must have both an Image and a LayoutHighlightScript component, because Start
	/// reads both.
	/// </summary>
	public GameObject[] highlightedObject;
	private Image[] imageHighlight;

	private Transform transf;

	// Use this for initialization
	void Start ()
	{
		layoutScript = game.GetComponent<LayoutScript>();
		transf = GetComponent<Transform>();
		imageHighlight = new Image[highlightedObject.Length];
		for (int i = 0; i < highlightedObject.Length; i++)
		{
			imageHighlight[i] = highlightedObject[i].GetComponent<Image>();
			LayoutHighlightScript layoutHighlightScript = highlightedObject[i].GetComponent<LayoutHighlightScript>();
			// Every HighlightType maps to one sprite name in atlasHighlights; the default branch
			// leaves the Image's existing sprite unchanged.
			switch (layoutHighlightScript.currentHighlightType)
			{
				case LayoutHighlightScript.HighlightType.Zero:
					imageHighlight[i].sprite = atlasHighlights.GetSprite("zero-light");
					break;
				case LayoutHighlightScript.HighlightType.Number:
					imageHighlight[i].sprite = atlasHighlights.GetSprite("square-light");
					break;
				case LayoutHighlightScript.HighlightType.GroupLine:
					imageHighlight[i].sprite = atlasHighlights.GetSprite("square-light-dlhy");
					break;
				case LayoutHighlightScript.HighlightType.GroupLongLine:
					imageHighlight[i].sprite = atlasHighlights.GetSprite("square-light-velmi-dlhy");
					break;
				case LayoutHighlightScript.HighlightType.GroupMedium:
					imageHighlight[i].sprite = atlasHighlights.GetSprite("square-light-stredny");
					break;
				case LayoutHighlightScript.HighlightType.GroupBig:
					imageHighlight[i].sprite = atlasHighlights.GetSprite("square-light-velky");
					break;

				case LayoutHighlightScript.HighlightType.French0:
					imageHighlight[i].sprite = atlasHighlights.GetSprite("french-bet-light-0");
					break;
				case LayoutHighlightScript.HighlightType.French3:
					imageHighlight[i].sprite = atlasHighlights.GetSprite("french-bet-light-3");
					break;
				case LayoutHighlightScript.HighlightType.French5:
					imageHighlight[i].sprite = atlasHighlights.GetSprite("french-bet-light-5");
					break;
				case LayoutHighlightScript.HighlightType.French8:
					imageHighlight[i].sprite = atlasHighlights.GetSprite("french-bet-light-8");
					break;
				case LayoutHighlightScript.HighlightType.French10:
					imageHighlight[i].sprite = atlasHighlights.GetSprite("french-bet-light-10");
					break;
				case LayoutHighlightScript.HighlightType.French11:
					imageHighlight[i].sprite = atlasHighlights.GetSprite("french-bet-light-11");
					break;
				case LayoutHighlightScript.HighlightType.French23:
					imageHighlight[i].sprite = atlasHighlights.GetSprite("french-bet-light-23");
					break;
				case LayoutHighlightScript.HighlightType.French26:
					imageHighlight[i].sprite = atlasHighlights.GetSprite("french-bet-light-26");
					break;
				case LayoutHighlightScript.HighlightType.French30:
					imageHighlight[i].sprite = atlasHighlights.GetSprite("french-bet-light-30");
					break;
				case LayoutHighlightScript.HighlightType.French32:
					imageHighlight[i].sprite = atlasHighlights.GetSprite("french-bet-light-32");
					break;
				case LayoutHighlightScript.HighlightType.French35:
					imageHighlight[i].sprite = atlasHighlights.GetSprite("french-bet-light-35");
					break;
				case LayoutHighlightScript.HighlightType.FrenchMiddle:
					imageHighlight[i].sprite = atlasHighlights.GetSprite("french-bet-light-middle");
					break;
				default:
					break;
			}
		}
	}

	public void PlaceChipOnPosition()
	{
		// While the layout is blocked, nothing happens here: no chip is created and no highlight
		// is cleared.
		if ( ! layoutScript.IsBlockedLayoutChange() )
		{
			// Take care of InsideBets (bets inside a table interior).
			if (betType == Bets.BetType.InsideBet)
			{
				// Find out what exact InsideBet have hit.
				switch (insideBet)
				{
					// Take care of OneNumber:
					case Bets.InsideBet.OneNumber:
						{
							// Put a chip on the layout.
							layoutScript.CreateInsideBetOneNumber(transf, number);
						}
						break;

					// Take care of TwoNumbers:
					case Bets.InsideBet.TwoNumbers:
						{
							// If twoNumbers is neither Horizontal nor Vertical, no chip is placed.
							if (twoNumbers == Bets.TwoNumbers.Horizontal)
							{
								layoutScript.CreateInsideBetTwoNumbersHorizontal(transf, twoNumbersHorizontal);
							}
							else
							if (twoNumbers == Bets.TwoNumbers.Vertical)
							{
								layoutScript.CreateInsideBetTwoNumbersVertical(transf, twoNumbersVertical);
							}
						}
						break;

					// Take care of ThreeNumbers:
					case Bets.InsideBet.ThreeNumbers:
						{
							layoutScript.CreateInsideBetThreeNumbers(transf, threeNumbers);
						}
						break;

					// Take care of FourNumbers:
					case Bets.InsideBet.FourNumbers:
						{
							layoutScript.CreateInsideBetFourNumbers(transf, fourNumbers);
						}
						break;

					// Take care of SixNumbers:
					case Bets.InsideBet.SixNumbers:
						{
							layoutScript.CreateInsideBetSixNumbers(transf, sixNumbers);
						}
						break;

					// Take care of Trio:
					case Bets.InsideBet.Trio:
						{
							layoutScript.CreateInsideBetTrio(transf, trio);
						}
						break;

					// Take care of FirstFour:
					case Bets.InsideBet.FirstFour:
						{
							// FirstFour needs no extra field; only the position is passed.
							layoutScript.CreateInsideBetFirstFour(transf);
						}
						break;

					default:
						break;
				}

			}
			else if (betType == Bets.BetType.OutsideBet)
			{
				// For any betType other than InsideBet or OutsideBet, no Create method is called.
				layoutScript.CreateOutsideBet(transf, outsideBet);
			}
			// In tutorial mode the highlights and the temporary chip are removed as soon as a chip
			// is placed; otherwise they stay until StopHighlightPositions is called.
			if (PlayerController.Data.tutorial)
			{
				StopHighlightPositions();
			}
		}
	}

	public void HighlightPositions()
	{
		if ( ! layoutScript.IsBlockedLayoutChange() )
		{
			foreach (GameObject obj in highlightedObject)
			{
				// Shows every linked highlight at once, so one touch spot can light several table
				// areas.
				obj.SetActive(true);
			}
			// Get related chip opacity.
			SetTempChip();
		}
	}

	public void StopHighlightPositions()
	{
		if ( ! layoutScript.IsBlockedLayoutChange() )
		{
			foreach (GameObject obj in highlightedObject)
			{
				obj.SetActive(false);
			}
			// Hide temporary chip.
			HideTempChip();
		}
	}

	/// <summary>
	/// Sets temporary chip above the touched insidebet menu.
	/// </summary>
	public void SetTempChip()
	{
		if ( ! layoutScript.IsBlockedLayoutChange() )
		{
			// SendMessage calls SetTempChip by name on the components of the LayoutScript's
			// GameObject; with the default options, Unity logs an error if no component has that
			// method.
			layoutScript.SendMessage("SetTempChip");
		}
	}

	/// <summary>
	/// Hides temporary chip above the touched insidebet menu.
	/// </summary>
	public void HideTempChip()
	{
		if ( ! layoutScript.IsBlockedLayoutChange() )
		{
			// Same by-name call for HideTempChip; it runs only after the layout-block check, like
			// the other actions.
			layoutScript.SendMessage("HideTempChip");
		}
	}
}
