/*
 * Runs the main roulette table screen. It tracks the game phase from idle betting through spin,
 * evaluation and game over, and keeps the player's balance and bet in PlayerController.Data.
 * Coroutines count the shown figures toward their targets, the bottom buttons are enabled or
 * disabled to match, and DOTween slides the table canvas, the wheel canvas and the control bars.
 * Most button handlers pass the same guards (tutorial step, input lock, idle state, no open
 * dialog) before acting, and much of the work on chips, steps, dialogs and results is handed by
 * name through SendMessage to other scripts on this GameObject. Timing uses millisecond counters
 * that Update lowers, and the static paused flag halts them.
 */
using DG.Tweening;
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.U2D;
using UnityEngine.UI;

/// <summary>
/// Awake fetches a RouletteAnimationScript and an AudioSource with GetComponent, so both must sit
/// on the same GameObject as this script.
/// </summary>
public class GameController : MonoBehaviour {

    /// <summary>
    /// Where the table and wheel canvases are slid to. ChangeCanvasPosition records the target, and
    /// ShiftMainCanvas maps each value to one of the positions computed in Start.
    /// </summary>
    public enum CanvasPosition {
        ClassicLayout = 0,
        FrenchLayout = 1,
        Roulette = 2
    }
    
    /// <summary>
    /// Game phase, held statically. Handlers act only in Idle. StartSpin sets RouletteSpins, and
    /// SetGameStateEvaluation and SetGameStateGameOver set their own values. RateUs is not assigned
    /// in this class.
    /// </summary>
    public enum GameState {
        Idle = 0,
        RouletteSpins = 1,
        Evaluation = 2,
        GameOver = 3,
        RateUs = 4
    }

    /// <summary>
    /// Selects which bottom button ActivateControl and DeactivateControl change. These numeric
    /// values are not the slot indices used by tempActiveButtons.
    /// </summary>
    public enum Control {
        Chips = 0,
        Rebet = 1,
        Undo = 2,
        Clear = 3,
        Play = 4
    }

    /// <summary>
    /// Chooses which header chip icon AnimateIconChip pulses.
    /// </summary>
    public enum IconChip {
        Total = 0,
        Bet = 1
    }

    /// <summary>
    /// Static handle to the instance, assigned in Awake, so other scripts can reach this controller
    /// without holding a reference.
    /// </summary>
    public static GameController game = null;

    [SerializeField]
    public SpriteAtlas atlasChips;

    public GameObject canvasLayout, canvasRoulette, roulette, ball, lastNumbers, chipsList;

    public GameObject newChipsInfo, statistics, statisticsBtnIcon;

    CanvasGroup canvasGroupStatistics, canvasGroupStatisticsBtnIcon;

    float xPosStatisticsIn, xPosStatisticsOut;

    public GameObject controlsUp, controlsDown;

    float yPosControlsUpIn, yPosControlsUpOut;

    float yPosControlsDownIn, yPosControlsDownOut;

    float yPosControlsSpinIn, yPosControlsSpinOut;

    float yPosControlsOtherBtnsIn, yPosControlsOtherBtnsOut;

    public GameObject btnPlay, btnChips, btnRebet, btnUndo, btnClear, bgBtnChips, bgBtnRebet, bgBtnUndo, bgBtnClear;

    Image imageBgBtnChips = null, imageBgBtnRebet = null, imageBgBtnUndo = null, imageBgBtnClear = null;

    public GameObject bgBtnActive, bgBtnInactive;

    Image imageBgBtnActive = null, imageBgBtnInactive = null;

    public GameObject btnIconRebet, btnIconUndo, btnIconClear;

    Image imageBtnIconRebet = null, imageBtnIconUndo = null, imageBtnIconClear = null;

    public GameObject btnIconActive, btnIconInactive;

    Image imageBtnIconActive = null, imageBtnIconInactive = null;

    public GameObject btnChipsIcon, btnRebetIconActive, btnUndoIconActive, btnClearIconActive, btnRebetIconInactive, btnUndoIconInactive, btnClearIconInactive;

    /// <summary>
    /// Mirror each button's interactable state. Only ActivateControl and DeactivateControl write
    /// them, and TempDeactivateButtons reads them to remember what to restore.
    /// </summary>
    public static bool activeBtnPlay = false, activeBtnChips = false, activeBtnRebet = false, activeBtnUndo = false, activeBtnClear = false;

    public GameObject shadow, effectLight, shadow2;

    public GameObject objBalance, objBet;

    Text balanceValue, betValue;

    Image imageBtnIconChips = null;

    /// <summary>
    /// Static so that IsRouletteSpins and other scripts can read the phase. Awake resets it to
    /// Idle.
    /// </summary>
    public static GameState currentGameState;

    /// <summary>
    /// Stays -1 until GameSetWinningNumber stores a spin result. ShiftMainCanvas passes it to
    /// AddLastNumber.
    /// </summary>
    int winningNumber = -1;

    RouletteAnimationScript animationScript;

    public GameObject objCenterClassicLayout, objCenterFrenchLayout, objCenterRoulette;

    /// <summary>
    /// Canvas targets computed once in Start from the center markers. positionRoulette2 is
    /// positionRoulette moved 1.35 world units further left, and it is used only for the table
    /// canvas.
    /// </summary>
    Vector3 positionClassicLayout, positionFrenchLayout, positionRoulette, positionRoulette2;

    /// <summary>
    /// lastCanvasPosition is where SetGameStateEvaluation returns after a spin.
    /// ChangeCanvasPosition updates currentCanvasPosition at once, before the slide runs.
    /// </summary>
    CanvasPosition lastCanvasPosition, currentCanvasPosition;

    /// <summary>
    /// Milliseconds left during which ChangeCanvasPosition ignores new requests. Update lowers it
    /// by deltaTime×1000 each frame.
    /// </summary>
    float shiftMainCanvasCounter = 0.0F;

    public DG.Tweening.Ease mainEase = DG.Tweening.Ease.InOutSine;
    
    float mainDuration = 0.5f;

    /// <summary>
    /// GameSetWinningNumber sets this and ShiftMainCanvas clears it when it resolves, so each spin
    /// result is resolved only once.
    /// </summary>
    bool changedWinningNumber = false;

    /// <summary>
    /// Milliseconds during which every guarded button handler returns early. ShiftMainCanvas sets
    /// it to 1250 after resolving a spin, which blocks input for about 1.25 s.
    /// </summary>
    float activatePlayCounter = 0.0F;

    /// <summary>
    /// Open flags for the chips list and statistics dialogs. While either is set the guarded
    /// handlers refuse input. This also stops a second TempDeactivateButtons call from overwriting
    /// the saved button states.
    /// </summary>
    bool openedChipsTable = false, openedStatisticsDialog = false;

    /// <summary>
    /// Targets that the bet and balance animations count toward. Button and chip checks read these
    /// targets rather than the values shown mid-count, so a click during counting already sees the
    /// final amounts.
    /// </summary>
    int newBetValue, newBalanceValue;

    public GameObject soundDialog;

    public GameObject soundClick, soundYes, soundNo, soundUndoClear, soundRebet, soundChip, soundMoreChips;

    /// <summary>
    /// When true, Play is disabled unless chips are on the table; UpdateBtns applies it.
    /// </summary>
    public bool emptySpinDisabled = false;

    AudioSource musicGame;

    /// <summary>
    /// Set by PressedBtnPause and cleared by ResumeGameController. It stops Update and OnGUI and
    /// holds the coroutines that poll it. DOTween does not read it, so tweens already started keep
    /// running.
    /// </summary>
    public static bool paused;

    /// <summary>
    /// Keeps SetNotification from scheduling more than one new-chips notification.
    /// HideNewChipsInfoAnimation clears it once the chips are granted.
    /// </summary>
    bool setNotification = false;

    public GameObject objTextTotalChips, objTextBet;

    public GameObject dialogBalance, dialogBalanceValue, dialogBetValue;

    Text textBalanceValue2, textBetValue2;

    public GameObject layoutClassic, layoutFrench, layoutOpacityNormal, layoutOpacityLow, layoutOpacityVeryLow;

    Image imageLayoutClassic, imageLayoutFrench, imageLayoutOpacityNormal, imageLayoutOpacityLow, imageLayoutOpacityVeryLow;

    public GameObject btnStatistics, placeholder;

    /// <summary>
    /// While the flag is true, Update tries to open the new-chips dialog once the table is showing.
    /// The counter is a millisecond wait before the next try.
    /// </summary>
    bool newChipsIndicator = false;
    float newChipsIndicatorCounter = 0.0F;

    public GameObject chipsFromLuckyWheelEndPosition;
    /// <summary>
    /// Chip images flown from the wheel to chipsFromLuckyWheelEndPosition. Their CanvasGroups,
    /// cached in Awake under the same indices, fade them out.
    /// </summary>
    public GameObject[] chipsFromLuckyWheel;
    float chipsFromLuckyWheelStartScale = 0.8f;
    float chipsFromLuckyWheelEndScale = 0.5f;
    CanvasGroup[] canvasGroupChipsFromLuckyWheel;

    public GameObject tutorial, luckyWheel, luckyWheelContent, dailyReward;

    public GameObject pauseMenuCanvas;

    public GameObject iconChipTotal, iconChipBet;
    /// <summary>
    /// Header icon pulse: scale up from 0.4 to 0.44 in 0.05 s, back down in 0.05 s, then a 0.2 s
    /// cooldown before another pulse may start.
    /// </summary>
    float ICON_CHIP_DEFAULT_SIZE = 0.4f;
    float ICON_CHIP_SCALE_SIZE = 0.44f;
    float ICON_CHIP_SCALE_DURATION = 0.05f;
    float ICON_CHIP_SCALE_DURATION_2 = 0.2f;
    bool animateIconChipTotal;
    bool animateIconChipBet;
    /// <summary>
    /// Number of pulses the next total-icon animation plays. IconChipTotalAnimation consumes it and
    /// resets it to 1, and it is never below 1.
    /// </summary>
    int iconChipScalesCount = 1;

