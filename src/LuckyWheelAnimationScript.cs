/*
 * Animates a 16-segment prize wheel while LuckyWheelController's state is Spin. The wheel speeds
 * up for a random time, then slows, and halts when its target angle is within one degree of a
 * segment; in probability mode that segment must hold a pre-drawn prize. Speed also drives the
 * indicator ticking and the spin sound's pitch. On halting, the prize is stored, a shine flashes,
 * the controller moves to AfterSpin, and OpenDialogWin is sent with the value.
 */
using UnityEngine;
using System.Collections;

public class LuckyWheelAnimationScript : MonoBehaviour
{
	public GameObject luckyWheel;
	public GameObject soundLuckyWheel;
	public GameObject wheelNumberShine;
	public GameObject wheelNumberShine1;

	private CanvasGroup canvasGroupNumberShine;

	private AudioSource audioSourceLuckyWheel;

	private Quaternion targetRotation;
	private float zRotationCurrentSpeed;
	private float ROTATION_SPEED_MAX = 1000;
	/// <summary>
	/// This field is never assigned, so it keeps the float default of 0, and a speed at this value
	/// means the wheel is at rest.
	/// </summary>
	private float ROTATION_SPEED_MIN;
	private float ROTATION_STEP = 25;
	/// <summary>
	/// Each segment spans 360 / 16 degrees, so segment i sits at i*22.5 degrees; for example, index
	/// 4 (1500) is at 90.
	/// </summary>
	private float ROTATION_ITEM_STEP = 22.5f;
	private float[] zRotationNumberAngle;
	private float rotationTime;
	private int rotationTimeMin = 2500;
	private int rotationTimeMax = 4000;
	private int winningNumber = -1;
	private bool stoppedRotation;
	private bool playingAudio;

	private int TOTAL_LUCKY_WHEEL_NUMBERS = 16;
	/// <summary>
	/// Holds each segment's value by index; the second half repeats the first, so every prize
	/// appears on two opposite segments.
	/// </summary>
	private int[] LUCKY_WHEEL_NUMBER = {2000,800,3000,400,1500,200,5000,1000,2000,800,3000,400,1500,200,5000,1000};

	private LuckyWheelController luckyWheelController;

	private bool movingIndicator;
	private int indicatorSteps;
	public GameObject indicator;
	public GameObject soundShine;
	private float INDICATOR_MAX_ANGLE = 55f;
	private int INDICATOR_MAX_STEPS = 20;

	public bool numbersProbabilityEnabled = true;
	private int lastExpectedNumber = -1;
	private int expectedNumber = -1;

	private float oldPitch = 1f;

	void Awake()
	{
		canvasGroupNumberShine = wheelNumberShine1.GetComponent<CanvasGroup>();
	}

	// Use this for initialization
	void Start ()
	{
		indicator.transform.localEulerAngles = new Vector3 (0f, 0f, 0f);

		luckyWheelController = GetComponent<LuckyWheelController>();

		// targetRotation accumulates the intended angle. The wheel's transform follows it, and the
		// stop checks read this value rather than the transform.
		targetRotation = luckyWheel.transform.rotation;
		zRotationCurrentSpeed = 0;
		rotationTime = Random.Range(rotationTimeMin, rotationTimeMax);
		stoppedRotation = false;

		zRotationNumberAngle = new float[TOTAL_LUCKY_WHEEL_NUMBERS];
		for (int i=0; i<zRotationNumberAngle.Length; i++)
		{
			zRotationNumberAngle[i] = i*ROTATION_ITEM_STEP;
		}

		audioSourceLuckyWheel = soundLuckyWheel.GetComponent<AudioSource>();
		if(!PlayerController.Data.sounds)
		{
		  AudioSource audioSourceLuckySpin = GetComponent<AudioSource>();
		  audioSourceLuckySpin.Stop();
		}
	}
	
