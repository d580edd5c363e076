/*
 * Forwards select, hover and hover-end events for one chip to ChipsListScript by message, tagged
 * with chipId.
 */
using UnityEngine;

public class ChipInListScript : MonoBehaviour {

	public GameObject game;
	public GameObject highlight;
	public int chipId;

	private ChipsListScript script;

	void Start () {
	
		// Found in Start, so a call to any of the methods below before Start runs would hit a null
		// script.
		script = game.GetComponent<ChipsListScript> ();

	}

	public void SelectChip () {

		bool sendMsg = false;
		
		// During the tutorial only chip id 2 forwards anything, and every other chip is ignored;
		// the same gate repeats in each method.
		if (PlayerController.Data.tutorial) {
			if (chipId == 2) {
				sendMsg = true;
			}
		} else {
			sendMsg = true;
		}
		
		if (sendMsg) {
			script.SendMessage ("SelectChipInList", chipId);
		}
		
	}

	public void HighlightChip () {
		
		bool sendMsg = false;
		
		if (PlayerController.Data.tutorial) {
			if (chipId == 2) {
				sendMsg = true;
			}
		} else {
			sendMsg = true;
		}
		
		if (sendMsg) {
			script.SendMessage ("HighlightChipInList", chipId);	
		}
		
	}

	public void StopHighlightChip () {
		
		bool sendMsg = false;
		
		if (PlayerController.Data.tutorial) {
			if (chipId == 2) {
				sendMsg = true;
			}
		} else {
			sendMsg = true;
		}
		
		if (sendMsg) {
			script.SendMessage ("StopHighlightChipInList", chipId);
		}
		
	}

}
