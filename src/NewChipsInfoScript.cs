/*
 * Shows the amount of the next chips award and a countdown to newChipsTime, refreshed every frame
 * from PlayerController.Data. Just before the wait ends it cancels the scheduled Android
 * notification and clears its saved id. Once the time has passed it asks the game object to hide
 * this panel.
 */
using UnityEngine;
using UnityEngine.UI;

public class NewChipsInfoScript : MonoBehaviour {

	public GameObject game;

	public GameObject objNewChipsValue;
	public GameObject objNewChipsTime;

	Text textNewChipsValue;
	Text textNewChipsTime;

	bool activeNewChipsInfo;
	bool activeNotification;

	void Awake(){
		textNewChipsValue = objNewChipsValue.GetComponent<Text>();
		textNewChipsTime = objNewChipsTime.GetComponent<Text>();
	}

	void Start (){
		if (Screen.height <= 272) {
			Vector3 positionChange = new Vector3(gameObject.transform.localPosition.x, gameObject.transform.localPosition.y + 29f, gameObject.transform.localPosition.z);
			gameObject.transform.localPosition = positionChange;
		}
		textNewChipsValue.text = Format.GetFormattedMoney(Chips.NEW_CHIPS);
		textNewChipsTime.text = Format.GetFormattedTime(PlayerController.Data.newChipsTime);
		activeNewChipsInfo = false;
		activeNotification = false;
	}
	
	void Update (){
		// Both values are DateTime ticks of 100 ns, so this branch runs while the wait is still
		// going.
		if (PlayerController.Data.newChipsTime > System.DateTime.Now.Ticks) {
			textNewChipsTime.text = Format.GetFormattedTime(PlayerController.Data.newChipsTime);
			if(Notifications.NOTIF_ENABLED){
				long timeRemaining = PlayerController.Data.newChipsTime - System.DateTime.Now.Ticks;
				// 5,000,000 ticks is 0.5 s. The cancel runs only if the flag was set while more
				// time remained, and clearing the flag keeps it from repeating.
				if(timeRemaining < 5000000){
					if(activeNotification){
						activeNotification = false;
						Assets.SimpleAndroidNotifications.NotificationManager.Cancel(PlayerController.Data.notificationIdNewChips);
						PlayerController.Data.resultSession = 0;
						PlayerController.Data.notificationIdNewChips = -1;
						PlayerController.Save();
					}
				}
				else{
					if(!activeNotification){
						activeNotification = true;
					}
				}
			}
			if (!activeNewChipsInfo) {
				activeNewChipsInfo = true;
			}
		}
		else {
			// The flag makes HideNewChipsInfo go out once; if the time had already passed at
			// Start, the flag was never set and no message is sent.
			if(activeNewChipsInfo){
				activeNewChipsInfo = false;
				game.SendMessage("HideNewChipsInfo");
			}
		}
	}
}
