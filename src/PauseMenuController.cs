/*
 * Runs the in-game pause menu: three panels (pause menu, instructions, quit question) plus Back,
 * Yes and No buttons that slide between the screen edges with DOTween. ActivateScreen records the
 * chosen screen, toggles the panels and starts one coroutine. Each coroutine waits until
 * GameController.paused is true, slides on-screen buttons away over 0.1 s, then slides in the
 * buttons it needs. Exit and Game go through ExitAnimation, which either saves and loads SceneMenu
 * or hands control back with a ResumeGameController message. Sounds play only while
 * PlayerController.Data.sounds is true.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using DG.Tweening;
using SmartLocalization;
using UnityEngine.SceneManagement;


public class PauseMenuController : MonoBehaviour {

	public GameObject mainCamera;
	public GameObject pauseMenu;
	public GameObject instructions;
    public GameObject quitToMenuQuestion;

    public GameObject btnBack;
    public GameObject btnYes;
    public GameObject btnNo;
    public GameObject btnResume;
    public GameObject btnInstructions;
    public GameObject btnSounds;
    public GameObject btnQuitToMenu;

    public GameObject objInstructionsScrollView;
    public GameObject objInstructionsText;
    private ScrollRect instructionsScrollRect;
    private Text instructionsText;

    public GameObject btnSoundsText;
    private Text soundsText;

    public GameObject objSoundClick;
    public GameObject objSoundYes;
    public GameObject objSoundNo;
    public GameObject objMusicMenu;

    private AudioSource musicMenu;
    private AudioSource soundClick;
    private AudioSource soundYes;
    private AudioSource soundNo;

    /// <summary>
    /// Read by the Back, Yes and No handlers to decide what a press means. ExitAnimation also reads
    /// it after its slide-out to choose between leaving the scene and resuming.
    /// </summary>
    private PauseMenuScreen currentScreen;
    private enum PauseMenuScreen { PauseMenu, Instructions, QuitToMenuQuestion, Exit, Game }

	/// <summary>
	/// World X positions set in Start from the camera. In values are on-screen resting spots and
	/// Out values are off-screen parking spots; Back and No use the right pair, Yes the left pair.
	/// </summary>
	private float btnLeftInPosX;     
	private float btnRightInPosX;     
	private float btnLeftOutPosX;    
	private float btnRightOutPosX;  

	/// <summary>
	/// Caches components once for the handlers and coroutines, and initialises DOTween before Start
	/// starts any tween.
	/// </summary>
	private void Awake () {
        DOTween.Init(true);

        instructionsScrollRect = objInstructionsScrollView.GetComponent<ScrollRect>();
        instructionsText = objInstructionsText.GetComponent<Text>();

        soundsText = btnSoundsText.GetComponent<Text>();

        musicMenu = objMusicMenu.GetComponent<AudioSource>();
        soundClick = objSoundClick.GetComponent<AudioSource>();
        soundYes = objSoundYes.GetComponent<AudioSource>();
        soundNo = objSoundNo.GetComponent<AudioSource>();
    }

	/// <summary>
	/// Re-entry point for showing the menu again. It restarts menu music when sounds are on and
	/// parks Back off-screen right, so ShowBtnBack only has to slide it in.
	/// </summary>
	public void ResumePauseMenuController () {
        if (PlayerController.Data.sounds == true)
        {
            musicMenu.Play();
        }

        Vector3 v = new Vector3(btnRightOutPosX, btnBack.transform.position.y, btnBack.transform.position.z);
        btnBack.transform.position = v;

        ActivateScreen(PauseMenuScreen.PauseMenu);
    }

    private void SetTexts()
    {
        // Joins the instructions and controls texts from their localization keys, with blank lines
        // between them; within this class it is built only once, in Start.
        instructionsText.text = LanguageManager.Instance.GetTextValue("instructions_text") + "\n\n\n" + LanguageManager.Instance.GetTextValue("controls_text");
        
        if (instructionsText.preferredHeight < instructionsScrollRect.GetComponent<RectTransform>().rect.height) //le texte est trop petit, on le centre
        {
            instructionsText.rectTransform.pivot = new Vector2(instructionsText.rectTransform.pivot.x, 0.5f);
            instructionsText.rectTransform.anchorMin = new Vector2(instructionsText.rectTransform.anchorMin.x, 0.5f);
            instructionsText.rectTransform.anchorMax = new Vector2(instructionsText.rectTransform.anchorMin.x, 0.5f);
        }
        else if (instructionsText.transform.localPosition.y != 0)
        {
            Vector3 v = new Vector3(instructionsText.transform.localPosition.x, 0, instructionsText.transform.localPosition.z);
            instructionsText.transform.localPosition = v;
        }
    }

	/// <summary>
	/// Order matters: the edge positions are computed before the buttons are parked at them. The
	/// buttons are also hidden before ActivateScreen re-enables only Back for the first screen.
	/// </summary>
	private void Start () {        
        SetTexts();

        pauseMenu.SetActive(false);
		instructions.SetActive(false);
        quitToMenuQuestion.SetActive(false);
        
        Camera camera = mainCamera.GetComponent<Camera>();
        btnLeftInPosX = Controls.GetLeftInPosX(camera);
        btnRightInPosX = Controls.GetRightInPosX(camera);
        btnLeftOutPosX = Controls.GetLeftOutPosX(camera);
        btnRightOutPosX = Controls.GetRightOutPosX(camera);
        
        Vector3 v = new Vector3(btnRightOutPosX, btnBack.transform.position.y, btnBack.transform.position.z);
        btnBack.transform.position = v;
        v = new Vector3(btnLeftOutPosX, btnYes.transform.position.y, btnYes.transform.position.z);
        btnYes.transform.position = v;
        v = new Vector3(btnRightOutPosX, btnNo.transform.position.y, btnNo.transform.position.z);
        btnNo.transform.position = v;

        btnBack.SetActive(false);
		btnYes.SetActive(false);
		btnNo.SetActive(false);

        SetSounds();

        ActivateScreen(PauseMenuScreen.PauseMenu);
    }

    private void ActivateScreen(PauseMenuScreen screen)
    {
        currentScreen = screen;

        switch (currentScreen)
        {
            case PauseMenuScreen.PauseMenu:
                pauseMenu.SetActive(true);
                instructions.SetActive(false);
                quitToMenuQuestion.SetActive(false);
                break;
            case PauseMenuScreen.Instructions:
                // An overflowing text may have been scrolled on an earlier visit, so resetting its
                // local Y to 0 reopens it at the same starting position.
                if (instructionsText.preferredHeight > instructionsScrollRect.GetComponent<RectTransform>().rect.height)
                {
                    if(instructionsText.transform.localPosition.y != 0)
                    {
                        Vector3 v = new Vector3(instructionsText.transform.localPosition.x, 0, instructionsText.transform.localPosition.z);
                        instructionsText.transform.localPosition = v;
                    }
                }

                pauseMenu.SetActive(false);
                instructions.SetActive(true);
                quitToMenuQuestion.SetActive(false);
                break;
            case PauseMenuScreen.QuitToMenuQuestion:
                pauseMenu.SetActive(false);
                instructions.SetActive(false);
                quitToMenuQuestion.SetActive(true);
                break;
        }

        // Each branch stops the other button coroutine before starting its own. Buttons are
        // activated first because the coroutines only move them and deactivate only the buttons
        // they send away. Exit and Game have no case in the switch above, so the panels stay as
        // they are.
        if (currentScreen == PauseMenuScreen.PauseMenu || currentScreen == PauseMenuScreen.Instructions)
        {
            StopCoroutine("ShowBtnsYesAndNo");
            btnBack.SetActive(true);

            StartCoroutine("ShowBtnBack");
        }
        else if (currentScreen == PauseMenuScreen.QuitToMenuQuestion)
        {
            StopCoroutine("ShowBtnBack");
            btnYes.SetActive(true);
            btnNo.SetActive(true);

            StartCoroutine("ShowBtnsYesAndNo");
        }
        else
        {
            StopCoroutine("ShowBtnBack");
            StopCoroutine("ShowBtnsYesAndNo");

            StartCoroutine("ExitAnimation");
        }
    }

    /// <summary>
    /// Clears every button off screen before leaving the menu. Back slides right and stays active,
    /// while Yes and No slide out and are deactivated when their tweens finish.
    /// </summary>
    private IEnumerator ExitAnimation()
    {
        // All three coroutines wait here until GameController.paused is true, so no button moves
        // while the game is unpaused.
        while(GameController.paused == false)
        {
            yield return null;
        }

        bool bOk = false;

        // Exact float comparison against the parked X skips any button already parked. If nothing
        // moved, bOk stays false and the 0.1 s wait, which matches the slide-out tweens, is
        // skipped.
        if (btnBack.transform.position.x != btnRightOutPosX)
        {
            btnBack.transform.DOMoveX(btnRightOutPosX, 0.1f).SetEase(Ease.InBack);
            bOk = true;
        }

        if (btnYes.transform.position.x != btnLeftOutPosX || btnNo.transform.position.x != btnRightOutPosX)
        {
            btnYes.transform.DOMoveX(btnLeftOutPosX, 0.1f).SetEase(Ease.InBack).OnComplete(() => btnYes.SetActive(false));
            btnNo.transform.DOMoveX(btnRightOutPosX, 0.1f).SetEase(Ease.InBack).OnComplete(() => btnNo.SetActive(false));
            bOk = true;
        }
        
        if (bOk == true)
        {
            yield return new WaitForSeconds(0.1f);
        }

        // Example: Yes on the quit question selects Exit, so Yes and No slide out for 0.1 s, then
        // paused is cleared, progress is saved and SceneMenu is loaded.
        if (currentScreen == PauseMenuScreen.Exit)
        {
            GameController.paused = false;
            PlayerController.Save();
            SceneManager.LoadScene("SceneMenu");
        }
        else if (currentScreen == PauseMenuScreen.Game)
        {
            musicMenu.Stop();
            // SendMessage delivers to the components on this same GameObject, so one of them is
            // expected to have ResumeGameController.
            SendMessage("ResumeGameController");
        }

        yield return null;
    }

    /// <summary>
    /// Example: going from PauseMenu to Instructions finds Back at its in position. It slides out
    /// over 0.1 s, the coroutine waits 0.1 s, and Back slides back in over 0.2 s with an
    /// overshooting ease.
    /// </summary>
    private IEnumerator ShowBtnBack()
    {
        while (GameController.paused == false)
        {
            yield return null;
        }

        bool bOk = false;

        if (btnBack.transform.position.x != btnRightOutPosX)
        {
            btnBack.transform.DOMoveX(btnRightOutPosX, 0.1f).SetEase(Ease.InBack);
            bOk = true;
        }

        if (btnYes.transform.position.x != btnLeftOutPosX || btnNo.transform.position.x != btnRightOutPosX)
        {
            btnYes.transform.DOMoveX(btnLeftOutPosX, 0.1f).SetEase(Ease.InBack).OnComplete(() => btnYes.SetActive(false));
            btnNo.transform.DOMoveX(btnRightOutPosX, 0.1f).SetEase(Ease.InBack).OnComplete(() => btnNo.SetActive(false));
            bOk = true;
        }

        if (bOk == true)
        {
            yield return new WaitForSeconds(0.1f);
        }

        btnBack.transform.DOMoveX(btnRightInPosX, 0.2f).SetEase(Ease.OutBack);

        yield return null;
    }

    /// <summary>
    /// Mirror of ShowBtnBack for the quit question. Back is sent right and deactivated when its
    /// tween ends, while Yes and No stay active, are parked if needed and then slide to their in
    /// positions.
    /// </summary>
    private IEnumerator ShowBtnsYesAndNo()
    {
        while (GameController.paused == false)
        {
            yield return null;
        }

        bool bOk = false;

        if (btnYes.transform.position.x != btnLeftOutPosX || btnNo.transform.position.x != btnRightOutPosX)
        {
            btnYes.transform.DOMoveX(btnLeftOutPosX, 0.1f).SetEase(Ease.InBack);
            btnNo.transform.DOMoveX(btnRightOutPosX, 0.1f).SetEase(Ease.InBack);
            bOk = true;
        }

        if (btnBack.transform.position.x != btnRightOutPosX)
        {
            btnBack.transform.DOMoveX(btnRightOutPosX, 0.1f).SetEase(Ease.InBack).OnComplete(() => btnBack.SetActive(false));
            bOk = true;
        }

        if (bOk == true)
        {
            yield return new WaitForSeconds(0.1f);
        }

        btnYes.transform.DOMoveX(btnLeftInPosX, 0.2f).SetEase(Ease.OutBack);
        btnNo.transform.DOMoveX(btnRightInPosX, 0.2f).SetEase(Ease.OutBack);

        yield return null;
    }
	
	public void PressedBtnResume() {
        ActivateScreen(PauseMenuScreen.Game);

        PlaySoundClick();
	}

	public void PressedBtnInstructions() {
        ActivateScreen(PauseMenuScreen.Instructions);

        PlaySoundClick();
    }

	public void PressedBtnSounds() {
        ChangeSounds();

        PlaySoundClick();
    }
	
	public void PressedBtnQuitToMenu() {
        ActivateScreen(PauseMenuScreen.QuitToMenuQuestion);

        PlaySoundClick();
	}

	/// <summary>
	/// Back acts only on the pause menu, where it resumes the game, and on the instructions, where
	/// it returns to the pause menu. On other screens it just plays the no sound.
	/// </summary>
	public void PressedBtnBack() {
        if(currentScreen == PauseMenuScreen.PauseMenu)
        {
            ActivateScreen(PauseMenuScreen.Game);
        }
        else if (currentScreen == PauseMenuScreen.Instructions)
        {
            ActivateScreen(PauseMenuScreen.PauseMenu);
        }

        PlaySoundNo();
    }
	
	/// <summary>
	/// Yes and No act only while the quit question is shown, but their sound plays on any screen.
	/// </summary>
	public void PressedBtnYes() {
        if (currentScreen == PauseMenuScreen.QuitToMenuQuestion)
        {
            ActivateScreen(PauseMenuScreen.Exit);
        }

        PlaySoundYes();
    }
	
	public void PressedBtnNo() {
        if (currentScreen == PauseMenuScreen.QuitToMenuQuestion)
        {
            ActivateScreen(PauseMenuScreen.PauseMenu);
        }

        PlaySoundNo();
    }

    /// <summary>
    /// Updates the label and stops music when sounds are off, but never starts music;
    /// ResumePauseMenuController and ChangeSounds do that.
    /// </summary>
    private void SetSounds() {
        if (PlayerController.Data.sounds == true)
        {
            soundsText.text = LanguageManager.Instance.GetTextValue("sounds") + " " + LanguageManager.Instance.GetTextValue("on");
        }
        else
        {
            musicMenu.Stop();

            soundsText.text = LanguageManager.Instance.GetTextValue("sounds") + " " + LanguageManager.Instance.GetTextValue("off");
        }
    }

    /// <summary>
    /// Toggles the saved sound setting and saves at once. Turning sounds on also makes the music
    /// loop and play, and turning them off stops it.
    /// </summary>
    public void ChangeSounds()
    {
        if (PlayerController.Data.sounds == true)
        {
            PlayerController.Data.sounds = false;
            PlayerController.Save();

            soundsText.text = LanguageManager.Instance.GetTextValue("sounds") + " " + LanguageManager.Instance.GetTextValue("off");

            musicMenu.Stop();
        }
        else
        {
            PlayerController.Data.sounds = true;
            PlayerController.Save();

            soundsText.text = LanguageManager.Instance.GetTextValue("sounds") + " " + LanguageManager.Instance.GetTextValue("on");
            
            musicMenu.loop = true;
            musicMenu.Play();
        }
    }

    private void PlaySoundClick()
    {
        if (PlayerController.Data.sounds == true)
        {
            soundClick.Play();
        }
    }
    private void PlaySoundYes()
    {
        if (PlayerController.Data.sounds == true)
        {
            soundYes.Play();
        }
    }
    private void PlaySoundNo()
    {
        if (PlayerController.Data.sounds == true)
        {
            soundNo.Play();
        }
    }
}
