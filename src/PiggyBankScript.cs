/*
 * Keeps the piggy bank. A share of incoming chips is added to a saved balance, and the shown
 * balance counts toward the saved one each frame. Breaking the bank pays the whole balance to the
 * game object and empties it. The button is hidden when the balance is zero at start or after
 * breaking.
 */
using UnityEngine;
using UnityEngine.UI;

public class PiggyBankScript : MonoBehaviour {

	public GameObject game;

	public GameObject piggyBankBtn;
	public GameObject piggyBankBalance;
	Text textPiggyBankBalance;

	int showedPiggyBankBalance;
	
	void Awake (){
		textPiggyBankBalance = piggyBankBalance.GetComponent<Text>();
	}

	void Start (){
		if(PlayerController.Data.piggyBankBalance > 0){
			piggyBankBtn.SetActive(true);
			showedPiggyBankBalance = PlayerController.Data.piggyBankBalance;
			textPiggyBankBalance.text = Format.GetFormattedMoney(showedPiggyBankBalance);
		}
		else{
			piggyBankBtn.SetActive(false);
		}
	}
	
	void Update (){
		if(PlayerController.Data.piggyBankBalance > 0){
			if(showedPiggyBankBalance != PlayerController.Data.piggyBankBalance){
				// Each frame moves the shown value by a tenth of the real balance, at least 1, and
				// clamps it at the target. With a balance of 250 and 0 shown, it rises 25 per
				// frame and reaches 250 in 10 frames.
				int part = PlayerController.Data.piggyBankBalance/10;
				if(part < 1){
					part = 1;
				}
				if(showedPiggyBankBalance < PlayerController.Data.piggyBankBalance){
					showedPiggyBankBalance += part;
					if(showedPiggyBankBalance > PlayerController.Data.piggyBankBalance){
						showedPiggyBankBalance = PlayerController.Data.piggyBankBalance;
					}
				}
				else{
					showedPiggyBankBalance -= part;
					if(showedPiggyBankBalance < PlayerController.Data.piggyBankBalance){
						showedPiggyBankBalance = PlayerController.Data.piggyBankBalance;
					}
				}
				textPiggyBankBalance.text = Format.GetFormattedMoney(showedPiggyBankBalance);
			}
		}
	}

	public void AddChipsToPiggyBank (int value){
		if(value > 0){
			// The added amount is truncated toward zero: 150 at a percentage of 0.1 adds 15.
			PlayerController.Data.piggyBankBalance += (int)(value * PlayerController.Data.piggyBankPercentage);
			PlayerController.Save();
			if(!piggyBankBtn.activeInHierarchy){
				piggyBankBtn.SetActive(true);
			}
		}
	}

	public void SetPiggyBankPercentage(float percentage){
		if(percentage != PlayerController.Data.piggyBankPercentage){
			PlayerController.Data.piggyBankPercentage = percentage;
			PlayerController.Save();
		}
	}

	public void BreakPiggyBank (){
		if(PlayerController.Data.piggyBankBalance > 0){
			game.SendMessage("UpdateBalance", PlayerController.Data.piggyBankBalance);
			PlayerController.Data.piggyBankBalance = 0;
			showedPiggyBankBalance = 0;
			PlayerController.Save();
			piggyBankBtn.SetActive(false);
		}
	}
}