    /// <summary>
    /// Last balance-minus-bet and last bet seen by Update. A change from either triggers the
    /// matching icon pulse.
    /// </summary>
    int balanceLastValue, betLastValue;

    /// <summary>
    /// Snapshot of which buttons were enabled before a dialog opened: slot 0 Play, 1 Chips, 2
    /// Rebet, 3 Undo, 4 Clear.
    /// </summary>
    bool[] tempActiveButtons = new bool[5];

    /// <summary>
    /// When set, the table is dimmed while the balance is zero and restored only once the balance
    /// becomes positive.
    /// </summary>
    public static bool hideLayoutWhenNoChips;
    /// <summary>
    /// Set while the new-chips info panel shrinks, so ShowControls does not grow it back. Cleared
    /// about 4 s later.
    /// </summary>
    bool hideNewChipsInfo;

    /// <summary>
    /// Unity calls this with true when the app goes to the background. The current chips and steps
    /// are then saved by whichever script handles SaveCurrentChipsAndSteps.
    /// </summary>
    private void OnApplicationPause(bool appPaused) {
        if (appPaused)
            SendMessage("SaveCurrentChipsAndSteps");
    }

    void Awake() {

        // Initialises DOTween before any tween in this class is created. The argument turns on
        // tween recycling by default.
        DOTween.Init(true);

        game = this;

        musicGame = GetComponent<AudioSource>();

        // Caches the Image components once, so ActivateControl and DeactivateControl can swap
        // sprites and colors without lookups. The Active and Inactive objects serve only as
        // sources for the sprite and color to copy.
        imageBgBtnChips = bgBtnChips.GetComponent<Image>();
        imageBgBtnRebet = bgBtnRebet.GetComponent<Image>();
        imageBgBtnClear = bgBtnClear.GetComponent<Image>();
        imageBgBtnUndo = bgBtnUndo.GetComponent<Image>();

        imageBgBtnActive = bgBtnActive.GetComponent<Image>();
        imageBgBtnInactive = bgBtnInactive.GetComponent<Image>();

        imageBtnIconRebet = btnIconRebet.GetComponent<Image>();
        imageBtnIconUndo = btnIconUndo.GetComponent<Image>();
        imageBtnIconClear = btnIconClear.GetComponent<Image>();

        imageBtnIconActive = btnIconActive.GetComponent<Image>();
        imageBtnIconInactive = btnIconInactive.GetComponent<Image>();

        imageBtnIconChips = btnChipsIcon.GetComponent<Image>();

        currentGameState = GameState.Idle;

        animationScript = GetComponent<RouletteAnimationScript>();

        balanceValue = objBalance.GetComponent<Text>();
        betValue = objBet.GetComponent<Text>();
        textBalanceValue2 = dialogBalanceValue.GetComponent<Text>();
        textBetValue2 = dialogBetValue.GetComponent<Text>();

        // The two layout images plus three reference images whose colors HideLayout and ShowLayout
        // copy to set the table's opacity.
        imageLayoutClassic = layoutClassic.GetComponent<Image>();
        imageLayoutFrench = layoutFrench.GetComponent<Image>();
        imageLayoutOpacityNormal = layoutOpacityNormal.GetComponent<Image>();
        imageLayoutOpacityLow = layoutOpacityLow.GetComponent<Image>();
        imageLayoutOpacityVeryLow = layoutOpacityVeryLow.GetComponent<Image>();

        canvasGroupStatistics = statistics.GetComponent<CanvasGroup>();
        canvasGroupStatisticsBtnIcon = statisticsBtnIcon.GetComponent<CanvasGroup>();

        // One CanvasGroup per lucky-wheel chip, paired with chipsFromLuckyWheel by index.
        canvasGroupChipsFromLuckyWheel = new CanvasGroup[chipsFromLuckyWheel.Length];
        for (int i = 0; i < chipsFromLuckyWheel.Length; i++) {
            canvasGroupChipsFromLuckyWheel[i] = chipsFromLuckyWheel[i].GetComponent<CanvasGroup>();
        }
    }

    void Start() {
        // Stops the looping music at once if sounds are off in the saved settings.
        SetSounds();
        shadow.SetActive(false);
        effectLight.SetActive(false);
        shadow2.SetActive(false);

        // Targets start equal to the stored values, so no count animation runs at launch.
        newBalanceValue = PlayerController.Data.balance;
        newBetValue = PlayerController.Data.bet;

        // The shown balance is the stored balance minus the staked bet, floored at 0. Balance 500
        // with bet 120 shows 380; balance 50 with bet 80 shows 0.
        int dif = PlayerController.Data.balance - PlayerController.Data.bet;
        if (dif < 0) {
            dif = 0;
        }
        balanceValue.text = Format.GetFormattedMoney(dif);
        betValue.text = Format.GetFormattedMoney(PlayerController.Data.bet);
        
        balanceLastValue = PlayerController.Data.balance;
        betLastValue = PlayerController.Data.bet;

        // Without a saved game, every saved-bet and last-number field is cleared and the bet is
        // zeroed at once, so nothing from an earlier session is restored.
        if (PlayerController.Data.savedGame == false) {
            PlayerController.Data.betsInLayout = false;
            PlayerController.Data.emptySpin = false;
            PlayerController.Data.lastNumbersCount = 0;
            PlayerController.Data.savedCurrentChipsCount = 0;
            PlayerController.Data.savedCurrentChipsStepsCount = 0;
            PlayerController.Data.savedLastBets = false;
            PlayerController.Data.savedLastChipsCount = 0;
            PlayerController.Data.savedLastChipsStepsCount = 0;
            PlayerController.Data.selectedChipId = 0;
            ResetBet(false);
        }

        // On screens wider than 1.7:1 the shown positions sit 1% beyond the top and bottom edges,
        // or 2% on screens 272 px high or less. For example, 1920×1080 has aspect 1.78, so the top
        // bar's y is viewport 1.011.
        float percent = 0.0f;

        float aspect = (float)Screen.width / (float)Screen.height;
        if (aspect > 1.7) {
            percent = 0.01f;
            if (Screen.height <= 272) {
                percent = 0.02f;
            }
        }

        Vector3 viewportPos;

        // Viewport points are converted to world space at distance 1 from the main camera, and
        // only the y is kept.
        viewportPos = new Vector3(1.0f, 1.001f + percent, 1f);
        yPosControlsUpIn = Camera.main.ViewportToWorldPoint(viewportPos).y;

        viewportPos = new Vector3(1.0f, -0.001f - percent, 1f);
        yPosControlsDownIn = Camera.main.ViewportToWorldPoint(viewportPos).y;

        // Hidden positions lie 20% above the top of the view and 22% below the bottom, or 30%
        // below on wide screens.
        float increment = 0.2f;
        float incrementBottom = 0.22f;

        if (aspect > 1.7) {
            incrementBottom = 0.3f;
        }

        viewportPos = new Vector3(1.0f, 1.0f + increment, 1f);
        yPosControlsUpOut = Camera.main.ViewportToWorldPoint(viewportPos).y;

        viewportPos = new Vector3(1.0f, 0.0f - incrementBottom, 1f);
        yPosControlsDownOut = Camera.main.ViewportToWorldPoint(viewportPos).y;

        // The buttons' shown heights are read from where they were placed in the scene, so this
        // must run before they are moved out below. On very short screens they are lowered by 0.2
        // world units.
        yPosControlsSpinIn = btnPlay.transform.position.y;
        yPosControlsSpinOut = yPosControlsDownOut;

        yPosControlsOtherBtnsIn = btnChips.transform.position.y;
        yPosControlsOtherBtnsOut = yPosControlsDownOut;

        if (Screen.height <= 272) {
            yPosControlsSpinIn -= 0.2f;

            yPosControlsOtherBtnsIn -= 0.2f;
        }

        // Start layout: top bar hidden, bottom container in place, each bottom button below the
        // screen. ShowControls then slides them in.
        viewportPos = new Vector3(controlsUp.transform.position.x, yPosControlsUpOut, controlsUp.transform.position.z);
        controlsUp.transform.position = viewportPos;

        viewportPos = new Vector3(controlsDown.transform.position.x, yPosControlsDownIn, controlsDown.transform.position.z);
        controlsDown.transform.position = viewportPos;

        viewportPos = new Vector3(btnPlay.transform.position.x, yPosControlsSpinOut, btnPlay.transform.position.z);
        btnPlay.transform.position = viewportPos;

        viewportPos = new Vector3(btnChips.transform.position.x, yPosControlsOtherBtnsOut, btnChips.transform.position.z);
        btnChips.transform.position = viewportPos;

        viewportPos = new Vector3(btnRebet.transform.position.x, yPosControlsOtherBtnsOut, btnRebet.transform.position.z);
        btnRebet.transform.position = viewportPos;

        viewportPos = new Vector3(btnUndo.transform.position.x, yPosControlsOtherBtnsOut, btnUndo.transform.position.z);
        btnUndo.transform.position = viewportPos;

        viewportPos = new Vector3(btnClear.transform.position.x, yPosControlsOtherBtnsOut, btnClear.transform.position.z);
        btnClear.transform.position = viewportPos;

        // The statistics panel starts 20% to the left of the view and ShowStatistics slides it
        // back to its scene x.
        viewportPos = new Vector3(-0.2f, 1f, 0f);
        xPosStatisticsIn = statistics.transform.position.x;
        xPosStatisticsOut = Camera.main.ViewportToWorldPoint(viewportPos).x;

        viewportPos = new Vector3(xPosStatisticsOut, statistics.transform.position.y, statistics.transform.position.z);
        statistics.transform.position = viewportPos;

        canvasGroupStatistics.alpha = 1.0f;
        canvasGroupStatisticsBtnIcon.alpha = 1.0f;

        // The chips-list balance dialog is aligned with the top bar's shown height and stays
        // hidden until ShowDialogBalance.
        viewportPos = new Vector3(dialogBalance.transform.position.x, yPosControlsUpIn, dialogBalance.transform.position.z);
        dialogBalance.transform.position = viewportPos;
        HideDialogBalance();

        // The French target negates the French marker's y, and the wheel targets negate the
        // roulette marker's x, so each canvas moves opposite to its marker's offset.
        positionClassicLayout = objCenterClassicLayout.transform.position;
        viewportPos = new Vector3(objCenterFrenchLayout.transform.position.x, -(objCenterFrenchLayout.transform.position.y), objCenterFrenchLayout.transform.position.z);
        positionFrenchLayout = viewportPos;
        viewportPos = new Vector3(-(objCenterRoulette.transform.position.x), objCenterRoulette.transform.position.y, objCenterRoulette.transform.position.z);
        positionRoulette = viewportPos;
        viewportPos = new Vector3(-(objCenterRoulette.transform.position.x) - 1.35f, objCenterRoulette.transform.position.y, objCenterRoulette.transform.position.z);
        positionRoulette2 = viewportPos;

        // Returns every lucky-wheel chip to its start: local origin, scale 0.8, hidden, fully
        // opaque.
        for (int i = 0; i < chipsFromLuckyWheel.Length; i++) {
            chipsFromLuckyWheel[i].transform.localPosition = new Vector3(0f, 0f, 0f);
            chipsFromLuckyWheel[i].transform.localScale = new Vector3(chipsFromLuckyWheelStartScale, chipsFromLuckyWheelStartScale, chipsFromLuckyWheelStartScale);
            chipsFromLuckyWheel[i].SetActive(false);
            canvasGroupChipsFromLuckyWheel[i].alpha = 1f;
        }

        lastCanvasPosition = CanvasPosition.ClassicLayout;
        currentCanvasPosition = CanvasPosition.ClassicLayout;

        newChipsInfo.transform.localScale = new Vector3(0f, 0f, 0f);
        newChipsInfo.SetActive(false);

        UpdateBtns(true);

        Button btnStatisticsButton = btnStatistics.GetComponent<Button>();
        btnStatisticsButton.interactable = true;
        placeholder.SetActive(false);

        // With hideLayoutWhenNoChips set and a zero balance the table starts dimmed; otherwise it
        // starts at full opacity.
        if (hideLayoutWhenNoChips) {
            if (newBalanceValue > 0) {
                ShowLayout();
            }
            else {
                HideLayout();
            }
        }
        else {
            ShowLayout();
        }

        ShowControls();

        StartCoroutine("ShowStatistics");

        PlayerController.Data.resultSession = 0;

        // If new chips were promised and their time has passed, they are granted now and the
        // indicator is raised so Update opens the new-chips dialog. If they are still pending, the
        // info panel is shown instead, and its animation ends by calling SetGameStateIdle.
        if (PlayerController.Data.newChipsExpected) {
            if (PlayerController.Data.newChipsTime <= DateTime.Now.Ticks) {
                PlayerController.Data.notificationIdNewChips = -1;
                PlayerController.Data.newChipsExpected = false;
                PlayerController.Data.gameOverEnabled = true;
                PlayerController.Save();

                SetNewChipsIndicator(true, false);
            }
            else {
                SetNewChipsIndicator(false, false);
                ShowNewChipsInfo();
            }
        }

        // The wheel canvas stays off until ChangeCanvasPosition moves to Roulette.
        canvasRoulette.SetActive(false);
        luckyWheel.SetActive(false);

        tutorial.SetActive(PlayerController.Data.tutorial);
    }

