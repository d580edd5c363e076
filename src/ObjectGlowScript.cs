/*
 * Sweeps this object along x from startPosition to endPosition as a repeating glow, paused while
 * the tutorial flag is set.
 */
using UnityEngine;
using System.Collections;
using DG.Tweening;

public class ObjectGlowScript : MonoBehaviour {

	public GameObject startPosition;
	public GameObject endPosition;

	float counter;

	float GLOW_DELAY = 3000f;
	float GLOW_DURATION = 0.5f;

	void Awake () {
		DOTween.Init(true, null, null);
	}
	
	void Start () {
		gameObject.transform.localPosition = startPosition.transform.localPosition;
		// counter counts down in milliseconds, so the first sweep comes after 1500 ms and later
		// ones every 3000 ms.
		counter = GLOW_DELAY / 2f;
	}

	void Update () {
		if (!PlayerController.Data.tutorial) {
			if (gameObject.activeInHierarchy) {
				counter -= Time.deltaTime * 1000f;
				if (counter <= 0f) {
					counter = GLOW_DELAY;
					StartCoroutine("GlowAnimation");
				}
			}
		}
	}
	
	IEnumerator GlowAnimation(){
		gameObject.transform.localPosition = startPosition.transform.localPosition;
		yield return new WaitForSeconds(0.1f);
		gameObject.transform.DOLocalMoveX(endPosition.transform.localPosition.x, GLOW_DURATION, false).SetEase(Ease.Flash);
		yield return null;
	}
}
