/*
 * Runs the chip picker dialog. OpenChipsList greys out chips the player can't afford, plays a
 * sound and pops the table in with a DOTween scale and a stepped alpha fade, then lights the
 * selected chip. Chip buttons send SelectChipInList, HighlightChipInList and
 * StopHighlightChipInList messages. Each acts only on affordable chips, and only once
 * closeChipsListCounter, a millisecond countdown, has expired. Selecting stores the id in
 * PlayerController.Data, messages this object's other components and closes the table.
 */
using UnityEngine;
using UnityEngine.U2D;
using UnityEngine.UI;
using DG.Tweening;
using System.Collections;

public class ChipsListScript : MonoBehaviour {

	[SerializeField] public	SpriteAtlas atlasChips;

	public GameObject objChipsTable;

	public GameObject[] objChips;
	public GameObject[] objChipsLight;
	public GameObject[] objChipsLight2;

	private Image[] chipsImages;
	private Image[] chipsLightImages;
	private Image[] chipsLightImages2;

	/// <summary>
	/// Milliseconds left before the list accepts clicks or hover again. It is set to 50 on open and
	/// 500 on close, and counts down only while unpaused.
	/// </summary>
	private float closeChipsListCounter;

	public GameObject soundDialog;
	public GameObject soundChip;

	/// <summary>
	/// One flag per chip, true when its value fits in the free money. SetActiveChips sets it, and
	/// the select and highlight handlers check it.
	/// </summary>
	private bool[] activeChips;

	private CanvasGroup canvasGroup;

	public Ease easeOpen = Ease.OutBack;
	public Ease easeClose = Ease.Flash;

	public float durationOpen = 0.2f;
	public float durationClose = 0.2f;

	void Awake () {

		// Initialises DOTween with tween recycling enabled, before any tween here is created.
		DOTween.Init (true);

		canvasGroup = objChipsTable.GetComponent<CanvasGroup> ();

		activeChips = new bool[objChips.Length];
		
		chipsImages = new Image[objChips.Length];		
		// The arrays are sized from objChips, but SetActiveChips indexes up to
		// Chips.TOTAL_CHIPS_VALUES, so objChips needs at least 12 entries.
		for(int i = 0; i < objChips.Length; ++i) {
			
			chipsImages [i] = objChips [i].GetComponent<Image> ();
			activeChips[i] = false;

		}

		chipsLightImages = new Image[objChipsLight.Length];
		for(int i = 0; i < objChipsLight.Length; ++i) {
			
			chipsLightImages [i] = objChipsLight [i].GetComponent<Image> ();
			chipsLightImages [i].sprite = atlasChips.GetSprite("chip-light");

		}

		chipsLightImages2 = new Image[objChipsLight2.Length];
		for(int i = 0; i < objChipsLight2.Length; ++i) {
			
			chipsLightImages2 [i] = objChipsLight2 [i].GetComponent<Image> ();
			chipsLightImages2 [i].sprite = atlasChips.GetSprite("chip-light");

		}

	}

	void Start () {

		objChipsTable.transform.localScale = new Vector3 (0.0f, 0.0f, 0.0f);
		objChipsTable.SetActive (false);

		canvasGroup.alpha = 0.0f;

		for (int i = 0; i < objChipsLight.Length; ++i) {
			
			objChipsLight [i].SetActive (false);
			
		}

		for (int i = 0; i < objChipsLight2.Length; ++i) {
			
			objChipsLight2 [i].SetActive (false);
			
		}

		SetActiveChips (false);	

		// Runs one brief open and close of the table at startup, which leaves it inactive at scale
		// 0.
		StartCoroutine ("TestDialog");

	}

	void Update () {
		
		if (GameController.paused) {
			return;
		}

		if (closeChipsListCounter > 0.0f) {
			// Time.deltaTime is in seconds, so multiplying by 1000 counts milliseconds: 500
			// expires after about half a second of unpaused play.
			closeChipsListCounter -= Time.deltaTime * 1000.0f;
		}
		
	}

	public void SelectChipInList (int id) {

		if (closeChipsListCounter <= 0.0f) {
			
			if (activeChips [id]) {

				// Clears the selected light at the old index before the stored selection changes.
				objChipsLight2 [PlayerController.Data.selectedChipId].SetActive (false);

				// This runs before CloseChipsList sets the 500 ms lockout, because
				// StopHighlightChipInList would otherwise ignore the call and leave the chip
				// enlarged.
				StopHighlightChipInList (id);

				PlayerController.Data.selectedChipId = id;

				// SendMessage reaches every component on this object.
				SendMessage ("UpdateBtnChips", true);

				SendMessage ("SetTempChipSprite");

				CloseChipsList ();
				
				//Tutorial Step 2
				if (PlayerController.Data.tutorial) {
					if (PlayerController.Data.tutorialStep == 2) {
						PlayerController.Data.tutorialStep = 3;
					}
				}


			}
		
		}
		
	}

