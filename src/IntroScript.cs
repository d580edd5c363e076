/*
 * Plays the intro in stages. It fades the logo in; after INTRO_DELAY ms or a tap it fades the logo
 * out and the splash in. After another delay or tap it fades the splash out and loads the menu
 * scene. Update counts the time and starts each stage, coroutines perform the fades, and
 * closeCounter ignores taps for 1000 ms after each fade begins.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;

public class IntroScript:MonoBehaviour
{
  public  GameObject logoDallefen;
  public  GameObject splash;

  private CanvasGroup canvasGroupLogoDallefen;
  private CanvasGroup canvasGroupSplash;

  private float counter;
  private float closeCounter;
  private int step;
  private int alphaStepsCount;

  private int INTRO_DELAY = 3000;
  private float ALPHA_STEP = 0.05f;
  private float ALPHA_STEP_DELAY = 0.025f;
	private int CLOSE_DELAY = 1000;

	void Awake()
	{
		canvasGroupLogoDallefen = logoDallefen.GetComponent<CanvasGroup>();
		canvasGroupSplash = splash.GetComponent<CanvasGroup>();
	}

  // Use this for initialization
  void Start ()
  {
    // This is the number of steps needed to cover alpha 0 to 1. If truncating 1/0.05 leaves the
    // total short of 1, for example a count of 19 giving 0.95, one more step is added.
    alphaStepsCount = (int)(1/ALPHA_STEP);
    if (ALPHA_STEP*alphaStepsCount < 1)
    {
      alphaStepsCount++;
    }
    
    counter = INTRO_DELAY;
    step = 0;

    canvasGroupLogoDallefen.alpha = 0f;
    canvasGroupSplash.alpha = 0f;

    StartCoroutine("ShowLogo");
  }
	
	// Update is called once per frame
	void Update ()
  {
		counter -= Time.deltaTime * 1000;

		if (counter <= 0)
    {
			// Moves the next expiry far off so no stage restarts during a fade; ShowSplash sets
			// the counter back to INTRO_DELAY.
			counter = INTRO_DELAY*10;

      // step stays 0 until ShowSplash sets it to 1, so the first expiry hides the logo and the
      // second hides the splash.
      if (step == 0)
      {
        StartCoroutine("HideLogo");
      }
      else
      {
        StartCoroutine("HideSplash");
      }
	  }

		if (closeCounter > 0)
		{
			closeCounter -= Time.deltaTime * 1000;
		}
	}

	void OnGUI()
  {
    if (closeCounter <= 0)
    {
		if (Input.GetMouseButtonDown(0) || (Input.touches.Length > 0))
	  	{
			// A click or touch sets the counter to zero, so the next Update starts the next stage
			// at once.
			if (counter > 0)
			{
				counter = 0;
			}
	  	}
  	}
  }

  IEnumerator ShowLogo()
  {
		closeCounter = CLOSE_DELAY;

    yield return new WaitForSeconds(0.5f);

    for (int i=0; i<alphaStepsCount; i++)
    {
      canvasGroupLogoDallefen.alpha += ALPHA_STEP;
      yield return new WaitForSeconds(ALPHA_STEP_DELAY);
    }

    yield return null;
  }

  IEnumerator HideLogo()
  {
		closeCounter = CLOSE_DELAY;

    for (int i=0; i<alphaStepsCount; i++)
    {
      canvasGroupLogoDallefen.alpha -= ALPHA_STEP;
      yield return new WaitForSeconds(ALPHA_STEP_DELAY);
    }

    StartCoroutine("ShowSplash");

    yield return null;
  }

  IEnumerator ShowSplash()
  {
    closeCounter = CLOSE_DELAY;

		step = 1;
    counter = INTRO_DELAY;

		yield return new WaitForSeconds(0.5f);

    for (int i=0; i<alphaStepsCount; i++)
    {
      canvasGroupSplash.alpha += ALPHA_STEP;
      yield return new WaitForSeconds(ALPHA_STEP_DELAY);
    }

    yield return null;
  }

	IEnumerator HideSplash()
	{
    closeCounter = CLOSE_DELAY;

    for (int i=0; i<alphaStepsCount; i++)
    {
      canvasGroupSplash.alpha -= ALPHA_STEP;
      yield return new WaitForSeconds(ALPHA_STEP_DELAY);
    }

		SceneManager.LoadScene("SceneMenu");

		yield return null;
	}
}
