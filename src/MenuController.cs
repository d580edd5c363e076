/*
 * Runs the menu scene as a small screen state machine driven by button messages. Awake caches the
 * Text, ScrollRect and AudioSource components. Start fills the localized texts, hides every panel,
 * parks the Back, Yes and No buttons at camera-based off-screen x positions, applies the saved
 * sound setting and opens the main menu. Each PressedBtn handler then calls ActivateScreen, which
 * shows one panel and starts a coroutine that tweens the matching buttons in with DOTween. The
 * Exit and Game states slide the buttons out and then quit or load the game scene. Update dims
 * Play while the new-chips time is still in the future.
 */
using DG.Tweening;
using SmartLocalization;
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/**************************************************
 * MenuController class
 * ================================================
 * 
 * Description: This class handles different menus
 * in the menu scene.
 **************************************************/
public class MenuController : MonoBehaviour {
    /**
	 * PUBLIC/INSPECTOR PROPERTIES
	 **/
    // Inspector properties
    public GameObject mainCamera;
    /// <summary>
    /// For each of the first six screens, ActivateScreen leaves exactly one of these six panels
    /// active; Exit and Game leave them as they were.
    /// </summary>
    public GameObject mainMenu;
    public GameObject about;
    public GameObject instructions;
    public GameObject exitQuestion;
    public GameObject resumeQuestion;
    public GameObject deleteProgressQuestion;
    /// <summary>
    /// Back rests alone at the right in-position; on question screens Yes (left) and No (right)
    /// replace it, and No shares Back's right x.
    /// </summary>
    public GameObject btnBack;
    public GameObject btnYes;
    public GameObject btnNo;

    // Buttons
    public GameObject btnPlay;
    public GameObject btnInstructions;
    public GameObject btnSounds;
    public GameObject btnAbout;

    // GameObjects and UI Text components
    public GameObject objVersionText;
    private Text versionText;
    public GameObject playBtnText;
    private Text playText;
    public GameObject objInstructionsScrollView;
    public GameObject objInstructionsText;
    private ScrollRect instructionsScrollRect;
    private Text instructionsText;
    public GameObject btnSoundsText;
    private Text soundsText;

    // Sounds
    public GameObject objSoundClick;
    public GameObject objSoundYes;
    public GameObject objSoundNo;
    private AudioSource musicMenu;
    private AudioSource soundClick;
    private AudioSource soundYes;
    private AudioSource soundNo;

    /**
	 * PRIVATE PROPERTIES
	 **/
    // Screen
    private MenuScreen currentScreen;

    // Buttons
    private bool activePlay = true;
    /// <summary>
    /// World x positions set in Start from the camera. In is where a shown button rests and Out is
    /// where a hidden button is parked. The coroutines compare against Out with exact equality, so
    /// a button stopped mid-tween counts as not parked and is tweened out again.
    /// </summary>
    private float btnLeftInPosX, btnRightInPosX;
    private float btnLeftOutPosX, btnRightOutPosX;

    /**
	 * AWAKE
	 **/
    void Awake()
    {
        // Init DOTween library
        DOTween.Init(true, null, null);

        // GameObjects and UI Text components
        playText = playBtnText.GetComponent<Text>();
        versionText = objVersionText.GetComponent<Text>();
        instructionsScrollRect = objInstructionsScrollView.GetComponent<ScrollRect>();
        instructionsText = objInstructionsText.GetComponent<Text>();
        soundsText = btnSoundsText.GetComponent<Text>();
        
        // Sounds
        musicMenu = this.GetComponent<AudioSource>();
        soundClick = objSoundClick.GetComponent<AudioSource>();
        soundYes = objSoundYes.GetComponent<AudioSource>();
        soundNo = objSoundNo.GetComponent<AudioSource>();
    }