	// Update is called once per frame
	void Update ()
    {
        bool spinning = LuckyWheelController.currentState == LuckyWheelController.LuckySpinState.Spin;
        if (!spinning)
        {
            if (playingAudio)
            {
                playingAudio = false;
            }
        }
        else
        {
            if (!stoppedRotation)
            {
                rotationTime -= Time.deltaTime * 1000;
                if (rotationTime <= 0)
                {
                    stoppedRotation = true;
                }

                if (zRotationCurrentSpeed != ROTATION_SPEED_MAX)
                {
                    // Speed climbs by 25 per frame, so full speed 1000 (20 degrees a frame) is
                    // reached after 40 frames.
                    zRotationCurrentSpeed += ROTATION_STEP;
                    if (zRotationCurrentSpeed > ROTATION_SPEED_MAX)
                    {
                        zRotationCurrentSpeed = ROTATION_SPEED_MAX;
                    }
                }

                RotateWheel(zRotationCurrentSpeed);
            }
            else
            {
                if (zRotationCurrentSpeed != ROTATION_SPEED_MIN)
                {
                    if (numbersProbabilityEnabled)
                    {
                        // Above 250 the speed falls by 12.5 a frame. From 250 it drops by 1 a
                        // frame down to 100, and the wheel then creeps at 2 degrees a frame until
                        // a matching segment enters the window.
                        if (zRotationCurrentSpeed <= (ROTATION_SPEED_MAX / 4))
                        {
                            if (zRotationCurrentSpeed > (ROTATION_SPEED_MAX / 10))
                            {
                                zRotationCurrentSpeed--;
                            }

                            Vector3 eulerAngles = targetRotation.eulerAngles;
                            for (int j = 0; j < zRotationNumberAngle.Length; j++)
                            {
                                // The window is plus or minus 1 degree around a segment angle; for
                                // example, a target z of 89.4 matches index 4 at 90.
                                if (eulerAngles.z >= (zRotationNumberAngle[j] - 1.0) && eulerAngles.z <= (zRotationNumberAngle[j] + 1.0))
                                {
                                    // Only a segment whose value equals the prize drawn in
                                    // SetExpectedNumber stops the wheel, and whichever of its two
                                    // segments comes first ends the spin.
                                    if (LUCKY_WHEEL_NUMBER[j] == expectedNumber)
                                    {
                                        SetStateAfterSpin(j);

                                        zRotationCurrentSpeed = ROTATION_SPEED_MIN;
                                        break;
                                    }
                                }
                            }
                        }
                        else
                        {
                            zRotationCurrentSpeed -= ROTATION_STEP / 2;
                        }
                    }
                    else
                    {
                        // Without a drawn prize, the wheel slows by 6.25 a frame above 50, then by
                        // 1 a frame, and stops at the first segment inside the window.
                        if (zRotationCurrentSpeed <= (ROTATION_SPEED_MAX / 20))
                        {
                            zRotationCurrentSpeed--;

                            Vector3 eulerAngles = targetRotation.eulerAngles;
                            for (int k = 0; k < zRotationNumberAngle.Length; k++)
                            {
                                if (eulerAngles.z >= (zRotationNumberAngle[k] - 1.0) && eulerAngles.z <= (zRotationNumberAngle[k] + 1.0))
                                {
                                    SetStateAfterSpin(k);
                                    zRotationCurrentSpeed = ROTATION_SPEED_MIN;
                                    break;
                                }
                            }
                        }
                        else
                        {
                            zRotationCurrentSpeed -= ROTATION_STEP / 4;
                        }
                    }

                    if (zRotationCurrentSpeed < ROTATION_SPEED_MIN)
                    {
                        zRotationCurrentSpeed = ROTATION_SPEED_MIN;
                    }

                    RotateWheel(zRotationCurrentSpeed);
                }
            }

            if (!playingAudio)
            {
                playingAudio = true;
            }
        }

        // The flag makes the indicator loop start once when the wheel moves and be cancelled once
        // when it halts, rather than every frame.
        if (zRotationCurrentSpeed > ROTATION_SPEED_MIN)
        {
            if (!movingIndicator)
            {
                movingIndicator = true;
                StartIndicator();
            }
        }
        else
        {
            if (movingIndicator)
            {
                movingIndicator = false;

                StopCoroutine("IndicatorAnimation");
                StartCoroutine("StopIndicatorAnimation");
            }
        }

        PlayLuckyWheelSound();
    }

