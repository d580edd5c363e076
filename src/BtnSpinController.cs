/*
 * Makes the spin button pulse while its light is off. Each frame, Update raises the light
 * CanvasGroup's alpha towards 0.7 and grows the button, then lowers the alpha to zero and shrinks
 * it back to scale 1. ShowLight stops the pulse at full alpha and maximum scale. HideLight
 * restarts the pulse on the falling half. Awake must fetch the CanvasGroup before Start or
 * InitBtnSpinController reset alpha, scale and direction.
 */
using UnityEngine;

public class BtnSpinController : MonoBehaviour {

	public GameObject objSpin;
	public GameObject objLightCanvasGroup;

	private CanvasGroup canvasGroupLight;

	private bool showLight;
	private bool riseLight = true;
	/// <summary>
	/// The steps apply once per frame with no deltaTime, so speed depends on frame rate. A rise
	/// from 0 to 0.7 alpha takes about 70 frames and grows the scale only to about 1.007, so the
	/// 1.02 cap is normally not reached.
	/// </summary>
	private float COLOR_ALPHA_STEP = 0.01f;
	private float SCALE_STEP = 0.0001f;
	private float MAX_SCALE = 1.02f;
	private float MIN_SCALE = 1.0f;
	private float MAX_ALPHA = 0.7f;

	void Awake() {

		canvasGroupLight = objLightCanvasGroup.GetComponent<CanvasGroup> ();

	}

	void Start() {

		canvasGroupLight.alpha = 0.0f;
		Vector3 newScale = new Vector3 (MIN_SCALE, MIN_SCALE, 1.0f);
		objSpin.transform.localScale = newScale;

		riseLight = true;

		showLight = false;

	}

	void Update () {

		if (!showLight) {
			
			if (riseLight) {
				
				canvasGroupLight.alpha += COLOR_ALPHA_STEP;
				// Clamping before the equality test makes the exact comparison hold even though
				// float steps accumulate.
				if (canvasGroupLight.alpha > MAX_ALPHA) {
					canvasGroupLight.alpha = MAX_ALPHA;
				}
				if (canvasGroupLight.alpha == MAX_ALPHA) {
					riseLight = false;
				}

				Vector3 newScale = new Vector3 (objSpin.transform.localScale.x + SCALE_STEP, objSpin.transform.localScale.y + SCALE_STEP, objSpin.transform.localScale.z);
				if (newScale.x > MAX_SCALE) {
					newScale = new Vector3 (MAX_SCALE, MAX_SCALE, newScale.z);
				}
				objSpin.transform.localScale = newScale;
						
			} else {

				canvasGroupLight.alpha -= COLOR_ALPHA_STEP;
				if (canvasGroupLight.alpha < 0.0f) {
					canvasGroupLight.alpha = 0.0f;
				}
				if (canvasGroupLight.alpha == 0.0f) {
					riseLight = true;
				}

				Vector3 newScale = new Vector3 (objSpin.transform.localScale.x - SCALE_STEP, objSpin.transform.localScale.y - SCALE_STEP, objSpin.transform.localScale.z);
				if (newScale.x < MIN_SCALE) {
					newScale = new Vector3 (MIN_SCALE, MIN_SCALE, newScale.z);
				}
				objSpin.transform.localScale = newScale;

			}

		}

	}

	public void ShowLight () {

		if (!showLight) {
						
			showLight = true;

			canvasGroupLight.alpha = 1.0f;

			Vector3 newScale = new Vector3 (MAX_SCALE, MAX_SCALE, 1.0f);
			objSpin.transform.localScale = newScale;

		}
		
	}

	public void HideLight () {

		if (showLight) {

			showLight = false;

			// Resuming on the falling half fades the light down from the 1.0 alpha that ShowLight
			// set.
			riseLight = false;

		}
		
	}

	public void InitBtnSpinController () {
		canvasGroupLight.alpha = 0.0f;
		Vector3 newScale = new Vector3 (MIN_SCALE, MIN_SCALE, 1.0f);
		objSpin.transform.localScale = newScale;
		riseLight = true;
		
		showLight = false;		
	}
}