	void SetActiveChips (bool frenchLayout) {

		int availableChips = 0;

		// Free money is the balance minus the current bet, divided by 10 for the French layout.
		// For example, 1,200 free becomes 120: the chips for 10, 25, 50 and 100 are active, and
		// 500 and up are grey.
		int getMoney = PlayerController.Data.balance-PlayerController.Data.bet;

		if (frenchLayout) {
			getMoney = getMoney / 10;
		}

		// CHIP_VALUE ascends and the loop breaks at the first value the player can't afford, so
		// active chips always form a prefix. A negative or small amount activates none.
		for (int i = 0; i < Chips.TOTAL_CHIPS_VALUES; ++i) {
		
			if (getMoney >= Chips.CHIP_VALUE [i]) {
				availableChips++;
			} else {
				break;
			}

		}

		for (int i = 0; i < Chips.TOTAL_CHIPS_VALUES; ++i) {

			if (i < availableChips) {

				switch (i) {
				
				case 0:
					chipsImages [i].sprite = atlasChips.GetSprite ("chip-10");
					break;
				case 1:
					chipsImages [i].sprite = atlasChips.GetSprite ("chip-25");
					break;
				case 2:
					chipsImages [i].sprite = atlasChips.GetSprite ("chip-50");
					break;
				case 3:
					chipsImages [i].sprite = atlasChips.GetSprite ("chip-100");
					break;
				case 4:
					chipsImages [i].sprite = atlasChips.GetSprite ("chip-500");
					break;
				case 5:
					chipsImages [i].sprite = atlasChips.GetSprite ("chip-1000");
					break;
				case 6:
					chipsImages [i].sprite = atlasChips.GetSprite ("chip-5000");
					break;
				case 7:
					chipsImages [i].sprite = atlasChips.GetSprite ("chip-10K");
					break;
				case 8:
					chipsImages [i].sprite = atlasChips.GetSprite ("chip-25K");
					break;
				case 9:
					chipsImages [i].sprite = atlasChips.GetSprite ("chip-50K");
					break;
				case 10:
					chipsImages [i].sprite = atlasChips.GetSprite ("chip-100K");
					break;
				case 11:
					chipsImages [i].sprite = atlasChips.GetSprite ("chip-500K");
					break;

				}

				activeChips[i] = true;
				
				// Resets any hover enlargement; affordable chips are fully opaque and greyed ones
				// below get alpha 0.65.
				objChips [i].transform.DOScale (1.0f, 0.1f);
				
				objChips [i].GetComponent<Image> ().color = new Color (objChips [i].GetComponent<Image> ().color.r, objChips [i].GetComponent<Image> ().color.g, objChips [i].GetComponent<Image> ().color.b, 1.0f);

			} else {

				switch (i) {
				
				case 0:
					chipsImages [i].sprite = atlasChips.GetSprite ("Grey-chip-10");
					break;
				case 1:
					chipsImages [i].sprite = atlasChips.GetSprite ("Grey-chip-25");
					break;
				case 2:
					chipsImages [i].sprite = atlasChips.GetSprite ("Grey-chip-50");
					break;
				case 3:
					chipsImages [i].sprite = atlasChips.GetSprite ("Grey-chip-100");
					break;
				case 4:
					chipsImages [i].sprite = atlasChips.GetSprite ("Grey-chip-500");
					break;
				case 5:
					chipsImages [i].sprite = atlasChips.GetSprite ("Grey-chip-1000");
					break;
				case 6:
					chipsImages [i].sprite = atlasChips.GetSprite ("Grey-chip-5000");
					break;
				case 7:
					chipsImages [i].sprite = atlasChips.GetSprite ("Grey-chip-10K");
					break;
				case 8:
					chipsImages [i].sprite = atlasChips.GetSprite ("Grey-chip-25K");
					break;
				case 9:
					chipsImages [i].sprite = atlasChips.GetSprite ("Grey-chip-50K");
					break;
				case 10:
					chipsImages [i].sprite = atlasChips.GetSprite ("Grey-chip-100K");
					break;
				case 11:
					chipsImages [i].sprite = atlasChips.GetSprite ("Grey-chip-500K");
					break;

				}

				activeChips[i] = false;

				objChips [i].transform.DOScale (1.0f, 0.1f);

				objChips [i].GetComponent<Image> ().color = new Color (objChips [i].GetComponent<Image> ().color.r, objChips [i].GetComponent<Image> ().color.g, objChips [i].GetComponent<Image> ().color.b, 0.65f);

			}
		
		}

	}