	private void RotateWheel(float step)
	{
		// Each call turns the target by step/50 degrees about Vector3.back, unscaled by frame
		// time; Slerp clamps 1000*deltaTime to 1 for any frame of 1 ms or more, so the wheel lands
		// on the target.
		targetRotation *= Quaternion.AngleAxis(step / 50, Vector3.back);
		luckyWheel.transform.rotation = Quaternion.Slerp(luckyWheel.transform.rotation, targetRotation, 1000.0f * Time.deltaTime);
	}

	private void StartIndicator()
	{
		StartCoroutine("IndicatorAnimation");
	}

	IEnumerator IndicatorAnimation()
	{
		Vector3 rot = new Vector3(0f, 0f, INDICATOR_MAX_ANGLE);
		indicator.transform.localEulerAngles = rot;

		yield return new WaitForSeconds(0.01f);

		float oneStepAngle = INDICATOR_MAX_ANGLE / INDICATOR_MAX_STEPS;

		// The indicator swings back from 55 degrees in 2.75-degree ticks every 0.01 s, using 20
		// minus the rounded speed/50 ticks. At speed 1000 that gives 0 ticks, raised to 1; at
		// speed 100 it gives 18 ticks, ending at 5.5 degrees.
		int speedStep = (int)(ROTATION_SPEED_MAX/INDICATOR_MAX_STEPS);
		float pomSpeed = (zRotationCurrentSpeed/speedStep) + 0.5f;
		indicatorSteps = INDICATOR_MAX_STEPS - (int)pomSpeed;

		if (indicatorSteps < 1)
		{
			indicatorSteps = 1;
		}
		
		float zRotation = indicator.transform.localEulerAngles.z;
		for (int i=0; i<indicatorSteps; i++)
		{
			zRotation -= oneStepAngle;

			rot = new Vector3(0f, 0f, zRotation);
			indicator.transform.localEulerAngles = rot;

			yield return new WaitForSeconds(0.01f);
		}		

		// The coroutine restarts itself by name, so StopCoroutine with the same string in Update
		// ends the chain.
		StartCoroutine("IndicatorAnimation");

		yield return null;
	}

	IEnumerator StopIndicatorAnimation()
	{
		yield return new WaitForSeconds (0.01f);

		indicator.transform.localEulerAngles = new Vector3(0f, 0f, 0f);

		yield return null;
	}

	private void SetStateAfterSpin(int numberId)
	{
		winningNumber = LUCKY_WHEEL_NUMBER [numberId];

		Vector3 rot = new Vector3(0f, 0f, 0f);
		wheelNumberShine.transform.localEulerAngles = rot;

		StartCoroutine("OpenDialogWinAnimation");
	}

	IEnumerator OpenDialogWinAnimation()
	{
		yield return new WaitForEndOfFrame ();
		yield return new WaitForSeconds (0.3f);
		// The shine flashes at 0.75 alpha twice, 0.3 s apart, with the sound on the first flash
		// only.
		canvasGroupNumberShine.alpha = 0.75f;
		PlaySoundShine();
		yield return new WaitForSeconds (0.3f);
		canvasGroupNumberShine.alpha = 0f;
		yield return new WaitForSeconds (0.3f);
		canvasGroupNumberShine.alpha = 0.75f;
		yield return new WaitForSeconds (0.3f);
		canvasGroupNumberShine.alpha = 0f;

		yield return new WaitForSeconds (0.6f);

		luckyWheelController.SetGameState (LuckyWheelController.LuckySpinState.AfterSpin);
		// SendMessage passes the winning value to any OpenDialogWin method on components of this
		// GameObject.
		this.SendMessage ("OpenDialogWin", winningNumber);

		yield return null;
	}

