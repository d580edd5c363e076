/*
 * Runs a first-play tutorial as a step machine on PlayerController.Data.tutorialStep. When the
 * tutorial flag is set, Start resets the step and player data, hides every overlay and starts the
 * Tutorial coroutine. That coroutine moves step 0 to 1 after a second and places highlight copies
 * of the buttons for steps 1 and 4. Each frame Update reacts to the current step: it keeps those
 * copies on the real buttons, dims chip-list entries, shows the red board position, and at step 7
 * ends the tutorial and saves. This class only writes steps 0, 1 and 8; it reads the others.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/**************************************************
 * TutorialScript class
 * ================================================
 * 
 * Description: This class provides visual indications
 * when the player starts the game for the first time.
 **************************************************/
public class TutorialScript : MonoBehaviour {
    /**
    * PUBLIC/INSPECTOR PROPERTIES
    **/
    // Shadow black background
    public GameObject shadow;

    // Main chips button
    public GameObject btnChips;
    // Main spin button
    public GameObject btnSpin;

    // New chips button
    public GameObject btnChipsNew;
    // New spin button
    public GameObject btnSpinNew;

    // Chips list
    public GameObject chipsListStaticLights;
    // Chips list contents
    public GameObject[] chipsListContent;

    // Board position red scaled
    public GameObject positionRed;

    // Table chip with red boxes
    public GameObject chipInLayout;

    // Arrows
    public GameObject arrowBtnChips;
    public GameObject arrowChipsList;
    public GameObject arrowPositionRed;
    public GameObject arrowBtnSpin;

    /**
    * PRIVATE PROPERTIES
    **/
    // Buttons and their position
    private float arrowBtnChipsShiftY = 1.2f;
    /// <summary>
    /// Vertical offsets that put each arrow above its button: 1.2 for chips and 1.5 for spin.
    /// </summary>
    private float arrowBtnSpinShiftY = 1.5f;
    /// <summary>
    /// Image components in the same order as chipsListContent, filled in Awake; each entry needs an
    /// Image.
    /// </summary>
    private Image[] imageChipsListContent;

    // Counter and delay
    private float DELAY = 0.5f * 1000f;
    /// <summary>
    /// Counts down in milliseconds from DELAY (500) in Update and is reset at each Tutorial run.
    /// </summary>
    private float counter;

    // Boolean
    private bool deactivateChipsInChipsList = true;

    /**
    * AWAKE
    **/
    void Awake()
    {
        imageChipsListContent = new Image[chipsListContent.Length];
        for (int i = 0; i < chipsListContent.Length; i++)
        {
            imageChipsListContent[i] = chipsListContent[i].GetComponent<Image>();
        }
    }

    /**
    * START
    **/
    void Start()
    {
        // First time game
        if (PlayerController.Data.tutorial)
        {
            // Reset
            PlayerController.Data.tutorialStep = 0;
            // The step is zeroed before the player data reset, so the tutorial always starts from
            // step 0.
            PlayerController.resetPlayerData(true);

            // Counter
            this.counter = DELAY;

            // Deactivate arrows
            arrowBtnChips.SetActive(false);
            arrowChipsList.SetActive(false);
            arrowPositionRed.SetActive(false);
            arrowBtnSpin.SetActive(false);

            // Deactivate images
            shadow.SetActive(false);
            btnChipsNew.SetActive(false);
            chipsListStaticLights.SetActive(false);
            positionRed.SetActive(false);
            chipInLayout.SetActive(false);
            btnSpinNew.SetActive(false);

            deactivateChipsInChipsList = true;

            // Started by name so the step branches below can restart it the same way.
            StartCoroutine("Tutorial");
        }
    }