    /// <summary>
    /// Restores the header balance and bet texts when the chips list closes.
    /// </summary>
    void HideDialogBalance() {
        dialogBalance.SetActive(false);
        objTextTotalChips.SetActive(true);
        objBalance.SetActive(true);
        objTextBet.SetActive(true);
        objBet.SetActive(true);
    }

    /// <summary>
    /// Puts the same clamped balance and the bet into the dialog copy, and hides the header texts
    /// while the chips list is open.
    /// </summary>
    void ShowDialogBalance() {
        int dif = PlayerController.Data.balance - PlayerController.Data.bet;
        if (dif < 0) {
            dif = 0;
        }
        textBalanceValue2.text = Format.GetFormattedMoney(dif);
        textBetValue2.text = Format.GetFormattedMoney(PlayerController.Data.bet);
        dialogBalance.SetActive(true);
        objTextTotalChips.SetActive(false);
        objBalance.SetActive(false);
        objTextBet.SetActive(false);
        objBet.SetActive(false);
    }

    /// <summary>
    /// Slides the statistics panel in after 0.05 s, with the dialog sound.
    /// </summary>
    IEnumerator ShowStatistics() {
        yield return new WaitForSeconds(0.05f);

        statistics.transform.DOMoveX(xPosStatisticsIn, 0.2f).SetEase(Ease.Flash);

        PlaySoundDialog();

        yield return null;
    }

    /// <summary>
    /// Slides both bars in. The new-chips panel is regrown only if it is active and not currently
    /// being hidden.
    /// </summary>
    public void ShowControls() {
        StartCoroutine("ShowControlsUpAnimation");
        StartCoroutine("ShowControlsDownAnimation");

        if (!hideNewChipsInfo && newChipsInfo.activeInHierarchy)
            StartCoroutine("ShowNewChipsInfo2");
    }

    IEnumerator ShowNewChipsInfo2() {
        newChipsInfo.transform.DOScale(1f, 0.5f).SetEase(Ease.OutBack);

        PlaySoundDialog();

        yield return null;
    }

    IEnumerator ShowControlsUpAnimation() {
        yield return new WaitForSeconds(0.05f);

        controlsUp.transform.DOMoveY(yPosControlsUpIn, 0.2f).SetEase(Ease.Flash);

        yield return null;
    }

    /// <summary>
    /// Brings the bottom buttons up to their shown height 0.01 s apart, in the order Play, Clear,
    /// Undo, Rebet, Chips.
    /// </summary>
    IEnumerator ShowControlsDownAnimation() {
        yield return new WaitForSeconds(0.05f);

        btnPlay.transform.DOMoveY(yPosControlsSpinIn, 0.2f).SetEase(Ease.Flash);

        yield return new WaitForSeconds(0.01f);

        btnClear.transform.DOMoveY(yPosControlsOtherBtnsIn, 0.2f).SetEase(Ease.Flash);

        yield return new WaitForSeconds(0.01f);

        btnUndo.transform.DOMoveY(yPosControlsOtherBtnsIn, 0.2f).SetEase(Ease.Flash);

        yield return new WaitForSeconds(0.01f);

        btnRebet.transform.DOMoveY(yPosControlsOtherBtnsIn, 0.2f).SetEase(Ease.Flash);

        yield return new WaitForSeconds(0.01f);

        btnChips.transform.DOMoveY(yPosControlsOtherBtnsIn, 0.2f).SetEase(Ease.Flash);

        yield return null;
    }

    public void HideControls() {
        StartCoroutine("HideControlsAnimation");
    }

    /// <summary>
    /// Moves the top bar and the whole bottom container out, whereas ShowControlsDownAnimation
    /// moves single buttons in. PrepareControlsAfterResolve resets the container and the buttons so
    /// the next show works.
    /// </summary>
    IEnumerator HideControlsAnimation() {
        controlsUp.transform.DOMoveY(yPosControlsUpOut, 0.2f).SetEase(Ease.Flash);

        controlsDown.transform.DOMoveY(yPosControlsDownOut, 0.2f).SetEase(Ease.Flash);

        if (newChipsInfo.activeInHierarchy) {
            newChipsInfo.transform.DOScale(0f, 0.1f).SetEase(Ease.InBack);
        }

        yield return null;
    }

    /// <summary>
    /// Restores a fresh-game state: no bets, first chip selected, bet 0 and balance
    /// Chips.DEFAULT_CHIPS, all set without animation. On a restart the chips placed on the table
    /// are destroyed too.
    /// </summary>
    void InitPlayerParameters(bool start) {
        PlayerController.Data.emptySpin = false;
        PlayerController.Data.betsInLayout = false;
        PlayerController.Data.savedLastBets = false;
        PlayerController.Data.savedLastBetValue = 0;

        PlayerController.Data.selectedChipId = 0;

        ResetBet(false);

        SetBalance(Chips.DEFAULT_CHIPS, false);

        if (!start)
            SendMessage("DestroyCreatedChips");
    }

    void SetSounds() {
        if (PlayerController.Data.sounds == false) {
            musicGame.Stop();
        }
    }

    void Update() {

        if (paused)
            return;
        
        // Counters are in milliseconds: each frame subtracts deltaTime×1000, so 1250 lasts about
        // 1.25 s.
        if (activatePlayCounter > 0f)
            activatePlayCounter -= Time.deltaTime * 1000f;

        if (shiftMainCanvasCounter > 0f)
            shiftMainCanvasCounter -= Time.deltaTime * 1000f;

        // Pending new-chips dialog. Once the view is off the wheel and the wait is over, the
        // dialog is opened if the table canvas is active. Otherwise the check is pushed back 1.5 s
        // and the rest of this frame's Update is skipped.
        if (newChipsIndicator)
        {
            if (currentCanvasPosition != CanvasPosition.Roulette && newChipsIndicatorCounter <= 0f)
            {
                if (!canvasLayout.activeInHierarchy)
                {
                    SetNewChipsIndicator(true, true);
                    return;
                }
                else
                {
                    // The indicator is lowered first, with a 1.5 s wait, so the dialog is
                    // requested only once.
                    SetNewChipsIndicator(false, true);
                    SendMessage("SetNewChipsDialog");

                }
            }            
        }

        if (newChipsIndicatorCounter > 0f)
            newChipsIndicatorCounter -= Time.deltaTime * 1000f;

        // Hides the tutorial overlay once the saved tutorial flag has been cleared.
        if (tutorial.activeInHierarchy && !PlayerController.Data.tutorial)
        {
            tutorial.SetActive(false);
        }

        // Any change of the shown totals, whether from the count animations or from other scripts,
        // triggers a pulse of the matching header icon.
        if (balanceLastValue != PlayerController.Data.balance - PlayerController.Data.bet)
        {
            balanceLastValue = PlayerController.Data.balance - PlayerController.Data.bet;
            AnimateIconChip(IconChip.Total);
        }

        if (betLastValue != PlayerController.Data.bet)
        {
            betLastValue = PlayerController.Data.bet;
            AnimateIconChip(IconChip.Bet);
        }

    }