	public bool IsStoppedLuckyWheelRotation()
	{
		return stoppedRotation;
	}

	public void StopLuckyWheelRotation()
	{
		// A manual stop only takes effect above two thirds of full speed, about 666.7.
		if (zRotationCurrentSpeed > (ROTATION_SPEED_MAX - (ROTATION_SPEED_MAX / 3)))
		{
			stoppedRotation = true;
		}
	}

	public void PlayLuckyWheelSound()
	{
		if(!PlayerController.Data.sounds)
		  return;

		if (playingAudio)
		{
			if (!audioSourceLuckyWheel.isPlaying)
			{
				// Pitch exceeds 0.1 whenever speed is above zero, so the sound plays while the
				// wheel moves and stops at rest.
				if (audioSourceLuckyWheel.pitch > 0.1f)
				{
					audioSourceLuckyWheel.Play();
				}
			}
			else
			{
				if (audioSourceLuckyWheel.pitch <= 0.1f)
				{
					audioSourceLuckyWheel.Stop();
				}
			}

			SetAudioSpeed();
		}
		else
		{
			if (audioSourceLuckyWheel.isPlaying)
			{
				audioSourceLuckyWheel.Stop();
			}
		}
	}

	private void SetAudioSpeed()
	{
		float pitch = 1;

		// Pitch is speed/1000 plus 0.1, clamped to 0 to 1; for example, speed 500 gives 0.6, and
		// speed 1000 gives 1.1, clamped to 1.
		pitch = (zRotationCurrentSpeed / ROTATION_SPEED_MAX) + 0.1f;

		if (pitch < 0f)
		{
			pitch = 0f;
		}
		else if (pitch > 1f)
		{
			pitch = 1f;
		}

		if (pitch != oldPitch)
		{
			audioSourceLuckyWheel.pitch = pitch;
		}

		oldPitch = pitch;
	}

	public void PrepareLuckyWheelRotation()
	{
		stoppedRotation = false;

		rotationTime = Random.Range(rotationTimeMin, rotationTimeMax);

		// In probability mode the stop check compares against expectedNumber, so the draw must
		// happen here before the wheel slows; while it is still -1, no segment matches.
		if (numbersProbabilityEnabled)
		{
			SetExpectedNumber();
		}
	}

	private void SetExpectedNumber()
	{
		do
		{
			// Over 0 to 99 the odds are 200 5%, 400 10%, 800 15%, 1000 20%, 1500 30%, 2000 10%,
			// 3000 5%, and 5000 5%. The loop redraws until the prize differs from the previous
			// spin's.
			int random = Random.Range (0, 100);
			if (random < 5)
			{
				expectedNumber = 200;
			}
			else if (random < 15)
			{
				expectedNumber = 400;
			}
			else if (random < 30)
			{
				expectedNumber = 800;
			}
			else if (random < 50)
			{
				expectedNumber = 1000;
			}
			else if (random < 80)
			{
				expectedNumber = 1500;
			}
			else if (random < 90)
			{
				expectedNumber = 2000;
			}
			else if (random < 95)
			{
				expectedNumber = 3000;
			}
			else
			{
				expectedNumber = 5000;
			}
		}
		while (expectedNumber == lastExpectedNumber);

		lastExpectedNumber = expectedNumber;
	}

	public void PlaySoundShine()
	{
		if(!PlayerController.Data.sounds)
		  return;
			
		AudioSource audioSourceShine = soundShine.GetComponent<AudioSource>();
		audioSourceShine.Play();
	}
}
