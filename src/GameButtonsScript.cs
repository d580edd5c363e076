/*
 * Forwards UI button presses to the game object as named messages and advances two tutorial steps.
 * When highlighting is enabled, it also shows or hides an icon.
 */
using UnityEngine;
using UnityEngine.UI;

public class GameButtonsScript : MonoBehaviour
{
	public GameObject game;

	public bool highlightEnabled;
	public GameObject activeIcon;

	void Start ()
	{
		if(highlightEnabled)
		{
			// With highlighting enabled, the icon starts hidden and is shown only by
			// StartHighlight.
			activeIcon.SetActive(false);
		}
	}

	public void PressedPause ()
	{
		// SendMessage calls the method with this name on every component of the game object.
		game.SendMessage("PressedBtnPause");
	}

	public void PressedPlay ()
	{
		game.SendMessage("PressedBtnPlay");

		// The tutorial step moves from 4 to 5 only after the play message has been sent. Pressing
		// play at any other step leaves it unchanged.
		if(PlayerController.Data.tutorial && PlayerController.Data.tutorialStep == 4)
			PlayerController.Data.tutorialStep = 5;
	}

	public void PressedChips ()
	{
		game.SendMessage("PressedBtnChips");

		if(PlayerController.Data.tutorial && PlayerController.Data.tutorialStep == 1)
			PlayerController.Data.tutorialStep = 2;
	}

	public void PressedRebet ()
	{
		game.SendMessage("PressedBtnRebet");
	}

	public void PressedDouble ()
	{
		game.SendMessage("PressedBtnDouble");
	}

	public void PressedClear ()
	{
		game.SendMessage("PressedBtnClear");
	}

	public void PressedUndo ()
	{
		game.SendMessage("PressedBtnUndo");
	}

	public void PressedYes ()
	{
		game.SendMessage("PressedBtnYes");
	}

	public void PressedNo ()
	{
		game.SendMessage("PressedBtnNo");
	}

	public void PressedStatistics ()
	{
		game.SendMessage("PressedBtnStatistics");
	}

	public void PressedOptions ()
	{
		game.SendMessage("PressedBtnOptions");
	}

	public void PressedShop ()
	{
		game.SendMessage("PressedBtnShop");
	}


	public void PressedChangeLayout ()
	{
		game.SendMessage("PressedBtnChangeLayout");
	}

	public void PressedLuckyWheel ()
	{
		game.SendMessage("PressedBtnLuckyWheel");
	}

	public void StartHighlight ()
	{
		// The Button must sit on this same GameObject; a non-interactable button is never
		// highlighted.
		if(highlightEnabled && gameObject.GetComponent<Button>().interactable)
		{
			activeIcon.SetActive(true);
		}
	}

	public void StopHighlight ()
	{
		if(highlightEnabled)
		{
			activeIcon.SetActive(false);
		}
	}
}