    /**
    * UPDATE
    **/
    void Update()
    {
        // Time
        if (PlayerController.Data.tutorialStep == 1)
        {
            // The copy and arrow snap only when the real chips button is 1 unit or more away
            // vertically. Example: real y 2.0 and copy y 0.8 differ by 1.2, so the copy moves to
            // 2.0 and the arrow to 3.2. A 0.5 drift is left alone.
            if (btnChipsNew.transform.position.y != btnChips.transform.position.y)
            {
                if (btnChipsNew.transform.position.y - btnChips.transform.position.y >= 1f || btnChips.transform.position.y - btnChipsNew.transform.position.y >= 1f)
                {
                    Vector3 newPosition = new Vector3(btnChips.transform.position.x, btnChips.transform.position.y, btnChips.transform.position.z);
                    btnChipsNew.transform.position = newPosition;
                    newPosition = new Vector3(btnChipsNew.transform.position.x, btnChipsNew.transform.position.y + arrowBtnChipsShiftY, btnChipsNew.transform.position.z);
                    arrowBtnChips.transform.position = newPosition;
                }
            }
        }
        else if (PlayerController.Data.tutorialStep == 2)
        {
            // Runs once. Index 2 is made fully opaque and every other entry 30% opaque; then the
            // arrow moves to the list and the chips highlight is hidden.
            if (deactivateChipsInChipsList)
            {
                deactivateChipsInChipsList = false;

                for (int i = 0; i < imageChipsListContent.Length; i++)
                {
                    if (i == 2)
                    {
                        Color color = new Color(imageChipsListContent[i].color.r, imageChipsListContent[i].color.g, imageChipsListContent[i].color.b, 1f);
                        imageChipsListContent[i].color = color;
                    }
                    else
                    {
                        Color color = new Color(imageChipsListContent[i].color.r, imageChipsListContent[i].color.g, imageChipsListContent[i].color.b, 0.3f);
                        imageChipsListContent[i].color = color;
                    }
                }

                arrowChipsList.SetActive(true);
                btnChipsNew.SetActive(false);
                arrowBtnChips.SetActive(false);
            }
        }
        else if (PlayerController.Data.tutorialStep == 3)
        {
            // An inactive positionRed acts as the run-once guard for step 3.
            if (!positionRed.activeInHierarchy)
            {
                positionRed.SetActive(true);
                arrowPositionRed.SetActive(true);

                arrowChipsList.SetActive(false);

                chipsListStaticLights.SetActive(true);
            }
        }
        else if (PlayerController.Data.tutorialStep == 4)
        {
            // Same snapping as step 1, using the spin button and the 1.5 shift.
            if (btnSpinNew.transform.position.y != btnSpin.transform.position.y)
            {
                if (btnSpinNew.transform.position.y - btnSpin.transform.position.y >= 1f || btnSpin.transform.position.y - btnSpinNew.transform.position.y >= 1f)
                {
                    Vector3 newPosition = new Vector3(btnSpin.transform.position.x, btnSpin.transform.position.y, btnSpin.transform.position.z);
                    btnSpinNew.transform.position = newPosition;
                    newPosition = new Vector3(btnSpinNew.transform.position.x, btnSpinNew.transform.position.y + arrowBtnSpinShiftY, btnSpinNew.transform.position.z);
                    arrowBtnSpin.transform.position = newPosition;
                }
            }

            // positionRed is still active only on the first step-4 frame after step 3. This branch
            // turns it off and restarts Tutorial, which places the spin highlight. If step 4
            // follows without step 3, positionRed is inactive and the spin highlight never
            // appears.
            if (positionRed.activeInHierarchy)
            {
                positionRed.SetActive(false);
                chipInLayout.SetActive(false);
                arrowPositionRed.SetActive(false);

                StartCoroutine("Tutorial");
            }
        }
        else if (PlayerController.Data.tutorialStep == 5)
        {
            // Step 5 hides the spin highlight once; step 6 has no branch.
            if (btnSpinNew.activeInHierarchy)
            {
                btnSpinNew.SetActive(false);
                arrowBtnSpin.SetActive(false);
            }
        }
        else if (PlayerController.Data.tutorialStep == 7)
        {
            // Moving to step 8 and clearing the flag runs this once; after the save, Start skips
            // the tutorial in later scenes.
            PlayerController.Data.tutorialStep = 8;
            PlayerController.Data.tutorial = false;
            PlayerController.Save();
        }

        if (this.counter > 0)
        {
            this.counter -= Time.deltaTime * 1000;
        }
    }

    /**
    * CORROUTINE - TUTORIAL
    **/
    private IEnumerator Tutorial()
    {
        // Each run resets the counter, acts on the current step and ends. Step 0 waits one second,
        // sets step 1 and starts a fresh run, which shows the chips highlight.
        this.counter = DELAY;
        if (PlayerController.Data.tutorialStep == 0)
        {
            yield return new WaitForSeconds(1f);
            PlayerController.Data.tutorialStep = 1;
            StartCoroutine("Tutorial");
        }
        else if (PlayerController.Data.tutorialStep == 1)
        {
            shadow.SetActive(true);

            // The copy is placed on the real chips button and the arrow 1.2 above it, before both
            // are shown.
            Vector3 newPosition = new Vector3(btnChips.transform.position.x, btnChips.transform.position.y, btnChips.transform.position.z);
            btnChipsNew.transform.position = newPosition;
            newPosition = new Vector3(btnChipsNew.transform.position.x, btnChipsNew.transform.position.y + arrowBtnChipsShiftY, btnChipsNew.transform.position.z);
            arrowBtnChips.transform.position = newPosition;

            btnChipsNew.SetActive(true);
            arrowBtnChips.SetActive(true);
        }
        else if (PlayerController.Data.tutorialStep == 4)
        {
            Vector3 newPosition = new Vector3(btnSpin.transform.position.x, btnSpin.transform.position.y, btnSpin.transform.position.z);
            btnSpinNew.transform.position = newPosition;
            newPosition = new Vector3(btnSpinNew.transform.position.x, btnSpinNew.transform.position.y + arrowBtnSpinShiftY, btnSpinNew.transform.position.z);
            arrowBtnSpin.transform.position = newPosition;

            btnSpinNew.SetActive(true);
            arrowBtnSpin.SetActive(true);
        }

        yield return null;
    }
}
