/*
 * Runs a daily login reward on a 15-day cycle. At start, and later by polling, it compares the
 * saved last-reward date with today to decide whether a reward is due and which day of the cycle
 * it is. Once the game is idle and no other dialog is open, it shows the reward panel. Tapping the
 * active day saves the claim, and a chain of coroutines animates the panel away and credits the
 * matching chip amount through messages to sibling components. Android notifications are
 * rescheduled at start and whenever polling finds a new reward due, and all progress lives in
 * PlayerController.Data, which is saved after each change.
 */
using UnityEngine;
using System;
using System.Collections;
using DG.Tweening;
using SmartLocalization;
using Assets.SimpleAndroidNotifications;

public class DailyRewardScript : MonoBehaviour {
	public GameObject dailyReward;
	public GameObject shadow;
	public GameObject label;
	public GameObject content;
	public GameObject comeBack;
	public GameObject[] itemDay;
	public GameObject[] itemLight;
	public GameObject[] stateClaimed;
	public GameObject[] stateNormal;
	public GameObject[] stateActive;
	public GameObject[] itemWarpingLight;
	public GameObject dialogNewChips;
	public GameObject luckyWheel;

	/// <summary>
	/// Millisecond countdown before the panel opens; it only ticks down while every condition in
	/// Update holds.
	/// </summary>
	private float DELAY = 1000;
	private float DURATION_OPEN = 0.5F;
	private float DURATION_CLOSE = 0.25F;
	private float DURATION_COME_BACK = 2.0F;
	private bool dailyRewardEnabled;
	private bool dailyRewardShowed;
	private float delayCounter;
	public GameObject soundDialog;
	public GameObject soundClick;
	public GameObject soundClaimReward;
	public ParticleSystem particles;

	private float xLabelValueLeft;
	private float xLabelValueRight;
	private float xLabelValueCenter;
	private int pressedDailyRewardId = -1;

	public GameObject canvasLayout;
	public GameObject canvasOptions;
	public GameObject controlsUp;
	public GameObject controlsDown;

	private int DAILY_REWARD_ITEMS = 15;
	/// <summary>
	/// One amount per day of the cycle, indexed by the claimed day: for example, day index 4 pays
	/// 10000.
	/// </summary>
	private int[] DAILY_REWARD_VALUE = { 1000, 2000, 3000, 4000, 10000, 15000, 30000, 45000, 60000, 150000, 50000, 100000, 150000, 200000, 500000 };
	/// <summary>
	/// Milliseconds between re-checks for the next day's reward after a claim has finished.
	/// </summary>
	private float NEXT_DAILY_REWARD_DELAY = 3000;
	private float nextDailyRewardCounter;
	private bool nextDailyRewardWaiting;
	private bool showedComeBack;

	void Awake () {
		// Sets up DOTween before any tween is created in Start or in the show and hide coroutines.
		DOTween.Init (recycleAllByDefault: true);
	}

	void Start () {
		xLabelValueLeft = FloatingLabel.GetLeftPosX ();
		xLabelValueRight = FloatingLabel.GetRightPosX ();
		xLabelValueCenter = FloatingLabel.GetCenterPosX ();
		delayCounter = DELAY;
		dailyReward.SetActive (false);
		shadow.SetActive (false);
		// The come-back and title labels start parked at the left X, so later tweens can slide
		// them to the center and then out to the right.
		comeBack.transform.localPosition = new Vector3 (xLabelValueLeft, comeBack.transform.localPosition.y, comeBack.transform.localPosition.z);
		comeBack.SetActive (false);
		label.transform.localPosition = new Vector3 (xLabelValueLeft, label.transform.localPosition.y, label.transform.localPosition.z);
		label.SetActive (false);
		// Content starts at zero scale so that ShowDailyReward can grow it to full size.
		Vector3 scale = new Vector3 (0, 0, 0);
		content.transform.localScale = scale;
		content.SetActive (false);
		CheckDailyReward ();
		SetDailyRewardNotifications ();
		pressedDailyRewardId = -1;
	}

