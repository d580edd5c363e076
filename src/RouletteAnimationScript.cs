/*
 * Animates a roulette spin: the wheel and its cross turn at a steady speed while the ball orbits
 * on an outer ring, slows, drops inward with a small bounce, then locks onto a pocket whose number
 * becomes the winning number. InitAllRouletteParameters resets everything before a spin. After
 * that, while GameController reports a spin, Update steps a spin-phase machine (max speed, ball
 * slowing, wait before dialog, min speed) and a separate ball-radius machine, then positions the
 * wheel, ball and rolling sound each frame. Results go out through SendMessage to other components
 * on the same GameObject: the winning number once found, the dialog request, and finally
 * evaluation and winning positions.
 */
using UnityEngine;

public class RouletteAnimationScript : MonoBehaviour
{

	public GameObject roulette;
	public GameObject rouletteCross;
	public GameObject ball;

	public GameObject soundBall;
	public GameObject soundBallDrop;

	private AudioSource audioSourceBall;

	private Quaternion targetRotationRoulette;

	private float zRotationRouletteCurrentSpeed;
	private float zRotationBallCurrentSpeed;

	private float zRotationBallSpeedMin;


	private float ballCurrentRadius;
	private float ballCurrentAngle;

	/// <summary>
	/// Angle of each pocket relative to the wheel, indexed like ROULETTE_NUMBERS; filled in Start
	/// and wrapped into about -3.14..3.14 radians.
	/// </summary>
	private float[] zRotationRouletteNumberAngle;

	/// <summary>
	/// Countdown in milliseconds for the current spin phase; it is static, so every instance of
	/// this script shares it.
	/// </summary>
	private static float rotationTime = 0;
	/// <summary>
	/// Limit that StopRouletteRotation compares against; set together with rotationTime when a
	/// phase starts.
	/// </summary>
	private static float rotationStopTime;

	private bool playingAudioBall;

	/// <summary>
	/// Static, so IsRouletteRotating and every instance read the same phase.
	/// </summary>
	static private RouletteSpinState currentRouletteSpinState;
	private BallRadiusState currentBallRadiusState;

	public enum RouletteSpinState
	{
		StateMaxSpeeds,
		StateBallSlowsDown,
		StateBeforeWinDialog,
		StateMinSpeeds
	}

	public enum BallRadiusState
	{
		StateMax,
		StateToMin,
		StateToFinalBeforeCheckpoint,
		StateToCheckpoint,
		StateToFinal,
		StateFinal
	}


	private float zRotationRouletteSpeedMax = 150;
	private float zRotationBallSpeedMax = 100;

	private float zRotationBallStep = 1;

	private float ballRadiusMax = 450;
	private float ballRadiusMin = 195;
	private float ballRadiusFinal = 235;
	private float ballRadiusCheckpoint = 215;
	private float ballRadiusStep = 1;
	private float ballCurrentShiftToCenterSpeed = 1;

	private float ballRotationStep = 0.017444f;

	/// <summary>
	/// Ball angle relative to the wheel once it has landed; -1000 marks that no pocket is locked
	/// yet.
	/// </summary>
	private float pomBallAngle = -1000;
	private float zRotationRouletteNumberItemInRad = 0.1697297f;

	private int rotationTimeMin = 2000;
	private int rotationTimeMax = 3000;
	private bool clockwiseRotation = true;

	private int winningNumber = -1;

	private int TOTAL_ROULETTE_NUMBERS = 37;


	/// <summary>
	/// Maps a pocket index, as used for zRotationRouletteNumberAngle, to the number printed on that
	/// pocket.
	/// </summary>
	int[] ROULETTE_NUMBERS = new int[] {0, 26,  3, 35, 12, 28,  7, 29, 18, 22,  9, 31, 14, 20,  1, 33, 16, 24,  5, 
			10, 23 , 8, 30, 11, 36, 13, 27,  6, 34, 17, 25,  2, 21,  4, 19, 15, 32};



	//do zvukov
	private float oldPitchBall = 1f;


	void Start () {
		// Pocket i sits at i times the per-pocket angle; past 3.14 it is shifted down by 6.28 to
		// match the wrapped range used in RotateBall, e.g. i = 19 gives 3.2249, stored as -3.0551.
		zRotationRouletteNumberAngle = new float[TOTAL_ROULETTE_NUMBERS];
		for (int i = 0; i < zRotationRouletteNumberAngle.Length; i++) {
			zRotationRouletteNumberAngle[i] = (float)i * zRotationRouletteNumberItemInRad;
			if (zRotationRouletteNumberAngle[i] > 3.14){
				zRotationRouletteNumberAngle[i] -= 6.28f;
			}
		}
		audioSourceBall = soundBall.GetComponent<AudioSource> ();
	}