	void OpenChipsList (GameController.CanvasPosition canvasPosition) {

		for (int i = 0; i < objChipsLight2.Length; ++i) {
			
			objChipsLight2 [i].SetActive (false);
			
		}

		if (canvasPosition == GameController.CanvasPosition.FrenchLayout) {
			SetActiveChips (true);
		} else {
			SetActiveChips (false);
		}

		// Blocks clicks and hover for about 50 ms after opening.
		closeChipsListCounter = 50.0f;
		
		PlaySoundDialog ();
		
		StartCoroutine ("OpenChipsTable");

	}

	void CloseChipsList () {
		
		// The 500 ms lockout is set even when the table is already hidden.
		closeChipsListCounter = 500.0f;

		if (objChipsTable.activeInHierarchy) {

			PlaySoundDialog ();

			StartCoroutine ("CloseChipsTable");

		}

	}

	IEnumerator OpenChipsTable () {
		
		// Nothing visual changes until the game is unpaused.
		while (GameController.paused){
			yield return null;
		}
		
		objChipsTable.SetActive (true);
		objChipsTable.transform.DOScale (1.0f, durationOpen).SetEase(easeOpen);		
		// Ten steps of 0.1 take alpha from 0 to 1, each lasting at least one frame.
		for (int i = 0; i < 10; ++i) {
			canvasGroup.alpha += 0.1f;
			yield return new WaitForSeconds (0.0005f);
		}

		yield return new WaitForSeconds (0.01f);

		// The selected chip lights only if the 50 ms lockout has run out by now and that chip is
		// still affordable.
		HighlightSelectedChipInList (PlayerController.Data.selectedChipId);

		yield return null;
		
	}
	
	IEnumerator CloseChipsTable () {
		
		while (GameController.paused){
			yield return null;
		}

		// The table is deactivated only when the scale-down tween completes.
		objChipsTable.transform.DOScale (0.0f, durationClose).SetEase(easeClose).OnComplete (() => {
			objChipsTable.SetActive (false);
		});	
		for (int i = 0; i < 10; ++i) {
			canvasGroup.alpha -= 0.1f;
			yield return new WaitForSeconds (0.0005f);
		}

		yield return null;
		
	}

	public void HighlightSelectedChipInList (int id) {

		if (closeChipsListCounter <= 0.0f) {
			if (activeChips [id]) {
						
				objChipsLight2 [id].SetActive (true);
				
			}
		}

	}

	public void HighlightChipInList (int id) {
		
		if (closeChipsListCounter <= 0.0f) {
			if (activeChips [id]) {
				
				PlaySoundChip ();
				
				objChipsLight [id].SetActive (true);
				
				StartCoroutine ("HighlightChipInListAnimation", id);
				
			}
		}
		
	}	

	public void StopHighlightChipInList (int id) {
		
		if (closeChipsListCounter <= 0.0f) {			
			if (activeChips [id]) {

				objChipsLight [id].SetActive (false);

				// Stopping by name ends any grow coroutine still waiting on a pause, so it can't
				// enlarge the chip after the shrink.
				StopCoroutine ("HighlightChipInListAnimation");

				StartCoroutine ("StopHighlightChipInListAnimation", id);
			
			}
		}
		
	}

	IEnumerator HighlightChipInListAnimation (int id) {
		
		while (GameController.paused){
			yield return null;
		}
		
		// Hover grows the chip to 1.05 over 0.1 s; StopHighlightChipInListAnimation returns it to
		// 1.0.
		objChips[id].transform.DOScale(1.05f, 0.1f);
		
		yield return null;
		
	}

	IEnumerator StopHighlightChipInListAnimation (int id) {
		
		while (GameController.paused){
			yield return null;
		}
		
		objChips[id].transform.DOScale(1.0f, 0.1f);
		
		yield return null;
		
	}

	void PlaySoundDialog () {

		// Sounds play only when the player's sounds setting is on.
		if (PlayerController.Data.sounds) {

			AudioSource audio = soundDialog.GetComponent<AudioSource> ();
			audio.Play ();

		}

	}

	void PlaySoundChip () {

		if (PlayerController.Data.sounds) {

			AudioSource audio = soundChip.GetComponent<AudioSource> ();
			audio.Play ();

		}

	}

	IEnumerator TestDialog () {

		// Scales the table only to 0.1, then back to 0, deactivating it when that tween completes.
		objChipsTable.SetActive (true);
		objChipsTable.transform.DOScale (0.1f, 0.1f).SetEase(easeOpen);
		yield return new WaitForSeconds (0.2f);
		objChipsTable.transform.DOScale (0.0f, 0.1f).SetEase(easeClose).OnComplete (() => {
			objChipsTable.SetActive (false);
		});	

		yield return null;

	}

}
