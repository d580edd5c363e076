/*
 * Makes an item blink by swapping its image between on and off sprites, and optionally its text
 * colour, every interval seconds while a coroutine runs.
 */
using UnityEngine;
using System.Collections;
using SmartLocalization;
using DG.Tweening;

public class AnimationItemScript : AnimationBaseScript
{
    public override void Start()
	{
		base.Start();

    }
    void Update()
    {
    }

	public override void startAnimation()
	{
		if (!isAnimating)
		{
			isAnimating = true;
			// The coroutine is started by name so that StopCoroutine with the same string can end
			// it, and the isAnimating guard keeps a second copy from starting.
			StartCoroutine ("startBlinking");
		}
	}

	public override void stopAnimation()
	{
		if (isAnimating)
		{
			isAnimating = false;
			StopCoroutine ("startBlinking");
			// Stopping always leaves the item in its off state.
			if (on)
			{
				setOffState();
			}
		}
	}

	IEnumerator startBlinking()
	{
		while (true)
		{
			if (on)
			{
				setOffState();
			}
			else
			{
				setOnState();
			}

			yield return new WaitForSeconds(interval);
		}
	}
		
	public override void setOnState()
	{
		if (changeTextColor)
		{
			textComponent.color = onTextRGB;
		}
			
		image.sprite = onDefault;
		on = true;
	}
		
	public override void setOffState()
	{
		if (changeTextColor)
		{
			textComponent.color = offTextRGB;
		}

		image.sprite = offDefault;
		on = false;
	}
}
