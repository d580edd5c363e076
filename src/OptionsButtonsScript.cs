/*
 * Sets this button's CanvasGroup alpha by copying one of two template labels: the active one while
 * highlighted or while its content is shown, the inactive one otherwise.
 */
using UnityEngine;

public class OptionsButtonsScript : MonoBehaviour {

	public GameObject content;

	CanvasGroup canvasGroup;

	public GameObject labelActive;
	public GameObject labelInactive;
	CanvasGroup canvasGroupLabelActive;
	CanvasGroup canvasGroupLabelInactive;

	void Awake (){
		canvasGroup = gameObject.GetComponent<CanvasGroup>();
		canvasGroupLabelActive	= labelActive.GetComponent<CanvasGroup>();
		canvasGroupLabelInactive = labelInactive.GetComponent<CanvasGroup>();
	}

	void Start (){
		if (content.activeInHierarchy) {
			canvasGroup.alpha = canvasGroupLabelActive.alpha;
		}
		else{
			canvasGroup.alpha = canvasGroupLabelInactive.alpha;
		}
	}

	public void StartHighlight () {
		canvasGroup.alpha = canvasGroupLabelActive.alpha;
	}

	/// <summary>
	/// Leaving the highlight falls back to the same choice Start makes, so a button whose content
	/// is open stays bright.
	/// </summary>
	public void StopHighlight () {
		if (content.activeInHierarchy) {
			canvasGroup.alpha = canvasGroupLabelActive.alpha;
		}
		else{
			canvasGroup.alpha = canvasGroupLabelInactive.alpha;
		}
	}
}
