/*
 * Keeps the chips on a roulette betting layout: it spawns and stacks chip objects per bet
 * position, records an undo history, saves and restores the current and last-spun layouts, and
 * settles chips after a spin. Other scripts call its public methods, while bet, balance, button
 * and game-state changes go out through SendMessage to components on the same GameObject.
 * SetWinningPositions marks paying positions, then Resolve classifies chips and either opens a
 * dialog or runs the lost-chip, won-chip and AfterResolve chain. Chip ids, per-position counts and
 * the step list are shared state that every placement, undo, double and rebet keeps in step.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.U2D;
using DG.Tweening;
using System.Collections;

public class LayoutScript : MonoBehaviour {

	[SerializeField] public SpriteAtlas atlasChips;
	[SerializeField] public SpriteAtlas atlasHighlights;

	public GameObject mainCamera;
	public GameObject objCanvas;
	public GameObject prefabChip;
	/// <summary>
	/// Preview chip that SetTempChip moves to the first touch point, HideTempChip hides and
	/// SetTempChipSprite gives the selected chip's sprite.
	/// </summary>
	public GameObject tempChip;
	private Image imageTempChip;
	public GameObject layoutClassic;
	public GameObject layoutFrench;
	public GameObject layoutOpacityNormal;
	public GameObject layoutOpacityLow;
	private Image imageLayoutClassic;
	private Image imageLayoutFrench;
	private Image imageLayoutOpacityNormal;
	private Image imageLayoutOpacityLow;
	/// <summary>
	/// When true, Update lowers the layout images' alpha toward the low-opacity reference image
	/// each frame; when false it raises it toward the normal one.
	/// </summary>
	private bool hidelayout;
	/// <summary>
	/// Current animated alpha shared by the classic and French layout images; it stays at 0 in
	/// Start when the layout starts hidden, so the first Update clamps it straight to the low
	/// value.
	/// </summary>
	private float layoutAlpha;
	/// <summary>
	/// Alpha change per frame, so fade speed follows frame rate: going from 1.0 to 0.3 takes 28
	/// frames.
	/// </summary>
	private float LAYOUT_ALPHA_STEP = 0.025f;
	/// <summary>
	/// Per-chip stacking offset: the n-th chip on a position, counted from 0, is drawn at the
	/// reference position plus n times these values, so each chip sits left of and above the one
	/// below it.
	/// </summary>
	public float xShiftChip = -5;
	public float yShiftChip = 10;
	/// <summary>
	/// Every spawned chip gets this local z whatever the reference transform's z is.
	/// </summary>
	private float zChipPosition = -3;

	/// <summary>
	/// Spawned chip objects indexed by chip id; ids follow placement order, so the live chips are
	/// entries 0 to currentChipsCount-1 and undo removes from the end.
	/// </summary>
	private GameObject[] createdChip;
	private Image[] image;
	private Canvas canvas;
	/// <summary>
	/// Number of live chips, which is also the id given to the next placed chip.
	/// </summary>
	private int currentChipsCount;
	/// <summary>
	/// Stack height per bet position, used both for the next chip's stacking offset and for the
	/// per-position chip limit.
	/// </summary>
	private int[] currentChipsCountOnPosition;
	/// <summary>
	/// Scratch reference that many methods reuse for the ChipItemScript of whichever chip they are
	/// reading; it carries nothing between calls.
	/// </summary>
	private ChipItemScript script;

	public GameObject[] highlightNumbers;
	public GameObject[] highlightOutsidePositions;
	public GameObject objLostChips;
	public GameObject objWonChips;
	/// <summary>
	/// Filled by SetWinningPositions with one flag per bet position; Resolve reads it by each
	/// chip's position id.
	/// </summary>
	private bool[] winningPosition;
	/// <summary>
	/// Parallel to createdChip for the chips present when Resolve ran; the move animations and
	/// GetWinValue read it by chip index.
	/// </summary>
	private bool[] wonChips;
	private int lostChipsCount;
	private int wonChipsCount;
	/// <summary>
	/// Payout computed in Resolve and passed on to the dialogs and to the balance update in
	/// AfterResolve.
	/// </summary>
	private int winValue;
	/// <summary>
	/// Set by GetWinValue, sent to SetGreatWinDialog and reset at the start of each Resolve.
	/// </summary>
	private bool greatWin;
	/// <summary>
	/// Set when winning positions are shown and cleared once HideHighlightWithDelay removes the
	/// highlights; read through IsBlockedLayoutChange.
	/// </summary>
	private bool blockedLayoutChange;

	/// <summary>
	/// Undo history with one entry per chip placement or double, oldest first; RemoveLastStep pops
	/// the entry at currentStepsCount-1.
	/// </summary>
	private Bets.StepType[] steps = new Bets.StepType[Bets.MAX_STEPS];
	private int currentStepsCount;
	/// <summary>
	/// True when the layout differs from what Rebet would restore, which is the only case in which
	/// Rebet acts; layout changes set it and a finished Rebet clears it.
	/// </summary>
	private bool layoutChangedAfterRebet = true;

	public GameObject soundMoveChips;
	public GameObject soundChip;
	public GameObject soundChipPosition;
	public GameObject soundMoreChips;
	private AudioSource audioChipPosition;
	/// <summary>
	/// Frame countdown that limits the position sound to one play per 10 frames; Update decrements
	/// it.
	/// </summary>
	private float chipPositionSoundCounter;

	/// <summary>
	/// While this dialog is active, IsBlockedLayoutChange reports the layout as blocked.
	/// </summary>
	public GameObject dialogNewChips;

	public GameObject totalValue;
	public GameObject totalChipIcon;
	public GameObject totalRedColor;
	private Text textTotalValue;
	private Image imageTotalChipIcon;
	private Image imageRedColor;
	/// <summary>
	/// Guards NoChipsInTotalAnimation so repeated calls during the flash do not start overlapping
	/// coroutines.
	/// </summary>
	private bool noChipsWarning;

	/// <summary>
	/// Caches component references from the assigned objects; Awake runs before Start, so Start can
	/// use them when restoring a saved game.
	/// </summary>
	void Awake() {
		// Initialises DOTween before any tween is created here; the null arguments keep the
		// library's defaults for those settings.
		DOTween.Init(true, null, null);

		audioChipPosition = soundChipPosition.GetComponent<AudioSource>();
		canvas = objCanvas.GetComponent<Canvas>();
		imageTempChip = tempChip.GetComponent<Image>();
		imageLayoutClassic = layoutClassic.GetComponent<Image>();
		imageLayoutFrench = layoutFrench.GetComponent<Image>();
		imageLayoutOpacityNormal = layoutOpacityNormal.GetComponent<Image>();
		imageLayoutOpacityLow = layoutOpacityLow.GetComponent<Image>();
		textTotalValue = totalValue.GetComponent<Text>();
		imageTotalChipIcon = totalChipIcon.GetComponent<Image>();
		imageRedColor = totalRedColor.GetComponent<Image>();
	}

    // Use this for initialization
    void Start () {
		// Allocates the chip and position arrays before anything else, since CreateBetFromSave
		// writes into createdChip and increments per-position counts while a saved layout is
		// rebuilt.
		createdChip = new GameObject[Bets.MAX_CHIPS_IN_LAYOUT];

		winningPosition = new bool[Bets.TOTAL_POSITIONS];
		for (int i=0; i<Bets.TOTAL_POSITIONS; i++)
			winningPosition[i] = false;

		currentChipsCountOnPosition = new int[Bets.TOTAL_POSITIONS];
		for (int i=0; i<Bets.TOTAL_POSITIONS; i++)
			currentChipsCountOnPosition[i] = 0;


		// Read Saved Game Data
		if (PlayerController.Data.savedGame) {
			// Current Chips Steps
			currentStepsCount = PlayerController.Data.savedCurrentChipsStepsCount;
			// Copies the saved steps and pads the rest with None so the whole array matches the
			// restored count.
			for (int i=0; i<currentStepsCount; i++)
				steps[i] = PlayerController.Data.savedCurrentChipsSteps[i];
			for (int i=currentStepsCount; i<Bets.MAX_STEPS; i++)
				steps[i] = Bets.StepType.None;

			// Current Chips
			GameObject go = new GameObject();
			// Set before the loop because CreateBetFromSave puts each chip in the slot of its
			// saved chip id and does not advance the count itself.
			currentChipsCount = PlayerController.Data.savedCurrentChipsCount;
			for (int i=0; i<currentChipsCount; i++) {
				int positionId = PlayerController.Data.savedCurrentChipsPositionId[i];
				int chipId = PlayerController.Data.savedCurrentChipsId[i];
				int chipValueId = PlayerController.Data.savedCurrentChipsValueId[i];
					
				// The temporary GameObject serves only as a Transform holder for the saved
				// position, scale and rotation; it is destroyed after the loop.
				go.transform.localPosition = PlayerController.GetSavedCurrentChipPosition(i);
				go.transform.localScale = PlayerController.GetSavedCurrentChipScale(i);
				go.transform.localRotation = PlayerController.GetSavedCurrentChipRotation(i);
				// Chips are restored in their saved order, so per-position counts grow the same
				// way and each chip gets back the stacking offset it had.
				CreateBetFromSave(go.transform, positionId, chipId, chipValueId);
			}
			Destroy(go);
		} else {
			currentStepsCount = 0;
			for (int i=0; i<Bets.MAX_STEPS; i++)
				steps[i] = Bets.StepType.None;
			currentChipsCount = 0;
		}

		// The preview chip starts hidden.
		tempChip.SetActive(false);

		// With hideLayoutWhenNoChips set and a balance of zero or less, the layout starts hidden;
		// otherwise both layout images take the normal reference colour and the fade starts from
		// its alpha.
		if (GameController.hideLayoutWhenNoChips) {
			if (PlayerController.Data.balance > 0) {
				imageLayoutClassic.color = imageLayoutOpacityNormal.color;
				imageLayoutFrench.color = imageLayoutOpacityNormal.color;
				hidelayout = false;
				layoutAlpha = imageLayoutOpacityNormal.color.a;
			} else {
				hidelayout = true;
			}
		} else {
			imageLayoutClassic.color = imageLayoutOpacityNormal.color;
			imageLayoutFrench.color = imageLayoutOpacityNormal.color;
			hidelayout = false;
			layoutAlpha = imageLayoutOpacityNormal.color.a;
		}

		// Adjusting wonChipsMarker by aspect ratio
		float ratioAdjust = 0f;
		// Places the won-chips marker at 0.93 of viewport height, or 0.94 on screens narrower than
		// 1.4:1; for example 1024x768 gives 1.33, so 0.01 is added.
		float ratio = (float)Screen.width / (float)Screen.height;
		if (ratio < 1.4) {
			ratioAdjust = 0.01f;
		}
		Vector3 convertedPoint = new Vector3 (objWonChips.transform.position.x, 0.93f + ratioAdjust, objWonChips.transform.position.z);
		// The marker's own x and z are fed in as viewport x and depth, and only the resulting
		// world y is kept.
		float yTargetPoint = Camera.main.ViewportToWorldPoint (convertedPoint).y;
		convertedPoint = new Vector3 (objWonChips.transform.position.x, yTargetPoint, objWonChips.transform.position.z);
		objWonChips.transform.position = convertedPoint;

		// Setting Rebet
		if (PlayerController.Data.savedGame && PlayerController.Data.savedLastBets && 
			PlayerController.Data.balance >= PlayerController.Data.savedLastBetValue) {
			// After loading, rebet is offered only when a saved game holds last bets and the
			// balance covers their value; otherwise the button is disabled and the flag cleared.
			layoutChangedAfterRebet = true;
			SendMessage("ActivateBtnRebet");
		} else {
			layoutChangedAfterRebet = false;
			SendMessage("DeactivateBtnRebet");
		}
    }

	/// <summary>
	/// Repeats the rebet test from Start without changing the button state.
	/// </summary>
	public void UpdateLayoutChangedAfterRebet() {
		if (PlayerController.Data.savedGame && PlayerController.Data.savedLastBets && 
			PlayerController.Data.balance >= PlayerController.Data.savedLastBetValue) {
			layoutChangedAfterRebet = true;
		} else {
			layoutChangedAfterRebet = false;
		}
	}


	// Clones chips on layout - uses on rebet
	private void CreateClonedBet(Transform transform, int positionId, int chipValueId) {
		// Used by Double: puts a copy of a chip at its reference transform on top of the
		// position's current stack, quietly skipping it when either chip limit is reached. It
		// changes neither the bet total nor the steps, because Double sends one combined UpdateBet
		// and adds one step.
		if (currentChipsCountOnPosition[positionId] < Bets.MAX_CHIPS_ON_POSITION && currentChipsCount < Bets.MAX_CHIPS_IN_LAYOUT) {
			// Example: with a reference at (100, 50) and 2 chips already on the position, the
			// clone goes to (100 + 2*-5, 50 + 2*10) = (90, 70).
			float xShift = transform.localPosition.x + currentChipsCountOnPosition[positionId] * xShiftChip;
			float yShift = transform.localPosition.y + currentChipsCountOnPosition[positionId] * yShiftChip;
			Vector3 position = new Vector3 (xShift, yShift, zChipPosition);
			SpawnChip(currentChipsCount, chipValueId, position, transform.localScale, transform.localRotation);
			script = createdChip[currentChipsCount].GetComponent<ChipItemScript>();
			// The unshifted reference transform is stored on the chip, so later saves and doubles
			// recompute stacking from scratch rather than adding offsets on top of offsets.
			script.SetBasicParameters(currentChipsCount, chipValueId, positionId, transform.localPosition, transform.localScale, transform.localRotation);
			currentChipsCount++;
			currentChipsCountOnPosition[positionId]++;
			SendMessage("SetBetsInLayout", true);
		}
	}

	// Clones chips on layout - uses on load from save
	private void CreateBetFromSave(Transform transform, int positionId, int chipId, int chipValueId) {
		// Used by Start and Rebet. Unlike CreateClonedBet it uses the saved chip id as the slot
		// and checks no limits; the caller sets currentChipsCount to the number of chips being
		// loaded.
		float xShift = transform.localPosition.x + currentChipsCountOnPosition[positionId] * xShiftChip;
		float yShift = transform.localPosition.y + currentChipsCountOnPosition[positionId] * yShiftChip;
		Vector3 position = new Vector3 (xShift, yShift, zChipPosition);
		SpawnChip(chipId, chipValueId, position, transform.localScale, transform.localRotation);
		script = createdChip[chipId].GetComponent<ChipItemScript>();
		script.SetBasicParameters(chipId, chipValueId, positionId, transform.localPosition, transform.localScale, transform.localRotation);
		currentChipsCountOnPosition[positionId]++;
		SendMessage("SetBetsInLayout", true);
	}

	/// <summary>
	/// Instantiates the chip prefab under the canvas at the given local transform and picks its
	/// sprite from the chip atlas by value index; an index outside 0 to 11 keeps the prefab's
	/// sprite. The scale is then zeroed so SpawnChipAnimation can grow it, which means the passed
	/// scale is overwritten and the chip ends at (1, 1, 1).
	/// </summary>
	private void SpawnChip(int chipId, int chipValueId, Vector3 position, Vector3 scale, Quaternion rotation) {
		createdChip[chipId] = Instantiate(prefabChip) as GameObject;
		createdChip[chipId].transform.SetParent(canvas.transform);
		createdChip[chipId].transform.localPosition = position;
		createdChip[chipId].transform.localScale = scale;
		createdChip[chipId].transform.localRotation = rotation;
		switch (chipValueId) {
		case 0:
			createdChip[chipId].GetComponent<Image>().sprite = atlasChips.GetSprite("chip-10");
			break;
		case 1:
			createdChip[chipId].GetComponent<Image>().sprite = atlasChips.GetSprite("chip-25");
			break;
		case 2:
			createdChip[chipId].GetComponent<Image>().sprite = atlasChips.GetSprite("chip-50");
			break;
		case 3:
			createdChip[chipId].GetComponent<Image>().sprite = atlasChips.GetSprite("chip-100");
			break;
		case 4:
			createdChip[chipId].GetComponent<Image>().sprite = atlasChips.GetSprite("chip-500");
			break;
		case 5:
			createdChip[chipId].GetComponent<Image>().sprite = atlasChips.GetSprite("chip-1000");
			break;
		case 6:
			createdChip[chipId].GetComponent<Image>().sprite = atlasChips.GetSprite("chip-5000");
			break;
		case 7:
			createdChip[chipId].GetComponent<Image>().sprite = atlasChips.GetSprite("chip-10K");
			break;
		case 8:
			createdChip[chipId].GetComponent<Image>().sprite = atlasChips.GetSprite("chip-25K");
			break;
		case 9:
			createdChip[chipId].GetComponent<Image>().sprite = atlasChips.GetSprite("chip-50K");
			break;
		case 10:
			createdChip[chipId].GetComponent<Image>().sprite = atlasChips.GetSprite("chip-100K");
			break;
		case 11:
			createdChip[chipId].GetComponent<Image>().sprite = atlasChips.GetSprite("chip-500K");
			break;

		default:
			break;
		}
		createdChip[chipId].transform.localScale = new Vector3(0, 0, 0);
		createdChip[chipId].SetActive(true);
		// Started by name, with the chip id as its single argument.
		StartCoroutine("SpawnChipAnimation", chipId);
	}

	/// <summary>
	/// Waits until the game is unpaused, then tweens the chip from zero scale to 1 over 0.25 s with
	/// an overshoot ease.
	/// </summary>
	IEnumerator SpawnChipAnimation(int id) {
		while(GameController.paused) {
			yield return null;
		}
		createdChip[id].transform.DOScale(new Vector3(1,1,1), 0.25f).SetEase(Ease.OutBack);
		yield return null;
	}

	// Used in OnClick() from LayoutScript, places all chips on layout
	private void CreateBet(Transform transform, int positionId) {
		// All the bet-zone entry points end here. Checks run in order: the tutorial gate, where
		// only step 3 allows placing; the low-funds warning, which flashes but does not stop; chip
		// selection; affordability; then the chip limits.
		if (PlayerController.Data.tutorial && PlayerController.Data.tutorialStep != 3)
			return;
		
		// Flashes when the committed bet already uses the whole balance; for example, balance 100
		// with bet 100 gives 0.
		if (PlayerController.Data.balance - PlayerController.Data.bet <= 0)
			NoChipsInTotalWarning ();

		if (PlayerController.Data.selectedChipId < 0)
			return;					// NO CHIP SELECTED

		// Example: balance 100 and bet 90 leave 10, so a chip worth 25 is refused.
		if (PlayerController.Data.balance-PlayerController.Data.bet < Chips.CHIP_VALUE[PlayerController.Data.selectedChipId])
			return;					// NOT ENOUGH FUNDS TO PAY THIS BET

		if (currentChipsCountOnPosition[positionId] < Bets.MAX_CHIPS_ON_POSITION && currentChipsCount < Bets.MAX_CHIPS_IN_LAYOUT) {

			PlaySoundChip();

			float xShift = transform.localPosition.x + currentChipsCountOnPosition[positionId] * xShiftChip;
			float yShift = transform.localPosition.y + currentChipsCountOnPosition[positionId] * yShiftChip;
			Vector3 position = new Vector3 (xShift, yShift, zChipPosition);
			// The new chip takes the next free id, currentChipsCount, which advances only after
			// the chip's parameters, the bet update and the step are recorded.
			SpawnChip(currentChipsCount, PlayerController.Data.selectedChipId, position, transform.localScale, transform.localRotation);

			int newChipId = currentChipsCount;
			int newChipValueId = PlayerController.Data.selectedChipId;

			script = createdChip[currentChipsCount].GetComponent<ChipItemScript>();
			script.SetBasicParameters(newChipId, newChipValueId, positionId, transform.localPosition, transform.localScale, transform.localRotation);

			// The bet total rises at once, so the affordability check above already counts this
			// chip when the next one is placed.
			SendMessage("UpdateBet", Chips.CHIP_VALUE[newChipValueId]);

			AddStep(Bets.StepType.PlaceChip);
			currentChipsCount++;
			currentChipsCountOnPosition[positionId]++;
			SendMessage("SetBetsInLayout", true);

			// Placing a chip in tutorial step 3 moves the tutorial to step 4, where the gate above
			// stops further placement.
			if (PlayerController.Data.tutorial && PlayerController.Data.tutorialStep == 3)
				PlayerController.Data.tutorialStep = 4;
		}
	}

	/// <summary>
	/// Starts the red flash only when none is running.
	/// </summary>
	private void NoChipsInTotalWarning() {
		if (!noChipsWarning) {
			noChipsWarning = true;
			StartCoroutine ("NoChipsInTotalAnimation");
		}
	}

	/// <summary>
	/// Turns the total text and chip icon the red reference colour for 0.1 s, then white with their
	/// original alpha restored, and releases the guard 0.01 s later.
	/// </summary>
	IEnumerator NoChipsInTotalAnimation() {
		float colorAlphaValue = textTotalValue.color.a;
		float colorAlphaChipIcon = imageTotalChipIcon.color.a;

		textTotalValue.color = imageRedColor.color;
		imageTotalChipIcon.color = imageRedColor.color;

		yield return new WaitForSeconds (0.1f);

		textTotalValue.color = Color.white;
		imageTotalChipIcon.color = Color.white;

		Color col = new Color(textTotalValue.color.r, textTotalValue.color.g, textTotalValue.color.b, colorAlphaValue);
		textTotalValue.color = col;

		col = new Color(imageTotalChipIcon.color.r, imageTotalChipIcon.color.g, imageTotalChipIcon.color.b, colorAlphaChipIcon);
		imageTotalChipIcon.color = col;

		yield return new WaitForSeconds (0.01f);
		noChipsWarning = false;
		yield return null;
	}


	// ******** CREATE INSIDE BETS ********
	// Uses by BetZoneScript
	public void CreateInsideBetOneNumber(Transform transform, int number) {
		// Each Create entry point repeats the layout-limit check, maps its argument to a position
		// id and calls CreateBet, which checks again; for single numbers the number itself is the
		// position id.
		if (currentChipsCount < Bets.MAX_CHIPS_IN_LAYOUT) {
			int pos = number;
			CreateBet(transform, pos);
		}
	}

	public void CreateInsideBetTwoNumbersHorizontal(Transform transform, Bets.TwoNumbersHorizontal twoNumbersHorizontal) {
		if (currentChipsCount < Bets.MAX_CHIPS_IN_LAYOUT) {
			// An enum value with no case leaves pos at 0, the id CreateInsideBetOneNumber uses for
			// number 0.
			int pos = 0;
			switch (twoNumbersHorizontal) {
			case Bets.TwoNumbersHorizontal.Pos_1_2:
				pos = Bets.ID_TWO_NUMBERS_HORIZONTAL_1_2;
				break;
			case Bets.TwoNumbersHorizontal.Pos_2_3:
				pos = Bets.ID_TWO_NUMBERS_HORIZONTAL_2_3;
				break;
			case Bets.TwoNumbersHorizontal.Pos_4_5:
				pos = Bets.ID_TWO_NUMBERS_HORIZONTAL_4_5;
				break;
			case Bets.TwoNumbersHorizontal.Pos_5_6:
				pos = Bets.ID_TWO_NUMBERS_HORIZONTAL_5_6;
				break;
			case Bets.TwoNumbersHorizontal.Pos_7_8:
				pos = Bets.ID_TWO_NUMBERS_HORIZONTAL_7_8;
				break;
			case Bets.TwoNumbersHorizontal.Pos_8_9:
				pos = Bets.ID_TWO_NUMBERS_HORIZONTAL_8_9;
				break;
			case Bets.TwoNumbersHorizontal.Pos_10_11:
				pos = Bets.ID_TWO_NUMBERS_HORIZONTAL_10_11;
				break;
			case Bets.TwoNumbersHorizontal.Pos_11_12:
				pos = Bets.ID_TWO_NUMBERS_HORIZONTAL_11_12;
				break;
			case Bets.TwoNumbersHorizontal.Pos_13_14:
				pos = Bets.ID_TWO_NUMBERS_HORIZONTAL_13_14;
				break;
			case Bets.TwoNumbersHorizontal.Pos_14_15:
				pos = Bets.ID_TWO_NUMBERS_HORIZONTAL_14_15;
				break;
			case Bets.TwoNumbersHorizontal.Pos_16_17:
				pos = Bets.ID_TWO_NUMBERS_HORIZONTAL_16_17;
				break;
			case Bets.TwoNumbersHorizontal.Pos_17_18:
				pos = Bets.ID_TWO_NUMBERS_HORIZONTAL_17_18;
				break;
			case Bets.TwoNumbersHorizontal.Pos_19_20:
				pos = Bets.ID_TWO_NUMBERS_HORIZONTAL_19_20;
				break;
			case Bets.TwoNumbersHorizontal.Pos_20_21:
				pos = Bets.ID_TWO_NUMBERS_HORIZONTAL_20_21;
				break;
			case Bets.TwoNumbersHorizontal.Pos_22_23:
				pos = Bets.ID_TWO_NUMBERS_HORIZONTAL_22_23;
				break;
			case Bets.TwoNumbersHorizontal.Pos_23_24:
				pos = Bets.ID_TWO_NUMBERS_HORIZONTAL_23_24;
				break;
			case Bets.TwoNumbersHorizontal.Pos_25_26:
				pos = Bets.ID_TWO_NUMBERS_HORIZONTAL_25_26;
				break;
			case Bets.TwoNumbersHorizontal.Pos_26_27:
				pos = Bets.ID_TWO_NUMBERS_HORIZONTAL_26_27;
				break;
			case Bets.TwoNumbersHorizontal.Pos_28_29:
				pos = Bets.ID_TWO_NUMBERS_HORIZONTAL_28_29;
				break;
			case Bets.TwoNumbersHorizontal.Pos_29_30:
				pos = Bets.ID_TWO_NUMBERS_HORIZONTAL_29_30;
				break;
			case Bets.TwoNumbersHorizontal.Pos_31_32:
				pos = Bets.ID_TWO_NUMBERS_HORIZONTAL_31_32;
				break;
			case Bets.TwoNumbersHorizontal.Pos_32_33:
				pos = Bets.ID_TWO_NUMBERS_HORIZONTAL_32_33;
				break;
			case Bets.TwoNumbersHorizontal.Pos_34_35:
				pos = Bets.ID_TWO_NUMBERS_HORIZONTAL_34_35;
				break;
			case Bets.TwoNumbersHorizontal.Pos_35_36:
				pos = Bets.ID_TWO_NUMBERS_HORIZONTAL_35_36;
				break;
			default:
				break;
			}
			CreateBet(transform, pos);
		}
	}

	public void CreateInsideBetTwoNumbersVertical(Transform transform, Bets.TwoNumbersVertical twoNumbersVertical) {
		if (currentChipsCount < Bets.MAX_CHIPS_IN_LAYOUT) {
			int pos = 0;
			switch (twoNumbersVertical) {
			case Bets.TwoNumbersVertical.Pos_1_4:
				pos = Bets.ID_TWO_NUMBERS_VERTICAL_1_4;
				break;
			case Bets.TwoNumbersVertical.Pos_2_5:
				pos = Bets.ID_TWO_NUMBERS_VERTICAL_2_5;
				break;
			case Bets.TwoNumbersVertical.Pos_3_6:
				pos = Bets.ID_TWO_NUMBERS_VERTICAL_3_6;
				break;
			case Bets.TwoNumbersVertical.Pos_4_7:
				pos = Bets.ID_TWO_NUMBERS_VERTICAL_4_7;
				break;
			case Bets.TwoNumbersVertical.Pos_5_8:
				pos = Bets.ID_TWO_NUMBERS_VERTICAL_5_8;
				break;
			case Bets.TwoNumbersVertical.Pos_6_9:
				pos = Bets.ID_TWO_NUMBERS_VERTICAL_6_9;
				break;
			case Bets.TwoNumbersVertical.Pos_7_10:
				pos = Bets.ID_TWO_NUMBERS_VERTICAL_7_10;
				break;
			case Bets.TwoNumbersVertical.Pos_8_11:
				pos = Bets.ID_TWO_NUMBERS_VERTICAL_8_11;
				break;
			case Bets.TwoNumbersVertical.Pos_9_12:
				pos = Bets.ID_TWO_NUMBERS_VERTICAL_9_12;
				break;
			case Bets.TwoNumbersVertical.Pos_10_13:
				pos = Bets.ID_TWO_NUMBERS_VERTICAL_10_13;
				break;
			case Bets.TwoNumbersVertical.Pos_11_14:
				pos = Bets.ID_TWO_NUMBERS_VERTICAL_11_14;
				break;
			case Bets.TwoNumbersVertical.Pos_12_15:
				pos = Bets.ID_TWO_NUMBERS_VERTICAL_12_15;
				break;
			case Bets.TwoNumbersVertical.Pos_13_16:
				pos = Bets.ID_TWO_NUMBERS_VERTICAL_13_16;
				break;
			case Bets.TwoNumbersVertical.Pos_14_17:
				pos = Bets.ID_TWO_NUMBERS_VERTICAL_14_17;
				break;
			case Bets.TwoNumbersVertical.Pos_15_18:
				pos = Bets.ID_TWO_NUMBERS_VERTICAL_15_18;
				break;
			case Bets.TwoNumbersVertical.Pos_16_19:
				pos = Bets.ID_TWO_NUMBERS_VERTICAL_16_19;
				break;
			case Bets.TwoNumbersVertical.Pos_17_20:
				pos = Bets.ID_TWO_NUMBERS_VERTICAL_17_20;
				break;
			case Bets.TwoNumbersVertical.Pos_18_21:
				pos = Bets.ID_TWO_NUMBERS_VERTICAL_18_21;
				break;
			case Bets.TwoNumbersVertical.Pos_19_22:
				pos = Bets.ID_TWO_NUMBERS_VERTICAL_19_22;
				break;
			case Bets.TwoNumbersVertical.Pos_20_23:
				pos = Bets.ID_TWO_NUMBERS_VERTICAL_20_23;
				break;
			case Bets.TwoNumbersVertical.Pos_21_24:
				pos = Bets.ID_TWO_NUMBERS_VERTICAL_21_24;
				break;
			case Bets.TwoNumbersVertical.Pos_22_25:
				pos = Bets.ID_TWO_NUMBERS_VERTICAL_22_25;
				break;
			case Bets.TwoNumbersVertical.Pos_23_26:
				pos = Bets.ID_TWO_NUMBERS_VERTICAL_23_26;
				break;
			case Bets.TwoNumbersVertical.Pos_24_27:
				pos = Bets.ID_TWO_NUMBERS_VERTICAL_24_27;
				break;
			case Bets.TwoNumbersVertical.Pos_25_28:
				pos = Bets.ID_TWO_NUMBERS_VERTICAL_25_28;
				break;
			case Bets.TwoNumbersVertical.Pos_26_29:
				pos = Bets.ID_TWO_NUMBERS_VERTICAL_26_29;
				break;
			case Bets.TwoNumbersVertical.Pos_27_30:
				pos = Bets.ID_TWO_NUMBERS_VERTICAL_27_30;
				break;
			case Bets.TwoNumbersVertical.Pos_28_31:
				pos = Bets.ID_TWO_NUMBERS_VERTICAL_28_31;
				break;
			case Bets.TwoNumbersVertical.Pos_29_32:
				pos = Bets.ID_TWO_NUMBERS_VERTICAL_29_32;
				break;
			case Bets.TwoNumbersVertical.Pos_30_33:
				pos = Bets.ID_TWO_NUMBERS_VERTICAL_30_33;
				break;
			case Bets.TwoNumbersVertical.Pos_31_34:
				pos = Bets.ID_TWO_NUMBERS_VERTICAL_31_34;
				break;
			case Bets.TwoNumbersVertical.Pos_32_35:
				pos = Bets.ID_TWO_NUMBERS_VERTICAL_32_35;
				break;
			case Bets.TwoNumbersVertical.Pos_33_36:
				pos = Bets.ID_TWO_NUMBERS_VERTICAL_33_36;
				break;
			default:
				break;
			}
			CreateBet(transform, pos);
		}
	}

	public void CreateInsideBetThreeNumbers(Transform transform, Bets.ThreeNumbers threeNumbers) {
		if (currentChipsCount < Bets.MAX_CHIPS_IN_LAYOUT) {
			int pos = 0;
			switch (threeNumbers) {
			case Bets.ThreeNumbers.Pos_1_2_3:
				pos = Bets.ID_THREE_NUMBERS_1_2_3;
				break;
			case Bets.ThreeNumbers.Pos_4_5_6:
				pos = Bets.ID_THREE_NUMBERS_4_5_6;
				break;
			case Bets.ThreeNumbers.Pos_7_8_9:
				pos = Bets.ID_THREE_NUMBERS_7_8_9;
				break;
			case Bets.ThreeNumbers.Pos_10_11_12:
				pos = Bets.ID_THREE_NUMBERS_10_11_12;
				break;
			case Bets.ThreeNumbers.Pos_13_14_15:
				pos = Bets.ID_THREE_NUMBERS_13_14_15;
				break;
			case Bets.ThreeNumbers.Pos_16_17_18:
				pos = Bets.ID_THREE_NUMBERS_16_17_18;
				break;
			case Bets.ThreeNumbers.Pos_19_20_21:
				pos = Bets.ID_THREE_NUMBERS_19_20_21;
				break;
			case Bets.ThreeNumbers.Pos_22_23_24:
				pos = Bets.ID_THREE_NUMBERS_22_23_24;
				break;
			case Bets.ThreeNumbers.Pos_25_26_27:
				pos = Bets.ID_THREE_NUMBERS_25_26_27;
				break;
			case Bets.ThreeNumbers.Pos_28_29_30:
				pos = Bets.ID_THREE_NUMBERS_28_29_30;
				break;
			case Bets.ThreeNumbers.Pos_31_32_33:
				pos = Bets.ID_THREE_NUMBERS_31_32_33;
				break;
			case Bets.ThreeNumbers.Pos_34_35_36:
				pos = Bets.ID_THREE_NUMBERS_34_35_36;
				break;
			default:
				break;
			}
			CreateBet(transform, pos);
		}
	}

	public void CreateInsideBetFourNumbers(Transform transform, Bets.FourNumbers fourNumbers) {
		if (currentChipsCount < Bets.MAX_CHIPS_IN_LAYOUT) {
			int pos = 0;
			switch (fourNumbers) {
			case Bets.FourNumbers.Pos_1_2_4_5:
				pos = Bets.ID_FOUR_NUMBERS_1_2_4_5;
				break;
			case Bets.FourNumbers.Pos_2_3_5_6:
				pos = Bets.ID_FOUR_NUMBERS_2_3_5_6;
				break;
			case Bets.FourNumbers.Pos_4_5_7_8:
				pos = Bets.ID_FOUR_NUMBERS_4_5_7_8;
				break;
			case Bets.FourNumbers.Pos_5_6_8_9:
				pos = Bets.ID_FOUR_NUMBERS_5_6_8_9;
				break;
			case Bets.FourNumbers.Pos_7_8_10_11:
				pos = Bets.ID_FOUR_NUMBERS_7_8_10_11;
				break;
			case Bets.FourNumbers.Pos_8_9_11_12:
				pos = Bets.ID_FOUR_NUMBERS_8_9_11_12;
				break;
			case Bets.FourNumbers.Pos_10_11_13_14:
				pos = Bets.ID_FOUR_NUMBERS_10_11_13_14;
				break;
			case Bets.FourNumbers.Pos_11_12_14_15:
				pos = Bets.ID_FOUR_NUMBERS_11_12_14_15;
				break;
			case Bets.FourNumbers.Pos_13_14_16_17:
				pos = Bets.ID_FOUR_NUMBERS_13_14_16_17;
				break;
			case Bets.FourNumbers.Pos_14_15_17_18:
				pos = Bets.ID_FOUR_NUMBERS_14_15_17_18;
				break;
			case Bets.FourNumbers.Pos_16_17_19_20:
				pos = Bets.ID_FOUR_NUMBERS_16_17_19_20;
				break;
			case Bets.FourNumbers.Pos_17_18_20_21:
				pos = Bets.ID_FOUR_NUMBERS_17_18_20_21;
				break;
			case Bets.FourNumbers.Pos_19_20_22_23:
				pos = Bets.ID_FOUR_NUMBERS_19_20_22_23;
				break;
			case Bets.FourNumbers.Pos_20_21_23_24:
				pos = Bets.ID_FOUR_NUMBERS_20_21_23_24;
				break;
			case Bets.FourNumbers.Pos_22_23_25_26:
				pos = Bets.ID_FOUR_NUMBERS_22_23_25_26;
				break;
			case Bets.FourNumbers.Pos_23_24_26_27:
				pos = Bets.ID_FOUR_NUMBERS_23_24_26_27;
				break;
			case Bets.FourNumbers.Pos_25_26_28_29:
				pos = Bets.ID_FOUR_NUMBERS_25_26_28_29;
				break;
			case Bets.FourNumbers.Pos_26_27_29_30:
				pos = Bets.ID_FOUR_NUMBERS_26_27_29_30;
				break;
			case Bets.FourNumbers.Pos_28_29_31_32:
				pos = Bets.ID_FOUR_NUMBERS_28_29_31_32;
				break;
			case Bets.FourNumbers.Pos_29_30_32_33:
				pos = Bets.ID_FOUR_NUMBERS_29_30_32_33;
				break;
			case Bets.FourNumbers.Pos_31_32_34_35:
				pos = Bets.ID_FOUR_NUMBERS_31_32_34_35;
				break;
			case Bets.FourNumbers.Pos_32_33_35_36:
				pos = Bets.ID_FOUR_NUMBERS_32_33_35_36;
				break;
			default:
				break;
			}
			CreateBet(transform, pos);
		}
	}

	public void CreateInsideBetSixNumbers(Transform transform, Bets.SixNumbers sixNumbers) {
		if (currentChipsCount < Bets.MAX_CHIPS_IN_LAYOUT) {
			int pos = 0;
			switch (sixNumbers) {
			case Bets.SixNumbers.Pos_1_2_3_4_5_6:
				pos = Bets.ID_SIX_NUMBERS_1_2_3_4_5_6;
				break;
			case Bets.SixNumbers.Pos_4_5_6_7_8_9:
				pos = Bets.ID_SIX_NUMBERS_4_5_6_7_8_9;
				break;
			case Bets.SixNumbers.Pos_7_8_9_10_11_12:
				pos = Bets.ID_SIX_NUMBERS_7_8_9_10_11_12;
				break;
			case Bets.SixNumbers.Pos_10_11_12_13_14_15:
				pos = Bets.ID_SIX_NUMBERS_10_11_12_13_14_15;
				break;
			case Bets.SixNumbers.Pos_13_14_15_16_17_18:
				pos = Bets.ID_SIX_NUMBERS_13_14_15_16_17_18;
				break;
			case Bets.SixNumbers.Pos_16_17_18_19_20_21:
				pos = Bets.ID_SIX_NUMBERS_16_17_18_19_20_21;
				break;
			case Bets.SixNumbers.Pos_19_20_21_22_23_24:
				pos = Bets.ID_SIX_NUMBERS_19_20_21_22_23_24;
				break;
			case Bets.SixNumbers.Pos_22_23_24_25_26_27:
				pos = Bets.ID_SIX_NUMBERS_22_23_24_25_26_27;
				break;
			case Bets.SixNumbers.Pos_25_26_27_28_29_30:
				pos = Bets.ID_SIX_NUMBERS_25_26_27_28_29_30;
				break;
			case Bets.SixNumbers.Pos_28_29_30_31_32_33:
				pos = Bets.ID_SIX_NUMBERS_28_29_30_31_32_33;
				break;
			case Bets.SixNumbers.Pos_31_32_33_34_35_36:
				pos = Bets.ID_SIX_NUMBERS_31_32_33_34_35_36;
				break;
			default:
				break;
			}
			CreateBet(transform, pos);
		}
	}

	public void CreateInsideBetTrio(Transform transform, Bets.Trio trio) {
		if (currentChipsCount < Bets.MAX_CHIPS_IN_LAYOUT) {
			int pos = 0;
			switch (trio) {
			case Bets.Trio.Pos_0_1_2:
				pos = Bets.ID_TRIO_0_1_2;
				break;
			case Bets.Trio.Pos_0_2_3:
				pos = Bets.ID_TRIO_0_2_3;
				break;
			default:
				break;
			}
			CreateBet(transform, pos);
		}
	}

	/// <summary>
	/// There is only one first-four position, so no mapping is needed.
	/// </summary>
	public void CreateInsideBetFirstFour(Transform transform) {
		if (currentChipsCount < Bets.MAX_CHIPS_IN_LAYOUT) {
			int pos = Bets.ID_FIRST_FOUR;
			CreateBet(transform, pos);
		}
	}


	// ******** CREATE OUTSIDE BETS ********
	// Used by BetZoneScript
	public void CreateOutsideBet(Transform transform, Bets.OutsideBet outsideBet) {
		// Maps outside bets to position ids; Bet2To1Left goes to the BOTTOM id and Bet2To1Right to
		// the TOP id.
		if (currentChipsCount < Bets.MAX_CHIPS_IN_LAYOUT) {
			int pos = 0;
			switch (outsideBet) {
			case Bets.OutsideBet.Bet1To18:
				pos = Bets.ID_DOWN_BET_1_TO_18;
				break;
			case Bets.OutsideBet.Bet19To36:
				pos = Bets.ID_DOWN_BET_19_TO_36;
				break;
			case Bets.OutsideBet.BetEven:
				pos = Bets.ID_DOWN_BET_EVEN;
				break;
			case Bets.OutsideBet.BetOdd:
				pos = Bets.ID_DOWN_BET_ODD;
				break;
			case Bets.OutsideBet.BetRed:
				pos = Bets.ID_DOWN_BET_RED;
				break;
			case Bets.OutsideBet.BetBlack:
				pos = Bets.ID_DOWN_BET_BLACK;
				break;
			case Bets.OutsideBet.Bet1st12:
				pos = Bets.ID_UP_BET_1ST_12;
				break;
			case Bets.OutsideBet.Bet2nd12:
				pos = Bets.ID_UP_BET_2ND_12;
				break;
			case Bets.OutsideBet.Bet3rd12:
				pos = Bets.ID_UP_BET_3RD_12;
				break;
			case Bets.OutsideBet.Bet2To1Left:
				pos = Bets.ID_RIGHT_BET_2_TO_1_BOTTOM;
				break;
			case Bets.OutsideBet.Bet2To1Center:
				pos = Bets.ID_RIGHT_BET_2_TO_1_MIDDLE;
				break;
			case Bets.OutsideBet.Bet2To1Right:
				pos = Bets.ID_RIGHT_BET_2_TO_1_TOP;
				break;
			default:
				break;
			}
			CreateBet(transform, pos);
		}
	}


	// Uses by PlayerController between each spin and when player closes resolve dialog
	public void DestroyCreatedChips() {
		// Destroys the first currentChipsCount chip objects and zeroes every stack height but
		// leaves the step list to RemoveAllSteps. Rebet is re-enabled because the layout no longer
		// matches the last bets.
		layoutChangedAfterRebet = true;
		SendMessage("ActivateBtnRebet");

		for (int i = 0; i < currentChipsCount; i++) {
			Destroy(createdChip[i]);
		}

		// The null check lets this run before Start has allocated the array.
		if (currentChipsCountOnPosition != null)
			for (int i= 0; i < Bets.TOTAL_POSITIONS; i++)
				currentChipsCountOnPosition[i] = 0;

		currentChipsCount = 0;
	}

	// Uses by Wheel
	public void SetWinningPositions(int winningNumber) {
		// Blocks layout changes until HideHighlightWithDelay finishes, asks Bets which positions
		// pay for the number, and toggles the highlights to match.
		blockedLayoutChange = true;

		for (int i = 0; i < Bets.TOTAL_POSITIONS; i++)
			winningPosition[i] = Bets.IsSelectedFieldNumber(i, winningNumber);

		// highlightNumbers is indexed directly by position id, so its entries line up with ids 0
		// to Length-1.
		for (int i = 0; i < highlightNumbers.Length; i++) {
			if (winningPosition[i]) {
				highlightNumbers[i].SetActive(true);
			} else {
				highlightNumbers[i].SetActive(false);
			}
		}
			
		// Entry i of the outside highlights reads winningPosition[ID_DOWN_BET_1_TO_18 + i], so the
		// array follows consecutive ids from that one.
		int id = Bets.ID_DOWN_BET_1_TO_18;
		for (int i = 0; i < highlightOutsidePositions.Length; i++) {
			if (winningPosition[id+i]) {
				highlightOutsidePositions[i].SetActive(true);
			} else {
				highlightOutsidePositions[i].SetActive(false);
			}
		}
	}

	/// <summary>
	/// Started by AfterResolve. It waits for any pause to end before and after the delay, keeps the
	/// highlights up for 0.5 s when the balance is gone or 1 s otherwise, then hides them and
	/// unblocks the layout.
	/// </summary>
	IEnumerator HideHighlightWithDelay() {
		while(GameController.paused) {
			yield return null;
		}

		if (PlayerController.Data.balance <= 0) {
			yield return new WaitForSeconds(0.5f);
		} else {
			yield return new WaitForSeconds(1f);
		}

		while(GameController.paused) {
			yield return null;
		}

		foreach (var gameObject in highlightNumbers) {
			if (gameObject.activeInHierarchy)
				gameObject.SetActive(false);
		}

		foreach (var gameObject in highlightOutsidePositions) {
			if (gameObject.activeInHierarchy)
				gameObject.SetActive(false);
		}

		blockedLayoutChange = false;

		// A balance under 10 ends the game when game over is enabled; otherwise the state goes to
		// idle with 0.
		if (PlayerController.Data.balance < 10) {
			if (PlayerController.Data.gameOverEnabled) {
				SendMessage("SetGameStateGameOver");
			} else {
				SendMessage("SetGameStateIdle", 0);
			}
		}

		yield return null;
	}

	/// <summary>
	/// Hides the highlights at once, without the delay, and leaves blockedLayoutChange unchanged.
	/// </summary>
	public void HideAllHighlights(){
		foreach (var gameObject in highlightNumbers) {
			if (gameObject.activeInHierarchy)
				gameObject.SetActive(false);
		}

		foreach (var gameObject in highlightOutsidePositions) {
			if (gameObject.activeInHierarchy)
				gameObject.SetActive(false);
		}
	}

	/// <summary>
	/// Layout edits are refused while the new-chips dialog is shown or while a spin result is on
	/// display.
	/// </summary>
	public bool IsBlockedLayoutChange() {
		if (dialogNewChips.activeInHierarchy)
			return true;
		return blockedLayoutChange;
	}


	// Moves chips if lost - placing chip on selected position... and if won - placing chip after WheelController endAnimationJob
	public void MoveLostChips() {
		// Starts the settle chain: lost chips fly off, then MoveWonChips runs, then AfterResolve.
		StartCoroutine ("MoveLostChipsAnimation");
	}

	/// <summary>
	/// After 0.5 s it plays the move sound, tweens each lost chip to the lost-chips marker over 0.3
	/// s and destroys it when its tween ends; the next 0.5 s wait covers the tween before the won
	/// chips move.
	/// </summary>
	IEnumerator MoveLostChipsAnimation() {
		while (GameController.paused) {
			yield return null;
		}
		yield return new WaitForSeconds (0.5f);

		if (lostChipsCount > 0) {
			PlaySoundMoveChips(); 
		}

		yield return new WaitForSeconds (0.05f);

		if (lostChipsCount > 0) {
			float xPos = objLostChips.transform.localPosition.x;
			float yPos = objLostChips.transform.localPosition.y;

			for (int i= 0; i < currentChipsCount; i++) {
				if (!wonChips [i]) {
					// Copying i into id gives each completion callback its own index; a callback
					// that captured the loop variable would see its final value.
					int id = i;
					createdChip[i].transform.DOLocalMove(new Vector3 (xPos, yPos, createdChip[id].transform.position.z), 0.3f).SetEase (Ease.InSine).OnComplete (() => Destroy(createdChip[id]));
				}
			}

			yield return new WaitForSeconds (0.5f);
		} else {
			yield return new WaitForSeconds (0.1f);
		}

		while (GameController.paused) {
			yield return null;
		}

		MoveWonChips ();
		yield return null;
	}

	public void MoveWonChips() {
		StartCoroutine ("MoveWonChipsAnimation");
	}

	/// <summary>
	/// Same shape as the lost-chip animation but toward the won-chips marker, followed by the win
	/// sound; with no won chips that sound plays only if a bet was placed. It ends by calling
	/// AfterResolve.
	/// </summary>
	IEnumerator MoveWonChipsAnimation() {
		while (GameController.paused) {
			yield return null;
		}
		yield return new WaitForSeconds (0.2f);

		if (wonChipsCount > 0) {
			PlaySoundMoveChips();
		}

		yield return new WaitForSeconds (0.05f);
		if (wonChipsCount > 0) {

			float xPos = objWonChips.transform.localPosition.x;
			float yPos = objWonChips.transform.localPosition.y;

			for (int i= 0; i < currentChipsCount; i++) {
				if (wonChips [i]) {
					int id = i;
					createdChip[i].transform.DOLocalMove(new Vector3 (xPos, yPos, createdChip[id].transform.position.z), 0.3f).SetEase (Ease.InSine).OnComplete (() => Destroy(createdChip[id]));
				}
			}
			yield return new WaitForSeconds(0.3f);
			PlaySoundMoreChips();
		} else {
			yield return new WaitForSeconds (0.1f);
			if (PlayerController.Data.bet > 0) PlaySoundMoreChips();
		}

		AfterResolve ();
		yield return null;
	}


	// Uses after RESOLVE
	private void AfterResolve() {
		// Clears the chips, sends the payout to the bet and balance handler, marks the layout
		// empty and returns to idle if money is left; HideHighlightWithDelay later decides on game
		// over.
		DestroyCreatedChips();
		SendMessage("SetBetAndBalanceAfterResolve", winValue);
		SendMessage("SetBetsInLayout", false);

		if (PlayerController.Data.balance > 0) {
			SendMessage("SetGameStateIdle", winValue);
		}

		StartCoroutine("HideHighlightWithDelay");

		// Buttons are not refreshed when the game is about to end, that is with a balance under 10
		// and game over enabled.
		bool btnUpdate = true;
		if (PlayerController.Data.balance < 10 && PlayerController.Data.gameOverEnabled)
			btnUpdate = false;
		if (btnUpdate)
			SendMessage("UpdateBtns", true);
	}


	// Calculates WIN value
	private int GetWinValue() {
		// Sums Bets.GetWinValue over the won chips; this local hides the field of the same name,
		// and Resolve stores the result. greatWin is set by a chip whose multiplier reaches
		// GREAT_WIN_MIN_MULTIPLIER or by a total reaching GREAT_WIN_MIN_VALUE, and cleared when
		// the total does not exceed the bet, for example a win of 100 on a bet of 100.
		int winValue = 0;

		if (wonChipsCount > 0) {
			for (int i=0; i<currentChipsCount; i++) {
				if (wonChips [i]) {
					script = createdChip[i].GetComponent<ChipItemScript>();
					int positionId = script.GetPositionId();
					int chipValueId = script.GetChipValueId();
					int value = Bets.GetWinValue (positionId, chipValueId);
					winValue += value;
					if (!greatWin && Bets.GetMultiplier (positionId, chipValueId) >= Chips.GREAT_WIN_MIN_MULTIPLIER)
						greatWin = true;
				}
			}
		}

		if (!greatWin && winValue >= Chips.GREAT_WIN_MIN_VALUE)
			greatWin = true;

		if (greatWin && winValue <= PlayerController.Data.bet)
			greatWin = false;

		return winValue;
	}


	// Uses after REMOVE_ALL_CHIPS button
	public void RemoveAllSteps() {
		// Clears only the undo history; chips and the bet total are removed elsewhere.
		if (currentStepsCount > 0) {
			currentStepsCount = 0;
			for (int i=0; i<Bets.MAX_STEPS; i++)
				steps[i] = Bets.StepType.None;
		}
	}

	// Uses after REMOVE_LAST_CHIP button
	public void RemoveLastStep() {
		// Pops the newest step and reverses it. A placement removes the highest-id chip, and a
		// double removes the top half of the chip ids, the clones Double appended. Either way the
		// bet drops by the removed chips' values and rebet is re-enabled.
		if (currentStepsCount > 0) {
			currentStepsCount--;

			if (steps [currentStepsCount] == Bets.StepType.PlaceChip) {
				if (currentChipsCount > 0) {
					currentChipsCount--;
					script = createdChip [currentChipsCount].GetComponent<ChipItemScript> ();
					int chipValueId = script.GetChipValueId ();
					int positionId = script.GetPositionId ();
					if (currentChipsCountOnPosition [positionId] > 0)
						currentChipsCountOnPosition [positionId]--;
					SendMessage ("UpdateBet", -Chips.CHIP_VALUE [chipValueId]);								// Uses from BetController
					Destroy (createdChip [currentChipsCount]);
				}

			} else if (steps [currentStepsCount] == Bets.StepType.Double) {
				int totalValue = 0;
				// Example: 3 chips doubled to 6 give count 3, so ids 5, 4 and 3 are removed. The
				// clones are still the last ids because steps are undone newest first.
				int count = currentChipsCount / 2;
				for (int i = 0; i < count; i++) {
					if (currentChipsCount > 0) {
						currentChipsCount--;
						script = createdChip [currentChipsCount].GetComponent<ChipItemScript> ();
						int chipValueId = script.GetChipValueId ();
						int positionId = script.GetPositionId ();
						if (currentChipsCountOnPosition [positionId] > 0)
							currentChipsCountOnPosition [positionId]--;
						totalValue += Chips.CHIP_VALUE [chipValueId];
						Destroy (createdChip [currentChipsCount]);
					}
				}
				SendMessage ("UpdateBet", -totalValue);														// Uses from BetController
			}

			steps[currentStepsCount] = Bets.StepType.None;

			// With no chips left, the layout is marked empty in the player data and the buttons
			// are refreshed.
			if (currentChipsCount <= 0) {
				PlayerController.Data.betsInLayout = false;
				SendMessage("UpdateBtns", true);
			}
			layoutChangedAfterRebet = true;
			SendMessage("ActivateBtnRebet");
		}
	}

	// Uses when player clicks on Layout - placing chip - and after Double click - double momentally
	public void AddStep(Bets.StepType stepType) {
		// When the history is full the step is not recorded, though the caller's chip or double
		// still takes place.
		if (currentStepsCount < Bets.MAX_STEPS) {
			steps [currentStepsCount] = stepType;
			currentStepsCount++;
			layoutChangedAfterRebet = true;
			SendMessage("ActivateBtnRebet");
		}
	}


	// Uses in StartSpinning() from ButtonDealScript
	public void SaveLastChipsAndSteps() {
		// Runs when a spin starts. Stores the steps and each chip's id, value, position and
		// unshifted reference transform as the last bets for Rebet, then writes the save; stacking
		// offsets are recomputed when the chips are rebuilt.
		PlayerController.Data.savedLastChipsStepsCount = currentStepsCount;
		for (int i=0; i<currentStepsCount; i++)
			PlayerController.Data.savedLastChipsSteps[i] = steps[i];
		for (int i=currentStepsCount; i<Bets.MAX_STEPS; i++)
			PlayerController.Data.savedLastChipsSteps[i] = Bets.StepType.None;

		GameObject go = new GameObject();
		PlayerController.Data.savedLastChipsCount = currentChipsCount;
		for (int i=0; i<currentChipsCount; i++) {
			script = createdChip [i].GetComponent<ChipItemScript> ();
			PlayerController.Data.savedLastChipsId [i] = script.GetChipId ();
			PlayerController.Data.savedLastChipsValueId [i] = script.GetChipValueId ();
			PlayerController.Data.savedLastChipsPositionId [i] = script.GetPositionId ();
			go.transform.localPosition = script.GetReferencePosition ();
			go.transform.localScale = script.GetScale ();
			go.transform.localRotation = script.GetRotation ();
			PlayerController.SetSavedLastChipTransform (i, go.transform);
		}
		Destroy (go);
		PlayerController.Data.savedLastBets = true;
		PlayerController.Save ();
	}

	// Uses by PauseMenuScript
	public void SaveCurrentChipsAndSteps() {
		// Same snapshot as SaveLastChipsAndSteps, but into the current-game slots that Start
		// reads, and it marks a saved game.
		PlayerController.Data.savedCurrentChipsStepsCount = currentStepsCount;
		for (int i=0; i<currentStepsCount; i++)
			PlayerController.Data.savedCurrentChipsSteps[i] = steps[i];
		for (int i=currentStepsCount; i<Bets.MAX_STEPS; i++)
			PlayerController.Data.savedCurrentChipsSteps[i] = Bets.StepType.None;

		GameObject go = new GameObject();
		PlayerController.Data.savedCurrentChipsCount = currentChipsCount;
		for (int i=0; i<currentChipsCount; i++) {
			script = createdChip [i].GetComponent<ChipItemScript> ();
			PlayerController.Data.savedCurrentChipsId [i] = script.GetChipId ();
			PlayerController.Data.savedCurrentChipsValueId [i] = script.GetChipValueId ();
			PlayerController.Data.savedCurrentChipsPositionId [i] = script.GetPositionId ();
			go.transform.localPosition = script.GetReferencePosition ();
			go.transform.localScale = script.GetScale ();
			go.transform.localRotation = script.GetRotation ();
			PlayerController.SetSavedCurrentChipTransform (i, go.transform);
		}
		Destroy (go);
		PlayerController.Data.savedGame = true;
		PlayerController.Save ();
	}

	// Uses by SuggestionsScript to recognize there are no chips created
	public int GetCurrentChipsCount() {
		// Zero means no chips are on the layout.
		return currentChipsCount;
	}

	// Uses by SuggestionsScript to recognize there are no chips created
	public int GetCurrentChipsCountOnPosition(int id) {
		return currentChipsCountOnPosition [id];
	}


	// Uses after DOUBLE button - clones every chip on its position, only when every chip can be cloned
	public void Double() {
		// All or nothing: no chip is cloned if the doubled total would pass the layout limit or if
		// any chip's position would pass its limit once doubled. With a position limit of 10, for
		// instance, a position holding 6 chips blocks the whole double.
		int totalValue = 0;
		int count = currentChipsCount;
		if (count * 2 > Bets.MAX_CHIPS_IN_LAYOUT)
			return;
		for (int i = 0; i < count; i++)
			if (currentChipsCountOnPosition [createdChip [i].GetComponent<ChipItemScript> ().GetPositionId ()] * 2 > Bets.MAX_CHIPS_ON_POSITION)
				return;
		GameObject go = new GameObject ();
		// count was taken before cloning, so the loop copies only the original chips and not the
		// clones it appends. Clones stack on top, so a position with 2 chips gets clones at stack
		// offsets 2 and 3.
		for (int i = 0; i < count; i++) {
			script = createdChip [i].GetComponent<ChipItemScript> ();
			int chipValueId = script.GetChipValueId ();
			go.transform.localPosition = script.GetReferencePosition ();
			go.transform.localScale = script.GetScale ();
			go.transform.localRotation = script.GetRotation ();
			CreateClonedBet (go.transform, script.GetPositionId (), chipValueId);
			totalValue += Chips.CHIP_VALUE [chipValueId];
		}
		Destroy (go);
		// One combined bet update and one Double step, so RemoveLastStep undoes the whole double
		// at once.
		SendMessage ("UpdateBet", totalValue);
		AddStep (Bets.StepType.Double);
	}

	// Uses after REBET button
	public void Rebet() {
		// Not saved bets
		if (!PlayerController.Data.savedLastBets)
			return;
		
		// Acts only when the layout changed since the last rebet, so a second press does not stack
		// bets. It clears the layout, steps and bet, rebuilds the saved chips in order and
		// restores their total and steps so they can be undone.
		if (layoutChangedAfterRebet) {
			DestroyCreatedChips ();
			RemoveAllSteps ();
			SendMessage ("ResetBet", false);
			int totalValue = 0;
			GameObject go = new GameObject ();
			// Set before the loop because CreateBetFromSave fills slots by saved chip id and does
			// not advance the count.
			currentChipsCount = PlayerController.Data.savedLastChipsCount;
			for (int i = 0; i < currentChipsCount; i++) {
				int positionId = PlayerController.Data.savedLastChipsPositionId [i];
				int chipId = PlayerController.Data.savedLastChipsId [i];
				int chipValueId = PlayerController.Data.savedLastChipsValueId [i];

				go.transform.localPosition = PlayerController.GetSavedLastChipPosition (i);
				go.transform.localScale = PlayerController.GetSavedLastChipScale (i);
				go.transform.localRotation = PlayerController.GetSavedLastChipRotation (i);
				CreateBetFromSave (go.transform, positionId, chipId, chipValueId);	
				totalValue += Chips.CHIP_VALUE [chipValueId];
			}
			Destroy (go);
			SendMessage ("UpdateBet", totalValue);

			currentStepsCount = PlayerController.Data.savedLastChipsStepsCount;
			for (int i = 0; i < currentStepsCount; i++) {
				steps [i] = PlayerController.Data.savedLastChipsSteps [i];
			}
			for (int i = currentStepsCount; i < Bets.MAX_STEPS; i++) {
				steps [i] = Bets.StepType.None;
			}
			SendMessage ("SetBetsInLayout", true);
			layoutChangedAfterRebet = false;
			SendMessage ("DeactivateBtnRebet");
		}
	}


	// Uses after RESOLVE spinning
	public void Resolve() {
		// Classifies each chip as won or lost from winningPosition, so SetWinningPositions runs
		// first. It then computes the payout and great-win flag, records the spin result and
		// saves. A null chip slot counts as neither won nor lost.
		greatWin = false;

		lostChipsCount = 0;
		wonChipsCount = 0;
		wonChips = new bool[currentChipsCount];
		for (int i = 0; i < currentChipsCount; i++) {
			if (createdChip [i] != null) {
				script = createdChip [i].GetComponent<ChipItemScript>();
				int positionId = script.GetPositionId();
				if (winningPosition [positionId]) {
					wonChips [i] = true;
					wonChipsCount++;
				} else {
					wonChips [i] = false;
					lostChipsCount++;
				}
			}
		}
			
		winValue = GetWinValue ();

		SendMessage ("SetGreatWinDialog", greatWin);

		// Example: a payout of 350 on a bet of 100 records +250; no payout on a bet of 100 records
		// -100 and lowers the session result by 100; with no bet the result is 0.
		if (winValue > 0) {
			PlayerController.Data.resultLastSpin = winValue - PlayerController.Data.bet;
			PlayerController.Data.resultSession += (winValue - PlayerController.Data.bet);
		} else if (PlayerController.Data.bet > 0) {
			PlayerController.Data.resultLastSpin = -PlayerController.Data.bet;
			PlayerController.Data.resultSession -= PlayerController.Data.bet;
		} else {
			PlayerController.Data.resultLastSpin = 0;
		}

		PlayerController.Save();

		// With emptySpin set the chips settle at once; otherwise the win or lose dialog opens.
		if (PlayerController.Data.emptySpin) {
			MoveLostChips ();
		} else {
			OpenResolveDialog();
		}
	}


	// Uses in Resolve
	public void OpenResolveDialog() {
		// Shows the payout when there is one, otherwise the lost bet.
		if (winValue > 0) {
			SendMessage("SetDialogWin", winValue);
		} else {
			SendMessage("SetDialogLose", PlayerController.Data.bet);
		}
	}

	/// <summary>
	/// The sound helpers play only when sounds are enabled in the player data.
	/// </summary>
	private void PlaySoundMoveChips() {
		if (PlayerController.Data.sounds)
		{
			AudioSource audio = soundMoveChips.GetComponent<AudioSource>();
			audio.Play();
		}
	}

	private void PlaySoundChip() {
		if (PlayerController.Data.sounds)
		{
			AudioSource audio = soundChip.GetComponent<AudioSource>();
			audio.Play();
		}
	}

	private void PlaySoundMoreChips() {
		if (PlayerController.Data.sounds)
		{
			AudioSource audio = soundMoreChips.GetComponent<AudioSource>();
			audio.Play();
		}
	}

	/// <summary>
	/// After a play, further calls are ignored until the counter has run down over 10 frames.
	/// </summary>
	private void PlaySoundChipPosition() {
		if (PlayerController.Data.sounds && chipPositionSoundCounter <= 0) {
			chipPositionSoundCounter = 10;
			audioChipPosition.Play ();
		}
	}

	/// <summary>
	/// Each frame it counts down the sound throttle and moves layoutAlpha one step toward the low
	/// or the normal reference alpha. The clamp makes it land exactly on the target, after which
	/// the value stops changing. Both layout images get the same colour.
	/// </summary>
	private void Update () {

		if (chipPositionSoundCounter > 0)
			chipPositionSoundCounter--;

		if (hidelayout) {
			if (layoutAlpha != imageLayoutOpacityLow.color.a) {
				layoutAlpha -= LAYOUT_ALPHA_STEP;
				if (layoutAlpha < imageLayoutOpacityLow.color.a)
					layoutAlpha = imageLayoutOpacityLow.color.a;

				Color col = new Color(imageLayoutClassic.color.r, imageLayoutClassic.color.g, imageLayoutClassic.color.b, layoutAlpha);
				imageLayoutClassic.color = col;
				imageLayoutFrench.color = col;
			}
		} else {
			// Fading back up is skipped while hideLayoutWhenNoChips is set and the balance is zero
			// or less, so the layout stays dim.
			bool reduce = false; 
			if (GameController.hideLayoutWhenNoChips) {
				if (PlayerController.Data.balance > 0) {
					reduce = true;
				}
			} else {
				reduce = true;
			}
			if (reduce) {

				if (layoutAlpha != imageLayoutOpacityNormal.color.a) {
					layoutAlpha += LAYOUT_ALPHA_STEP;
					if (layoutAlpha > imageLayoutOpacityNormal.color.a)
						layoutAlpha = imageLayoutOpacityNormal.color.a;

					Color col = new Color(imageLayoutClassic.color.r, imageLayoutClassic.color.g, imageLayoutClassic.color.b, layoutAlpha);
					imageLayoutClassic.color = col;
					imageLayoutFrench.color = col;
				}
			}
		}
	}

	// Used in ChipsAndFundsScript
	public void SetTempChip() {
		// Only in the idle state: moves the preview chip to the first touch, converted to world
		// space with z set to 10, and dims the layout.
		if (GameController.currentGameState == GameController.GameState.Idle) {
			if (Input.touchCount > 0) {
				print("Input.touchCount > 0");
				Camera camera = mainCamera.GetComponent<Camera>();
				Vector3 pos = camera.ScreenToWorldPoint(Input.touches[0].position);
				pos.z = 10;
				tempChip.transform.position = pos;
			}
			hidelayout = true;
		}
	}

	// Used in ChipsAndFundsScript
	public void HideTempChip() {
		// In the idle state, hides the preview chip and undims the layout, except when
		// hideLayoutWhenNoChips is set and the balance is zero or less.
		if (GameController.currentGameState == GameController.GameState.Idle) {
			tempChip.SetActive (false);
			if (GameController.hideLayoutWhenNoChips) {
				if (PlayerController.Data.balance > 0) {
					hidelayout = false;
				}
			} else {
				hidelayout = false;
			}
		}
	}

	// Used in ChipsAndFundsScript
	public void SetTempChipSprite() {
		// Uses the same value-index-to-sprite mapping as SpawnChip, applied to the preview chip;
		// an unknown index keeps the current sprite.
		switch (PlayerController.Data.selectedChipId) {
		case 0:
			imageTempChip.sprite = atlasChips.GetSprite("chip-10");
			break;
		case 1:
			imageTempChip.sprite = atlasChips.GetSprite("chip-25");
			break;
		case 2:
			imageTempChip.sprite = atlasChips.GetSprite("chip-50");
			break;
		case 3:
			imageTempChip.sprite = atlasChips.GetSprite("chip-100");
			break;
		case 4:
			imageTempChip.sprite = atlasChips.GetSprite("chip-500");
			break;
		case 5:
			imageTempChip.sprite = atlasChips.GetSprite("chip-1000");
			break;
		case 6:
			imageTempChip.sprite = atlasChips.GetSprite("chip-5000");
			break;
		case 7:
			imageTempChip.sprite = atlasChips.GetSprite("chip-10K");
			break;
		case 8:
			imageTempChip.sprite = atlasChips.GetSprite("chip-25K");
			break;
		case 9:
			imageTempChip.sprite = atlasChips.GetSprite("chip-50K");
			break;
		case 10:
			imageTempChip.sprite = atlasChips.GetSprite("chip-100K");
			break;
		case 11:
			imageTempChip.sprite = atlasChips.GetSprite("chip-500K");
			break;
		default:
			break;
		}		
	}

}
