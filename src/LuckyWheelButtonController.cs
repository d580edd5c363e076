/*
 * Forwards spin presses to a PressedBtnSpin method on this GameObject via SendMessage. It shrinks
 * the button to 95% while pressed if it is interactable, and restores full size on release.
 */
using UnityEngine;
using UnityEngine.UI;

public class LuckyWheelButtonController : MonoBehaviour
{
	public GameObject btn;

	// Use this for initialization
	void Start ()
	{
	}
	
	// Update is called once per frame
	void Update ()
	{
	}

	public void PressedBtnLuckySpin()
	{
		this.SendMessage("PressedBtnSpin");
	}

	public void SetBtnPressed()
	{
		if (btn.GetComponent<Button>().interactable) {
			Vector3 buttonScale = new Vector3 (0.95f, 0.95f, 1f);

			btn.transform.localScale = buttonScale;
		}
	}

	public void SetBtnReleased()
	{
		Vector3 buttonScale = new Vector3 (1f, 1f, 1f);

		btn.transform.localScale = buttonScale;
	}
}