	void Update () {
		// While paused the rolling sound is stopped and nothing advances, so countdowns and motion
		// resume where they were.
		if (GameController.paused){
			if (audioSourceBall.isPlaying){
				audioSourceBall.Stop();
			}
			return;
		}

		if (GameController.IsRouletteSpins()){
			if (currentRouletteSpinState == RouletteSpinState.StateMaxSpeeds){
				// The max-speed phase lasts the random 2000–2999 ms set in
				// InitAllRouletteParameters, or less if StopRouletteRotation zeroes it.
				rotationTime -= Time.deltaTime*1000;
				if (rotationTime <= 0){
					SetRouletteSpinState(RouletteSpinState.StateBallSlowsDown);

				}
				// Clears any winning number left from the previous spin on every frame of this
				// phase, so detection starts fresh.
				InitWinningNumber();

			}else if (currentRouletteSpinState == RouletteSpinState.StateBallSlowsDown){
				// The ball loses one speed unit per frame until it reaches zRotationBallSpeedMin;
				// the clamp makes the equality check below fire once per spin.
				if (zRotationBallCurrentSpeed != zRotationBallSpeedMin){
					zRotationBallCurrentSpeed -= zRotationBallStep;
					if (zRotationBallCurrentSpeed < zRotationBallSpeedMin){
						zRotationBallCurrentSpeed = zRotationBallSpeedMin;
					}
					if (zRotationBallCurrentSpeed == zRotationBallSpeedMin){
						// Stops the rolling sound; PlaySoundBall reads this flag.
						playingAudioBall = false;
						// Lower frame rates get a longer wait before the dialog, e.g. 15 FPS gives
						// 2000 ms and anything above 30 FPS gives 1500 ms.
						float currentFPS = FPSMeter.GetFPS();
						rotationTime = 1500;
						if (currentFPS <= 5f){
							rotationTime = 3000;
						}else if (currentFPS <= 10f){
							rotationTime = 2500;
						}else if (currentFPS <= 20f){
							rotationTime = 2000;
						}else if (currentFPS <= 30f){
							rotationTime = 1750;
						}
						rotationStopTime = rotationTime;

						SetRouletteSpinState(RouletteSpinState.StateBeforeWinDialog);

						//zvuk
						if (PlayerController.Data.sounds){
							AudioSource audioSourceBallDrop = soundBallDrop.GetComponent<AudioSource> ();
							audioSourceBallDrop.Play();
						}

					}
				}
				// Starts the ball's inward drift as soon as it begins slowing; the guard only
				// avoids setting the same state again.
				if (currentBallRadiusState != BallRadiusState.StateToMin){
					SetBallRadiusState(BallRadiusState.StateToMin);
				}

			}else if (currentRouletteSpinState == RouletteSpinState.StateBeforeWinDialog){
				rotationTime -= Time.deltaTime*1000;
				// The dialog cannot open until RotateBall has locked a pocket; if none is locked
				// yet, the wait is extended by another 1000 ms and checked again.
				if (rotationTime <= 0){
					if (winningNumber == -1){
						//skok v rotacii este nebol detekovany
						rotationTime = 1000;
					}else{
						// 4500 ms of slow spinning follow, starting with the winning-number
						// dialog; AfterCloseDialog can cut this to 1000 ms.
						rotationTime = 4500;
						rotationStopTime = rotationTime;

						SetRouletteSpinState(RouletteSpinState.StateMinSpeeds);
						OpenWinningNumberDialog();
					}
				}
			}else if (currentRouletteSpinState == RouletteSpinState.StateMinSpeeds){
				rotationTime -= Time.deltaTime*1000;
				// When the last countdown ends, other components on this GameObject are told to
				// switch to evaluation and to mark the winning positions.
				if (rotationTime <= 0){
					SendMessage("SetGameStateEvaluation");
					SendMessage("SetWinningPositions", winningNumber);
				}
			}

			// Motion and sound are updated after the phase logic on every spinning frame, in all
			// four phases.
			RotateRoullete(zRotationRouletteCurrentSpeed);
			RotateBall(zRotationBallCurrentSpeed);
			UpdateBallRadius();
			PlaySoundBall();
		}
	}