    void OnGUI() {

        if (paused)
            return;

        // Any click or touch while the ball spins asks the animation script to stop the rotation.
        if (Input.GetMouseButtonDown(0) || Input.touches.Length > 0) {
            if (currentGameState == GameState.RouletteSpins) {
                animationScript.StopRouletteRotation();
            }
        }

        // Escape, which Unity also reports for the Android back button, quits only from Idle with
        // no tutorial, lucky wheel or daily reward on screen. Dialogs are closed and the current
        // chips saved before quitting.
        if (Input.GetKeyDown(KeyCode.Escape)) {
            if (!PlayerController.Data.tutorial && !luckyWheelContent.activeInHierarchy && !dailyReward.activeInHierarchy && currentGameState == GameState.Idle) {
                CloseDialogChipsList();
                CloseDialogStatistics();
                SendMessage("CloseChipsList");
                SendMessage("CloseStatistics");
                SendMessage("HideAllHighlights");
                SendMessage("SaveCurrentChipsAndSteps");
                SendMessage("PressedBtnQuit");
            }
        }

    }

    /// <summary>
    /// Slides both canvases to the target chosen by ChangeCanvasPosition, and on the way back from
    /// the wheel resolves any pending spin result.
    /// </summary>
    IEnumerator ShiftMainCanvas() {

        while (paused)
            yield return null;

        // The statistics panel is half transparent during the 0.5 s slide.
        canvasGroupStatistics.alpha = 0.5f;

        yield return new WaitForSeconds(0.01f);

        if (currentCanvasPosition == CanvasPosition.ClassicLayout) {
            canvasLayout.transform.DOMove(positionClassicLayout, mainDuration).SetEase(mainEase);
            canvasRoulette.transform.DOMove(positionClassicLayout, mainDuration).SetEase(mainEase);
        } else if (currentCanvasPosition == CanvasPosition.FrenchLayout) {
            canvasLayout.transform.DOMove(positionFrenchLayout, mainDuration).SetEase(mainEase);
            canvasRoulette.transform.DOMove(positionFrenchLayout, mainDuration).SetEase(mainEase);
        } else if (currentCanvasPosition == CanvasPosition.Roulette) {
            // At the wheel, the table canvas goes 1.35 units further left than the wheel canvas.
            canvasLayout.transform.DOMove(positionRoulette2, mainDuration).SetEase(mainEase);
            canvasRoulette.transform.DOMove(positionRoulette, mainDuration).SetEase(mainEase);
        }

        PlaySoundDialog();

        if (lastCanvasPosition == CanvasPosition.Roulette) {
            if (currentCanvasPosition == CanvasPosition.ClassicLayout || currentCanvasPosition == CanvasPosition.FrenchLayout) {
                placeholder.SetActive(true);
            }
        }

        // After 0.3 s the slide is mostly done. On a return from the wheel with a new result, the
        // number is recorded, input is locked for 1.25 s, Resolve runs, and the bottom buttons are
        // reset and shown again.
        yield return new WaitForSeconds(0.3f);

        if (lastCanvasPosition == CanvasPosition.Roulette) {
            if (currentCanvasPosition == CanvasPosition.ClassicLayout || currentCanvasPosition == CanvasPosition.FrenchLayout) {
                placeholder.SetActive(true);
                if (changedWinningNumber) {
                    yield return new WaitForSeconds(0.1f);
                    changedWinningNumber = false;
                    SendMessage("AddLastNumber", winningNumber);
                    activatePlayCounter = 1250f;

                    SendMessage("Resolve");
                    PrepareControlsAfterResolve();
                }
            }
        }

        canvasGroupStatistics.alpha = 1f;
        // The statistics button icon stays dimmed while the wheel is showing.
        if (currentCanvasPosition == CanvasPosition.Roulette) {
            canvasGroupStatisticsBtnIcon.alpha = 0.5f;
        }
        else {
            canvasGroupStatisticsBtnIcon.alpha = 1f;
        }

        btnPlay.SendMessage("InitBtnSpinController");

        // At the wheel both control bars are switched off and the new-chips check is pushed back
        // 1.5 s. Back at the table the wheel canvas is switched off; ChangeCanvasPosition had
        // switched the bars on before the slide.
        if (currentCanvasPosition == CanvasPosition.Roulette) {
            controlsUp.SetActive(false);
            controlsDown.SetActive(false);
            SetNewChipsIndicator(newChipsIndicator, true);
        }
        else {
            canvasRoulette.SetActive(false);
        }

        yield return null;
    }

    IEnumerator ShowNewChipsDialog() {
        // Waits for the end of the frame before asking another script to open the new-chips
        // dialog.
        yield return new WaitForEndOfFrame();
        SendMessage("OpenNewChipsDialog");
        yield return null;
    }

    /// <summary>
    /// Puts the bottom container back in place and its buttons below the screen, undoing
    /// HideControlsAnimation, so ShowControls can slide the buttons up again.
    /// </summary>
    void PrepareControlsAfterResolve() {
        Vector3 viewportPos;

        viewportPos = new Vector3(controlsDown.transform.position.x, yPosControlsDownIn, controlsDown.transform.position.z);
        controlsDown.transform.position = viewportPos;

        viewportPos = new Vector3(btnPlay.transform.position.x, yPosControlsSpinOut, btnPlay.transform.position.z);
        btnPlay.transform.position = viewportPos;

        viewportPos = new Vector3(btnChips.transform.position.x, yPosControlsOtherBtnsOut, btnChips.transform.position.z);
        btnChips.transform.position = viewportPos;

        viewportPos = new Vector3(btnRebet.transform.position.x, yPosControlsOtherBtnsOut, btnRebet.transform.position.z);
        btnRebet.transform.position = viewportPos;

        viewportPos = new Vector3(btnUndo.transform.position.x, yPosControlsOtherBtnsOut, btnUndo.transform.position.z);
        btnUndo.transform.position = viewportPos;

        viewportPos = new Vector3(btnClear.transform.position.x, yPosControlsOtherBtnsOut, btnClear.transform.position.z);
        btnClear.transform.position = viewportPos;

        ShowControls();
    }

    /// <summary>
    /// winValue includes the returned stake, and the balance still holds the stake, so the balance
    /// changes by winValue minus the bet. Bet 100 with a win of 350 adds 250; a win of 0 removes
    /// 100. The bet counts down to 0 and the total icon pulses twice.
    /// </summary>
    public void SetBetAndBalanceAfterResolve(int winValue) {

        SetIconChipScalesCount(2);

        int balanceWinValue = winValue - PlayerController.Data.bet;

        ResetBet(true);

        UpdateBalance(balanceWinValue);
    }

    /// <summary>
    /// Always zeroes the target. With animation the shown bet counts down; otherwise the stored bet
    /// and both texts are set at once.
    /// </summary>
    void ResetBet(bool animation) {
        newBetValue = 0;
        UpdateBtns(true);

        if (animation) {
            StartCoroutine("UpdateBetAnimation");
        }
        else {
            PlayerController.Data.bet = 0;
            betValue.text = Format.GetFormattedMoney(PlayerController.Data.bet);
            int dif = PlayerController.Data.balance - PlayerController.Data.bet;
            if (dif < 0) {
                dif = 0;
            }
            balanceValue.text = Format.GetFormattedMoney(dif);
        }
    }

    /// <summary>
    /// Adds a signed amount to the target bet, floored at 0, and starts a count. An amount of zero
    /// does nothing.
    /// </summary>
    public void UpdateBet(int value) {
        if (value != 0) {
            newBetValue += value;

            if (newBetValue < 0) {
                newBetValue = 0;
            }

            UpdateBtns(true);

            StartCoroutine("UpdateBetAnimation");
        }
    }

    /// <summary>
    /// Counts the stored bet toward newBetValue, one step every 0.05 s. The step is a quarter of
    /// the starting gap, truncated, and at least 1. From 0 to 100 it shows 25, 50, 75, 100; from 0
    /// to 10 it steps by 2 over five ticks.
    /// </summary>
    IEnumerator UpdateBetAnimation() {

        while (paused)
            yield return null;

        if (PlayerController.Data.bet != newBetValue) {
            int betStep = (newBetValue - PlayerController.Data.bet) / 4;

            if (betStep == 0) {
                if (newBetValue > PlayerController.Data.bet) {
                    betStep = 1;
                }
                else {
                    betStep = -1;
                }
            }

            // Overshoot is clamped to the target, and the loop ends when the stored bet equals the
            // target. If several counts run at once, each stops at the same shared target.
            do {
                PlayerController.Data.bet += betStep;
                if (betStep > 0) {
                    if (PlayerController.Data.bet > newBetValue) {
                        PlayerController.Data.bet = newBetValue;
                    }
                }
                else if (betStep < 0) {
                    if (PlayerController.Data.bet < newBetValue) {
                        PlayerController.Data.bet = newBetValue;
                    }
                }

                betValue.text = Format.GetFormattedMoney(PlayerController.Data.bet);
                int dif = PlayerController.Data.balance - PlayerController.Data.bet;
                if (dif < 0) {
                    dif = 0;
                }
                balanceValue.text = Format.GetFormattedMoney(dif);

                yield return new WaitForSeconds(0.05f);
            } while (PlayerController.Data.bet != newBetValue);

            // Buttons are refreshed after the count, so affordability reflects the final bet.
            yield return new WaitForSeconds(0.05f);

            UpdateBtns(true);
        }

        yield return null;
    }