	void Update () {
		// The delay only advances while all of these conditions hold, and it is never reset. After
		// the first showing it stays at or below zero, so a reward re-enabled later opens as soon
		// as the conditions are met.
		if (dailyRewardEnabled && dailyRewardShowed == false && PlayerController.Data.tutorial == false && canvasLayout.activeInHierarchy && dialogNewChips.activeInHierarchy == false && canvasOptions.activeInHierarchy == false && luckyWheel.activeInHierarchy == false && GameController.currentGameState == GameController.GameState.Idle) {
			delayCounter -= Time.deltaTime * 1000;
			if (delayCounter <= 0) {
				dailyRewardShowed = true;
				dailyRewardEnabled = false;
				OpenDailyReward ();
			}
		}
		// Polling starts only at the end of HideDailyReward2. A check that finds a reward due
		// stops polling and clears dailyRewardShowed, which lets the branch above open the panel
		// again.
		if (nextDailyRewardWaiting) {
			nextDailyRewardCounter -= Time.deltaTime * 1000;
			if (nextDailyRewardCounter <= 0) {
				nextDailyRewardCounter = NEXT_DAILY_REWARD_DELAY;
				CheckDailyReward ();
				if (dailyRewardEnabled) {
					nextDailyRewardWaiting = false;
					dailyRewardShowed = false;
					SetDailyRewardNotifications ();
				}
			}
		}
	}

	/// <summary>
	/// Decides whether a reward is due and advances the day counter. A reward is due if the date
	/// has moved on, or if it is the same day and the reward is still unclaimed.
	/// </summary>
	public void CheckDailyReward () {
		DateTime lastDate = new DateTime (PlayerController.Data.dailyRewardLastDate);
		DateTime toDate = DateTime.Now;
		
		int lastYear = lastDate.Year;
		int toYear = toDate.Year;
		
		int lastDay = lastDate.DayOfYear;
		int toDay = toDate.DayOfYear;

		if (toDay > lastDay || toYear > lastYear || (toDay == lastDay && PlayerController.Data.dailyRewardClaimed == false)) {
			dailyRewardEnabled = true;
		} else {
			dailyRewardEnabled = false;
		}

		if (dailyRewardEnabled) {
			// The counter moves by calendar-date difference. If the last date is March 3 and today
			// is March 4, the difference is 1 day, so the counter increments, and 14 wraps to 0. A
			// gap of 2 or more days resets the counter to 0. On the same day it is left unchanged.
			if ((toDate.Date - lastDate.Date).Days > 1) {
				PlayerController.Data.dailyRewardCounter = 0;
			} else if (toDate.Date != lastDate.Date) {
				PlayerController.Data.dailyRewardCounter ++ ;
				if (PlayerController.Data.dailyRewardCounter >= DAILY_REWARD_ITEMS) {
					PlayerController.Data.dailyRewardCounter = 0;
				}
			}
			PlayerController.Save ();
			SetDailyRewardItems ();
		}
	}

	public void OpenDailyReward () {
		// Stamping today as the last date with claimed set to false makes later checks on the same
		// day keep the reward due until it is claimed.
		PlayerController.Data.dailyRewardClaimed = false;
		PlayerController.Data.dailyRewardLastDate = System.DateTime.Now.Ticks;
		PlayerController.Save ();

		// SendMessage calls these methods on other components of the same GameObject, hiding the
		// rest of the UI while the panel is shown.
		this.SendMessage ("HideControls");
		this.SendMessage ("HideLayout");
		this.SendMessage ("CloseDialogChipsList");
		this.SendMessage ("CloseDialogStatistics");
		this.SendMessage ("CloseChipsList");
		this.SendMessage ("CloseStatistics");
		this.SendMessage ("CloseQuitDialog");

		comeBack.transform.localPosition = new Vector3 (xLabelValueLeft, comeBack.transform.localPosition.y, comeBack.transform.localPosition.z);
		label.transform.localPosition = new Vector3 (xLabelValueLeft, label.transform.localPosition.y, label.transform.localPosition.z);
		
		StartCoroutine ("ShowDailyReward");
	}

	/// <summary>
	/// Enables the panel, waits 0.1s, then pops the content up over 0.5s. The title slides to the
	/// center 0.25s later, and the game controls are hidden after another 0.1s.
	/// </summary>
	IEnumerator ShowDailyReward () {
		dailyReward.SetActive (true);
		shadow.SetActive (true);
		label.SetActive (true);
		content.SetActive (true);
		yield return new WaitForSeconds (0.1f);

		content.transform.DOScale (1.0F, DURATION_OPEN).SetEase (Ease.OutBack);
		PlaySoundDialog ();
		yield return new WaitForSeconds (0.25f);

		label.transform.DOLocalMoveX (xLabelValueCenter, DURATION_OPEN).SetEase (Ease.OutBack);
		yield return new WaitForSeconds (0.1f);
		controlsUp.SetActive (false);
		controlsDown.SetActive (false);

		yield return null;
	}

