/*
 * Runs the lucky wheel dialog. Start parks the dialog off-screen and opens it at once. Each open
 * saves the player's spin time, resets the button and glow objects, and runs a coroutine that
 * slides the dialog in, hides the main game UI, scales the wheel up and sweeps a fading highlight
 * trail around. The state moves from BeforeSpin to Spin to AfterSpin through SetGameState, and a
 * tap during Spin sends StopLuckyWheelRotation to this object. CloseLuckyWheel restores the game
 * UI, slides the dialog out and credits the win to the game. After that, Update polls every few
 * seconds until the free-spin delay has passed, then opens the wheel again.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using System.Collections;
using System;

public class LuckyWheelController : MonoBehaviour
{
	public GameObject 	game;
    public GameObject 	dialogLuckyWheel;
    public GameObject 	luckyWheel;
	public GameObject	btnSpin;
    public GameObject 	luckyWheelPositionIn;
    public GameObject 	luckyWheelPositionOut;
    /// <summary>
    /// Local X of the two marker objects, read once in Start; the dialog tweens between these two
    /// values on open and close.
    /// </summary>
    private float       xPositionIn;
    private float       xPositionOut;
    public GameObject 	shadow2;
	public GameObject	wheelLight;
	public GameObject	wheelShine;
	public GameObject	spinBtnLight;
	public GameObject	spinBtnText;
	public GameObject	spinBtnGlow;
	public GameObject	wheelGlow;
	public GameObject	wheelNumberShine;
	public GameObject	wheelNumberShine1;
	public GameObject	wheelNumberShine2;
	public GameObject	wheelNumberShine3;
	public GameObject	wheelNumberShine4;
	private CanvasGroup	canvasGroupNumberShine1;
	private CanvasGroup	canvasGroupNumberShine2;
	private CanvasGroup	canvasGroupNumberShine3;
	private CanvasGroup	canvasGroupNumberShine4;

    public GameObject 	soundDialog;
    public GameObject   soundClick;
    public GameObject   soundMoreChips;

    /// <summary>
    /// Static, so every instance of this class shares one state; OnGUI and PressedBtnSpin read it
    /// to decide whether input counts.
    /// </summary>
    public static LuckySpinState currentState;

    /// <summary>
    /// Seconds per tween; the open coroutine waits twice this after each tween so the motion ends
    /// before the next step starts.
    /// </summary>
    float openDuration 		= 0.15f;
    float closeDuration 	= 0.15f;

    private LuckyWheelAnimationScript   animationScript;

    public GameObject background;
    public GameObject canvasLayout;
    public GameObject controlsUp;
    public GameObject controlsDown;
    public GameObject statistics;

    /// <summary>
    /// Milliseconds left until the next reopen check; while nextLuckyWheelWaiting is true the check
    /// repeats every NEXT_LUCKY_WHEEL_DELAY (3000 ms).
    /// </summary>
    private float nextLuckyWheelCounter;
    float NEXT_LUCKY_WHEEL_DELAY = 3000;
    bool nextLuckyWheelWaiting;


    public enum LuckySpinState {
        BeforeSpin,
        Spin,
        AfterSpin
    };


    #region Messages

    void Awake()
    {
        // Components are cached here so Start and OpenLuckyWheel can reset the trail alphas; each
        // of wheelNumberShine1..4 must carry a CanvasGroup.
        animationScript                 = this.GetComponent<LuckyWheelAnimationScript>();
        canvasGroupNumberShine1 = wheelNumberShine1.GetComponent<CanvasGroup>();
        canvasGroupNumberShine2 = wheelNumberShine2.GetComponent<CanvasGroup>();
        canvasGroupNumberShine3 = wheelNumberShine3.GetComponent<CanvasGroup>();
        canvasGroupNumberShine4 = wheelNumberShine4.GetComponent<CanvasGroup>();
    }

    void Start()
    {
		btnSpin.GetComponent<Button>().interactable 	= true;

		xPositionIn 									= luckyWheelPositionIn.transform.localPosition.x;
		xPositionOut 									= luckyWheelPositionOut.transform.localPosition.x;

		// Moves the dialog to the off-screen X and keeps its Y and Z, so the slide-in always
		// starts from the same place.
		Vector3 localPosition 							= new Vector3 (xPositionOut, dialogLuckyWheel.transform.localPosition.y, dialogLuckyWheel.transform.localPosition.z);
		dialogLuckyWheel.transform.localPosition 		= localPosition;
		dialogLuckyWheel.SetActive (false);

		// Zero scale lets the DOScale to 1 in OpenLuckyWheelAnimation grow the wheel from nothing.
		luckyWheel.transform.localScale = new Vector3 (0, 0, 0);
		luckyWheel.SetActive (false);

		wheelLight.SetActive (true);
		wheelShine.SetActive (true);
		wheelGlow.SetActive (true);

		spinBtnLight.SetActive (true);
		spinBtnText.SetActive (true);
		spinBtnGlow.SetActive (true);

		Vector3 wheelRotation = new Vector3 (0, 0, 0);
		wheelNumberShine.transform.localEulerAngles = wheelRotation;
		canvasGroupNumberShine1.alpha = 0;
		canvasGroupNumberShine2.alpha = 0;
		canvasGroupNumberShine3.alpha = 0;
		canvasGroupNumberShine4.alpha = 0;

		// The wheel opens as soon as the scene starts, without checking the free-spin timer.
		OpenLuckyWheel ();
    }

    void Update() {
        if (nextLuckyWheelWaiting) {
            // The counter is in milliseconds, so deltaTime (seconds) is multiplied by 1000.
            nextLuckyWheelCounter -= Time.deltaTime * 1000;
            if (nextLuckyWheelCounter <= 0) {
                nextLuckyWheelCounter = NEXT_LUCKY_WHEEL_DELAY;
                // Ticks are 100 ns units. The wheel reopens only when the saved spin stamp is at
                // least FREE_SPIN_DELAY_IN_HOURS old; with a delay of 4 the stamp must be at or
                // before now minus 4 * TicksPerHour. Otherwise the counter has already been reset
                // and the check runs again 3 s later.
                if (PlayerController.Data.lastLuckySpinDate <= System.DateTime.Now.Ticks - TimeSpan.TicksPerHour * Notifications.FREE_SPIN_DELAY_IN_HOURS) {
                    nextLuckyWheelWaiting = false;
                    OpenLuckyWheel ();
                }
            }
        }
    }

    void OnGUI() {
        // A click or any touch while the wheel still turns sends StopLuckyWheelRotation.
        // Input.touches stays non-empty while a finger is down, so the message repeats on each
        // OnGUI call until the rotation reports stopped.
        if (currentState == LuckySpinState.Spin && !animationScript.IsStoppedLuckyWheelRotation())
        {
            if (Input.GetMouseButtonDown(0) || Input.touches.Length > 0)
            {
                SendMessage("StopLuckyWheelRotation");
            }
        }
    }
    #endregion
    #region Lucky wheel interactions


    /// <summary>
    /// Only Spin and AfterSpin change visuals here; BeforeSpin just records the state, because
    /// OpenLuckyWheel sets those visuals itself.
    /// </summary>
    public void SetGameState(LuckySpinState state)
    {
        currentState = state;
        if (currentState == LuckySpinState.Spin)
        {
			// Disabling the button and its decorations keeps a second spin from being requested
			// while the wheel rotates.
			btnSpin.GetComponent<Button>().interactable 	= false;
			spinBtnLight.SetActive (false);
			spinBtnText.SetActive (false);
			spinBtnGlow.SetActive (false);
			wheelGlow.SetActive (false);
        }
        else if (currentState == LuckySpinState.AfterSpin)
        {
			wheelLight.SetActive (false);
			wheelShine.SetActive (false);
			wheelGlow.SetActive (true);

            shadow2.SetActive(true);
        }
    }

    public void PressedBtnSpin()
    {
        // Presses in Spin or AfterSpin are ignored, so each open allows one spin.
        if (currentState == LuckySpinState.BeforeSpin)
        {
            SetGameState(LuckySpinState.Spin);
            PlaySoundClick();
        }
    }

    public bool IsStateBeforeSpin()
    {
        if (currentState == LuckySpinState.BeforeSpin)
        {
            return true;
        }
        return false;
    }

    public void OpenLuckyWheel()
    {
        // Saves the spin time on opening as well as on closing, so the reopen timer in Update
        // counts from the latest of the two.
        PlayerController.Data.lastLuckySpinDate = System.DateTime.Now.Ticks;
        PlayerController.Save();


        currentState = LuckySpinState.BeforeSpin;

		btnSpin.GetComponent<Button>().interactable 	= true;
		spinBtnLight.SetActive (true);
		spinBtnText.SetActive (true);
		spinBtnGlow.SetActive (true);

        shadow2.SetActive(false);

		wheelLight.SetActive (true);
		wheelShine.SetActive (true);
		wheelGlow.SetActive (true);

        // The dialog is reset on every open, because the previous close left it off-screen and
        // inactive and the wheel at full scale.
        Vector3 localPosition   = new Vector3 (xPositionOut, dialogLuckyWheel.transform.localPosition.y, dialogLuckyWheel.transform.localPosition.z);
        dialogLuckyWheel.transform.localPosition     = localPosition;
        dialogLuckyWheel.SetActive(true);

        luckyWheel.transform.localScale = new Vector3(0, 0, 0);
        luckyWheel.SetActive(false);

        // Lets the rotation component on this object reset before the wheel is shown.
        SendMessage("PrepareLuckyWheelRotation");

		Vector3 wheelRotation = new Vector3 (0, 0, 0);
		wheelNumberShine.transform.localEulerAngles = wheelRotation;
		canvasGroupNumberShine1.alpha = 0;
		canvasGroupNumberShine2.alpha = 0;
		canvasGroupNumberShine3.alpha = 0;
		canvasGroupNumberShine4.alpha = 0;

        // The slide-in and trail run as a coroutine, so this method returns before they finish.
        StartCoroutine("OpenLuckyWheelAnimation");
    }


    /// <summary>
    /// Receives the win amount from the win dialog and shows the game UI that the open animation
    /// hid, before the dialog slides away.
    /// </summary>
    public void CloseLuckyWheel(int winValue)
    {
        background.SetActive(true);
        canvasLayout.SetActive(true);
        controlsUp.SetActive(true);
        controlsDown.SetActive(true);
        statistics.SetActive(true);

        PlayerController.Data.lastLuckySpinDate = System.DateTime.Now.Ticks;
        PlayerController.Save();

        game.SendMessage("SetNextFreeSpin", true);
        
        StartCoroutine("CloseLuckyWheelAnimation", winValue);
    }

    #endregion 

    #region Animations

    IEnumerator OpenLuckyWheelAnimation()
    {
		dialogLuckyWheel.transform.DOLocalMoveX (xPositionIn, openDuration).SetEase(Ease.Flash);
        PlaySoundDialog();
        yield return new WaitForSeconds(openDuration*2);

        background.SetActive(false);
        canvasLayout.SetActive(false);
        controlsUp.SetActive(false);
        controlsDown.SetActive(false);
        statistics.SetActive(false);

        luckyWheel.SetActive(true);
        luckyWheel.transform.DOScale(1, openDuration).SetEase(Ease.OutBack);
        PlaySoundDialog();
        yield return new WaitForSeconds(openDuration*2);

        // Runs 20 steps, 25 ms apart, each turning the shine a further 22.5 degrees clockwise (0
        // to -427.5, a little over one turn). Four layers with alpha 1, 0.75, 0.5 and 0.25 switch
        // on and off one step apart, so the trail fades in at its head and out at its tail. At j =
        // 0 only layer 1 shows, from 3 to 16 all four show, and at 19 only layer 4 shows.
        for (int j = 0; j < 20; j++)
        {
            if (j <= 16)
            {
                canvasGroupNumberShine1.alpha = 1;
            } 
            else
            {
                canvasGroupNumberShine1.alpha = 0;
            }
            if (j >= 1 && j <= 17)
            {
                canvasGroupNumberShine2.alpha = 0.75f;
            } 
            else
            {
                canvasGroupNumberShine2.alpha = 0;
            }
            if (j >= 2 && j <= 18)
            {
                canvasGroupNumberShine3.alpha = 0.5f;
            } 
            else
            {
                canvasGroupNumberShine3.alpha = 0;
            }
            if (j >= 3)
            {
                canvasGroupNumberShine4.alpha = 0.25f;
            } 
            else
            {
                canvasGroupNumberShine4.alpha = 0;
            }

            Vector3 wheelRotation = new Vector3 (0, 0, -(j * 22.5f));
            wheelNumberShine.transform.localEulerAngles = wheelRotation;
            yield return new WaitForSeconds(0.025f);
        }

        // Hides every layer so the trail leaves nothing on the wheel.
        canvasGroupNumberShine1.alpha = 0;
        canvasGroupNumberShine2.alpha = 0;
        canvasGroupNumberShine3.alpha = 0;
        canvasGroupNumberShine4.alpha = 0;

        yield return null;
    }

    IEnumerator CloseLuckyWheelAnimation(int winValue)
    {
		// OnComplete deactivates the dialog only after it has left the screen.
		dialogLuckyWheel.transform.DOLocalMoveX (xPositionOut, closeDuration).SetEase(Ease.Flash).OnComplete(() => {
			dialogLuckyWheel.SetActive(false);
		});
        PlaySoundDialog();
        yield return new WaitForSeconds(closeDuration);

        // The amount is added to the session result and passed to the game object, which handles
        // the chips.
        PlayerController.Data.resultSession += winValue;
        game.SendMessage("ReceiveChipsFromLuckyWheel", winValue);

        // Arms the reopen polling in Update; the first check comes 3000 ms later.
        nextLuckyWheelCounter = NEXT_LUCKY_WHEEL_DELAY;
        nextLuckyWheelWaiting = true;

        yield return null;
    }

    #endregion

    void PlaySoundClick()
    {
        // Plays only when the player's sound setting is on; each effect has its own AudioSource on
        // a separate object.
        if (PlayerController.Data.sounds)
        {
            AudioSource audioSource = soundClick.GetComponent<AudioSource>();
            audioSource.Play();
        }
    }

    void PlaySoundDialog()
    {
        if (PlayerController.Data.sounds)
        {
            AudioSource audioSource = soundDialog.GetComponent<AudioSource>();
            audioSource.Play();
        }
    }

    void PlaySoundMoreChips()
    {
        if (PlayerController.Data.sounds)
        {
            AudioSource audioSource = soundMoreChips.GetComponent<AudioSource>();
            audioSource.Play();
        }
    }
}