    /// <summary>
    /// Records whether chips are on the table, then refreshes the buttons that depend on it.
    /// </summary>
    public void SetBetsInLayout(bool activate) {
        if (activate) {
            if (!PlayerController.Data.betsInLayout) {
                PlayerController.Data.betsInLayout = true;
            }
        }
        else {
            if (PlayerController.Data.betsInLayout) {
                PlayerController.Data.betsInLayout = false;
            }
        }

        UpdateBtns(true);
    }

    /// <summary>
    /// Optionally recomputes the selected chip. Play is then enabled unless empty spins are
    /// disabled and the table is empty, and Clear and Undo follow betsInLayout. Rebet is left
    /// alone.
    /// </summary>
    void UpdateBtns(bool updateSelectedChip) {

        if (updateSelectedChip) {
            UpdateSelectedChip();
        }

        bool playEnabled = true;
        if (emptySpinDisabled && !PlayerController.Data.betsInLayout) {
            playEnabled = false;
        }
        if (playEnabled) {
            ActivateControl(Control.Play);
        }
        else {
            DeactivateControl(Control.Play);
        }

        if (PlayerController.Data.betsInLayout) {
            ActivateControl(Control.Clear);
            ActivateControl(Control.Undo);
        }
        else {
            DeactivateControl(Control.Clear);
            DeactivateControl(Control.Undo);
        }
    }