    /// <summary>
    /// Must run after Awake because it writes to the cached Text components.
    /// </summary>
    private void SetTexts()
    {
        versionText.text = LanguageManager.Instance.GetTextValue("version") + " " + Application.version;
        // The controls text follows the instructions after three line breaks.
        instructionsText.text = LanguageManager.Instance.GetTextValue("instructions_text") + "\n\n\n" + LanguageManager.Instance.GetTextValue("controls_text");

        // Compared against the scroll view's own RectTransform height. Example: preferred height
        // 300 in a 500-high view moves pivot and anchors to vertical centre, so the short text
        // sits centred; text taller than the view only gets its local y reset to 0.
        if (instructionsText.preferredHeight < instructionsScrollRect.GetComponent<RectTransform>().rect.height)
        {
            Vector2 pivot = new Vector2(instructionsText.rectTransform.pivot.x, 0.5f);
            instructionsText.rectTransform.pivot = pivot;
            Vector2 anchors = new Vector2(instructionsText.rectTransform.anchorMin.x, 0.5f);
            instructionsText.rectTransform.anchorMin = anchors;
            instructionsText.rectTransform.anchorMax = anchors;
        }
        else if (instructionsText.transform.localPosition.y != 0f)
        {
            Vector3 position = new Vector3(instructionsText.transform.localPosition.x, 0f, instructionsText.transform.localPosition.z);
            instructionsText.transform.localPosition = position;
        }
    }

    /**
	 * START
	 **/
    void Start()
    {
        // Texts are set before the panels are hidden, so the layout check reads the sizes from the
        // scene as loaded.
        SetTexts();

        // GameObjects
        mainMenu.SetActive(false);
        // Every panel starts hidden; ActivateScreen at the end of Start shows the main menu.
        about.SetActive(false);
        instructions.SetActive(false);
        exitQuestion.SetActive(false);
        resumeQuestion.SetActive(false);
        deleteProgressQuestion.SetActive(false);

        // Position buttons
        Camera camera = this.mainCamera.GetComponent<Camera>();
        // The four x positions come from the camera, so they follow its view rather than fixed
        // scene values.
        btnLeftInPosX = Controls.GetLeftInPosX(camera);
        btnRightInPosX = Controls.GetRightInPosX(camera);
        btnLeftOutPosX = Controls.GetLeftOutPosX(camera);
        btnRightOutPosX = Controls.GetRightOutPosX(camera);

        // Each button is parked at its off-screen x before being hidden, so the first show tween
        // slides it in from the edge.
        Vector3 newPosition = new Vector3(btnRightOutPosX, btnBack.transform.position.y, btnBack.transform.position.z);
        btnBack.transform.position = newPosition;
        newPosition = new Vector3(btnLeftOutPosX, btnYes.transform.position.y, btnYes.transform.position.z);
        btnYes.transform.position = newPosition;
        newPosition = new Vector3(btnRightOutPosX, btnNo.transform.position.y, btnNo.transform.position.z);
        btnNo.transform.position = newPosition;

        // ActivateScreen reactivates whichever of these the new screen needs.
        btnBack.SetActive(false);
        btnYes.SetActive(false);
        btnNo.SetActive(false);

        // Sounds
        SetSounds();

        // Menu screen
        ActivateScreen(MenuScreen.MainMenu);
    }

    /**
	 * UPDATE
	 **/
    void Update()
    {
        // Dimming only runs when notifications are enabled; otherwise activePlay keeps its initial
        // true and Play always works.
        if (Notifications.NOTIF_ENABLED)
        {
            // newChipsTime is a DateTime tick count. While it lies in the future, Play is drawn at
            // half alpha and PressedBtnPlay ignores taps. The activePlay flag limits the colour
            // writes to the frames where the state flips.
            if (PlayerController.Data.newChipsTime < System.DateTime.Now.Ticks)
            {
                if (!this.activePlay)
                {
                    this.activePlay = true;
                    Color color = new Color(1f, 1f, 1f, 1f);
                    this.playText.color = color;
                }
            }
            else
            {
                if (this.activePlay)
                {
                    this.activePlay = false;
                    Color color = new Color(1f, 1f, 1f, 0.5f);
                    this.playText.color = color;
                }
            }
        }
    }

