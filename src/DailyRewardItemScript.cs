/*
 * Forwards highlight, stop-highlight and press events for one daily reward item to the game
 * object, tagged with its id.
 */
using UnityEngine;

public class DailyRewardItemScript : MonoBehaviour {

	public GameObject game;
	public int id;

	public void StartHighlight () {
	
		game.SendMessage ("StartHighlightDailyRewardItem", id);	

	}	

	public void StopHighlight () {
		
		game.SendMessage ("StopHighlightDailyRewardItem", id);	
		
	}

	public void PressedItem () {
	
		game.SendMessage ("PressedDailyRewardItem", id);	

	}
	
}