	/// <summary>
	/// Moves the ball's orbit radius through its states: in to ballRadiusMin, out to
	/// ballRadiusFinal, in to ballRadiusCheckpoint, then out to ballRadiusFinal again, which gives
	/// a bounce before StateFinal. Each step clamps to its target so the exact equality checks that
	/// switch states are met. Example with the shift speed already at 10: 235 steps to 225 and 215
	/// (StateToFinal), then 225 and 235 (StateFinal).
	/// </summary>
	private void UpdateBallRadius(){
		if (currentBallRadiusState == BallRadiusState.StateToMin){
			if (ballCurrentRadius != ballRadiusMin){
				// While the ball is still slowing, the shift speed is left as is (1 after
				// InitAllRouletteParameters); in later phases it grows by one per frame up to 10.
				if (currentRouletteSpinState == RouletteSpinState.StateBallSlowsDown){
					ballCurrentRadius -= ballRadiusStep * ballCurrentShiftToCenterSpeed;
				}else{
					if (ballCurrentShiftToCenterSpeed < 10){
						ballCurrentShiftToCenterSpeed ++;
					}
					ballCurrentRadius -= ballRadiusStep * ballCurrentShiftToCenterSpeed;
				}
				if (ballCurrentRadius < ballRadiusMin){
					ballCurrentRadius = ballRadiusMin;
				}
				if (ballCurrentRadius == ballRadiusMin){
					SetBallRadiusState(BallRadiusState.StateToFinalBeforeCheckpoint);
				}
			}

		}else if (currentBallRadiusState == BallRadiusState.StateToFinalBeforeCheckpoint || currentBallRadiusState == BallRadiusState.StateToFinal){
			if (ballCurrentRadius != ballRadiusFinal){
				if (ballCurrentShiftToCenterSpeed < 10){
					ballCurrentShiftToCenterSpeed ++;
				}
				ballCurrentRadius += ballRadiusStep * ballCurrentShiftToCenterSpeed;
				if (ballCurrentRadius > ballRadiusFinal){
					ballCurrentRadius = ballRadiusFinal;
				}
				if (ballCurrentRadius == ballRadiusFinal){
					if (currentBallRadiusState == BallRadiusState.StateToFinalBeforeCheckpoint){
						SetBallRadiusState(BallRadiusState.StateToCheckpoint);
					}else{
						SetBallRadiusState(BallRadiusState.StateFinal);
					}
				}
			}
		
		}else if (currentBallRadiusState == BallRadiusState.StateToCheckpoint){
			if (ballCurrentRadius != ballRadiusCheckpoint){
				// The dip to the checkpoint always moves a fixed 10 steps per frame.
				ballCurrentRadius -= ballRadiusStep * 10f;
				if (ballCurrentRadius < ballRadiusCheckpoint){
					ballCurrentRadius = ballRadiusCheckpoint;
				}
				if (ballCurrentRadius == ballRadiusCheckpoint){
					SetBallRadiusState(BallRadiusState.StateToFinal);				
				}
			}
		}
	}


	/// <summary>
	/// Converts a radius in wheel units to world units by dividing by a screen-dependent divisor:
	/// 192 over the width/height ratio, truncated after adding 0.1. At 1920x1080 the ratio 1.7778
	/// gives 108, so ballRadiusMax 450 becomes about 4.17.
	/// </summary>
	private float GetBallNewRadius(float radius){
		float width = (float)Screen.width;
		float height = (float)Screen.height;
		float screenRatio = width / height;
		float maxViewRatioSize = 192f;
		float rightDimension = maxViewRatioSize / screenRatio;
		int roundedDimension = (int)(rightDimension + 0.1f);

		return radius / (float)roundedDimension;
	}

	/// <summary>
	/// Adds a quarter turn in radians, so angle 0 gives cos = 0 and sin = 1 and puts the ball
	/// straight above the wheel centre.
	/// </summary>
	private float GetBallNewAngle(float angle){
		return angle + 1.5707964f; //vo formate Radius.
	}

	/// <summary>
	/// Advances the target by step/50 degrees per frame (3 degrees at the maximum speed of 150)
	/// about the axis for the current direction. Quaternion.Slerp clamps its factor to 1, so with
	/// 1000 * deltaTime the wheel and cross reach the target on any frame longer than a
	/// millisecond.
	/// </summary>
	private void RotateRoullete(float step){
		if (clockwiseRotation == false){
			targetRotationRoulette *= Quaternion.AngleAxis(step/50f,Vector3.forward);
		}else{
			targetRotationRoulette *= Quaternion.AngleAxis(step/50f,Vector3.back);
		}
		roulette.transform.rotation = Quaternion.Slerp(roulette.transform.rotation, targetRotationRoulette, 1000 * Time.deltaTime);
		rouletteCross.transform.rotation = Quaternion.Slerp(rouletteCross.transform.rotation, targetRotationRoulette, 1000 * Time.deltaTime);
	}