    /// <summary>
    /// Sets the static flag, the active background sprite and icon color, and makes the Button
    /// interactable. Play only toggles its flag and interactability.
    /// </summary>
    void ActivateControl(Control control) {
        switch (control) {
            case Control.Play:
                activeBtnPlay = true;
                Button btnPlayButton = btnPlay.GetComponent<Button>();
                btnPlayButton.interactable = true;
                break;
            case Control.Chips:
                activeBtnChips = true;
                imageBgBtnChips.sprite = imageBgBtnActive.sprite;
                Button btnChipsButton = btnChips.GetComponent<Button>();
                btnChipsButton.interactable = true;
                break;
            case Control.Rebet:
                activeBtnRebet = true;
                imageBgBtnRebet.sprite = imageBgBtnActive.sprite;
                imageBtnIconRebet.color = imageBtnIconActive.color;
                Button btnRebetButton = btnRebet.GetComponent<Button>();
                btnRebetButton.interactable = true;
                break;
            case Control.Undo:
                activeBtnUndo = true;
                imageBgBtnUndo.sprite = imageBgBtnActive.sprite;
                imageBtnIconUndo.color = imageBtnIconActive.color;
                Button btnUndoButton = btnUndo.GetComponent<Button>();
                btnUndoButton.interactable = true;
                break;
            case Control.Clear:
                activeBtnClear = true;
                imageBgBtnClear.sprite = imageBgBtnActive.sprite;
                imageBtnIconClear.color = imageBtnIconActive.color;
                Button btnClearButton = btnClear.GetComponent<Button>();
                btnClearButton.interactable = true;
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Reverse of ActivateControl. For Rebet, Undo and Clear it also hides their active-icon
    /// overlay.
    /// </summary>
    void DeactivateControl(Control control) {
        switch (control) {
            case Control.Play:
                activeBtnPlay = false;
                Button btnPlayButton = btnPlay.GetComponent<Button>();
                btnPlayButton.interactable = false;
                break;
            case Control.Chips:
                activeBtnChips = false;
                imageBgBtnChips.sprite = imageBgBtnInactive.sprite;
                Button btnChipsButton = btnChips.GetComponent<Button>();
                btnChipsButton.interactable = false;
                break;
            case Control.Rebet:
                activeBtnRebet = false;
                if (btnRebetIconActive.activeInHierarchy) {
                    btnRebetIconActive.SetActive(false);
                }
                imageBgBtnRebet.sprite = imageBgBtnInactive.sprite;
                imageBtnIconRebet.color = imageBtnIconInactive.color;
                Button btnRebetButton = btnRebet.GetComponent<Button>();
                btnRebetButton.interactable = false;
                break;
            case Control.Undo:
                activeBtnUndo = false;
                if (btnUndoIconActive.activeInHierarchy) {
                    btnUndoIconActive.SetActive(false);
                }
                imageBgBtnUndo.sprite = imageBgBtnInactive.sprite;
                imageBtnIconUndo.color = imageBtnIconInactive.color;
                Button btnUndoButton = btnUndo.GetComponent<Button>();
                btnUndoButton.interactable = false;
                break;
            case Control.Clear:
                activeBtnClear = false;
                if (btnClearIconActive.activeInHierarchy) {
                    btnClearIconActive.SetActive(false);
                }
                imageBgBtnClear.sprite = imageBgBtnInactive.sprite;
                imageBtnIconClear.color = imageBtnIconInactive.color;
                Button btnClearButton = btnClear.GetComponent<Button>();
                btnClearButton.interactable = false;
                break;
            default:
                break;
        }
    }

    void DeactivateAllBtns() {
        DeactivateControl(Control.Play);
        DeactivateControl(Control.Rebet);
        DeactivateControl(Control.Undo);
        DeactivateControl(Control.Clear);
        DeactivateControl(Control.Chips);
    }

    /// <summary>
    /// Rebet is enabled only outside game over, when not already enabled, with a saved game and
    /// saved last bets, and when the target balance covers the last bet. The layout script is then
    /// told.
    /// </summary>
    public void ActivateBtnRebet() {
        if (currentGameState == GameState.GameOver) {
            return;
        }
        if (!activeBtnRebet && PlayerController.Data.savedGame && PlayerController.Data.savedLastBets && newBalanceValue >= PlayerController.Data.savedLastBetValue) {
            ActivateControl(Control.Rebet);

            SendMessage("UpdateLayoutChangedAfterRebet");
        }
    }

    public void DeactivateBtnRebet() {
        DeactivateControl(Control.Rebet);
    }

    /// <summary>
    /// Sets the balance target directly. Without animation the stored balance and the text change
    /// at once.
    /// </summary>
    void SetBalance(int value, bool animation) {
        newBalanceValue = value;
        UpdateBtns(true);

        if (animation) {
            StartCoroutine("UpdateBalanceAnimation");
        }
        else {
            PlayerController.Data.balance = newBalanceValue;
            int dif = PlayerController.Data.balance - PlayerController.Data.bet;
            if (dif < 0) {
                dif = 0;
            }
            balanceValue.text = Format.GetFormattedMoney(dif);
        }
    }

    /// <summary>
    /// Adds a signed amount to the balance target, floored at 0, and starts a count that receives
    /// the amount. An amount of zero does nothing.
    /// </summary>
    void UpdateBalance(int value) {
        if (value != 0) {
            newBalanceValue += value;

            if (newBalanceValue < 0) {
                newBalanceValue = 0;
            }

            StartCoroutine("UpdateBalanceAnimation", value);
        }
    }

    /// <summary>
    /// Same stepping as UpdateBetAnimation, applied to the balance: 1000 to 1250 steps by 62 and
    /// shows 1062, 1124, 1186, 1248, then the clamped 1250. The player data is saved whether or not
    /// anything changed.
    /// </summary>
    IEnumerator UpdateBalanceAnimation(int winValue) {

        while (paused)
            yield return null;

        if (PlayerController.Data.balance != newBalanceValue) {
            int balanceStep = (newBalanceValue - PlayerController.Data.balance) / 4;

            if (balanceStep == 0) {
                if (newBalanceValue > PlayerController.Data.balance) {
                    balanceStep = 1;
                }
                else {
                    balanceStep = -1;
                }
            }

            do {
                PlayerController.Data.balance += balanceStep;
                if (balanceStep > 0) {
                    if (PlayerController.Data.balance > newBalanceValue) {
                        PlayerController.Data.balance = newBalanceValue;
                    }
                }
                else if (balanceStep < 0) {
                    if (PlayerController.Data.balance < newBalanceValue) {
                        PlayerController.Data.balance = newBalanceValue;
                    }
                }
                int dif = PlayerController.Data.balance - PlayerController.Data.bet;
                if (dif < 0) {
                    dif = 0;
                }
                balanceValue.text = Format.GetFormattedMoney(dif);

                yield return new WaitForSeconds(0.05f);
            } while (PlayerController.Data.balance != newBalanceValue);

            yield return new WaitForSeconds(0.05f);

            UpdateBtns(true);
        }

        PlayerController.Save();

        yield return null;
    }

    /// <summary>
    /// Resets every chip image, asks for three pulses of the total icon, then runs the flight.
    /// </summary>
    public void ReceiveChipsFromLuckyWheel(int value) {
        for (int i = 0; i < chipsFromLuckyWheel.Length; i++) {
            chipsFromLuckyWheel[i].transform.localPosition = new Vector3(0f, 0f, 0f);
            chipsFromLuckyWheel[i].transform.localScale = new Vector3(chipsFromLuckyWheelStartScale, chipsFromLuckyWheelStartScale, chipsFromLuckyWheelStartScale);
            chipsFromLuckyWheel[i].SetActive(false);
            canvasGroupChipsFromLuckyWheel[i].alpha = 1f;
        }

        SetIconChipScalesCount(3);

        StartCoroutine("ReceiveChipsFromLuckyWheelAnimation", value);
    }

    /// <summary>
    /// Each chip appears, waits 0.05 s, then shrinks to 0.5 while jumping to the end point with
    /// jump height -150, and fades over 0.8 s. Chips start 0.1 s apart, and the balance is credited
    /// when the last one is launched. The table is restored 0.25 s after the loop, and after 5 s
    /// more the chips and the wheel are hidden.
    /// </summary>
    IEnumerator ReceiveChipsFromLuckyWheelAnimation(int value) {

        while (paused)
            yield return null;

        PlaySoundMoreChips();

        float duration = 0.4f;
        for (int i = 0; i < chipsFromLuckyWheel.Length; i++) {
            chipsFromLuckyWheel[i].SetActive(true);

            yield return new WaitForSeconds(0.05f);

            chipsFromLuckyWheel[i].transform.DOScale(chipsFromLuckyWheelEndScale, duration);
            chipsFromLuckyWheel[i].transform.DOLocalJump(chipsFromLuckyWheelEndPosition.transform.localPosition, -150f, 1, duration);
            if (i == chipsFromLuckyWheel.Length - 1) {
                UpdateBalance(value);              
                PlaySoundMoreChips();
            }

            yield return new WaitForSeconds(0.05f);

            canvasGroupChipsFromLuckyWheel[i].DOFade(0f, duration*2f);
        }

        yield return new WaitForSeconds(0.25f);

        ShowLayout();

        yield return new WaitForSeconds(5f);

        for (int i = 0; i < chipsFromLuckyWheel.Length; i++) {
            chipsFromLuckyWheel[i].SetActive(false);
        }

        luckyWheel.SetActive(false);

        yield return null;
    }

    void UpdateSelectedChip() {
        int affordableChipsCount = 0;
        // Free chips are the target balance minus the target bet. On the French layout a tenth of
        // that is used, so 600 counts as 60.
        int value = newBalanceValue - newBetValue;

        if (currentCanvasPosition == CanvasPosition.FrenchLayout) {
            value = value / 10;
        }

        // Counts the leading entries of Chips.CHIP_VALUE that the amount reaches, stopping at the
        // first one it does not.
        for (int i = 0; i < Chips.TOTAL_CHIPS_VALUES; i++) {
            if (value >= Chips.CHIP_VALUE[i]) {
                affordableChipsCount++;
            } else {
                break;
            }
        }

        // The selection is lowered to the highest affordable chip, so a selection of 5 with 3
        // affordable becomes 2. With none affordable it becomes -1, which disables the chips
        // button. From -1 it returns to 0 once any chip becomes affordable.
        if (PlayerController.Data.selectedChipId > affordableChipsCount - 1) {
            PlayerController.Data.selectedChipId = affordableChipsCount - 1;
        }
        else if (PlayerController.Data.selectedChipId < 0) {
            if (affordableChipsCount > 0) {
                PlayerController.Data.selectedChipId = 0;
            }
        }

        UpdateBtnChips(false);
    }

    void UpdateBtnChips(bool closeChipsTable) {
        int selectedChipId = PlayerController.Data.selectedChipId;
        // A negative selection disables the button and shows the grey chip. Ids 0 to 11 each map
        // to an atlas sprite; any other id keeps the current sprite.
        if (selectedChipId < 0) {
            DeactivateControl(Control.Chips);
            imageBtnIconChips.sprite = atlasChips.GetSprite("Grey-chip-10");
        }
        else {
            ActivateControl(Control.Chips);
            switch (selectedChipId) {
                case 0:
                    imageBtnIconChips.sprite = atlasChips.GetSprite("chip-10");
                    break;
                case 1:
                    imageBtnIconChips.sprite = atlasChips.GetSprite("chip-25");
                    break;
                case 2:
                    imageBtnIconChips.sprite = atlasChips.GetSprite("chip-50");
                    break;
                case 3:
                    imageBtnIconChips.sprite = atlasChips.GetSprite("chip-100");
                    break;
                case 4:
                    imageBtnIconChips.sprite = atlasChips.GetSprite("chip-500");
                    break;
                case 5:
                    imageBtnIconChips.sprite = atlasChips.GetSprite("chip-1000");
                    break;
                case 6:
                    imageBtnIconChips.sprite = atlasChips.GetSprite("chip-5000");
                    break;
                case 7:
                    imageBtnIconChips.sprite = atlasChips.GetSprite("chip-10K");
                    break;
                case 8:
                    imageBtnIconChips.sprite = atlasChips.GetSprite("chip-25K");
                    break;
                case 9:
                    imageBtnIconChips.sprite = atlasChips.GetSprite("chip-50K");
                    break;
                case 10:
                    imageBtnIconChips.sprite = atlasChips.GetSprite("chip-100K");
                    break;
                case 11:
                    imageBtnIconChips.sprite = atlasChips.GetSprite("chip-500K");
                    break;
                default:
                    break;
            }
        }

        if (closeChipsTable) {
            CloseDialogChipsList();
        }
    }

    /// <summary>
    /// Stores a spin result for ShiftMainCanvas to resolve when the view slides back to the table.
    /// </summary>
    public void GameSetWinningNumber(int value) {
        winningNumber = value;
        changedWinningNumber = true;
    }

    void HideLayout() {
        // Dims the table: to the low-opacity color when the balance is zero or less, otherwise to
        // the very-low one.
        if (PlayerController.Data.balance <= 0) {
            imageLayoutClassic.color = imageLayoutOpacityLow.color;
            imageLayoutFrench.color = imageLayoutOpacityLow.color;
        }
        else {
            imageLayoutClassic.color = imageLayoutOpacityVeryLow.color;
            imageLayoutFrench.color = imageLayoutOpacityVeryLow.color;
        }
    }

    void ShowLayout() {
        // With hideLayoutWhenNoChips set and a zero balance target, the table stays dimmed.
        if (hideLayoutWhenNoChips) {
            if (newBalanceValue > 0) {
                imageLayoutClassic.color = imageLayoutOpacityNormal.color;
                imageLayoutFrench.color = imageLayoutOpacityNormal.color;
            }
        }
        else {
            imageLayoutClassic.color = imageLayoutOpacityNormal.color;
            imageLayoutFrench.color = imageLayoutOpacityNormal.color;
        }
    }

    public void PressedBtnStatistics() {
        // Guard shared by the button handlers: input is ignored in tutorial step 0, during the
        // post-result lock, outside Idle, and while a dialog is open.
        if (PlayerController.Data.tutorial && PlayerController.Data.tutorialStep == 0) {
            return;
        }
        if (activatePlayCounter > 0f) {
            return;
        }
        if (currentGameState != GameState.Idle) {
            return;
        }

        if (openedChipsTable || openedStatisticsDialog) {
            return;
        }

        if (!IsRouletteSpins()) {

            // Opening a dialog saves and disables the bottom buttons and shades and dims the
            // table. CloseDialogStatistics undoes all of this.
            if (!openedStatisticsDialog) {
                openedStatisticsDialog = true;
                PlaySoundClick();
                TempDeactivateButtons();
                shadow2.SetActive(true);
                HideLayout();
                SendMessage("OpenStatistics");
            }
        }
    }

    public void CloseDialogStatistics() {
        // Does nothing unless the dialog is open, so it can be called at any time, as
        // SetGameStateRouletteSpins and the Escape handler do.
        if (openedStatisticsDialog) {
            openedStatisticsDialog = false;

            shadow2.SetActive(false);

            ShowLayout();

            TempActivateButtons();
        }
    }

    public void PressedBtnOptions() {

        if (PlayerController.Data.tutorial && PlayerController.Data.tutorialStep == 0) {
            return;
        }
        if (activatePlayCounter > 0f) {
            return;
        }
        if (currentGameState != GameState.Idle) {
            return;
        }

        if (openedChipsTable || openedStatisticsDialog) {
            return;
        }

        // Hides highlights and saves the chips before the options screen opens.
        if (!IsRouletteSpins()) {
            PlaySoundClick();
            SendMessage("HideAllHighlights");
            SendMessage("SaveCurrentChipsAndSteps");
            SendMessage("OpenOptions");
        }
    }

    public void PressedBtnShop() {
    }

    public void PressedBtnPlay() {
        if (PlayerController.Data.tutorial && PlayerController.Data.tutorialStep == 0) {
            return;
        }
        if (activatePlayCounter > 0f) {
            return;
        }
        if (currentGameState != GameState.Idle) {
            return;
        }

        if (openedChipsTable || openedStatisticsDialog) {
            return;
        }

        // Play also needs its active flag, which UpdateBtns clears when empty spins are disabled
        // and nothing is bet.
        if (activeBtnPlay && !IsRouletteSpins()) {
            PlaySoundClick();
            SetGameStateRouletteSpins();
        }
    }

    public void PressedBtnChips() {

        if (PlayerController.Data.tutorial && PlayerController.Data.tutorialStep == 0) {
            return;
        }
        if (activatePlayCounter > 0f) {
            return;
        }
        if (currentGameState != GameState.Idle) {
            return;
        }

        if (openedChipsTable || openedStatisticsDialog) {
            return;
        }

        // The chips list also needs a selectable chip, and it receives the current layout.
        if (!IsRouletteSpins() && PlayerController.Data.selectedChipId >= 0 && !openedChipsTable) {
            openedChipsTable = true;
            PlaySoundClick();
            TempDeactivateButtons();
            shadow2.SetActive(true);
            HideLayout();
            ShowDialogBalance();
            SendMessage("OpenChipsList", currentCanvasPosition);
        }
    }

    public void CloseDialogChipsList() {
        if (openedChipsTable) {
            openedChipsTable = false;
            shadow2.SetActive(false);
            ShowLayout();
            HideDialogBalance();
            TempActivateButtons();
        }
    }

    /// <summary>
    /// Records each enabled button in its slot and disables it. A second call before
    /// TempActivateButtons would record all false and lose the snapshot; the open-dialog guards
    /// prevent that.
    /// </summary>
    public void TempDeactivateButtons() {
        for (int i = 0; i < tempActiveButtons.Length; i++) {
            tempActiveButtons[i] = false;
        }
        if (activeBtnPlay) {
            DeactivateControl(Control.Play);
            tempActiveButtons[0] = true;
        }
        if (activeBtnChips) {
            DeactivateControl(Control.Chips);
            tempActiveButtons[1] = true;
        }
        if (activeBtnRebet) {
            DeactivateControl(Control.Rebet);
            tempActiveButtons[2] = true;
        }
        if (activeBtnUndo) {
            DeactivateControl(Control.Undo);
            tempActiveButtons[3] = true;
        }
        if (activeBtnClear) {
            DeactivateControl(Control.Clear);
            tempActiveButtons[4] = true;
        }
    }

    /// <summary>
    /// Re-enables only the recorded buttons, and leaves the snapshot as it is.
    /// </summary>
    public void TempActivateButtons() {
        if (tempActiveButtons[0]) {
            ActivateControl(Control.Play);
        }
        if (tempActiveButtons[1]) {
            ActivateControl(Control.Chips);
        }
        if (tempActiveButtons[2]) {
            ActivateControl(Control.Rebet);
        }
        if (tempActiveButtons[3]) {
            ActivateControl(Control.Undo);
        }
        if (tempActiveButtons[4]) {
            ActivateControl(Control.Clear);
        }
    }

    public void PressedBtnRebet() {
        if (PlayerController.Data.tutorial && PlayerController.Data.tutorialStep == 0) {
            return;
        }
        if (activatePlayCounter > 0f) {
            return;
        }
        if (currentGameState != GameState.Idle) {
            return;
        }

        if (openedChipsTable || openedStatisticsDialog) {
            return;
        }

        if (!IsRouletteSpins()) {

            // Replays the saved last bets through another script, but only if the target balance
            // covers them.
            if (PlayerController.Data.savedLastBets && newBalanceValue >= PlayerController.Data.savedLastBetValue) {
                PlaySoundClick();
                SendMessage("Rebet");
                PlaySoundRebet();
            }
        }
    }

    public void PressedBtnDouble() {
        if (PlayerController.Data.tutorial && PlayerController.Data.tutorialStep == 0) {
            return;
        }
        if (activatePlayCounter > 0f) {
            return;
        }
        if (currentGameState != GameState.Idle) {
            return;
        }

        if (openedChipsTable || openedStatisticsDialog) {
            return;
        }

        if (!IsRouletteSpins()) {

            // Doubling needs bets on the table and free chips at least equal to the bet. Balance
            // 500 with bet 200 leaves 300, so it is allowed; with bet 300 only 200 is left, so it
            // is refused.
            if (PlayerController.Data.betsInLayout && newBalanceValue - newBetValue >= newBetValue) {
                PlaySoundClick();
                SendMessage("Double");
                PlaySoundChip();
            }
        }
    }

    public void PressedBtnChangeLayout() {
        if (PlayerController.Data.tutorial && PlayerController.Data.tutorialStep == 0) {
            return;
        }
        if (activatePlayCounter > 0f) {
            return;
        }
        if (currentGameState != GameState.Idle) {
            return;
        }

        if (openedChipsTable || openedStatisticsDialog) {
            return;
        }

        // Toggles between Classic and French. currentCanvasPosition changes at once, so the chip
        // selection is recomputed under the French one-tenth rule. Within 250 ms of an earlier
        // shift the toggle is ignored, but the selection is still recomputed.
        if (!IsRouletteSpins()) {
            PlaySoundClick();
            if (currentCanvasPosition == CanvasPosition.ClassicLayout) {
                ChangeCanvasPosition(CanvasPosition.FrenchLayout);
            }
            else {
                ChangeCanvasPosition(CanvasPosition.ClassicLayout);
            }
            UpdateSelectedChip();
        }
    }

    /// <summary>
    /// Sets the static pause flag and shows the pause menu, without the usual guards.
    /// </summary>
    public void PressedBtnPause() {
        paused = true;
        pauseMenuCanvas.SetActive(true);
        SendMessage("ResumePauseMenuController");
    }

    public void ResumeGameController() {
        paused = false;
        pauseMenuCanvas.SetActive(false);
    }

    public void PressedBtnClear() {
        if (PlayerController.Data.tutorial && PlayerController.Data.tutorialStep == 0) {
            return;
        }
        if (activatePlayCounter > 0f) {
            return;
        }
        if (currentGameState != GameState.Idle) {
            return;
        }

        if (openedChipsTable || openedStatisticsDialog) {
            return;
        }

        if (!IsRouletteSpins()) {

            // The flag is cleared first. Chips and steps are then removed through other scripts,
            // the bet counts down to 0, and Clear and Undo are disabled.
            if (PlayerController.Data.betsInLayout) {

                PlayerController.Data.betsInLayout = false;

                PlaySoundClick();

                SendMessage("DestroyCreatedChips");
                ResetBet(true);
                SendMessage("RemoveAllSteps");
                UpdateBtns(true);

                PlaySoundUndoClear();
            }
        }
    }

    public void PressedBtnUndo() {
        if (PlayerController.Data.tutorial && PlayerController.Data.tutorialStep == 0) {
            return;
        }
        if (activatePlayCounter > 0f) {
            return;
        }
        if (currentGameState != GameState.Idle) {
            return;
        }

        if (openedChipsTable || openedStatisticsDialog) {
            return;
        }

        if (!IsRouletteSpins()) {

            // Removes the last placed step through another script and refreshes the buttons.
            if (PlayerController.Data.betsInLayout) {

                PlaySoundClick();

                SendMessage("RemoveLastStep");
                UpdateBtns(true);

                PlaySoundChip();
            }
        }
    }

    /// <summary>
    /// Starts a spin: resets the wheel parameters, disables every button, lights the table, closes
    /// any dialogs, locks statistics and hides the bars before the state changes.
    /// </summary>
    public void SetGameStateRouletteSpins() {
        SendMessage("InitAllRouletteParameters");

        DeactivateAllBtns();
        shadow.SetActive(true);
        effectLight.SetActive(true);

        CloseDialogChipsList();
        CloseDialogStatistics();
        SendMessage("CloseChipsList");
        SendMessage("CloseStatistics");

        Button btnStatisticsButton = btnStatistics.GetComponent<Button>();
        btnStatisticsButton.interactable = false;

        HideControls();

        StartCoroutine("StartSpin");
    }

    /// <summary>
    /// The state is set before the first yield, which runs inside StartCoroutine, so the game is
    /// already RouletteSpins when the call returns. With bets, the bet is remembered for Rebet;
    /// otherwise the spin is empty and no rebet is kept. After 0.05 s the view slides to the wheel.
    /// </summary>
    IEnumerator StartSpin() {
        currentGameState = GameState.RouletteSpins;

        if (PlayerController.Data.betsInLayout) {
            PlayerController.Data.emptySpin = false;
            PlayerController.Data.savedLastBetValue = newBetValue;

            SendMessage("SaveLastChipsAndSteps");
        }

        else {
            PlayerController.Data.emptySpin = true;
            PlayerController.Data.savedLastBets = false;
            PlayerController.Data.savedLastBetValue = 0;
        }

        yield return new WaitForSeconds(0.05f);
        ChangeCanvasPosition(GameController.CanvasPosition.Roulette);

        yield return null;
    }

    /// <summary>
    /// The chips no longer count as on the table, and the view goes back to lastCanvasPosition,
    /// where ShiftMainCanvas resolves the result.
    /// </summary>
    public void SetGameStateEvaluation() {
        currentGameState = GameState.Evaluation;
        if (PlayerController.Data.betsInLayout) {
            PlayerController.Data.betsInLayout = false;
        }

        shadow.SetActive(false);
        effectLight.SetActive(false);
        ChangeCanvasPosition(lastCanvasPosition);
    }

    public void SetGameStateIdle(int winValue) {
        // Rebet is reset first because ActivateBtnRebet ignores an already active button, so it
        // re-evaluates the button below. Chips are saved, statistics unlocked, the tutorial moved
        // from step 6 to 7, and the table dimmed if no chips are left.
        DeactivateBtnRebet();
        currentGameState = GameState.Idle;

        SendMessage("SaveCurrentChipsAndSteps");

        Button btnStatisticsButton = btnStatistics.GetComponent<Button>();
        btnStatisticsButton.interactable = true;
        placeholder.SetActive(false);

        // Pending chips unlock once their time has passed and game over is still disabled.
        if (PlayerController.Data.newChipsTime < DateTime.Now.Ticks && !PlayerController.Data.gameOverEnabled) {
            PlayerController.Data.newChipsExpected = false;
            PlayerController.Data.gameOverEnabled = true;
            PlayerController.Save();
        }

        ActivateBtnRebet();

        if (PlayerController.Data.tutorial && PlayerController.Data.tutorialStep == 6) {
            PlayerController.Data.tutorialStep = 7;
        }

        if (hideLayoutWhenNoChips) {
            if (PlayerController.Data.balance <= 0) {
                HideLayout();
            }
        }
    }

    public void SetGameStateGameOver() {
        // Ignored while a new-chips dialog is pending or delayed. Otherwise chips are scheduled
        // NEW_CHIPS_DELAY_IN_MINUTES plus one second ahead, in 100 ns ticks: a minute is
        // 600,000,000 ticks, so 30 minutes gives 18,010,000,000. The saved game is cleared, a
        // notification is optionally scheduled, the buttons are disabled and the game-over dialog
        // is requested.
        if (!newChipsIndicator && newChipsIndicatorCounter <= 0f)
        {
            long timeDelay = TimeSpan.TicksPerMinute * Notifications.NEW_CHIPS_DELAY_IN_MINUTES + TimeSpan.TicksPerSecond;

            PlayerController.Data.newChipsTime = DateTime.Now.Ticks + timeDelay;
            PlayerController.Data.gameOverEnabled = false;
            PlayerController.Data.newChipsExpected = true;
            PlayerController.Data.savedGame = false;
            PlayerController.Save();

            if (Notifications.NOTIF_ENABLED) {
                SetNotification();
            }

            currentGameState = GameState.GameOver;

            DeactivateAllBtns();

            if (hideLayoutWhenNoChips) {
                HideLayout();
            }

            SendMessage("SetDialogGameOver");
        }
    }

    /// <summary>
    /// Waits out any pause and then 0.1 s, removes the shades, closes the game-over dialog and
    /// restarts.
    /// </summary>
    IEnumerator RestartGameAnimation() {
        while (paused)
            yield return null;

        yield return new WaitForSeconds(0.1F);

        shadow.SetActive(false);
        effectLight.SetActive(false);
        shadow2.SetActive(false);

        SendMessage("CloseDialogGameOver");

        RestartGame();

        yield return null;
    }

    /// <summary>
    /// Resets and saves the player data, clears the last numbers, restores the default chips and
    /// returns to Idle.
    /// </summary>
    void RestartGame() {
        PlayerController.resetPlayerData(true);
        PlayerController.Save();

        SendMessage("InitLastNumbers", true);
        InitPlayerParameters(false);
        UpdateBtns(true);
        SetGameStateIdle (0);
    }

    void SetNotification() {

        // Schedules a local notification with localized text NEW_CHIPS_DELAY_IN_MINUTES ahead and
        // stores the returned id. Skipped if one is already scheduled.
        if (Notifications.NOTIF_ENABLED && !setNotification) {

            setNotification = true;

            string title = "Roulette Vegas Casino";
            string message = SmartLocalization.LanguageManager.Instance.GetTextValue("notification_text_new_chips");
            int delayInMinutes = Notifications.NEW_CHIPS_DELAY_IN_MINUTES;
            int id = Assets.SimpleAndroidNotifications.NotificationManager.SendWithAppIcon(TimeSpan.FromMinutes(delayInMinutes), title, message, Color.grey, Assets.SimpleAndroidNotifications.NotificationIcon.Star);

            PlayerController.Data.notificationIdNewChips = id;
            PlayerController.Save();
        }
    }

    public void ShowNewChipsInfo() {
        // Acts only if the panel is hidden. The animation grows it over 0.5 s, then calls
        // SetGameStateIdle.
        if (newChipsInfo.activeInHierarchy == false) {
            newChipsInfo.SetActive(true);
            StartCoroutine("ShowNewChipsInfoAnimation");
        }
    }

    IEnumerator ShowNewChipsInfoAnimation() {
        newChipsInfo.transform.DOScale(1f, 0.5f).SetEase(Ease.OutBack);
        yield return new WaitForSeconds(0.5f);
        SetGameStateIdle(0);

        yield return null;
    }

    public void HideNewChipsInfo() {
        // Closes the dialogs and shrinks the panel; hideNewChipsInfo stops ShowControls from
        // regrowing it in the meantime.
        if (newChipsInfo.activeInHierarchy) {
            hideNewChipsInfo = true;
            CloseDialogChipsList();
            CloseDialogStatistics();
            SendMessage("CloseChipsList");
            SendMessage("CloseStatistics");

            StartCoroutine("HideNewChipsInfoAnimation");
        }
    }

    /// <summary>
    /// Timeline: a 0.5 s shrink ending in deactivation, then the indicator is raised with no wait
    /// so Update opens the new-chips dialog. 0.5 s later, chips that are due are unlocked and a new
    /// notification is allowed. 3 s after that, ShowControls may show the panel again.
    /// </summary>
    IEnumerator HideNewChipsInfoAnimation() {
        newChipsInfo.transform.DOScale(0f, 0.5f).SetEase(Ease.InBack).OnComplete(() => {
            newChipsInfo.SetActive(false);
        });

        yield return new WaitForSeconds(0.5f);

        SetNewChipsIndicator(true, false);

        yield return new WaitForSeconds(0.5f);

        if (PlayerController.Data.newChipsTime < DateTime.Now.Ticks && !PlayerController.Data.gameOverEnabled) {
            PlayerController.Data.newChipsExpected = false;
            PlayerController.Data.gameOverEnabled = true;
            PlayerController.Save();
            setNotification = false;
        }

        yield return new WaitForSeconds(3f);

        hideNewChipsInfo = false;

        yield return null;
    }

    public void SetNewChipsIndicator(bool indicator, bool delay) {
        // Sets the indicator. With delay, Update waits 1500 ms before acting on it.
        newChipsIndicator = indicator;

        if (delay) {
            newChipsIndicatorCounter = 1500f;
        }
    }
    
    void ChangeCanvasPosition(CanvasPosition newCanvasPosition) {
        // Calls within 250 ms of the last accepted one are ignored. Moving to the wheel records
        // ClassicLayout as the return point, so the view comes back to the classic table whichever
        // layout was showing. Other moves record the current position and switch the control bars
        // on for the slide.
        if (shiftMainCanvasCounter <= 0f) {
            shiftMainCanvasCounter = 250f;

            if (newCanvasPosition == CanvasPosition.Roulette) {
                lastCanvasPosition = CanvasPosition.ClassicLayout;
                canvasRoulette.SetActive(true);
            }
            else {
                lastCanvasPosition = currentCanvasPosition;
                controlsUp.SetActive(true);
                controlsDown.SetActive(true);
            }

            currentCanvasPosition = newCanvasPosition;

            StartCoroutine("ShiftMainCanvas");
        }
    }

    public void PressedBtnLuckyWheel() {
        if (PlayerController.Data.tutorial && PlayerController.Data.tutorialStep == 0) {
            return;
        }
        if (activatePlayCounter > 0f) {
            return;
        }
        if (currentGameState != GameState.Idle) {
            return;
        }

        if (openedChipsTable || openedStatisticsDialog) {
            return;
        }

        if (!IsRouletteSpins()) {
            // The wheel opens only when the last lucky spin is at least FREE_SPIN_DELAY_IN_HOURS
            // old and the wheel is not already open. With a 24-hour delay, a spin 25 hours ago
            // qualifies.
            if (PlayerController.Data.lastLuckySpinDate <= DateTime.Now.Ticks - TimeSpan.TicksPerHour * Notifications.FREE_SPIN_DELAY_IN_HOURS && !luckyWheel.activeInHierarchy) {
                PlaySoundClick();
                luckyWheel.SetActive(true);
            }
        }
    }

    public static bool IsRouletteSpins() {
        if (currentGameState == GameState.RouletteSpins) {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Sets the pulse count for the next total-icon animation, raising anything below 1 to 1.
    /// </summary>
    void SetIconChipScalesCount(int value) {
        iconChipScalesCount = value;

        if (iconChipScalesCount < 1)
            iconChipScalesCount = 1;
    }

    void AnimateIconChip(IconChip iconChip) {
        // Starts a pulse only if none is running for that icon, so quick changes during a count
        // give one pulse per cooldown instead of stacking.
        switch (iconChip) {
            case IconChip.Total:
                if (!animateIconChipTotal) {
                    animateIconChipTotal = true;
                    StartCoroutine("IconChipTotalAnimation");
                }
                break;
            case IconChip.Bet:
                if (!animateIconChipBet) {
                    animateIconChipBet = true;
                    StartCoroutine("IconChipBetAnimation");
                }
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Plays the requested number of pulses, 0.1 s each, and resets the count. Three pulses take
    /// 0.3 s plus the 0.2 s cooldown before another may start.
    /// </summary>
    IEnumerator IconChipTotalAnimation() {

        int count = 1;

        if (iconChipScalesCount > 1) {
            count = iconChipScalesCount;
            iconChipScalesCount = 1;
        }

        for (int i = 0; i < count; i++) {
            iconChipTotal.transform.DOScale(ICON_CHIP_SCALE_SIZE, ICON_CHIP_SCALE_DURATION);

            yield return new WaitForSeconds(ICON_CHIP_SCALE_DURATION);

            iconChipTotal.transform.DOScale(ICON_CHIP_DEFAULT_SIZE, ICON_CHIP_SCALE_DURATION);

            yield return new WaitForSeconds(ICON_CHIP_SCALE_DURATION);
        }

        yield return new WaitForSeconds(ICON_CHIP_SCALE_DURATION_2);
        animateIconChipTotal = false;

        yield return null;
    }

    /// <summary>
    /// Always a single pulse, whatever iconChipScalesCount holds. The cooldown begins as the shrink
    /// tween starts.
    /// </summary>
    IEnumerator IconChipBetAnimation() {
        iconChipBet.transform.DOScale(ICON_CHIP_SCALE_SIZE, ICON_CHIP_SCALE_DURATION);

        yield return new WaitForSeconds(ICON_CHIP_SCALE_DURATION);

        iconChipBet.transform.DOScale(ICON_CHIP_DEFAULT_SIZE, ICON_CHIP_SCALE_DURATION);

        yield return new WaitForSeconds(ICON_CHIP_SCALE_DURATION_2);
        animateIconChipBet = false;

        yield return null;
    }

    /// <summary>
    /// Each sound helper plays its clip only when sounds are enabled in the saved settings.
    /// </summary>
    void PlaySoundDialog() {
        if (PlayerController.Data.sounds) {
            AudioSource audio = soundDialog.GetComponent<AudioSource>();
            audio.Play();
        }
    }

    void PlaySoundClick() {
        if (PlayerController.Data.sounds) {
            AudioSource audio = soundClick.GetComponent<AudioSource>();
            audio.Play();
        }
    }

    void PlaySoundYes() {
        if (PlayerController.Data.sounds) {
            AudioSource audio = soundYes.GetComponent<AudioSource>();
            audio.Play();
        }
    }

    void PlaySoundNo() {
        if (PlayerController.Data.sounds) {
            AudioSource audio = soundNo.GetComponent<AudioSource>();
            audio.Play();
        }
    }

    void PlaySoundUndoClear() {
        if (PlayerController.Data.sounds) {
            AudioSource audio = soundUndoClear.GetComponent<AudioSource>();
            audio.Play();
        }
    }

    void PlaySoundRebet() {
        if (PlayerController.Data.sounds) {
            AudioSource audio = soundRebet.GetComponent<AudioSource>();
            audio.Play();
        }
    }

    void PlaySoundChip() {
        if (PlayerController.Data.sounds) {
            AudioSource audio = soundChip.GetComponent<AudioSource>();
            audio.Play();
        }
    }

    void PlaySoundMoreChips() {
        if (PlayerController.Data.sounds) {
            AudioSource audio = soundMoreChips.GetComponent<AudioSource>();
            audio.Play();
        }
    }
}
