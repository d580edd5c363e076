/*
 * Keeps a rolling history of winning numbers in PlayerController.Data and shows its newest entries
 * on a column of colored number slots. InitLastNumbers caches each slot's Image, Text and resting
 * height and the palette colors, and Start then rebuilds the visible slots from a saved game.
 * AddLastNumber starts a coroutine that waits for the game to be unpaused, moves the visible slots
 * one position along, and shifts the saved history and the slot texts and colors by one. It then
 * writes the new number into slot 0 and grows it in with particles and an optional sound.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine.UI;

/// <summary>
/// Shared size limits: the board shows up to 8 numbers, statistics up to 16, and the save file
/// keeps 20.
/// </summary>
public class LastNumbers
{
	public static int SHOWED_NUMBERS_COUNT = 8; // searched word: 8pocet, number of showed numbers
	public static int MAX_SHOWED_NUMBERS_IN_STATS_COUNT = 16;
	public static int TOTAL_NUMBERS_COUNT = 20; // searched word: 8pocet, total number of "last numbers" that are saved into save file
}

///<summary>
///It is used for saving "TOTAL_NUMBERS_COUNT" last numbers that was used in game.
///</summary>
public class LastNumbersScript : MonoBehaviour
{
	public GameObject lastNumbersWindow;
	public GameObject[] objNumber;
	public GameObject[] objNumberValue;
	public GameObject[] objBgColor;
	/// <summary>
	/// These three arrays are filled by InitLastNumbers, so they are empty until it runs.
	/// </summary>
	private Image[] numberBg;
	private Text[] numberValue;
	private Color[] bgColor;

	public GameObject partSystem;
	private ParticleSystem lastNumberParticles;

	public Ease easeOpen = Ease.OutBack;
	public GameObject soundLastNumber;

	private int lastWinningNumber;
	/// <summary>
	/// Resting height of each slot, taken from its position when InitLastNumbers runs; the
	/// animation moves slots back to these values.
	/// </summary>
	private float[] yPosDefault;

	private void Awake()
	{
		// Sets up DOTween before the coroutine starts the DOMoveY and DOScale tweens.
		DOTween.Init (true);

		lastNumberParticles = partSystem.GetComponent<ParticleSystem>();
	}
	// Use this for initialization
	void Start ()
	{
		// Initialize default values.
		InitLastNumbers( false );

		if (PlayerController.Data.savedGame)
		{
			int numCount = PlayerController.Data.lastNumbersCount;
			// Only the visible slots are rebuilt; for example, a saved count of 20 fills slots 0
			// to 7 and leaves the other 12 entries in the save only.
			if ( numCount > LastNumbers.SHOWED_NUMBERS_COUNT )
			{
				numCount = LastNumbers.SHOWED_NUMBERS_COUNT;
			}
			for (int i = 0; i < numCount; i++)
			{
				numberValue[i].text = PlayerController.Data.lastNumbers[i] + "";
				Bets.NumberColor color = Bets.GetNumberColor(PlayerController.Data.lastNumbers[i]);
				// Palette order is fixed: bgColor[0] is green, [1] is red and [2] is used for
				// every other color, so objBgColor needs at least three entries.
				if (color == Bets.NumberColor.Green)
				{
					numberBg[i].color = bgColor[0];
				}
				else if (color == Bets.NumberColor.Red)
				{
					numberBg[i].color = bgColor[1];
				}
				else
				{
					numberBg[i].color = bgColor[2];
				}
				objNumber[i].SetActive(true);
			}
		}
	}

	public void AddLastNumber(int value)
	{
		// The coroutine reads this field only after its delays, so the value it stores is whatever
		// the field holds when it reaches that step.
		lastWinningNumber = value;

		StartCoroutine("AddLastNumberAnimation");
	}

	private IEnumerator AddLastNumberAnimation()
	{
		// Polls once per frame until the game is unpaused, then waits a further 0.7 seconds before
		// anything moves.
		while (GameController.paused)
		{
			yield return null;
		}
		yield return new WaitForSeconds(0.7f);
		if (PlayerController.Data.lastNumbersCount > 0)
		{
			for (int i = 0; i < LastNumbers.SHOWED_NUMBERS_COUNT; i++)
			{
				// Index i + 1 is read for i up to SHOWED_NUMBERS_COUNT - 1, so objNumber must hold
				// at least SHOWED_NUMBERS_COUNT + 1 slots.
				objNumber[i].transform.DOMoveY(yPosDefault[i + 1], 0.2f).SetEase(easeOpen);
			}
			yield return new WaitForSeconds(0.2f);
		}
		// The new number starts at zero scale so the DOScale below can grow it in.
		objNumber[0].transform.localScale = new Vector3(0.0f, 0.0f, 0.0f); // hide as default

		PlayerController.Data.lastNumbersCount++;
		// The count saturates at TOTAL_NUMBERS_COUNT; after the 21st number it stays at 20.
		if ( PlayerController.Data.lastNumbersCount > LastNumbers.TOTAL_NUMBERS_COUNT )
		{
			PlayerController.Data.lastNumbersCount = LastNumbers.TOTAL_NUMBERS_COUNT;
		}

		if (PlayerController.Data.lastNumbersCount > 0)
		{
			// Shifts the saved history by one so that index 0 is free; the entry at index 19 is
			// dropped.
			for (int i = LastNumbers.TOTAL_NUMBERS_COUNT - 1; i >= 1; i--)
			{
				PlayerController.Data.lastNumbers[i] = PlayerController.Data.lastNumbers[i - 1];
			}
			for (int i = LastNumbers.SHOWED_NUMBERS_COUNT - 1; i >= 1; i--)
			{
				// Each slot is snapped back to its own resting height, which undoes the earlier
				// slide, and then takes the text and color of the slot before it.
				Vector3 pos = new Vector3(objNumber[i].transform.position.x, yPosDefault[i], objNumber[i].transform.position.z);
				objNumber[i].transform.position = pos;
				numberValue[i].text = numberValue[i - 1].text;
				Color col = new Color(numberBg[i - 1].color.r, numberBg[i - 1].color.g, numberBg[i - 1].color.b, numberValue[i].color.a);
				numberBg[i].color = col;
				// A slot is activated only once the history is long enough; after the third number
				// the count is 3, so slots 1 and 2 are switched on.
				if (i < PlayerController.Data.lastNumbersCount && objNumber[i].activeSelf == false)
				{
					objNumber[i].SetActive(true);
				}
			}
		}
		yield return new WaitForSeconds(0.1f);
		PlayerController.Data.lastNumbers[0] = lastWinningNumber;
		numberValue[0].text = lastWinningNumber + "";
		Bets.NumberColor color = Bets.GetNumberColor(lastWinningNumber);
		if (color == Bets.NumberColor.Green)
		{
			numberBg[0].color = bgColor[0];
		}
		else if (color == Bets.NumberColor.Red)
		{
			numberBg[0].color = bgColor[1];
		}
		else
		{
			numberBg[0].color = bgColor[2];
		}
		Vector3 p = new Vector3(objNumber[0].transform.position.x, yPosDefault[0], objNumber[0].transform.position.z);
		objNumber[0].transform.position = p;
		yield return new WaitForSeconds(0.1f);
		if (objNumber[0].activeSelf == false)
		{
			objNumber[0].SetActive(true);
		}
		objNumber[0].transform.DOScale(new Vector3(1.0f, 1.0f, 1.0f), 0.2f).SetEase(easeOpen);

		lastNumberParticles.Play();
		if (PlayerController.Data.sounds)
		{
			AudioSource audio = soundLastNumber.GetComponent<AudioSource>();
			audio.Play();
		}
		yield return null;
	}

	public void InitLastNumbers( bool deleteSaves )
	{
		lastWinningNumber = -1;
		// All four arrays are sized from objNumber, so objNumberValue must have at least as many
		// entries.
		yPosDefault = new float[objNumber.Length];
		numberBg = new Image[objNumber.Length];
		numberValue = new Text[objNumber.Length];
		for (int i = 0; i < objNumber.Length; i++)
		{
			yPosDefault[i] = objNumber[i].transform.position.y;
			numberBg[i] = objNumber[i].GetComponent<Image>();
			numberValue[i] = objNumberValue[i].GetComponent<Text>();
			// Every slot starts hidden; Start and the coroutine reactivate only the slots that
			// hold numbers.
			objNumber[i].SetActive(false);
		}
		bgColor = new Color[objBgColor.Length];
		for (int i = 0; i < objBgColor.Length; i++)
		{
			bgColor[i] = objBgColor[i].GetComponent<Image>().color;
		}

		if (deleteSaves)
		{
			// Clears the stored history: the count is reset to 0, all 20 entries are set to -1,
			// and the result is written with PlayerController.Save.
			PlayerController.Data.lastNumbersCount = 0;
			for (int i = 0; i < LastNumbers.TOTAL_NUMBERS_COUNT; i++)
			{
				PlayerController.Data.lastNumbers[i] = -1;
			}
			PlayerController.Save();
		}

	}
}