    /**
	 * ACTIVATE SCREEN
	 **/
    private void ActivateScreen(MenuScreen screen)
    {
        // Exit and Game match no switch case, so the panels stay as they are and only the button
        // branch below runs.
        this.currentScreen = screen;

        switch (this.currentScreen)
        {
            case MenuScreen.MainMenu:
                mainMenu.SetActive(true);
                about.SetActive(false);
                instructions.SetActive(false);
                exitQuestion.SetActive(false);
                resumeQuestion.SetActive(false);
                deleteProgressQuestion.SetActive(false);
                break;
            case MenuScreen.Instructions:
                // Long instructions are scrolled back to y 0 each time the screen opens; short
                // ones were centred in SetTexts and are left alone.
                if (instructionsText.preferredHeight > instructionsScrollRect.GetComponent<RectTransform>().rect.height)
                {
                    if (instructionsText.transform.localPosition.y != 0f)
                    {
                        Vector3 position = new Vector3(instructionsText.transform.localPosition.x, 0f, instructionsText.transform.localPosition.z);
                        instructionsText.transform.localPosition = position;
                    }
                }

                mainMenu.SetActive(false);
                about.SetActive(false);
                instructions.SetActive(true);
                exitQuestion.SetActive(false);
                resumeQuestion.SetActive(false);
                deleteProgressQuestion.SetActive(false);
                break;
            case MenuScreen.About:
                mainMenu.SetActive(false);
                about.SetActive(true);
                instructions.SetActive(false);
                exitQuestion.SetActive(false);
                resumeQuestion.SetActive(false);
                deleteProgressQuestion.SetActive(false);
                break;
            case MenuScreen.ExitQuestion:
                mainMenu.SetActive(false);
                about.SetActive(false);
                instructions.SetActive(false);
                exitQuestion.SetActive(true);
                resumeQuestion.SetActive(false);
                deleteProgressQuestion.SetActive(false);
                break;
            case MenuScreen.ResumeQuestion:
                mainMenu.SetActive(false);
                about.SetActive(false);
                instructions.SetActive(false);
                exitQuestion.SetActive(false);
                resumeQuestion.SetActive(true);
                deleteProgressQuestion.SetActive(false);
                break;
            case MenuScreen.DeleteProgressQuestion:
                mainMenu.SetActive(false);
                about.SetActive(false);
                instructions.SetActive(false);
                exitQuestion.SetActive(false);
                resumeQuestion.SetActive(false);
                deleteProgressQuestion.SetActive(true);
                break;
        }

        // Buttons (Back vs Yes&No)
        if (this.currentScreen == MenuScreen.MainMenu || this.currentScreen == MenuScreen.Instructions || this.currentScreen == MenuScreen.About)
        {
            // StopCoroutine with a string only stops coroutines started with a string, which is
            // why every start here passes the method name.
            StopCoroutine("ShowBtnsYesAndNo");
            // Back must be active to be seen sliding in, because ShowBtnsYesAndNo deactivates it
            // once it is out.
            btnBack.SetActive(true);
            StartCoroutine("ShowBtnBack");
        }
        else if (this.currentScreen == MenuScreen.ResumeQuestion || this.currentScreen == MenuScreen.DeleteProgressQuestion || this.currentScreen == MenuScreen.ExitQuestion)
        {
            StopCoroutine("ShowBtnBack");
            btnYes.SetActive(true);
            btnNo.SetActive(true);
            StartCoroutine("ShowBtnsYesAndNo");
        }
        else
        {
            // Leaving the menu cancels both show coroutines, so none of them can slide buttons
            // back in during the exit.
            StopCoroutine("ShowBtnBack");
            StopCoroutine("ShowBtnsYesAndNo");
            StartCoroutine("ExitAnimation");
        }

    }

    /**
	 * COROUTINE - EXIT ANIMATION
	 **/
    private IEnumerator ExitAnimation()
    {
        // bOk records whether any button had to move. This lets the 0.1 s wait, which matches the
        // out-tween length, be skipped when everything is already parked.
        bool bOk = false;

        // Move Right button to outside
        if (btnBack.transform.position.x != btnRightOutPosX)
        {
            btnBack.transform.DOMoveX(btnRightOutPosX, 0.1f, false).SetEase(Ease.InBack);
            bOk = true;
        }

        // Move Yes and No buttons to outside
        if (btnYes.transform.position.x != btnLeftOutPosX || btnNo.transform.position.x != btnRightOutPosX)
        {
            // Yes and No are deactivated in the completion callback, only after they reach the
            // off-screen x.
            btnYes.transform.DOMoveX(btnLeftOutPosX, 0.1f, false).SetEase(Ease.InBack).OnComplete(delegate
            {
                btnYes.SetActive(false);
            });
            btnNo.transform.DOMoveX(btnRightOutPosX, 0.1f, false).SetEase(Ease.InBack).OnComplete(delegate
            {
                btnNo.SetActive(false);
            });
            bOk = true;
        }

        // Wait until the buttons get outside the screen
        if (bOk)
        {
            yield return new WaitForSeconds(0.1f);
        }

        // Exit
        if (this.currentScreen == MenuScreen.Exit)
        {
            // Application.Quit has no effect inside the Unity editor.
            Application.Quit();
        }

        // Game
        else if (this.currentScreen == MenuScreen.Game)
        {
            // Loading by name needs a scene called SceneGame in the build settings.
            SceneManager.LoadScene("SceneGame");
        }

        yield return null;
    }