	private void RotateBall(float step){

		float newBallAngle = 0;
		if (currentBallRadiusState == BallRadiusState.StateFinal){ // ak je gulicka v hracom poli rulety
			
			// The relative angle is computed once: the ball's orbit angle minus the wheel's
			// current z rotation, wrapped into about -3.14..3.14 to match the pocket table.
			if (pomBallAngle == -1000){
				pomBallAngle = (ballCurrentAngle - roulette.transform.rotation.eulerAngles.z * Mathf.Deg2Rad);
				if (pomBallAngle > 3.14f){
					pomBallAngle -= 6.28f;
				}else if (pomBallAngle < -3.14f){
					pomBallAngle += 6.28f;
				}

				float currentFPS = FPSMeter.GetFPS();
				// The capture window around each pocket angle widens as the frame rate falls, e.g.
				// 8 FPS uses 0.10 radians.
				float tolerance = 0.085f;
				if (currentFPS <= 5f){
					tolerance = 0.15f;
				}else if (currentFPS <= 10f){
					tolerance = 0.10f;
				}else if (currentFPS <= 20f){
					tolerance = 0.095f;
				}else if (currentFPS <= 30f){
					tolerance = 0.09f;
				}

				int enteredWinningIndex = -1;
				// The first pocket within tolerance wins and the ball snaps onto its exact angle;
				// in tutorial mode only red pockets are accepted, so a tutorial spin can only land
				// on red.
				for (int i = 0; i < zRotationRouletteNumberAngle.Length; i++){
					if (pomBallAngle >= zRotationRouletteNumberAngle[i]-tolerance && pomBallAngle <= zRotationRouletteNumberAngle[i]+tolerance){
						if (PlayerController.Data.tutorial){
							if (Bets.GetNumberColor(ROULETTE_NUMBERS[i]) == Bets.NumberColor.Red){
								pomBallAngle = zRotationRouletteNumberAngle[i];
								enteredWinningIndex = i;
								break;
							}
						}else{
							pomBallAngle = zRotationRouletteNumberAngle[i];
							enteredWinningIndex = i;
							break;
						}
					}
				}

				if (enteredWinningIndex != -1){
					//nasiel som vyherne, vstupujem tu len raz a tym nastavujem vyherne cislo
					SetWinningNumber(enteredWinningIndex);

				}else{
					//nenasiel uhol pre vyherne ciflo, musim hladat
					pomBallAngle = -1000;
				}
				
			}

			// Adding the wheel's rotation back makes a locked ball turn with the wheel.
			newBallAngle = GetBallNewAngle(pomBallAngle + roulette.transform.rotation.eulerAngles.z * Mathf.Deg2Rad);

		}else{ // ak je gulicka v cakacom kruhu rulety
			// On the outer ring the angle moves by step times a tenth of ballRotationStep, with
			// the sign set by the spin direction, then wraps.
			if (!clockwiseRotation){
				ballCurrentAngle -= (ballRotationStep / 10f ) * step;
			}else{
				ballCurrentAngle += (ballRotationStep / 10f ) * step;
			}
			if (ballCurrentAngle > 3.14f){
				ballCurrentAngle -= 6.28f;
			}else if (ballCurrentAngle < -3.14f){
				ballCurrentAngle += 6.28f;
			}
			newBallAngle = GetBallNewAngle(ballCurrentAngle);
		}

		// Places the ball on a circle around the wheel's position and keeps the ball's own z.
		float newBallRadius = GetBallNewRadius(ballCurrentRadius);
		ball.transform.position = new Vector3( roulette.transform.position.x + Mathf.Cos(newBallAngle) * newBallRadius, 
			roulette.transform.position.y + Mathf.Sin(newBallAngle) * newBallRadius, 
			ball.transform.position.z);

	}

	/// <summary>
	/// Only the first detection in a spin counts, and InitWinningNumber re-arms it. Sends the
	/// number to sibling components and moves tutorial step 5 on to 6.
	/// </summary>
	private void SetWinningNumber(int id){
		if (winningNumber == -1){
			winningNumber = ROULETTE_NUMBERS[id];
			SendMessage("GameSetWinningNumber",winningNumber);

			//tutorial
			if (PlayerController.Data.tutorial && PlayerController.Data.tutorialStep == 5){
				PlayerController.Data.tutorialStep = 6; //VYBRANE CISLO POD GULICKOU
			}
		}
	}

	private void OpenWinningNumberDialog(){
		SendMessage("SetDialogWinningNumber",winningNumber);
	}


