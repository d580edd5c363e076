/*
 * Shows a statistics dialog with the money result of the last spin and of the session and a row of
 * recent winning numbers, each chip coloured green, red or other. Awake caches components; Start
 * hides the dialog and caches the chip parts. OpenStatistics fills the texts and chips, centres
 * the row and animates the dialog in, and CloseStatistics animates it out. Both animations wait
 * while the game is paused and combine a DOTween scale with a ten-step alpha fade.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using DG.Tweening;

public class StatisticsScript : MonoBehaviour
{

	public GameObject objStatisticsDialog;
	public Ease easeOpen = Ease.OutBack;
	public Ease easeClose = Ease.Flash;
	public float durationOpen = 0.2f;
	public float durationClose = 0.2f;

	public GameObject numbersGroup;
	public GameObject[] objNumber;
	public GameObject[] objNumberValue;
	public GameObject[] objBgColor;
	private Image[] numberBg;
	private Text[] numberValue;
	private Color[] bgColor;

	public GameObject resultLastSpinValue;
	public GameObject resultSessionValue;
	private Text textLastSpinValue;
	private Text textSessionValue;

	private float closeStatisticsCounter;

	public GameObject soundDialog;

	private CanvasGroup canvasGroup;

	void Awake(){
		DOTween.Init(true);
		canvasGroup = objStatisticsDialog.GetComponent<CanvasGroup> ();
		textLastSpinValue = resultLastSpinValue.GetComponent<Text>();
		textSessionValue = resultSessionValue.GetComponent<Text>();
	}

	void Start(){
		objStatisticsDialog.transform.localScale = new Vector3(0,0,0);
		objStatisticsDialog.SetActive(false);
		canvasGroup.alpha = 0;
		InitLastNumbers();
		SetTexts();
	}

	void Update () {
		if (GameController.paused)
			return;

		if (closeStatisticsCounter > 0){
			closeStatisticsCounter -= Time.deltaTime*1000;
		}
		
	}
	
	public void OpenStatistics(){
		closeStatisticsCounter = 50;
		
		SetTexts();

		// Shows lastNumbers from index 0, capped at LastNumbers.MAX_SHOWED_NUMBERS_IN_STATS_COUNT
		// entries.
		if (PlayerController.Data.lastNumbersCount > 0){
			
			int numbersForCount = PlayerController.Data.lastNumbersCount;
			if (numbersForCount > LastNumbers.MAX_SHOWED_NUMBERS_IN_STATS_COUNT){
				numbersForCount = LastNumbers.MAX_SHOWED_NUMBERS_IN_STATS_COUNT;
			}
			//center x
			float newX = 0;
			// Shifts the group so the middle of the visible chips sits at x = 0: with 4 chips it
			// centres on the midpoint of chips 1 and 2, with 5 chips on chip 2.
			if (numbersForCount % 2 == 0){
				int a = numbersForCount / 2;
				newX =  - (objNumber[a].transform.localPosition.x + (objNumber[a-1].transform.localPosition.x - objNumber[a].transform.localPosition.x) / 2f );
			}else{
				int a = (numbersForCount - 1) / 2;
				newX = -objNumber[a].transform.localPosition.x;
			}
			Vector3 centerX = new Vector3(newX, numbersGroup.transform.localPosition.y, numbersGroup.transform.localPosition.z);
			numbersGroup.transform.localPosition = centerX;

			//menim cisla podla budich
			for (int i = 0; i < LastNumbers.TOTAL_NUMBERS_COUNT; i++) {
				if (i < numbersForCount){
					//ma vidiet hodnotu
					
					numberValue[i].text = PlayerController.Data.lastNumbers[i] + "";
					//ma vidiet pozadie
					Bets.NumberColor numberColor = Bets.GetNumberColor(PlayerController.Data.lastNumbers[i]);
					// bgColor holds the palette read from objBgColor in order: index 0 for green,
					// 1 for red, 2 for any other colour.
					if (numberColor == Bets.NumberColor.Green){
						numberBg[i].color = bgColor[0];
					}else if (numberColor == Bets.NumberColor.Red){
						numberBg[i].color = bgColor[1];
					}else{
						numberBg[i].color = bgColor[2];
					}
					// Keeps the chip background at the same alpha as its number text.
					Color newBgColor = new Color(numberBg[i].color.r, numberBg[i].color.g, numberBg[i].color.b, numberValue[i].color.a); 
					numberBg[i].color = newBgColor;
					objNumber[i].SetActive(true);

				}else{
					objNumber[i].SetActive(false);
				}
			}


		}


		PlaySoundDialog();
		StartCoroutine("OpenDialogAnimation");
	}


	private void SetTexts(){
		// A plus sign is added only for positive results; zero gets no prefix.
		textLastSpinValue.text =  ((PlayerController.Data.resultLastSpin > 0) ? "+" : string.Empty) + Format.GetFormattedMoney(PlayerController.Data.resultLastSpin);
		textSessionValue.text = ((PlayerController.Data.resultSession > 0 ) ? "+" : string.Empty) + Format.GetFormattedMoney(PlayerController.Data.resultSession);
	}


	IEnumerator OpenDialogAnimation(){
		while (GameController.paused){
			yield return null;
		}
		objStatisticsDialog.SetActive(true);
		objStatisticsDialog.transform.DOScale(new Vector3(1,1,1), durationOpen).SetEase( easeOpen );
		// Alpha rises by 0.1 ten times; each wait is shorter than a frame, so the fade takes about
		// ten frames.
		for (int i=0; i<10; i++) {
			canvasGroup.alpha += 0.1f;
			yield return new WaitForSeconds(0.0005f);
		}
		yield return null;
	}



	public void CloseStatistics(){
		closeStatisticsCounter = 500;

		// Animates only if the dialog is showing, so a close without an open plays no sound.
		if (objStatisticsDialog.activeInHierarchy == true){
			PlaySoundDialog();
			StartCoroutine("CloseDialogAnimation");
		}
	}


	IEnumerator CloseDialogAnimation(){

		while (GameController.paused){
			yield return null;
		}
		// The dialog is deactivated only when the shrink tween completes.
		objStatisticsDialog.transform.DOScale(new Vector3(0,0,0), durationClose).SetEase( easeClose ).OnComplete( 
							() => {	
										objStatisticsDialog.SetActive(false);
										
									}
					);

		for (int i=0; i<10; i++) {
			canvasGroup.alpha -= 0.1f; // min alpha
			yield return new WaitForSeconds(0.0005f);
		}
		yield return null;
	}


	private void PlaySoundDialog(){
			if (PlayerController.Data.sounds == true){
				AudioSource audioSourceDialog = soundDialog.GetComponent<AudioSource> ();
				audioSourceDialog.Play();
			}
	}

	private void InitLastNumbers(){

		// Chip parts are cached by index, so objNumber and objNumberValue must line up one to one.
		numberBg = new Image[objNumber.Length];
		numberValue = new Text[objNumber.Length];
		for (int i = 0; i < objNumber.Length; i++) {
			numberBg[i] = objNumber[i].GetComponent<Image>();
			numberValue[i] = objNumberValue[i].GetComponent<Text>();
			objNumber[i].SetActive(false);
		}

		bgColor = new Color[objBgColor.Length];
		for (int i = 0; i < objBgColor.Length; i++) {
			bgColor[i] = objBgColor[i].GetComponent<Image>().color;
		}
	}
}