    /**
	 * COROUTINE - SET SCREEN BACK VISIBLE
	 **/
    private IEnumerator ShowBtnBack()
    {
        // Back is slid out too, even when it is already showing. For example, going from the main
        // menu to Instructions sends Back from RightIn to RightOut in 0.1 s, then back in over 0.2
        // s, which replays the slide.
        bool bOk = false;

        // Move Right button to outside
        if (btnBack.transform.position.x != btnRightOutPosX)
        {
            btnBack.transform.DOMoveX(btnRightOutPosX, 0.1f, false).SetEase(Ease.InBack);
            bOk = true;
        }

        // Move Yes and No buttons to outside
        if (btnYes.transform.position.x != btnLeftOutPosX || btnNo.transform.position.x != btnRightOutPosX)
        {
            btnYes.transform.DOMoveX(btnLeftOutPosX, 0.1f, false).SetEase(Ease.InBack).OnComplete(delegate
            {
                btnYes.SetActive(false);
            });
            btnNo.transform.DOMoveX(btnRightOutPosX, 0.1f, false).SetEase(Ease.InBack).OnComplete(delegate
            {
                btnNo.SetActive(false);
            });
            bOk = true;
        }

        // Wait until the buttons get outside the screen
        if (bOk)
        {
            yield return new WaitForSeconds(0.1f);
        }

        // Move Back button inside
        btnBack.transform.DOMoveX(btnRightInPosX, 0.2f, false).SetEase(Ease.OutBack);

        yield return null;
    }

    /**
	 * COROUTINE - SET SCREEN YES AND NO VISIBLE
	 **/
    private IEnumerator ShowBtnsYesAndNo()
    {
        // Mirrors ShowBtnBack: Yes and No are slid out first (without deactivation, since they
        // come back), Back is slid out and then turned off, and Yes and No slide in.
        bool bOk = false;

        // Move Yes and No buttons to outside
        if (btnYes.transform.position.x != btnLeftOutPosX || btnNo.transform.position.x != btnRightOutPosX)
        {
            btnYes.transform.DOMoveX(btnLeftOutPosX, 0.1f, false).SetEase(Ease.InBack);
            btnNo.transform.DOMoveX(btnRightOutPosX, 0.1f, false).SetEase(Ease.InBack);
            bOk = true;
        }

        // Move Right button to outside
        if (btnBack.transform.position.x != btnRightOutPosX)
        {
            // Back is only deactivated once its out-tween completes.
            btnBack.transform.DOMoveX(btnRightOutPosX, 0.1f, false).SetEase(Ease.InBack).OnComplete(delegate
            {
                btnBack.SetActive(false);
            });
            bOk = true;
        }

        // Wait until the buttons get outside the screen
        if (bOk)
        {
            yield return new WaitForSeconds(0.1f);
        }

        // Move Yes and No buttons inside
        btnYes.transform.DOMoveX(btnLeftInPosX, 0.2f, false).SetEase(Ease.OutBack);
        btnNo.transform.DOMoveX(btnRightInPosX, 0.2f, false).SetEase(Ease.OutBack);

        yield return null;
    }

    /**
    * BUTTON ACTIONS
    **/
    public void PressedBtnPlay()
    {
        // Taps are ignored while Play is dimmed. With a saved game the resume question opens;
        // otherwise the Game state runs the exit animation and loads the game scene.
        if (this.activePlay)
        {
            if (PlayerController.Data.savedGame)
            {
                ActivateScreen(MenuScreen.ResumeQuestion);
            }
            else
            {
                ActivateScreen(MenuScreen.Game);
            }

            // The click sound only plays when the press is accepted.
            this.PlaySoundClick();
        }
    }

    public void PressedBtnInstructions()
    {
        ActivateScreen(MenuScreen.Instructions);

        this.PlaySoundClick();
    }

    public void PressedBtnSounds()
    {
        // The sound setting is toggled before the click plays, so switching sounds off gives no
        // click and switching them on does.
        this.ChangeSounds();

        this.PlaySoundClick();
    }

    public void PressedBtnAbout()
    {
        ActivateScreen(MenuScreen.About);

        this.PlaySoundClick();
    }