	public void CloseDailyReward () {
		comeBack.SetActive (true);
		this.SendMessage("SetIconChipScalesCount", 2);
		StartCoroutine ("HideDailyReward");
	}

	/// <summary>
	/// Plays particles over today's item. After 1.5s it slides the come-back label in, then after
	/// 0.5s opens a 2s window in which a tap (see OnGUI) skips straight to HideDailyReward2.
	/// </summary>
	IEnumerator HideDailyReward () {
		particles.Play ();
		PlaySoundClaimReward ();
		yield return new WaitForSeconds (1.5f);
		comeBack.transform.DOLocalMoveX (xLabelValueCenter, DURATION_OPEN).SetEase (Ease.OutBack);
		PlaySoundDialog ();
		yield return new WaitForSeconds (0.5f);
		showedComeBack = true;
		yield return new WaitForSeconds (DURATION_COME_BACK);
		showedComeBack = false;
		StartCoroutine ("HideDailyReward2");
		yield return null;
	}

	IEnumerator HideDailyReward2 () {
		// The come-back label is deactivated only once its slide-out tween completes.
		comeBack.transform.DOLocalMoveX (xLabelValueRight, DURATION_CLOSE).SetEase (Ease.InBack).OnComplete(() => {
			comeBack.SetActive (false);
		});
		PlaySoundDialog ();
		yield return new WaitForSeconds (DURATION_CLOSE);
		content.transform.DOScale (0.0F, DURATION_CLOSE).SetEase (Ease.Flash);
		yield return new WaitForSeconds (0.1f);
		label.transform.DOLocalMoveX (xLabelValueRight, DURATION_CLOSE).SetEase (Ease.InBack).OnComplete(() => {
			label.SetActive (false);
		});
		yield return new WaitForSeconds (DURATION_CLOSE);
		content.SetActive (false);
		shadow.SetActive (false);
		dailyReward.SetActive (false);
		yield return new WaitForSeconds (0.1f);
		controlsUp.SetActive (true);
		controlsDown.SetActive (true);
		
		yield return new WaitForSeconds (0.1f);
		this.SendMessage ("PrepareControlsAfterResolve");

		yield return new WaitForSeconds (0.5f);
		// Relies on pressedDailyRewardId, which is set in PressedDailyRewardItem before
		// CloseDailyReward starts this chain.
		PlayerController.Data.resultSession += DAILY_REWARD_VALUE [pressedDailyRewardId];
		this.SendMessage("UpdateBalance", DAILY_REWARD_VALUE [pressedDailyRewardId]);

		PlaySoundClaimReward ();
		yield return new WaitForSeconds (0.1f);
		this.SendMessage ("ShowLayout");

		// Begins polling for the next day's reward, checked every NEXT_DAILY_REWARD_DELAY
		// milliseconds in Update.
		nextDailyRewardCounter = NEXT_DAILY_REWARD_DELAY;
		nextDailyRewardWaiting = true;

		yield return null;
	}

	/// <summary>
	/// Sets the look of each day item from the counter. With a counter of 2, items 0 and 1 show as
	/// claimed, item 2 shows as active with its light, and items 3 and above show as normal. The
	/// other item arrays are indexed by itemLight's length.
	/// </summary>
	private void SetDailyRewardItems () {	
		for (int i = 0; i < itemLight.Length; i++) {
			itemLight [i].SetActive (false);
			if (i < PlayerController.Data.dailyRewardCounter) {
				stateClaimed [i].SetActive (true);
			} else {
				stateClaimed [i].SetActive (false);
			}
			if (i == PlayerController.Data.dailyRewardCounter) {
				stateActive [i].SetActive (true);
				itemWarpingLight [i].SetActive (true);
			} else {
				stateActive [i].SetActive (false);
				itemWarpingLight [i].SetActive (false);
			}
			if (i > PlayerController.Data.dailyRewardCounter) {
				stateNormal [i].SetActive (true);
			} else {
				stateNormal [i].SetActive (false);
			}
		}

		// Moves the particles onto today's item, keeping their own depth, so the claim burst plays
		// there.
		Vector3 vectorParticles = new Vector3 (itemDay [PlayerController.Data.dailyRewardCounter].transform.localPosition.x, itemDay [PlayerController.Data.dailyRewardCounter].transform.localPosition.y, particles.transform.localPosition.z);
		particles.transform.localPosition = vectorParticles;
	}

