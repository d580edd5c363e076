/*
 * Sweeps a glow through three containers, one unmasked and two masked. With endless set, only the
 * unmasked glow is shown and spun. Otherwise, after START_DELAY ms all glows are set to 185
 * degrees and the right-masked container is shown. As the glows turn, display passes to the
 * unmasked container and then to the left-masked one. After that all three are hidden for DELAY
 * ms.
 */
using UnityEngine;

public class GlowScript : MonoBehaviour
{
	public GameObject objNoMask;
	public GameObject objMaskLeft;
	public GameObject objMaskRight;

	public GameObject glowNoMask;
	public GameObject glowMaskLeft;
	public GameObject glowMaskRight;

	public bool endless;

	private float counter;
	public float speed = 150f;
	public int START_DELAY = 500;
	public int DELAY = 5000;

	void Awake()
	{
	}

	// Use this for initialization
	void Start ()
	{
		if (endless) {
			objNoMask.SetActive (true);
			objMaskLeft.SetActive (false);
			objMaskRight.SetActive (false);
		} else {
			objNoMask.SetActive (false);
			objMaskLeft.SetActive (false);
			objMaskRight.SetActive (false);

			counter = START_DELAY;
		}
	}
	
	// Update is called once per frame
	void Update ()
	{
		if (endless) {
			Rotate ();
		} else {
			if (counter > 0) {
				counter -= Time.deltaTime * 1000;
				if (counter <= 0) {
					glowNoMask.transform.localEulerAngles = new Vector3 (0f, 0f, 185);
					glowMaskLeft.transform.localEulerAngles = new Vector3 (0f, 0f, 185);
					glowMaskRight.transform.localEulerAngles = new Vector3 (0f, 0f, 185);

					objMaskRight.SetActive (true);
				}
			} else {
				Rotate ();

				if (objMaskRight.activeInHierarchy) {
					// Turning about Vector3.back lowers z each frame, so starting from 185 this
					// fires after about 95 degrees. The unmasked phase then passes 0, wraps to
					// 360, and hands over between 270 and 200; the left phase ends once z drops
					// below 90 again.
					if (glowMaskRight.transform.localEulerAngles.z < 90) {
						objNoMask.SetActive (true);
						objMaskRight.SetActive (false);
					}
				} else if (objNoMask.activeInHierarchy) {
					if (glowNoMask.transform.localEulerAngles.z < 270) {
						if (glowNoMask.transform.localEulerAngles.z > 200) {
							objMaskLeft.SetActive (true);
							objNoMask.SetActive (false);
						}
					}
				} else if (objMaskLeft.activeInHierarchy) {
					if (glowMaskLeft.transform.localEulerAngles.z < 90) {
						objMaskLeft.SetActive (false);

						counter = DELAY;
					}
				}
			}
		}
	}

	private void Rotate()
	{
		if (endless) {
			Quaternion newRotation = glowNoMask.transform.localRotation;
			newRotation *= Quaternion.AngleAxis(speed / 50, Vector3.back);
			glowNoMask.transform.localRotation = Quaternion.Slerp(glowNoMask.transform.localRotation, newRotation, 1000f * Time.deltaTime);
		} else {
			Quaternion newRotation = glowNoMask.transform.localRotation;
			newRotation *= Quaternion.AngleAxis (speed / 50, Vector3.back);
			glowNoMask.transform.localRotation = Quaternion.Slerp (glowNoMask.transform.localRotation, newRotation, 1000f * Time.deltaTime);
			// The masked glows ease toward the target built from the unmasked glow, which keeps
			// all three at one angle.
			glowMaskLeft.transform.localRotation = Quaternion.Slerp (glowMaskLeft.transform.localRotation, newRotation, 1000f * Time.deltaTime);
			glowMaskRight.transform.localRotation = Quaternion.Slerp (glowMaskRight.transform.localRotation, newRotation, 1000f * Time.deltaTime);
		}
	}
}
