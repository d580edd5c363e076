/*
 * Shows or hides a light object for the statistics button, but only while its Button is
 * interactable.
 */
using UnityEngine;
using UnityEngine.UI;

public class BtnStatisticsScript : MonoBehaviour {

	public GameObject objLight;

	private Button btn;

	void Start () {
	
		btn = gameObject.GetComponent<Button> ();

		objLight.SetActive (false);

	}	

	public void SetActive () {
		if (btn.interactable) {
			objLight.SetActive (true);
		}
	}

	public void SetInactive () {
		if (btn.interactable) {
			objLight.SetActive (false);
		}
	}

}
