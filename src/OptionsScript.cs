/*
 * Runs the options panel: it slides in and out along x with DOTween, switches between the game
 * settings, rules and support tabs, applies and stores music and sound volumes, and shows a quit
 * confirmation dialog. A tab press copies label alphas from the active and inactive template
 * labels, shows one content object and moves a pointer under that tab. currentOptionsLabel
 * remembers the last tab, so reopening the panel moves the pointer back to it. While the panel is
 * open the main game UI objects are turned off; closing turns them back on and saves the player
 * data.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using System.Collections;

public class OptionsScript : MonoBehaviour {

	public GameObject game;
	public GameObject objSounds;

	public GameObject options;
	public GameObject optionsPositionIn;
	public GameObject optionsPositionOut;
	float xPositionIn;
	float xPositionOut;
	/// <summary>
	/// None is the enum default, so currentOptionsLabel starts as None until a tab is chosen.
	/// </summary>
	public enum OptionsLabel{
		None,
		GameSettings,
		Rules,
		Support
	}
	OptionsLabel currentOptionsLabel;

	public GameObject labelGameSettings;
	public GameObject labelRules;
	public GameObject labelSupport;
	CanvasGroup canvasGroupLabelGameSettings;
	CanvasGroup canvasGroupLabelRules;
	CanvasGroup canvasGroupLabelSupport;
	
	public GameObject labelActive;
	public GameObject labelInactive;
	CanvasGroup canvasGroupLabelActive;
	CanvasGroup canvasGroupLabelInactive;

	public GameObject contentGameSettings;
	public GameObject contentRules;
	public GameObject contentSupport;
	public GameObject contentSupportVersion;
	Text versionText;

	public GameObject pointer;
	public GameObject pointerPositionDefault;
	public GameObject pointerPositionGameSettings;
	public GameObject pointerPositionRules;
	public GameObject pointerPositionSupport;
	float xPointerPositionDefault;
	float xPointerPositionGameSettings;
	float xPointerPositionRules;
	float xPointerPositionSupport;

	public GameObject instructionsScrollView;
	public GameObject instructionsContent;
	ScrollRect instructionsScrollRect;
	Text instructionsText;

	public Slider sliderMusicVolume;
	public Slider sliderSoundsVolume;

	AudioSource music;
	/// <summary>
	/// These sources are gathered once in Awake, and the default GetComponentsInChildren call skips
	/// inactive children, so sources added later never get volume changes.
	/// </summary>
	AudioSource[] sounds;

	/// <summary>
	/// Durations are in seconds; OpenOptionsAnimation waits openDuration so the pointer appears
	/// after the slide has finished.
	/// </summary>
	float openDuration = 0.15f;
	float closeDuration = 0.15f;
	float pointerDuration = 0.3f;
	public Ease pointerEase = Ease.OutBack;

	public GameObject dialogQuit;
	public GameObject dialogQuitContent;

	public GameObject background;
	public GameObject canvasLayout;
	public GameObject controlsUp;
	public GameObject controlsDown;
	public GameObject statistics;
	public GameObject soundDialog;
	
	void Awake (){
		canvasGroupLabelGameSettings	= labelGameSettings.GetComponent<CanvasGroup>();
		canvasGroupLabelRules			= labelRules.GetComponent<CanvasGroup>();
		canvasGroupLabelSupport			= labelSupport.GetComponent<CanvasGroup>();
		canvasGroupLabelActive			= labelActive.GetComponent<CanvasGroup>();
		canvasGroupLabelInactive		= labelInactive.GetComponent<CanvasGroup>();
		music = game.GetComponent<AudioSource>();
		sounds = objSounds.GetComponentsInChildren<AudioSource>();
		instructionsScrollRect	= instructionsScrollView.GetComponent<ScrollRect>();
		instructionsText		= instructionsContent.GetComponent<Text>();
		versionText				= contentSupportVersion.GetComponent<Text>();
	}
	
	/// <summary>
	/// Start reads the x of the marker objects, so they must be in place before the first frame.
	/// The panel is parked at the out position and deactivated so OpenOptions can slide it in.
	/// </summary>
	void Start (){
		xPositionIn		= optionsPositionIn.transform.localPosition.x;
		xPositionOut	= optionsPositionOut.transform.localPosition.x;
		Vector3 positionOut = new Vector3(xPositionOut, options.transform.localPosition.y, options.transform.localPosition.z);
		options.transform.localPosition	= positionOut;
		options.SetActive(false);

		canvasGroupLabelGameSettings.alpha	= canvasGroupLabelActive.alpha;
		canvasGroupLabelRules.alpha			= canvasGroupLabelInactive.alpha;
		canvasGroupLabelSupport.alpha		= canvasGroupLabelInactive.alpha;

		contentGameSettings.SetActive(true);
		contentRules.SetActive(false);
		contentSupport.SetActive(false);

		xPointerPositionDefault		= pointerPositionDefault.transform.localPosition.x;
		xPointerPositionGameSettings= pointerPositionGameSettings.transform.localPosition.x;
		xPointerPositionRules		= pointerPositionRules.transform.localPosition.x;
		xPointerPositionSupport		= pointerPositionSupport.transform.localPosition.x;
		Vector3 pointerPositionChange = new Vector3(xPointerPositionDefault, pointer.transform.localPosition.y, pointer.transform.localPosition.z);
		pointer.transform.localPosition	= pointerPositionChange;
		pointer.SetActive(false);

		SetTexts();

		// Volumes come from the saved data and are applied to the audio sources at once, so they
		// hold before the panel is ever opened.
		sliderMusicVolume.value		= PlayerController.Data.musicVolume;
		sliderSoundsVolume.value	= PlayerController.Data.soundsVolume;

		SetMusicVolume();
		SetSoundsVolume();

		// The quit dialog starts hidden at zero scale, which OpenDialogQuitAnimation relies on
		// when it grows the dialog to full size.
		dialogQuitContent.transform.localScale = new Vector3(0,0,0);
		dialogQuitContent.SetActive(false);
		dialogQuit.SetActive(false);
		StartCoroutine("TestDialogQuit");
	}

	public void SetTexts () {
		versionText.text = SmartLocalization.LanguageManager.Instance.GetTextValue("version") + " " + Application.version;
		instructionsText.text = SmartLocalization.LanguageManager.Instance.GetTextValue("instructions_text") + "\n\n\n" + SmartLocalization.LanguageManager.Instance.GetTextValue("controls_text");
		// Only the y of the pivot and anchors changes, to 0.5, and their x is kept, so the text is
		// placed from its vertical middle.
		Vector2 pivot = new Vector2(instructionsText.rectTransform.pivot.x, 0.5f);
		instructionsText.rectTransform.pivot = pivot;
		Vector2 anchor = new Vector2(instructionsText.rectTransform.anchorMin.x, 0.5f);
		instructionsText.rectTransform.anchorMin = anchor;
		instructionsText.rectTransform.anchorMax = anchor;
	}
	
	public void OpenOptions (){
		// The pointer is reset to its default x and hidden; OpenOptionsAnimation shows it and
		// moves it to the tab only after the slide-in.
		Vector3 pointerPositionChange = new Vector3(xPointerPositionDefault, pointer.transform.localPosition.y, pointer.transform.localPosition.z);
		pointer.transform.localPosition	= pointerPositionChange;
		pointer.SetActive(false);

		options.SetActive(true);
		StartCoroutine("OpenOptionsAnimation");
	}

	/// <summary>
	/// The game UI is restored before the slide-out starts. Save stores the volumes, which
	/// SetMusicVolume and SetSoundsVolume only write to memory.
	/// </summary>
	public void CloseOptions (){
		background.SetActive(true);
		canvasLayout.SetActive(true);
		controlsUp.SetActive(true);
		controlsDown.SetActive(true);
		statistics.SetActive(true);

		PlayerController.Save();

		StartCoroutine("CloseOptionsAnimation");
	}

	IEnumerator OpenOptionsAnimation(){
		options.transform.DOLocalMoveX(xPositionIn, openDuration, false).SetEase(Ease.Flash);
		PlaySoundDialog();
		yield return new WaitForSeconds(openDuration);
		pointer.SetActive(true);
		// On the first opening no tab has been chosen, so the pointer goes to game settings, the
		// tab that Start already shows as active.
		if (currentOptionsLabel == OptionsLabel.None) {
			SetPointerPosition(OptionsLabel.GameSettings);
		}
		else {
			SetPointerPosition(currentOptionsLabel);
		}
		// The game UI is hidden only after the 0.15 s wait, so it stays visible behind the panel
		// while the panel slides in.
		background.SetActive(false);
		canvasLayout.SetActive(false);
		controlsUp.SetActive(false);
		controlsDown.SetActive(false);
		statistics.SetActive(false);

		yield return null;
	}

	IEnumerator CloseOptionsAnimation(){
		// The panel is deactivated only in OnComplete, after the 0.15 s slide-out, so it stays
		// visible while it moves.
		options.transform.DOLocalMoveX(xPositionOut, closeDuration, false).SetEase(Ease.Flash).OnComplete(() => {
			options.SetActive(false);
		});
		PlaySoundDialog();
		yield return null;
	}

	public void PressedGameSettings (){
		canvasGroupLabelGameSettings.alpha	= canvasGroupLabelActive.alpha;
		canvasGroupLabelRules.alpha			= canvasGroupLabelInactive.alpha;
		canvasGroupLabelSupport.alpha		= canvasGroupLabelInactive.alpha;

		contentGameSettings.SetActive(true);
		contentRules.SetActive(false);
		contentSupport.SetActive(false);

		SetPointerPosition(OptionsLabel.GameSettings);
	}

	public void PressedRules (){
		canvasGroupLabelGameSettings.alpha	= canvasGroupLabelInactive.alpha;
		canvasGroupLabelRules.alpha			= canvasGroupLabelActive.alpha;
		canvasGroupLabelSupport.alpha		= canvasGroupLabelInactive.alpha;
		
		contentGameSettings.SetActive(false);
		contentRules.SetActive(true);
		contentSupport.SetActive(false);
		
		SetPointerPosition(OptionsLabel.Rules);
	}

	public void PressedSupport (){
		canvasGroupLabelGameSettings.alpha	= canvasGroupLabelInactive.alpha;
		canvasGroupLabelRules.alpha			= canvasGroupLabelInactive.alpha;
		canvasGroupLabelSupport.alpha		= canvasGroupLabelActive.alpha;
		
		contentGameSettings.SetActive(false);
		contentRules.SetActive(false);
		contentSupport.SetActive(true);
		
		SetPointerPosition(OptionsLabel.Support);
	}

	/// <summary>
	/// Storing the label lets the next OpenOptions return the pointer to this tab.
	/// </summary>
	public void SetPointerPosition(OptionsLabel optionsLabel) {
		if (currentOptionsLabel != optionsLabel) {
			currentOptionsLabel = optionsLabel;
		}
		StartCoroutine("ChangePointerPositionAnimation", optionsLabel);
	}

	IEnumerator ChangePointerPositionAnimation(OptionsLabel optionsLabel){
		if(optionsLabel == OptionsLabel.GameSettings){
			pointer.transform.DOLocalMoveX(xPointerPositionGameSettings, pointerDuration, false).SetEase(pointerEase);
		}
		else if(optionsLabel == OptionsLabel.Rules){
			pointer.transform.DOLocalMoveX(xPointerPositionRules, pointerDuration, false).SetEase(pointerEase);
		}
		else if(optionsLabel == OptionsLabel.Support){
			pointer.transform.DOLocalMoveX(xPointerPositionSupport, pointerDuration, false).SetEase(pointerEase);
		}
		else{
			// None sends the pointer back to its default x.
			pointer.transform.DOLocalMoveX(xPointerPositionDefault, pointerDuration, false).SetEase(pointerEase);
		}
		yield return null;
	}

	/// <summary>
	/// It updates the data in memory and the game's music source; writing to disk waits for
	/// CloseOptions.
	/// </summary>
	public void SetMusicVolume() {
		float value = sliderMusicVolume.value;
		PlayerController.Data.musicVolume = value;
		music.volume = value;
	}

	public void SetSoundsVolume() {
		float value = sliderSoundsVolume.value;
		PlayerController.Data.soundsVolume = value;
		foreach(AudioSource sound in sounds){
			sound.volume = value;
		}
	}

	/// <summary>
	/// The active check stops a second press from restarting the open animation while the dialog is
	/// already shown.
	/// </summary>
	public void PressedBtnQuit(){
		if (!dialogQuit.activeInHierarchy) {
			dialogQuit.SetActive(true);
			dialogQuitContent.SetActive(true);
			StartCoroutine("OpenDialogQuitAnimation");
		}
	}

	public void PressedBtnYes(){
		if (dialogQuit.activeInHierarchy) {
			Application.Quit();
		}
	}


	/// <summary>
	/// CloseQuitDialog and PressedBtnNo do the same thing; the dialog stays active during the 0.3 s
	/// shrink and is turned off in OnComplete.
	/// </summary>
	public void CloseQuitDialog(){
		if (dialogQuit.activeInHierarchy) {
			StartCoroutine("CloseDialogQuitAnimation");
		}
	}
	
	public void PressedBtnNo(){
		if (dialogQuit.activeInHierarchy) {
			StartCoroutine("CloseDialogQuitAnimation");
		}
	}
	
	IEnumerator OpenDialogQuitAnimation(){
		dialogQuitContent.transform.DOScale(1f, 0.3f).SetEase(Ease.OutBack);
		PlaySoundDialog();
		yield return null;
	}

	IEnumerator CloseDialogQuitAnimation(){
		dialogQuitContent.transform.DOScale(0f, 0.3f).SetEase(Ease.InBack).OnComplete(() => {
			dialogQuitContent.SetActive(false);
			dialogQuit.SetActive(false);
		});
		PlaySoundDialog();
		yield return null;
	}

	/// <summary>
	/// With dialogQuit inactive, the content is scaled to 1 over 0.1 s and back to 0. It ends
	/// hidden at zero scale, as OpenDialogQuitAnimation expects.
	/// </summary>
	IEnumerator TestDialogQuit(){
		dialogQuit.SetActive(false);
		dialogQuitContent.SetActive(true);
		dialogQuitContent.transform.DOScale(1f, 0.1f).SetEase(Ease.OutBack);
		yield return new WaitForSeconds(0.1f);
		dialogQuitContent.transform.DOScale(0f, 0.1f).SetEase(Ease.InBack).OnComplete(() => {
			dialogQuitContent.SetActive(false);
		});
		yield return null;
	}

	void PlaySoundDialog() {
		// The dialog sound plays only when the saved sounds setting is on.
		if (PlayerController.Data.sounds) {
			AudioSource soundButton = soundDialog.GetComponent<AudioSource> ();
			soundButton.Play ();
		}
	}
}