	private void SetDailyRewardNotifications () {
		if (Notifications.NOTIF_ENABLED) {
			long[] daysTick = new long[PlayerController.Data.notificationsIdDailyReward.Length];
			DateTime[] daysDateTime = new DateTime[PlayerController.Data.notificationsIdDailyReward.Length];
			TimeSpan[] daysTimeSpan = new TimeSpan[PlayerController.Data.notificationsIdDailyReward.Length];

			// The first notification is set for tomorrow at midnight plus a fixed tick offset.
			// Each later slot is one day after the previous one, and every delay is measured from
			// now.
			daysTick [0] = System.DateTime.Today.Ticks + TimeSpan.TicksPerDay + 648000000000;
			daysDateTime [0] = new DateTime (daysTick [0]);
			daysTimeSpan [0] = daysDateTime [0] - System.DateTime.Now;

			for (int i = 1; i < PlayerController.Data.notificationsIdDailyReward.Length; i++) {
				daysTick [i] = daysTick [i-1] + TimeSpan.TicksPerDay;
				daysDateTime [i] = new DateTime (daysTick [i]);
				daysTimeSpan [i] = daysDateTime [i] - System.DateTime.Now;
			}
			
			string notificationTitle = "Roulette Vegas Casino";
			string notificationMessage = LanguageManager.Instance.GetTextValue ("notification_text_daily_reward");
			
			for (int i = 0; i < PlayerController.Data.notificationsIdDailyReward.Length; i++) {
				// Slots holding -1 have no earlier notification to cancel. Each slot then stores
				// the new id, so a later reschedule can replace it.
				if (PlayerController.Data.notificationsIdDailyReward [i] != -1) {
					Assets.SimpleAndroidNotifications.NotificationManager.Cancel (PlayerController.Data.notificationsIdDailyReward [i]);
				}
				PlayerController.Data.notificationsIdDailyReward [i] = Assets.SimpleAndroidNotifications.NotificationManager.SendWithAppIcon (daysTimeSpan [i], notificationTitle, notificationMessage, Color.grey, NotificationIcon.Star);
			}
			PlayerController.Save ();
		}
	}

	public void StartHighlightDailyRewardItem (int id) {
		// Hover light is shown only while today's reward is still unclaimed.
		// StopHighlightDailyRewardItem turns it off unconditionally.
		if (PlayerController.Data.dailyRewardClaimed == false) {
			itemLight [id].SetActive (true);
		}
	}

	public void StopHighlightDailyRewardItem (int id) {
		itemLight [id].SetActive (false);
	}

	public void PressedDailyRewardItem (int id) {
		// Only today's item counts, and only once: the claimed flag is saved first, so any further
		// presses fail this test.
		if (id == PlayerController.Data.dailyRewardCounter && PlayerController.Data.dailyRewardClaimed == false) {
			PlayerController.Data.dailyRewardClaimed = true;
			PlayerController.Save ();
			PlaySoundClick ();
			pressedDailyRewardId = id;
			stateClaimed [pressedDailyRewardId].SetActive (true);
			stateActive [pressedDailyRewardId].SetActive (false);
			itemWarpingLight [pressedDailyRewardId].SetActive (false);
			CloseDailyReward ();
		}
	}

	void OnGUI () {
		// Clearing showedComeBack before restarting keeps repeated taps, or several OnGUI calls in
		// one frame, from starting HideDailyReward2 twice.
		if (Input.GetMouseButtonDown (0) || Input.touches.Length > 0) {
			if (showedComeBack) {
				showedComeBack = false;
				StopCoroutine ("HideDailyReward");
				StartCoroutine ("HideDailyReward2");
			}
		}
	}

	/// <summary>
	/// Each sound helper plays its clip only when the player's sounds setting is on.
	/// </summary>
	private void PlaySoundDialog () {
		if (PlayerController.Data.sounds == true) {
			AudioSource audio = soundDialog.GetComponent<AudioSource>();
			audio.Play ();
		}
	}
	
	private void PlaySoundClick () {
		if (PlayerController.Data.sounds == true) {
			AudioSource audio = soundClick.GetComponent<AudioSource>();
			audio.Play ();
		}
	}

	private void PlaySoundClaimReward () {
		if (PlayerController.Data.sounds == true) {
			AudioSource audio = soundClaimReward.GetComponent<AudioSource>();
			audio.Play ();
		}
	}
}
