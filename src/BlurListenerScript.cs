/*
 * While the game state is Idle, sends messages to the game object that close the chips list and
 * statistics dialogs.
 */
using UnityEngine;

public class BlurListenerScript : MonoBehaviour {

	public GameObject game;

	public void CloseDialogs () {

		if (GameController.currentGameState == GameController.GameState.Idle) {

			game.SendMessage ("CloseChipsList");
			game.SendMessage ("CloseDialogChipsList");

			game.SendMessage ("CloseStatistics");
			game.SendMessage ("CloseDialogStatistics");
			
		}
		
	}
	
}
