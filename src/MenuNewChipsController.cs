/*
 * Shows a countdown until new chips arrive, using the tick timestamp in player data. Start decides
 * once per scene whether the countdown is active. While it is, Update refreshes the label each
 * frame and cancels Android notifications half a second before the time. When the time passes,
 * Update hides the panel and plays stars and a win sound. While counting with ads enabled, it also
 * checks connectivity every two seconds to show or hide a no-internet note. RewardedVideo moves
 * the time to now, so a following Update ends the countdown.
 */
using Assets.SimpleAndroidNotifications;
using System.Collections;
using SmartLocalization;
using UnityEngine;
using UnityEngine.UI;

/**************************************************
 * MenuNewChipsController class
 * ================================================
 * 
 * Description: This class handles the new
 * chips button.
 **************************************************/
public class MenuNewChipsController : MonoBehaviour  {
    /**
    * PUBLIC/INSPECTOR PROPERTIES
    **/
    public GameObject objNewChips;
    public GameObject objRewardedVideoBtn;
    public GameObject objNoInternetInfo;

    public GameObject objNewChipsCounterText;
    private Text textNewChipsCounter;

    public GameObject mainMenu;
    public GameObject objParticlesStars;
    private ParticleSystem particlesStars;
    public GameObject soundWin;

    /**
    * PRIVATE PROPERTIES
    **/
    // Counter
    private float DELAY = 2 * 1000f;
    /// <summary>
    /// Milliseconds until the next connectivity check. It starts at 0, so the first check runs on
    /// the first active frame, and then resets to DELAY (2000 ms).
    /// </summary>
    private float counter;

    // Time
    private bool active = false;
    /// <summary>
    /// Lets CancelAll run only once per scene.
    /// </summary>
    private bool activeNotification = false;
    private string newChipsIn = string.Empty;

    /**
    * AWAKE
    **/
    void Awake () 
    {
        // GameObjects and UI Text components
        textNewChipsCounter = objNewChipsCounterText.GetComponent<Text>();
        particlesStars = objParticlesStars.GetComponent<ParticleSystem>();
    }

    /**
    * START
    **/
    void Start () 
    {
        // Time
        if (PlayerController.Data.newChipsTime >= System.DateTime.Now.Ticks)
        {
            // Active only when the time is still in the future at scene start; otherwise the panel
            // and both ad-related objects stay hidden for the scene.
            active = true;

            if (Notifications.NOTIF_ENABLED)
            {
                activeNotification = true;
            }

            // The label prefix is built once from two localized parts around Chips.NEW_CHIPS;
            // SetTime appends the clock.
            newChipsIn = LanguageManager.Instance.GetTextValue("new_chips_in_1") + " " + Chips.NEW_CHIPS + " " + LanguageManager.Instance.GetTextValue("new_chips_in_2");
            SetTime();

            this.objNewChips.SetActive(true);
        }
        else
        {
            this.objNewChips.SetActive(false);
            this.objRewardedVideoBtn.SetActive(false);
            this.objNoInternetInfo.SetActive(false);
        }
	}

    /**
    * COROUTINE - SHOW BUTTON PLAY PARTICLES
    **/
    private IEnumerator ShowButtonPlayParticles(bool delay)
    {
        // Update starts this with delay false. The stars play only if the main menu panel is
        // visible at that moment, while the win sound depends only on the sound setting.
        if (delay)
        {
            yield return new WaitForSeconds(0.5f);
        }

        if (this.mainMenu.activeInHierarchy)
        {
            this.particlesStars.Play();
        }

        if (PlayerController.Data.sounds)
        {
            AudioSource soundWin = this.soundWin.GetComponent<AudioSource>();
            soundWin.Play();
        }

        yield return null;
    }

    /**
    * REWARDED VIDEO - the waiting new chips come at once
    **/
    public void RewardedVideo()
    {
        if (Ads.ADS_ENABLED && this.active)
        {
            // With the time set to now, ticksLeft falls below 0 on a later frame, so Update
            // finishes the countdown as if the wait had passed.
            PlayerController.Data.newChipsTime = System.DateTime.Now.Ticks;
            PlayerController.Save();
        }
    }

    /**
    * SET TIME
    **/
    private void SetTime()
    {
        // Only the minutes and seconds components are shown, so hours are dropped: 1 h 5 min 7 s
        // left displays as 5:07. Seconds below 10 get a leading zero, so 3 becomes 03.
        System.DateTime newChipsDate = new System.DateTime(PlayerController.Data.newChipsTime);
        System.DateTime now = System.DateTime.Now;
        System.TimeSpan timeSpan = newChipsDate - now;

        int mins = timeSpan.Minutes;
        int secs = timeSpan.Seconds;

        textNewChipsCounter.text = newChipsIn + " " +
            mins + ":" + ((secs < 10) ? "0" : string.Empty) + secs;
    }

    /**
	* UPDATE
	**/
    void Update() 
    {
        // Time
        if (active)
        {
            // A tick is 100 ns, so the 5,000,000 below is half a second.
            long ticksLeft = PlayerController.Data.newChipsTime - System.DateTime.Now.Ticks;

            // Android notifications - cancel all
            if (Notifications.NOTIF_ENABLED && activeNotification && ticksLeft < 5000000)
            {
                activeNotification = false;
                NotificationManager.CancelAll();
            }

            if (ticksLeft < 0)
            {
                this.objNewChips.SetActive(false);

                this.active = false;

                // Started by name, with false passed so the effects play without the 0.5 s wait.
                StartCoroutine("ShowButtonPlayParticles", false);
            }
            else
            {
                SetTime();
            }

            if (Ads.ADS_ENABLED && active)
            {
                // Button - Free chips with rewarded video
                counter -= Time.deltaTime * 1000;
                if (counter <= 0)
                {
                    counter = DELAY;

                    // When unreachable, the rewarded button is hidden and the note shown. When
                    // reachable, only the note is hidden and the button is left as it is.
                    if (Application.internetReachability == NetworkReachability.NotReachable)
                    {
                        if (this.objRewardedVideoBtn.activeInHierarchy)
                        {
                            this.objRewardedVideoBtn.SetActive(false);
                        }

                        if (!this.objNoInternetInfo.activeInHierarchy)
                        {
                            this.objNoInternetInfo.SetActive(true);
                        }
                    }
                    else
                    {
                        if (this.objNoInternetInfo.activeInHierarchy)
                        {
                            this.objNoInternetInfo.SetActive(false);
                        }
                    }
                }
            }
        }
        else
        {
            // Once the countdown is over, both ad objects are turned off on any frame they are
            // active.
            if (Ads.ADS_ENABLED)
            {
                if (this.objRewardedVideoBtn.activeInHierarchy)
                {
                    this.objRewardedVideoBtn.SetActive(false);
                }

                if (this.objNoInternetInfo.activeInHierarchy)
                {
                    this.objNoInternetInfo.SetActive(false);
                }
            }
        }
    }
}
