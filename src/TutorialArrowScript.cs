/*
 * Makes a tutorial arrow bounce in place: after the arrow has been active for DURATION, a
 * coroutine plays one DOTween jump back to its starting local position and restarts itself every
 * DURATION. A Down arrow jumps with positive power and an Up arrow with negative power, so they
 * bounce in opposite directions.
 */
using UnityEngine;
using System.Collections;
using DG.Tweening;

public class TutorialArrowScript : MonoBehaviour {

	private bool jumpEnabled = false;
	private float counter = 0;
	private float DURATION = 0.5f;
	private float JUMP_POWER = 50f;

	private Vector3 defaultLocalPosition;
	public Direction direction = Direction.Down;

	public enum Direction {
		Up,
		Down
	}


	// Use this for initialization
	void Awake() {
		DOTween.Init(true);
	}


	void Start () {
		// Records the home position every jump returns to and resets the delay to 500 ms.
		defaultLocalPosition = gameObject.transform.localPosition;
		StopCoroutine("StartAnimation");
		jumpEnabled = false;
		counter = DURATION * 1000f;

	}
	
	// Update is called once per frame
	void Update () {
		if (gameObject.activeInHierarchy && !jumpEnabled){
			counter -= Time.deltaTime * 1000f;
			if (counter <= 0){
				jumpEnabled = true;
				StartCoroutine("StartAnimation");
			}
		}
	}

	IEnumerator StartAnimation(){
		yield return new WaitForEndOfFrame();

		if (direction == Direction.Down){
			gameObject.transform.DOLocalJump(defaultLocalPosition, JUMP_POWER, 1, DURATION,false); //1 jump
		}else if (direction == Direction.Up){
			gameObject.transform.DOLocalJump(defaultLocalPosition, -JUMP_POWER, 1, DURATION,false); //1 jump
		}

		yield return new WaitForSeconds(DURATION);

		if (direction == Direction.Down || direction == Direction.Up){
			StartCoroutine("StartAnimation");
		}
		yield return null;
	}
}