    /// <summary>
    /// From the main menu Back opens the exit question, and from About or Instructions it returns
    /// to the main menu. On any other screen it changes nothing but still plays the no sound.
    /// </summary>
    public void PressedBtnBack()
    {
        if (this.currentScreen == MenuScreen.MainMenu)
        {
            ActivateScreen(MenuScreen.ExitQuestion);
        }
        else if (this.currentScreen == MenuScreen.About || this.currentScreen == MenuScreen.Instructions)
        {
            ActivateScreen(MenuScreen.MainMenu);
        }

        this.PlaySoundNo();
    }

    /// <summary>
    /// Exit question quits through the Exit state. Resume question keeps the save and loads the
    /// game. Delete-progress question clears the player data first.
    /// </summary>
    public void PressedBtnYes()
    {
        if (currentScreen == MenuScreen.ExitQuestion)
        {
            ActivateScreen(MenuScreen.Exit);
        }
        else if (currentScreen == MenuScreen.ResumeQuestion)
        {
            ActivateScreen(MenuScreen.Game);
        }
        else if (currentScreen == MenuScreen.DeleteProgressQuestion)
        {
            // The data is reset and saved before ActivateScreen starts the exit animation and the
            // scene load.
            PlayerController.resetPlayerData(true);
            PlayerController.Save();

            ActivateScreen(MenuScreen.Game);
        }

        this.PlaySoundYes();
    }

    /// <summary>
    /// Declining to resume does not go back to the menu: it asks whether to delete progress.
    /// Declining either the exit or delete question returns to the main menu.
    /// </summary>
    public void PressedBtnNo()
    {
        if (currentScreen == MenuScreen.ExitQuestion)
        {
            ActivateScreen(MenuScreen.MainMenu);
        }
        else if (currentScreen == MenuScreen.ResumeQuestion)
        {
            ActivateScreen(MenuScreen.DeleteProgressQuestion);
        }
        else if (currentScreen == MenuScreen.DeleteProgressQuestion)
        {
            ActivateScreen(MenuScreen.MainMenu);
        }

        this.PlaySoundNo();
    }

    /**
	 * SOUNDS
	 **/
    private void SetSounds()
    {
        // Called once from Start. Sounds off stops the music and sets the label. Sounds on only
        // sets the label, and nothing here starts the music.
        if (PlayerController.Data.sounds)
        {
            this.soundsText.text = LanguageManager.Instance.GetTextValue("sounds") + " " + LanguageManager.Instance.GetTextValue("on");
        }
        else
        {
            this.musicMenu.Stop();
            this.soundsText.text = LanguageManager.Instance.GetTextValue("sounds") + " " + LanguageManager.Instance.GetTextValue("off");
        }
    }

    public void ChangeSounds()
    {
        // Toggles and saves the persisted flag. Turning sounds on sets looping and plays the music
        // from the start.
        if (PlayerController.Data.sounds == true)
        {
            PlayerController.Data.sounds = false;
            PlayerController.Save();
            this.soundsText.text = LanguageManager.Instance.GetTextValue("sounds") + " " + LanguageManager.Instance.GetTextValue("off");
            this.musicMenu.Stop();
        }
        else
        {
            PlayerController.Data.sounds = true;
            PlayerController.Save();
            this.soundsText.text = LanguageManager.Instance.GetTextValue("sounds") + " " + LanguageManager.Instance.GetTextValue("on");
            this.musicMenu.loop = true;
            this.musicMenu.Play();
        }
    }

    /// <summary>
    /// The three sound helpers read the flag on every call, so a toggle applies to the next press.
    /// </summary>
    private void PlaySoundClick()
    {
        if (PlayerController.Data.sounds)
        {
            this.soundClick.Play();
        }
    }

    private void PlaySoundYes()
    {
        if (PlayerController.Data.sounds)
        {
            this.soundYes.Play();
        }
    }

    private void PlaySoundNo()
    {
        if (PlayerController.Data.sounds)
        {
            this.soundNo.Play();
        }
    }

    /**
	 * MENU SCREENS
	 **/
    private enum MenuScreen
    {
        MainMenu = 0,
        About = 1,
        Instructions = 2,
        ExitQuestion = 3,
        ResumeQuestion = 4,
        DeleteProgressQuestion = 5,
        /// <summary>
        /// Exit and Game have no panel; ActivateScreen treats them as leaving the menu.
        /// </summary>
        Exit = 6,
        Game = 7
    }
}
