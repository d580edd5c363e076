/*
 * Shows the win popup after a spin. OpenDialogWin stores the amount, resets and activates the
 * popup pieces, then starts a coroutine that pops in the shine, stamp and labels one after another
 * and slides the value label from left to center. After five seconds the popup closes by itself. A
 * tap closes it earlier, but only once a 1500 ms guard set during opening has run out. Both paths
 * end in CloseDialogWinAnimation, which collapses the popup and, one second later, sends
 * CloseLuckyWheel with the amount to this object.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using SmartLocalization;
using System.Collections;

public class LuckyWheelDialogScript : MonoBehaviour
{
	public GameObject	dialogWin;
    public GameObject   dialogWinShine;
    public GameObject   dialogWinSmall;
    public GameObject   dialogWinSmallStamp;
    public GameObject   dialogWinSmallLabel1;
    public GameObject   dialogWinSmallLabel2;
    public GameObject   dialogWinSmallLabelValue;
    public GameObject   dialogWinSmallValue;

    public GameObject   soundJackpot;
    public GameObject   soundWin;
    public GameObject   soundMultiplier;
    public GameObject   soundDialog;

    private Text        textWinSmallValue;

    /// <summary>
    /// Milliseconds before a tap may close the popup. Update counts it down until it is no longer
    /// positive, and OnGUI accepts taps only then. It starts at 0.
    /// </summary>
    float closeDialogCounter;

    private DialogStep   currentDialogStep;

	public Ease easeOpen = Ease.OutBack;
	public Ease easeClose = Ease.InBack;
    public float durationOpen = 0.5f;
    public float durationClose = 0.5f;
    private int winValue;

    /// <summary>
    /// Raised for 500 ms after the win sound starts; Update lowers it when the time runs out.
    /// </summary>
    private bool soundPlaying;
    private float soundDuration;

    /// <summary>
    /// Read from FloatingLabel in Start. The value label starts at the left X, slides to the center
    /// when opening and leaves to the right when closing.
    /// </summary>
    private float xLabelValueLeft;
    private float xLabelValueRight;
    private float xLabelValueCenter;

    public GameObject partSystemWin;
    private ParticleSystem particlesWin;

    private enum DialogStep
    {
        None,
        Win
    };

    void Awake()
    {
		// Initializes DOTween before any tween in this script runs.
		DOTween.Init(true);

        textWinSmallValue           = dialogWinSmallValue.GetComponent<Text>();
        particlesWin = partSystemWin.GetComponent<ParticleSystem>();
    }

    // Use this for initialization
    void Start()
    {
        xLabelValueLeft = FloatingLabel.GetLeftPosX();
        xLabelValueRight = FloatingLabel.GetRightPosX();
        xLabelValueCenter = FloatingLabel.GetCenterPosX();

        dialogWin.SetActive(false);

        dialogWinShine.transform.localScale = new Vector3(0, 0, 0);
        dialogWinShine.SetActive(false);

        // The container stays at scale 1 while hidden; its children start at 0 so they can pop in.
        dialogWinSmall.transform.localScale = new Vector3(1, 1, 1);
        dialogWinSmall.SetActive(false);
        dialogWinSmallStamp.transform.localScale = new Vector3(0, 0, 0);
        dialogWinSmallLabel1.transform.localScale = new Vector3(0, 0, 0);
        dialogWinSmallLabel2.transform.localScale = new Vector3(0, 0, 0);
        dialogWinSmallLabelValue.transform.localPosition = new Vector3(xLabelValueLeft,
                                                                        dialogWinSmallLabelValue.transform.localPosition.y,
                                                                        dialogWinSmallLabelValue.transform.localPosition.z);
        dialogWinSmallLabelValue.SetActive(false);
        
        SetDialogStep(DialogStep.None);
        winValue = 0;
    }

    // Update is called once per frame
    void Update()
    {
        if (closeDialogCounter > 0)
        {
            // Stops counting once the value is no longer positive, so the guard does not keep
            // going further negative.
            closeDialogCounter -= Time.deltaTime * 1000;
        }

        if (soundPlaying)
        {
            soundDuration -= Time.deltaTime * 1000;

            if (soundDuration <= 0)
            {
                soundPlaying = false;
            }
        }
    }

    void OnGUI()
    {
        if (closeDialogCounter <= 0)
        {
            // A click or touch in the Win step stops the open coroutine, which cancels its
            // five-second auto-close, and starts the close coroutine. Stopping by name works
            // because OpenDialogWin started it by the same string. Tweens already running keep
            // playing.
            if (Input.GetMouseButtonDown(0) || Input.touches.Length > 0)
            {
                if (currentDialogStep == DialogStep.Win)
                {
                    StopCoroutine("OpenDialogWinAnimation");
                    StartCoroutine("CloseDialogWinAnimation");
                }
            }
        }
    }

    void SetDialogStep(DialogStep dialogStep)
    {
        currentDialogStep = dialogStep;
    }

    /// <summary>
    /// Every piece is reset on each call, because the previous close left them scaled to 0 or moved
    /// to the right.
    /// </summary>
    public void OpenDialogWin(int value)
    {
        winValue = value;

        dialogWinShine.transform.localScale = new Vector3(0, 0, 0);
        dialogWinShine.SetActive(true);

        dialogWinSmallStamp.transform.localScale = new Vector3(0, 0, 0);

        dialogWinSmallLabel1.transform.localScale = new Vector3(0, 0, 0);
        dialogWinSmallLabel2.transform.localScale = new Vector3(0, 0, 0);
        textWinSmallValue.text = Format.GetFormattedMoney(winValue);

        dialogWinSmallLabelValue.transform.localPosition = new Vector3(xLabelValueLeft,
                                                                       dialogWinSmallLabelValue.transform.localPosition.y,
                                                                       dialogWinSmallLabelValue.transform.localPosition.z);
        dialogWinSmallLabelValue.SetActive(true);

        dialogWinSmall.transform.localScale = new Vector3(1, 1, 1);
        dialogWinSmall.SetActive(true);

        dialogWin.SetActive(true);

        SetDialogStep(DialogStep.Win);

        StartCoroutine("OpenDialogWinAnimation");
    }
    
	IEnumerator OpenDialogWinAnimation()
    {
        // Waits out a pause before anything animates or plays sound.
        while (GameController.paused)
        {
            yield return null;
        }

        // Taps are ignored for 1500 ms from here.
        closeDialogCounter = 1500;

        particlesWin.Play();
        PlaySoundWin();

        dialogWinShine.transform.DOScale(1, durationOpen).SetEase(easeOpen);

        dialogWinSmallStamp.transform.DOScale(1, durationOpen).SetEase(easeOpen);
        // Start times are 0 s for the stamp, 0.05 s for label 1, 0.10 s for label 2 and 0.15 s for
        // the value slide.
        yield return new WaitForSeconds(0.05f);

        dialogWinSmallLabel1.transform.DOScale(1, durationOpen).SetEase(easeOpen);
        yield return new WaitForSeconds(0.05f);

        dialogWinSmallLabel2.transform.DOScale(1, durationOpen).SetEase(easeOpen);
        yield return new WaitForSeconds(0.05f);

        dialogWinSmallLabelValue.transform.DOLocalMoveX(xLabelValueCenter, durationOpen).SetEase(easeOpen);
        PlaySoundDialog();

        // Auto-close after five seconds, unless a tap ended this coroutine first.
        yield return new WaitForSeconds(5f);

        while (GameController.paused)
        {
            yield return null;
        }

        dialogWinSmall.transform.DOScale(0, durationClose).SetEase(easeClose).OnComplete(() => {
            dialogWinSmall.SetActive(false);
        });

        dialogWinSmallLabelValue.transform.DOLocalMoveX(xLabelValueRight, durationClose).SetEase(easeClose).OnComplete(() => {
            dialogWinSmallLabelValue.SetActive(false);
        });

        dialogWinShine.transform.DOScale(0, durationClose).SetEase(easeClose).OnComplete(() => {
            dialogWinShine.SetActive(false);
            dialogWin.SetActive(false);
        });
		
        // The close coroutine sets the tap guard, stops the particles and sends the amount back.
        CloseDialogWin ();

        yield return null;
    }

    void CloseDialogWin()
    {
        StartCoroutine("CloseDialogWinAnimation");
    }
	
    IEnumerator CloseDialogWinAnimation()
    {
        while (GameController.paused)
        {
            yield return null;
        }

        // Guard of 500 ms; the step is set to None, so OnGUI ignores taps in any case.
        closeDialogCounter = 500;
        SetDialogStep(DialogStep.None);

        dialogWinSmall.transform.DOScale(0, durationClose).SetEase(easeClose).OnComplete(() => {
            dialogWinSmall.SetActive(false);
        });
        dialogWinSmallLabelValue.transform.DOLocalMoveX(xLabelValueRight, durationClose).SetEase(easeClose).OnComplete(() => {
            dialogWinSmallLabelValue.SetActive(false);
        });
        dialogWinShine.transform.DOScale(0, durationClose).SetEase(easeClose).OnComplete(() => {
            dialogWinShine.SetActive(false);
            dialogWin.SetActive(false);
        });

        PlaySoundDialog();

		particlesWin.Stop ();
        
		// With the default durationClose of 0.5 s, the collapse has finished before
		// CloseLuckyWheel is sent.
		yield return new WaitForSeconds(1f);

        // SendMessage goes to components on this same GameObject, so the component that has
        // CloseLuckyWheel must live here.
        SendMessage("CloseLuckyWheel", winValue);
        SetDialogStep(DialogStep.None);

        yield return null;
    }

    void PlaySoundJackpot()
    {
        if (PlayerController.Data.sounds)
        {
            AudioSource audioSource = soundJackpot.GetComponent<AudioSource>();
            audioSource.Play();
        }
    }

    /// <summary>
    /// Besides playing, this marks soundPlaying for 500 ms, but only when sounds are enabled.
    /// </summary>
    void PlaySoundWin()
    {

        if (PlayerController.Data.sounds)
        {
            AudioSource audioSource = soundWin.GetComponent<AudioSource>();
            audioSource.Play();

            soundPlaying = true;
            soundDuration = 500;
        }
    }

    void PlaySoundMultiplier()
    {
        if (PlayerController.Data.sounds)
        {
            AudioSource audioSource = soundMultiplier.GetComponent<AudioSource>();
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
}
