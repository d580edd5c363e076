/*
 * Drives a roulette game's pop-up dialogs with DOTween: the winning number, the win and lose
 * amounts, game over, and the free-chips award. The public Set methods fill a dialog, record its
 * type in currentDialogType and start an opening coroutine by name. Update then reads
 * closeDialogCounter, a millisecond lock, to decide when a tap closes the dialog, or when game
 * over times out, while OpenDialog closes on its own timer if no tap comes. Other components on
 * the same GameObject are driven only through SendMessage, for layout, balance, game state and
 * chips. Every coroutine first waits while GameController.paused is set.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using DG.Tweening;

public class DialogAnimationScript : MonoBehaviour {
    /// <summary>
    /// Selects which branch Update and the coroutines take. None, set after game over closes, makes
    /// Update read no input, and NewChips has no branch in Update, so it runs wholly on its own
    /// coroutine.
    /// </summary>
    private enum DialogType {
        None,
        WinningNumber,
        Win,
        Lose,
        GameOver,
        NewChips
    }

    public GameObject dialogWinningNumber;
    /// <summary>
    /// Three backgrounds chosen by SetDialogWinningNumber: index 0 for zero, 1 for red numbers, 2
    /// for the rest, so the array needs at least three entries.
    /// </summary>
    public GameObject[] dialogWinningNumberBg;
    public GameObject dialogWinningNumberValue;
    /// <summary>
    /// Backdrop shown behind the win and game-over dialogs; every close path hides it.
    /// </summary>
    public GameObject shadow;

    public GameObject dialogWin, dialogWinShine, dialogWinSmall, dialogWinGreat;
    public GameObject dialogWinSmallStamp, dialogWinSmallLabel1, dialogWinSmallLabel2, dialogWinSmallLabelValue, dialogWinSmallValue;
    public GameObject dialogWinGreatStamp, dialogWinGreatLabel1, dialogWinGreatLabel2, dialogWinGreatLabelValue, dialogWinGreatValue;
    public GameObject dialogWinSmallCompleteValue, dialogWinGreatCompleteValue;
    /// <summary>
    /// Position markers only: CenterWinCompleteValue copies the x of the one matching the amount's
    /// digit count onto the complete-value object.
    /// </summary>
    public GameObject dialogWinCenter1, dialogWinCenter10, dialogWinCenter100, dialogWinCenter1000, dialogWinCenter10000, dialogWinCenter100000, dialogWinCenter1000000;
    public GameObject dialogWinCenter10000000, dialogWinCenter100000000, dialogWinCenter1000000000;

    public GameObject dialogLose, dialogLoseValue;
    public GameObject dialogLoseCompleteValue;
    /// <summary>
    /// Same digit-count markers for the lose dialog, read by CenterLoseCompleteValue.
    /// </summary>
    public GameObject dialogLoseCenter1, dialogLoseCenter10, dialogLoseCenter100, dialogLoseCenter1000, dialogLoseCenter10000, dialogLoseCenter100000, dialogLoseCenter1000000;
    public GameObject dialogLoseCenter10000000, dialogLoseCenter100000000, dialogLoseCenter1000000000;

    public GameObject dialogGameOver;

    public GameObject objNewChipsValue, objNewChipsTime;
    private Text textNewChipsValue, textNewChipsTime;
    public GameObject dialogNewChips;
    public GameObject[] dialogNewChipsChip;
    /// <summary>
    /// Filled from dialogNewChipsChip in Awake with the same indices, so both arrays stay the same
    /// length and order.
    /// </summary>
    private CanvasGroup[] canvasGroupNewChipsChip;
    /// <summary>
    /// World-space y that the award chips fly to, computed once in Start from the viewport.
    /// </summary>
    private float yPosDialogNewChipsEnd;

    public GameObject partSystemWinningNumber;
    public GameObject partSystemWin;
    public GameObject partSystemNewChips;
    private ParticleSystem particlesWinningNumber;
    private ParticleSystem particlesWin;
    private ParticleSystem particlesNewChips;

    public GameObject soundWinningNumber;
    public GameObject soundWin;
    public GameObject soundLose;
    public GameObject soundGameOver;
    public GameObject soundDialog;
    public GameObject soundMoreChips;

    /// <summary>
    /// Seconds shared by every open and close tween. Changing them also shifts how the tweens line
    /// up with the 500 ms lock that the close paths set.
    /// </summary>
    [HideInInspector]
    public float durationOpen = 0.5f;
    [HideInInspector]
    public float durationClose = 0.5f;
    [HideInInspector]
    public Ease easeOpen = Ease.OutBack;
    [HideInInspector]
    public Ease easeClose = Ease.InBack;

    /// <summary>
    /// Seconds that OpenDialog waits before closing a dialog on its own. These are seconds, while
    /// closeDialogCounter is in milliseconds.
    /// </summary>
    private float DURATION_WINNING_NUMBER = 3f;
    private float DURATION_DIALOG = 3f;

    private Text textWinningNumberValue, textWinSmallValue, textWinGreatValue, textLoseValue;

    /// <summary>
    /// Milliseconds left before a tap may close the open dialog, or before game over closes itself.
    /// Update lowers it by Time.deltaTime * 1000 on each unpaused frame, and the coroutines reload
    /// it.
    /// </summary>
    private float closeDialogCounter;

    /// <summary>
    /// Must be set before a coroutine starts, because OpenDialog, CloseDialog and Update all branch
    /// on it.
    /// </summary>
    private DialogType currentDialogType;

    /// <summary>
    /// Slide positions read from FloatingLabel in Start. Sliding dialogs are parked at left,
    /// tweened to center to open and tweened to right to close.
    /// </summary>
    private float xLabelValueLeft;
    private float xLabelValueRight;
    private float xLabelValueCenter;
    /// <summary>
    /// Set by SetGreatWinDialog and kept until changed, so it must be set before SetDialogWin is
    /// called.
    /// </summary>
    private bool greatWinDialog;

	// Use this for initialization
    private void Awake() {
        // Initialises DOTween before any tween here is created; the null arguments leave those
        // settings at their defaults.
        DOTween.Init (true, null, null);

        //Texts
        textWinningNumberValue = dialogWinningNumberValue.GetComponent<Text>();
        textWinSmallValue = dialogWinSmallValue.GetComponent<Text>();
        textWinGreatValue = dialogWinGreatValue.GetComponent<Text>();
        textLoseValue = dialogLoseValue.GetComponent<Text>();

        //Particles
        particlesWinningNumber = partSystemWinningNumber.GetComponent<ParticleSystem>();
        particlesWin = partSystemWin.GetComponent<ParticleSystem>();
        particlesNewChips = partSystemNewChips.GetComponent<ParticleSystem>();

        //New Chips
        textNewChipsValue = objNewChipsValue.GetComponent<Text>(); textNewChipsTime = objNewChipsTime.GetComponent<Text>();
        canvasGroupNewChipsChip = new CanvasGroup[dialogNewChipsChip.Length];
        // Every chip object needs a CanvasGroup, because its alpha is reset and faded later.
        for(int i = 0; i < dialogNewChipsChip.Length; i++) {
            canvasGroupNewChipsChip[i] = dialogNewChipsChip[i].GetComponent<CanvasGroup>();
        }
    }
    void Start() {
        xLabelValueLeft = FloatingLabel.GetLeftPosX();
        xLabelValueRight = FloatingLabel.GetRightPosX();
        xLabelValueCenter = FloatingLabel.GetCenterPosX();

        shadow.SetActive(false);

        //Dialog Winning Number
        dialogWinningNumber.transform.localScale = new Vector3(0f, 0f, 0f);
        dialogWinningNumber.SetActive(false);

        //Dialog Win
        dialogWin.SetActive(false);
        dialogWinShine.transform.localScale = new Vector3(0f, 0f, 0f);
        dialogWinShine.SetActive(false);
        dialogWinSmall.transform.localScale = new Vector3(1f, 1f, 1f);
        dialogWinGreat.transform.localScale = new Vector3(1f, 1f, 1f);
        dialogWinSmall.SetActive(false);
        dialogWinGreat.SetActive(false);
        // Stamps and labels start at 0 so that OpenDialog can grow them in turn; the value labels
        // are parked at the left slide position.
        dialogWinSmallStamp.transform.localScale = new Vector3(0f, 0f, 0f);
        dialogWinSmallLabel1.transform.localScale = new Vector3(0f, 0f, 0f);
        dialogWinSmallLabel2.transform.localScale = new Vector3(0f, 0f, 0f);
        dialogWinGreatStamp.transform.localScale = new Vector3(0f, 0f, 0f);
        dialogWinGreatLabel1.transform.localScale = new Vector3(0f, 0f, 0f);
        dialogWinGreatLabel2.transform.localScale = new Vector3(0f, 0f, 0f);
        dialogWinSmallLabelValue.transform.localPosition = new Vector3(xLabelValueLeft, dialogWinSmallLabelValue.transform.localPosition.y, dialogWinSmallLabelValue.transform.localPosition.z);
        dialogWinGreatLabelValue.transform.localPosition = new Vector3(xLabelValueLeft, dialogWinGreatLabelValue.transform.localPosition.y, dialogWinGreatLabelValue.transform.localPosition.z);
        dialogWinSmallLabelValue.SetActive(false);
        dialogWinGreatLabelValue.SetActive(false);

        //Dialog Lose
        dialogLose.transform.localPosition = new Vector3(xLabelValueLeft, dialogLose.transform.localPosition.y, dialogLose.transform.localPosition.z);
        dialogLose.SetActive(false);

        //Dialog Game Over
        dialogGameOver.transform.localScale = new Vector3(0f, 0f, 0f);
        dialogGameOver.SetActive(false);

        //Dialog New Chips
        textNewChipsValue.text = Format.GetFormattedMoney(Chips.NEW_CHIPS);
        textNewChipsTime.text = string.Empty;
        dialogNewChips.transform.localPosition = new Vector3(xLabelValueLeft, dialogNewChips.transform.localPosition.y, dialogNewChips.transform.localPosition.z);
        dialogNewChips.SetActive(false);
        for(int i = 0; i < dialogNewChipsChip.Length; i++) {
            dialogNewChipsChip[i].transform.localPosition = new Vector3(0f, 0f, 0f);
            dialogNewChipsChip[i].transform.localScale = new Vector3(1f, 1f, 1f);
            dialogNewChipsChip[i].SetActive(false);
            canvasGroupNewChipsChip[i].alpha = 1f;
        }

        // Narrower screens raise the chips' target. For example, 4:3 gives 1.33, which is below
        // 1.4, so the viewport y becomes 0.94; 16:9 gives 1.78 and keeps 0.93. Camera.main turns
        // that viewport y into world y, because the chips move in world space.
        float factorScreen = 0f;
        float aspectGame = (float)Screen.width / (float)Screen.height;
	    if(aspectGame < 1.4) {
		    factorScreen = 0.01f;
	    }

        yPosDialogNewChipsEnd = Camera.main.ViewportToWorldPoint(new Vector3(1.0f, 0.93f + factorScreen, 0)).y;

        // Asks receivers on this GameObject to show the layout; without RequireReceiver,
        // SendMessage is silent if nothing handles it.
        SendMessage("ShowLayout");

        // Briefly activates and tweens the winning-number and game-over dialogs, then leaves both
        // inactive. It is started by name, like every coroutine here.
        StartCoroutine("TestDialog");
    }
	
	// Update is called once per frame
    void Update() {
        // While paused, nothing counts down and no tap is read, so the locks pause with the game.
        if(GameController.paused) { return; }

        // True for any of the three tap-closable dialogs while its root object is active;
        // deactivation in the close tweens' OnComplete is what ends the check.
        bool isDialogOpen = false;
        if(currentDialogType == DialogType.WinningNumber) {
            if(dialogWinningNumber.activeInHierarchy) { isDialogOpen = true; }
        } else if(currentDialogType == DialogType.Win) {
            if(dialogWin.activeInHierarchy) { isDialogOpen = true; }
        } else if(currentDialogType == DialogType.Lose) {
            if(dialogLose.activeInHierarchy) { isDialogOpen = true; }
        }

        if(isDialogOpen) {
            // Example: after CloseDialog sets 500, each frame at 60 fps removes about 16.7, so
            // taps are ignored for about 30 frames.
            if(closeDialogCounter > 0) {
                closeDialogCounter -= Time.deltaTime * 1000;
            } else {
                // Input.touches counts on every frame a finger is down, not only on its first.
                // StopCoroutine with a string stops only coroutines started with a string, so
                // OpenDialog must keep being started by name; stopping it cancels its timed close.
                if(Input.GetMouseButtonDown(0) || Input.touches.Length > 0) {
                    StopCoroutine("OpenDialog");
                    StartCoroutine("CloseDialog");
                }
            }
        } else if(currentDialogType == DialogType.GameOver) {
            // Refreshes the free-chips countdown every frame while game over is showing.
            textNewChipsTime.text = Format.GetFormattedTime(PlayerController.Data.newChipsTime);
            if(closeDialogCounter > 0) {
                closeDialogCounter -= Time.deltaTime * 1000;

                // A tap only zeroes the counter, so the close starts on the next frame through the
                // else branch.
                if(Input.GetMouseButtonDown(0) || Input.touches.Length > 0) {
                    closeDialogCounter = 0;
                }
            } else {
                // When unpaused, CloseDialogGameOver sets the type to None before its first yield,
                // so this starts it once. While paused, Update returns early and never gets here.
                StartCoroutine("CloseDialogGameOver");
            }
        }
    }

    #region Dialogs

    private void SetDialogType(DialogType dialogType) {
        currentDialogType = dialogType;
    }

    public void SetGreatWinDialog(bool greatWin) {
        greatWinDialog = greatWin;
    }

    /// <summary>
    /// Resets the chosen variant's stamp and labels to scale 0 and its value label to the left, so
    /// OpenDialog replays the same animation on every win.
    /// </summary>
    public void SetDialogWin(int value) {
        dialogWinShine.transform.localScale = new Vector3(0f, 0f, 0f);
        dialogWinShine.SetActive(true);

        // Positions the complete value using the same greatWinDialog choice as the branch below.
        CenterWinCompleteValue(value, greatWinDialog);

        if(greatWinDialog) {
            dialogWinGreatStamp.transform.localScale = new Vector3(0f, 0f, 0f);
            dialogWinGreatLabel1.transform.localScale = new Vector3(0f, 0f, 0f);
            dialogWinGreatLabel2.transform.localScale = new Vector3(0f, 0f, 0f);
            textWinGreatValue.text = Format.GetFormattedMoney(value);
            dialogWinGreatLabelValue.transform.localPosition = new Vector3(xLabelValueLeft, dialogWinGreatLabelValue.transform.localPosition.y, dialogWinGreatLabelValue.transform.localPosition.z);
            dialogWinGreatLabelValue.SetActive(true);
            dialogWinGreat.transform.localScale = new Vector3(1f, 1f, 1f);
            dialogWinGreat.SetActive(true);
        } else {
            dialogWinSmallStamp.transform.localScale = new Vector3(0f, 0f, 0f);
            dialogWinSmallLabel1.transform.localScale = new Vector3(0f, 0f, 0f);
            dialogWinSmallLabel2.transform.localScale = new Vector3(0f, 0f, 0f);
            textWinSmallValue.text = Format.GetFormattedMoney(value);
            dialogWinSmallLabelValue.transform.localPosition = new Vector3(xLabelValueLeft, dialogWinSmallLabelValue.transform.localPosition.y, dialogWinSmallLabelValue.transform.localPosition.z);
            dialogWinSmallLabelValue.SetActive(true);
            dialogWinSmall.transform.localScale = new Vector3(1f, 1f, 1f);
            dialogWinSmall.SetActive(true);
        }
        
        // The type and active root must be set before OpenDialog starts, because its first steps
        // branch on the type and Update's tap check needs dialogWin to be active.
        SetDialogType(DialogType.Win);
        dialogWin.SetActive(true);

        // StartCoroutine runs OpenDialog up to its first yield right away, so the lock is set
        // before the next Update reads it.
        StartCoroutine("OpenDialog");
    }
    /// <summary>
    /// Picks the marker for the amount's digit count, testing from the largest down. Example:
    /// 25,000 fails the 100,000 test but passes the 10,000 test, so dialogWinCenter10000's x is
    /// used. Amounts below 10, including zero and negatives, use dialogWinCenter1. Ten markers
    /// cover every positive int.
    /// </summary>
    private void CenterWinCompleteValue(int value, bool greatWin) {
        float xComplete = 0;
        if(value >= 1000000000) { xComplete = dialogWinCenter1000000000.transform.localPosition.x;
        } else if(value >= 100000000) { xComplete = dialogWinCenter100000000.transform.localPosition.x;
        } else if(value >= 10000000) { xComplete = dialogWinCenter10000000.transform.localPosition.x;
        } else if(value >= 1000000) { xComplete = dialogWinCenter1000000.transform.localPosition.x;
        } else if(value >= 100000) { xComplete = dialogWinCenter100000.transform.localPosition.x;
        } else if(value >= 10000) { xComplete = dialogWinCenter10000.transform.localPosition.x;
        } else if(value >= 1000) { xComplete = dialogWinCenter1000.transform.localPosition.x;
        } else if(value >= 100) { xComplete = dialogWinCenter100.transform.localPosition.x;
        } else if(value >= 10) { xComplete = dialogWinCenter10.transform.localPosition.x;
        } else { xComplete = dialogWinCenter1.transform.localPosition.x; }
        if(greatWin) { dialogWinGreatCompleteValue.transform.localPosition = new Vector3(xComplete, dialogWinGreatCompleteValue.transform.localPosition.y, dialogWinGreatCompleteValue.transform.localPosition.z);
        } else { dialogWinSmallCompleteValue.transform.localPosition = new Vector3(xComplete, dialogWinSmallCompleteValue.transform.localPosition.y, dialogWinSmallCompleteValue.transform.localPosition.z); }
    }
    /// <summary>
    /// Makes the same digit-count choice as CenterWinCompleteValue and applies it to the lose
    /// dialog's complete-value object.
    /// </summary>
    private void CenterLoseCompleteValue(int value) {
        float xComplete = 0;
        if(value >= 1000000000) { xComplete = dialogLoseCenter1000000000.transform.localPosition.x;
        } else if(value >= 100000000) { xComplete = dialogLoseCenter100000000.transform.localPosition.x;
        } else if(value >= 10000000) { xComplete = dialogLoseCenter10000000.transform.localPosition.x;
        } else if(value >= 1000000) { xComplete = dialogLoseCenter1000000.transform.localPosition.x;
        } else if(value >= 100000) { xComplete = dialogLoseCenter100000.transform.localPosition.x;
        } else if(value >= 10000) { xComplete = dialogLoseCenter10000.transform.localPosition.x;
        } else if(value >= 1000) { xComplete = dialogLoseCenter1000.transform.localPosition.x;
        } else if(value >= 100) { xComplete = dialogLoseCenter100.transform.localPosition.x;
        } else if(value >= 10) { xComplete = dialogLoseCenter10.transform.localPosition.x;
        } else { xComplete = dialogLoseCenter1.transform.localPosition.x; }
        dialogLoseCompleteValue.transform.localPosition = new Vector3(xComplete, dialogLoseCompleteValue.transform.localPosition.y, dialogLoseCompleteValue.transform.localPosition.z);
    }

    /// <summary>
    /// The shown text is a minus sign followed by the formatted amount, so the loss is passed as a
    /// positive number; the centering uses that same value.
    /// </summary>
    public void SetDialogLose(int value) {
        CenterLoseCompleteValue(value);
        SetDialogType(DialogType.Lose);
        textLoseValue.text = "-" + Format.GetFormattedMoney(value);
        dialogLose.transform.localPosition = new Vector3(xLabelValueLeft, dialogLose.transform.localPosition.y, dialogLose.transform.localPosition.z);
        dialogLose.SetActive(true);
        StartCoroutine("OpenDialog");
    }

    /// <summary>
    /// Asks receivers to close the quit dialog first, then shows the shadow and the game-over root.
    /// The root stays at scale 0 until OpenDialogGameOver grows it.
    /// </summary>
    public void SetDialogGameOver() {
        SendMessage("CloseQuitDialog");
        SetDialogType(DialogType.GameOver);
        shadow.SetActive(true);
        dialogGameOver.SetActive(true);
        StartCoroutine("OpenDialogGameOver");
    }

    private IEnumerator OpenDialogGameOver() {
        while(GameController.paused) { yield return null; }
        
        // Game over closes itself 4000 ms after this point, counted by Update, unless a tap zeroes
        // the counter sooner.
        closeDialogCounter = 4000;
        // The sound and the grow tween start 0.2 s after the counter is set, so the lock is
        // already running as the dialog appears.
        yield return new WaitForSeconds(0.2f); // Wait for chips spinning
        
        PlaySoundGameOver();
        dialogGameOver.transform.DOScale(1f, durationOpen).SetEase(easeOpen);
        yield return null;
    }
    private IEnumerator CloseDialogGameOver() {
        while(GameController.paused) { yield return null; }
        
        closeDialogCounter = 500;
	    
        // The pop-up is deactivated only when the shrink tween ends, which leaves it at scale 0
        // for the next game over. The shadow and the type are cleared at once.
        dialogGameOver.transform.DOScale(0f, durationClose).SetEase(easeClose).OnComplete( delegate{
            
            dialogGameOver.SetActive(false);
        } );
        shadow.SetActive(false);
        PlaySoundDialog();
        SetDialogType(DialogType.None);

        // Receivers are told to show the free-chips info and to update the buttons with false.
        SendMessage("ShowNewChipsInfo");
        SendMessage("UpdateBtns", false);
        yield return null;
    }

    /// <summary>
    /// Zero gets background 0, red numbers get background 1, and all others get background 2;
    /// Bets.GetNumberColor is asked only about non-zero values. The text is the plain integer, so
    /// 17 shows "17".
    /// </summary>
    public void SetDialogWinningNumber(int value) {
        SetDialogType(DialogType.WinningNumber);
        if(value == 0) {
            dialogWinningNumberBg[0].SetActive(true);
            dialogWinningNumberBg[1].SetActive(false);
            dialogWinningNumberBg[2].SetActive(false);
        } else if(Bets.GetNumberColor(value) == Bets.NumberColor.Red) {
            dialogWinningNumberBg[0].SetActive(false);
            dialogWinningNumberBg[1].SetActive(true);
            dialogWinningNumberBg[2].SetActive(false);
        } else {
            dialogWinningNumberBg[0].SetActive(false);
            dialogWinningNumberBg[1].SetActive(false);
            dialogWinningNumberBg[2].SetActive(true);
        }
        textWinningNumberValue.text = value + string.Empty;
        dialogWinningNumber.SetActive(true);
        StartCoroutine("OpenDialog");
    }

    /// <summary>
    /// Opens the current dialog, then closes it on a timer unless Update stops this coroutine by
    /// name for a tap-close.
    /// </summary>
    private IEnumerator OpenDialog() {
        while(GameController.paused) { yield return null; }
        
        if(currentDialogType == DialogType.Win || currentDialogType == DialogType.Lose) {
            // Win and lose get a 1500 ms lock and a 1 s delay. Because Update counts down during
            // the delay, taps can close the dialog about 500 ms after it appears. The winning
            // number gets only 250 ms and no delay.
            closeDialogCounter = 1500;
            yield return new WaitForSeconds(1.0f); // Wait for sound and chips spinning

            if(currentDialogType == DialogType.Win) {
                shadow.SetActive(true);
            } else if(currentDialogType == DialogType.Lose) {
                // Lose hides the layout here; both close paths show it again when the slide-out
                // completes.
                SendMessage("HideLayout");
            }
        } else {
            closeDialogCounter = 250;
        }

        if(currentDialogType == DialogType.WinningNumber) {
            particlesWinningNumber.Play();
        } else if(currentDialogType == DialogType.Win) {
            particlesWin.Play();
        }

        if(currentDialogType == DialogType.WinningNumber) {
            PlaySoundWinningNumber();
        } else if(currentDialogType == DialogType.Win) {
            PlaySoundWin();
        } else if(currentDialogType == DialogType.Lose) {
            PlaySoundLose();
        }

        if(currentDialogType == DialogType.WinningNumber) {
            dialogWinningNumber.transform.DOScale(1f, durationOpen).SetEase(easeOpen);
        } else if(currentDialogType == DialogType.Win) {
            dialogWinShine.transform.DOScale(1f, durationOpen).SetEase(easeOpen);
            // The stamp, both labels and the value start 0.05 s apart, so the parts appear in
            // turn; each label shakes once its grow tween finishes.
            if(dialogWinSmall.activeInHierarchy) {
                dialogWinSmallStamp.transform.DOScale(1f, durationOpen).SetEase(easeOpen);
                yield return new WaitForSeconds(0.05f);
                dialogWinSmallLabel1.transform.DOScale(1f, durationOpen).SetEase(easeOpen).OnComplete( delegate{
                    dialogWinSmallLabel1.transform.DOShakePosition(0.35f, 1.0f, 10, 90, false);
                } );
                yield return new WaitForSeconds(0.05f);
                dialogWinSmallLabel2.transform.DOScale(1f, durationOpen).SetEase(easeOpen).OnComplete( delegate{
                    dialogWinSmallLabel2.transform.DOShakePosition(0.35f, 1.0f, 10, 90, false);
                } );
                yield return new WaitForSeconds(0.05f);
                dialogWinSmallLabelValue.transform.DOLocalMoveX(xLabelValueCenter, durationOpen).SetEase(easeOpen);
            } else if(dialogWinGreat.activeInHierarchy) {
                dialogWinGreatStamp.transform.DOScale(1f, durationOpen).SetEase(easeOpen);
                yield return new WaitForSeconds(0.05f);
                dialogWinGreatLabel1.transform.DOScale(1f, durationOpen).SetEase(easeOpen).OnComplete( delegate{
                    dialogWinGreatLabel1.transform.DOShakePosition(0.35f, 1.0f, 10, 90, false);
                } );
                yield return new WaitForSeconds(0.05f);
                dialogWinGreatLabel2.transform.DOScale(1f, durationOpen).SetEase(easeOpen).OnComplete( delegate{
                    dialogWinGreatLabel2.transform.DOShakePosition(0.35f, 1.0f, 10, 90, false);
                } );
                yield return new WaitForSeconds(0.05f);
                dialogWinGreatLabelValue.transform.DOLocalMoveX(xLabelValueCenter, durationOpen).SetEase(easeOpen);
            }
        } else if(currentDialogType == DialogType.Lose) {
            dialogLose.transform.DOLocalMoveX(xLabelValueCenter, durationOpen).SetEase(easeOpen);
        }
        PlaySoundDialog();

        // GameOver never takes this timed close; Update closes it instead.
        if(currentDialogType != DialogType.GameOver) {
            if(currentDialogType == DialogType.WinningNumber) {
                // Both waits use scaled time, and the pause loop after them holds the close until
                // the game resumes.
                yield return new WaitForSeconds(DURATION_WINNING_NUMBER);
            } else {
                yield return new WaitForSeconds(DURATION_DIALOG);
            }
            while(GameController.paused) { yield return null; }

            // Deactivation happens in OnComplete, so Update keeps treating the dialog as open until
            // the close tween ends; the same lock as CloseDialog's keeps taps from closing it again.
            closeDialogCounter = 500;
            if(currentDialogType == DialogType.WinningNumber) {
                dialogWinningNumber.transform.DOScale(0f, durationClose).SetEase(easeClose).OnComplete( delegate{
                    dialogWinningNumber.SetActive(false);
                } );
                particlesWinningNumber.Stop();
                SendMessage("AfterCloseDialog");
            } else if(currentDialogType == DialogType.Win) {
                if(dialogWinSmall.activeInHierarchy) {
                    dialogWinSmall.transform.DOScale(0f, durationClose).SetEase(easeClose).OnComplete( delegate{
                        dialogWinSmall.SetActive(false);
                    } );
                    dialogWinSmallLabelValue.transform.DOLocalMoveX(xLabelValueRight, durationClose).SetEase(easeClose).OnComplete( delegate{
                        dialogWinSmallLabelValue.SetActive(false);
                    } );
                } else if(dialogWinGreat.activeInHierarchy) {
                    dialogWinGreat.transform.DOScale(0f, durationClose).SetEase(easeClose).OnComplete( delegate{
                        dialogWinGreat.SetActive(false);
                    } );
                    dialogWinGreatLabelValue.transform.DOLocalMoveX(xLabelValueRight, durationClose).SetEase(easeClose).OnComplete( delegate{
                        dialogWinGreatLabelValue.SetActive(false);
                    } );
                }
                dialogWinShine.transform.DOScale(0f, durationClose).SetEase(easeClose).OnComplete( delegate{
                    dialogWinShine.SetActive(false);
                    dialogWin.SetActive(false);
                } );
                particlesWin.Stop();
            } else if(currentDialogType == DialogType.Lose) {
                dialogLose.transform.DOLocalMoveX(xLabelValueRight, durationClose).SetEase(easeClose).OnComplete( delegate{
                    dialogLose.SetActive(false);
                    SendMessage("ShowLayout");
                } );
            }
            shadow.SetActive(false);
            // Win and lose both ask receivers to move the chips when the dialog starts closing.
            if(currentDialogType == DialogType.Win || currentDialogType == DialogType.Lose) {
                SendMessage("MoveLostChips");
            }
            PlaySoundDialog();
        }
        yield return null;
    }
    /// <summary>
    /// Tap-close, started by Update after it stops OpenDialog; it closes the current dialog at
    /// once.
    /// </summary>
    private IEnumerator CloseDialog() {
        while(GameController.paused) { yield return null; }
        
        // 500 ms equals the default durationClose, so repeated taps are ignored for about as long
        // as the close tween takes to deactivate the dialog.
        closeDialogCounter = 500;

        if(currentDialogType == DialogType.WinningNumber) {
            dialogWinningNumber.transform.DOScale(0f, durationClose).SetEase(easeClose).OnComplete( delegate{
                dialogWinningNumber.SetActive(false);
            } );
        } else if(currentDialogType == DialogType.Win) {
            if(dialogWinSmall.activeInHierarchy) {
                dialogWinSmall.transform.DOScale(0f, durationClose).SetEase(easeClose).OnComplete( delegate{
                    dialogWinSmall.SetActive(false);
                } );
                dialogWinSmallLabelValue.transform.DOLocalMoveX(xLabelValueRight, durationClose).SetEase(easeClose).OnComplete( delegate{
                    dialogWinSmallLabelValue.SetActive(false);
                } );
            } else if(dialogWinGreat.activeInHierarchy) {
                dialogWinGreat.transform.DOScale(0f, durationClose).SetEase(easeClose).OnComplete( delegate{
                    dialogWinGreat.SetActive(false);
                } );
                dialogWinGreatLabelValue.transform.DOLocalMoveX(xLabelValueRight, durationClose).SetEase(easeClose).OnComplete( delegate{
                    dialogWinGreatLabelValue.SetActive(false);
                } );
            }
            dialogWinShine.transform.DOScale(0f, durationClose).SetEase(easeClose).OnComplete( delegate{
                dialogWinShine.SetActive(false);
                dialogWin.SetActive(false);
            } );
        } else if(currentDialogType == DialogType.Lose) {
            dialogLose.transform.DOLocalMoveX(xLabelValueRight, durationClose).SetEase(easeClose).OnComplete( delegate{
                dialogLose.SetActive(false);
                SendMessage("ShowLayout");
            } );
        }
        shadow.SetActive(false);

        if(currentDialogType == DialogType.Win || currentDialogType == DialogType.Lose) {
            SendMessage("MoveLostChips");
        }
        PlaySoundDialog();

        // Stops the particles that OpenDialog started for these two types.
        if(currentDialogType == DialogType.WinningNumber) {
            particlesWinningNumber.Stop();
        } else if(currentDialogType == DialogType.Win) {
            particlesWin.Stop();
        }

        // After 0.1 s, only the winning-number close sends AfterCloseDialog; win and lose send
        // only MoveLostChips.
        yield return new WaitForSeconds(0.1f); // Wait for chips moving
        if(currentDialogType == DialogType.WinningNumber) {
            SendMessage("AfterCloseDialog");
        }
        yield return null;
    }
    #endregion

    #region New Chips
    /// <summary>
    /// Resets every chip to the local origin, full size, full alpha and inactive, so each award
    /// replays from the same state. The panel then slides in from the left.
    /// </summary>
    public void SetNewChipsDialog() {
        SetDialogType(DialogType.NewChips);

        for(int i = 0; i < dialogNewChipsChip.Length; i++) {
            dialogNewChipsChip[i].transform.localPosition = new Vector3(0f, 0f, 0f);
            dialogNewChipsChip[i].transform.localScale = new Vector3(1f, 1f, 1f);
            dialogNewChipsChip[i].SetActive(false);
            canvasGroupNewChipsChip[i].alpha = 1f;
        }

        dialogNewChips.transform.localPosition = new Vector3(xLabelValueLeft, dialogNewChips.transform.localPosition.y, dialogNewChips.transform.localPosition.z);
        dialogNewChips.SetActive(true);
        // Receivers get 3 through SetIconChipScalesCount.
        SendMessage("SetIconChipScalesCount", 3);
        StartCoroutine("NewChipsDialogAnimation");
    }

    private IEnumerator NewChipsDialogAnimation() {
        while(GameController.paused) { yield return null; }
        
        closeDialogCounter = 1500;
        // The layout is hidden while the panel is up and shown again when the slide-out completes.
        SendMessage("HideLayout");
        dialogNewChips.transform.DOLocalMoveX(xLabelValueCenter, durationOpen).SetEase(easeOpen);
        PlaySoundDialog();
        yield return new WaitForSeconds(0.5f); // Shaking effect
        particlesNewChips.Play();

        // Each chip appears, and 0.05 s later it fades over 0.5 s while it shrinks to half size
        // and flies in world space to yPosDialogNewChipsEnd. Chips start 0.1 s apart, so five
        // chips take 0.5 s.
        for(int i = 0; i < dialogNewChipsChip.Length; i++) {
            dialogNewChipsChip[i].SetActive(true);
            yield return new WaitForSeconds(0.05f);
            canvasGroupNewChipsChip[i].DOFade(0.0f, 0.5f);
            dialogNewChipsChip[i].transform.DOScale(0.5f, 0.25f);
            dialogNewChipsChip[i].transform.DOMoveY(yPosDialogNewChipsEnd, 0.25f).SetEase(Ease.Flash);
            // The balance is credited once, when the last chip starts flying, and RequireReceiver
            // logs an error if nothing handles UpdateBalance. An empty chip array skips the
            // credit.
            if(i == dialogNewChipsChip.Length - 1) {
                SendMessage("UpdateBalance", Chips.NEW_CHIPS, SendMessageOptions.RequireReceiver);
                PlaySoundMoreChips();
            }
            yield return new WaitForSeconds(0.05f);
        }
        // The 1.5 s wait outlasts each chip's 0.5 s fade and 0.25 s flight before the chips are
        // hidden.
        yield return new WaitForSeconds(1.5f); // Wait to view the chips scaled/moved to hud

        // The chips' faded alpha and moved positions stay as they are until the next
        // SetNewChipsDialog resets them.
        for(int i = 0; i < dialogNewChipsChip.Length; i++) {
            dialogNewChipsChip[i].SetActive(false);
        }
        while(GameController.paused) { yield return null; }

        dialogNewChips.transform.DOLocalMoveX(xLabelValueRight, durationClose).SetEase(easeClose).OnComplete( delegate{
            dialogNewChips.SetActive(false);
            
            SendMessage("ShowLayout");
        } );
        PlaySoundDialog();
        // The game state is set to idle right away, without waiting for the slide-out to finish,
        // and RequireReceiver demands a handler.
        SendMessage("SetGameStateIdle", 0, SendMessageOptions.RequireReceiver);

        yield return null;
    }
    #endregion

    #region Test
    private IEnumerator TestDialog() {
        dialogWinningNumber.SetActive(true);
        dialogWinningNumber.transform.DOScale(0.1f, 0.1f).SetEase(easeOpen);
        yield return new WaitForSeconds(0.2f);
        dialogWinningNumber.transform.DOScale(0f, 0.1f).SetEase(easeClose).OnComplete( delegate{
            dialogWinningNumber.SetActive(false);
        } );

        yield return new WaitForSeconds(0.2f);

        dialogGameOver.SetActive(true);
        dialogGameOver.transform.DOScale(0f, 0.1f).SetEase(easeOpen);
        yield return new WaitForSeconds(0.2f);
        dialogGameOver.transform.DOScale(0f, 0.1f).SetEase(easeClose).OnComplete( delegate{
            dialogGameOver.SetActive(false);
        } );
        yield return null;
    }
    #endregion

    #region Sounds
    /// <summary>
    /// Each sound plays only when PlayerController.Data.sounds is on; AudioSource.Play restarts the
    /// clip if it is still playing.
    /// </summary>
    private void PlaySoundWinningNumber() {
        if(PlayerController.Data.sounds) {
            AudioSource aSource = soundWinningNumber.GetComponent<AudioSource>();
            aSource.Play();
        }
    }
    private void PlaySoundWin() {
        if(PlayerController.Data.sounds) {
            AudioSource aSource = soundWin.GetComponent<AudioSource>();
            aSource.Play();
        }
    }
    private void PlaySoundLose() {
        if(PlayerController.Data.sounds) {
            AudioSource aSource = soundLose.GetComponent<AudioSource>();
            aSource.Play();
        }
    }
    private void PlaySoundGameOver() {
        if(PlayerController.Data.sounds) {
            AudioSource aSource = soundGameOver.GetComponent<AudioSource>();
            aSource.Play();
        }
    }
    private void PlaySoundDialog() {
        if(PlayerController.Data.sounds) {
            AudioSource aSource = soundDialog.GetComponent<AudioSource>();
            aSource.Play();
        }
    }
    private void PlaySoundMoreChips() {
        if(PlayerController.Data.sounds) {
            AudioSource aSource = soundMoreChips.GetComponent<AudioSource>();
            aSource.Play();
        }
    }
    #endregion
}
