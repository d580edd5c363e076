/*
 * Drives the free lucky-spin button by comparing the saved last-spin time with the current clock
 * against a fixed delay of FREE_SPIN_DELAY_IN_HOURS. When the delay has passed, the button shows
 * the "spin now" view at full opacity with its glow on; otherwise it shows a dimmed countdown.
 * Update polls this every frame and switches between the two states. Calling SetNextFreeSpin(true)
 * can also schedule one Android notification, whose id is saved in PlayerController.Data so Update
 * can cancel it when the countdown runs out.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using Assets.SimpleAndroidNotifications;

public class FreeSpinScript : MonoBehaviour
{
	public GameObject objFreeSpinIn;
	public GameObject objSpinNow;
	public GameObject objTextFreeSpinTime;
	Text textFreeSpinTime;

	public GameObject btn;
	public GameObject btnGlow;
	public GameObject btnLight;
	CanvasGroup canvasGroupBtn;
	CanvasGroup canvasGroupBtnLight;

	/// <summary>
	/// Both values are applied to both canvas groups; 0.4 dims the button and its light while the
	/// spin is still counting down.
	/// </summary>
	float BTN_ACTIVE_ALPHA = 1.0f;
	float BTN_INACTIVE_ALPHA = 0.4f;

	/// <summary>
	/// setNotification limits SetNotification to one scheduling until Update sees the spin become
	/// ready again. activeNotification records that time was left, so the stored notification is
	/// cancelled only once as the countdown ends.
	/// </summary>
	bool setNotification,
	     activeNotification;

	void Awake ()
	{
		textFreeSpinTime = objTextFreeSpinTime.GetComponent<Text>();
		canvasGroupBtn = btn.GetComponent<CanvasGroup>();
		canvasGroupBtnLight = btnLight.GetComponent<CanvasGroup>();
	}

	void Start ()
	{
		setNotification = false;
		activeNotification = false;

		SetNextFreeSpin(false);

		// The spin is ready once the last spin is at least the delay in the past; in ticks,
		// lastLuckySpinDate <= now minus delay.
		if(PlayerController.Data.lastLuckySpinDate <= DateTime.Now.Ticks - TimeSpan.TicksPerHour * Notifications.FREE_SPIN_DELAY_IN_HOURS)
		{
			objFreeSpinIn.SetActive(false);
			objSpinNow.SetActive(true);
			canvasGroupBtn.alpha = BTN_ACTIVE_ALPHA;
			canvasGroupBtnLight.alpha = BTN_ACTIVE_ALPHA;
			btnGlow.SetActive(true);
		}
		else
		{
			objSpinNow.SetActive(false);
			objFreeSpinIn.SetActive(true);
			canvasGroupBtn.alpha = BTN_INACTIVE_ALPHA;
			canvasGroupBtnLight.alpha = BTN_INACTIVE_ALPHA;
			btnGlow.SetActive(false);
		}
	}

	void Update ()
	{
		// Which test runs depends on the view currently shown, so each frame only checks for the
		// switch to the other state.
		if(!objSpinNow.activeInHierarchy)
		{
			if(PlayerController.Data.lastLuckySpinDate <= DateTime.Now.Ticks - TimeSpan.TicksPerHour * Notifications.FREE_SPIN_DELAY_IN_HOURS)
			{
				objFreeSpinIn.SetActive(false);
				objSpinNow.SetActive(true);
				canvasGroupBtn.alpha = BTN_ACTIVE_ALPHA;
				canvasGroupBtnLight.alpha = BTN_ACTIVE_ALPHA;
				btnGlow.SetActive(true);
				setNotification = false;
			}
			else
			{
				// Shifting now back by the delay makes lastLuckySpinDate minus currentTime the
				// time left. With a 4-hour delay and a spin 3 hours ago, currentTime is 4 hours
				// back and 1 hour remains.
				long currentTime = DateTime.Now.Ticks - TimeSpan.TicksPerHour * Notifications.FREE_SPIN_DELAY_IN_HOURS;
				textFreeSpinTime.text = Format.GetFormattedTime(PlayerController.Data.lastLuckySpinDate, currentTime);

				// Check notification
				if(Notifications.NOTIF_ENABLED)
				{
					long time = PlayerController.Data.lastLuckySpinDate - currentTime;
					// Less than half a second left is treated as finished.
					if(time < TimeSpan.TicksPerSecond / 2)
					{
						if(activeNotification)
						{
							activeNotification = false;

							// Clear current notification
							NotificationManager.Cancel(PlayerController.Data.notificationIdFreeSpin);
							// -1 marks that no notification is pending, and Save keeps that
							// cleared id.
							PlayerController.Data.notificationIdFreeSpin = -1;
							PlayerController.Save();
						}
					}
					else if(activeNotification == false)
					{
						activeNotification = true;
					}
				}
			}
		}
		else
		{
			// The ready view is showing but the last spin is now recent again, for example after
			// lastLuckySpinDate is updated, so the button returns to the countdown.
			if(PlayerController.Data.lastLuckySpinDate > DateTime.Now.Ticks - TimeSpan.TicksPerHour * Notifications.FREE_SPIN_DELAY_IN_HOURS)
			{
				objSpinNow.SetActive(false);
				objFreeSpinIn.SetActive(true);
				canvasGroupBtn.alpha = BTN_INACTIVE_ALPHA;
				canvasGroupBtnLight.alpha = BTN_INACTIVE_ALPHA;
				btnGlow.SetActive(false);
			}
			else if(!PlayerController.Data.tutorial && !btnGlow.activeInHierarchy)
			{
				btnGlow.SetActive(true);
			}
		}
	}

	public void SetNextFreeSpin (bool notification)
	{
		if(PlayerController.Data.lastLuckySpinDate <= DateTime.Now.Ticks - TimeSpan.TicksPerHour * Notifications.FREE_SPIN_DELAY_IN_HOURS)
		{
			objFreeSpinIn.SetActive(false);
			objSpinNow.SetActive(true);
			canvasGroupBtn.alpha = BTN_ACTIVE_ALPHA;
			canvasGroupBtnLight.alpha = BTN_ACTIVE_ALPHA;
			btnGlow.SetActive(true);
		}
		else
		{
			long currentTime = DateTime.Now.Ticks - TimeSpan.TicksPerHour * Notifications.FREE_SPIN_DELAY_IN_HOURS;
			textFreeSpinTime.text = Format.GetFormattedTime(PlayerController.Data.lastLuckySpinDate, currentTime);
			objSpinNow.SetActive(false);
			objFreeSpinIn.SetActive(true);
			canvasGroupBtn.alpha = BTN_INACTIVE_ALPHA;
			canvasGroupBtnLight.alpha = BTN_INACTIVE_ALPHA;
			btnGlow.SetActive(false);

			// A notification is scheduled only while counting down, never when the spin is already
			// ready.
			if(notification)
				SetNotification();
		}
	}

	void SetNotification ()
	{
		if(Notifications.NOTIF_ENABLED && setNotification == false)
		{
			setNotification = true;
			
			string title = "Roulette Vegas Casino";
			string message = SmartLocalization.LanguageManager.Instance.GetTextValue("notification_text_free_spin");
			// The delay is the full period counted from this call, not the time remaining on the
			// countdown.
			TimeSpan delay = TimeSpan.FromHours((double)Notifications.FREE_SPIN_DELAY_IN_HOURS);
			
			// Schedule the notification
			int notifyID = NotificationManager.SendWithAppIcon(delay, title, message, Color.grey, NotificationIcon.Star);

			// The id is kept so Update can cancel this notification later.
			PlayerController.Data.notificationIdFreeSpin = notifyID;
			PlayerController.Save();
		}
	}

	public void StartHighlight (){}
	public void StopHighlight (){}
}