	private void InitWinningNumber(){
		if (winningNumber != -1){
			winningNumber = -1;
		}
	}



	/// <summary>
	/// True only during the max-speed phase.
	/// </summary>
	public bool IsRouletteRotating(){
		if (currentRouletteSpinState == RouletteSpinState.StateMaxSpeeds){
			return true;
		}else{
			return false;
		}
	}

	/// <summary>
	/// Skips the rest of the max-speed phase by zeroing the countdown, but only once it has fallen
	/// below rotationStopTime, 500 ms into the spin. Example: a start at 2400 sets the limit to
	/// 1900; a request with 2100 left is ignored, one with 1800 left makes the next Update move to
	/// StateBallSlowsDown.
	/// </summary>
	public void StopRouletteRotation(){
		if (currentRouletteSpinState == RouletteSpinState.StateMaxSpeeds){
			if (rotationTime > 0 && rotationTime < rotationStopTime){
				rotationTime = 0;
			}
		}
	}

	/// <summary>
	/// Once the dialog closes, the slow-spin phase ends 1000 ms later instead of running out its
	/// 4500 ms.
	/// </summary>
	public void AfterCloseDialog(){
		if (currentRouletteSpinState == RouletteSpinState.StateMinSpeeds){
			rotationTime = 1000;
			rotationStopTime = rotationTime;
		}
	}


	/// <summary>
	/// Must run before each spin: it flips the spin direction, resets both state machines, speeds
	/// and radius, and draws a random max-speed duration of 2000–2999 ms, since Random.Range with
	/// ints excludes the maximum.
	/// </summary>
	public void InitAllRouletteParameters(){
		//zmena smeru vrtenie rulety
		clockwiseRotation = !clockwiseRotation;

		currentRouletteSpinState = RouletteSpinState.StateMaxSpeeds;
		currentBallRadiusState = BallRadiusState.StateMax;

		// Starts the target from the wheel's current rotation so the new spin continues without a
		// jump.
		targetRotationRoulette = roulette.transform.rotation;

		rotationTime = Random.Range(rotationTimeMin, rotationTimeMax);
		// Stop requests are honoured only after the first 500 ms.
		rotationStopTime = rotationTime - 500;

		zRotationRouletteCurrentSpeed = zRotationRouletteSpeedMax;
		zRotationBallCurrentSpeed = zRotationBallSpeedMax;
		ballCurrentShiftToCenterSpeed = 1;

		ballCurrentRadius = ballRadiusMax;
		ballCurrentAngle = 0;
		pomBallAngle = -1000;
		// Puts the ball at the top of the outer ring at once.
		float newBallRadius = GetBallNewRadius(ballCurrentRadius);
		float newBallAngle = GetBallNewAngle(ballCurrentAngle);

		ball.transform.position = new Vector3( roulette.transform.position.x + Mathf.Cos(newBallAngle) * newBallRadius, 
			roulette.transform.position.y + Mathf.Sin(newBallAngle) * newBallRadius, 
			ball.transform.position.z);

		//zvuk
		playingAudioBall = true;

		InitWinningNumber();

	}

	public void SetBallRadiusState(BallRadiusState state){
		currentBallRadiusState = state;
	}

	public void SetRouletteSpinState(RouletteSpinState state){
		currentRouletteSpinState = state;
	}


	//---------zvuky
	public void PlaySoundBall(){
		// Acts only when sounds are enabled; the loop plays from InitAllRouletteParameters until
		// the ball reaches minimum speed.
		if (PlayerController.Data.sounds){
			if (playingAudioBall == true){
				if (audioSourceBall.isPlaying == false){
					audioSourceBall.Play();
				}
				SetAudioSpeedBall();
			}else{
				if (audioSourceBall.isPlaying == true){
					audioSourceBall.Stop();
				}
			}

		}
	}

	/// <summary>
	/// Maps ball speed linearly onto a pitch of 0.5–1, e.g. speed 50 of 100 gives 50/100/2 + 0.5 =
	/// 0.75, and writes the AudioSource only when the value has changed.
	/// </summary>
	private void SetAudioSpeedBall(){
		float newPitch = 1f;
		newPitch = (zRotationBallCurrentSpeed / zRotationBallSpeedMax / 2f) + 0.5f; //0,5 - 1
		if (newPitch < 0.5f){
			newPitch = 0.5f;
		}else if (newPitch > 1f){
			newPitch = 1f;
		}
		if (newPitch != oldPitchBall){
			audioSourceBall.pitch = newPitch;
		}
		oldPitchBall = newPitch;
	}

}
