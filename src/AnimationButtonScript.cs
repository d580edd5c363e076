/*
 * Switches a UI button between an on and an off look in one of two ways: at once, by swapping the
 * base sprite and the button's pressed-sprite state, or, with fadeTest, by also running a
 * coroutine that ramps both overlays' alpha and steps the label colour. The blinking coroutine
 * flips the look every interval seconds and, given a count, ends through stopAnimation(bool).
 * startBlinking is always started by name, so StopCoroutine with that name can halt it. The
 * pointer handlers must run as down/up pairs to put the label back where it was.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using DG.Tweening;

public class AnimationButtonScript : AnimationBaseScript {
    
    public Sprite onPressed,offPressed;
    private Button button;
    /// <summary>
    /// Cached states that setOnState and setOffState assign to the button; SpriteState is a struct,
    /// so later edits reach the button only on the next assignment.
    /// </summary>
    private SpriteState pressedSpriteOn;
    private SpriteState pressedSpriteOff;
    /// <summary>
    /// Both overlays must be assigned whenever fadeTest or the pointer handlers are used, because
    /// fade and those handlers read them unchecked.
    /// </summary>
    public Image overlayImage;
	public Image overlayImagePressed;
    private RectTransform textComponentRect;
    public float OnclickTextDeltaX, OnclickTextDeltaY;
    public bool fadeTest;
    /// <summary>
    /// Swaps which of onTextRGB and offTextRGB the setters apply and which one a fade starts from.
    /// </summary>
    public bool reverseColorBehaviour;
    /// <summary>
    /// The running fade; it is started from an enumerator, so only this handle can stop it.
    /// </summary>
    private Coroutine fadeCoroutine;
    
	
    /// <summary>
    /// The overlay visibility reset runs only when both overlays exist; if either is missing, both
    /// enabled flags stay as they were.
    /// </summary>
    public override void Start()
    {
        base.Start();
        button = GetComponent<Button>();
        if( textComponent != null )
        {
            textComponentRect = textComponent.GetComponent<RectTransform>();
        }
        pressedSpriteOn = new SpriteState();
        pressedSpriteOn.pressedSprite = onPressed;
        pressedSpriteOff = new SpriteState();
        pressedSpriteOff.pressedSprite = offPressed;
        if(overlayImage != null && overlayImagePressed != null)
        {
            overlayImage.enabled = true;
            overlayImagePressed.enabled = false;
        }
    }

	#region public methods

    /// <summary>
    /// Resets to off first, then blinks with no limit, because startBlinking treats -1 as endless.
    /// </summary>
    public override void startAnimation()
    {
        stopAnimation();
        StartCoroutine("startBlinking", -1);
    }

    /// <summary>
    /// Leaves the button off; the off setter runs only when on is true, but with fadeTest an off
    /// fade is started in either case.
    /// </summary>
    public override void stopAnimation()
    {
        StopCoroutine("startBlinking");
        StopCoroutine("fade");
        if(on)
        {
            if( fadeTest )
            {
                setNewOffState();
            }else{
                setOffState();
            }
        }
        if(fadeTest)
        {
            setNewOffState();
        }
    }

    /// <summary>
    /// The parameter hides the inherited on field. Blinking stops; with fadeTest the argument is
    /// ignored and the button fades off, otherwise the requested look is set at once.
    /// </summary>
    public void stopAnimation( bool on )
    {
        StopCoroutine("startBlinking");
        if(fadeTest)
        {
            StopCoroutine("fade");
            setNewOffState();

        }else{
            if( !on )
            {
                if( fadeTest )
                {
                    setNewOffState();
                }else{
                    setOffState();
                }
            }else{
                if( fadeTest )
                {
                    setNewOnState();
                }else{
                    setOnState();
                }
            }
        }
    }

    public void startAnimation( int numOfBlinkTimes )
    {
        StartCoroutine("startBlinking", numOfBlinkTimes);
    }

	#endregion public methods

	#region private methods

    private IEnumerator startBlinking(int numOfBlinkTimes)
    {
        int blinkCounter = 0;
        while(true)
        {
            if(on)
            {
                if( fadeTest )
                {
                    setNewOffState();
                }else{
                    setOffState();
                }
            }else{
                if( fadeTest )
                {
                    setNewOnState();
                }else{
                    setOnState();
                }
            }

            // Example with a count of 2: the look toggles at counter 0, 1 and 2, and at 2
            // stopAnimation(true) is called. This halts the coroutine at its next yield and leaves
            // the button on, or fading off with fadeTest, so count + 1 toggles happen.
            if(numOfBlinkTimes != -1)
            {
                if(numOfBlinkTimes == blinkCounter)
                {
                    
                    stopAnimation(true);
                }
            }
            blinkCounter++;
            yield return new WaitForSeconds( interval );
        }
    }

    public void setNewOnState()
    {
        if( fadeCoroutine != null ) StopCoroutine( fadeCoroutine );
        fadeCoroutine = StartCoroutine( fade(true, 0.3f, 0.9f, 0.0f ));
    }

    public void setNewOffState()
    {
        if( fadeCoroutine != null ) StopCoroutine( fadeCoroutine );
        fadeCoroutine = StartCoroutine( fade(false, 0.3f, 0.9f, 0.0f) );
    }

    private IEnumerator fade( bool fadeIn, float time, float maxVal, float minVal )
    {
        // The step count comes from the physics timestep: with fixedDeltaTime 0.02 and time 0.3,
        // Frames is about 15, so the loop makes about 16 passes, one per rendered frame.
        float Frames = time / Time.fixedDeltaTime;
        float currVal = overlayImage.color.a;
        // One alpha step serves both directions, so with Frames 15 the fade moves 0.9 / 15 = 0.06
        // per pass whether it goes up or down.
        float diff = maxVal / Frames;
        // Example with on.r 1, off.r 0.4 and Frames 15: diffR is 0.04, so a reversed fade-in
        // starts at 1 and subtracts 0.04 per pass, showing 0.4 on the last pass. Without
        // reverseColorBehaviour the start and end swap, so the step is negated.
        float sign = reverseColorBehaviour ? 1f : -1f;
        float diffR = sign * Mathf.Abs(onTextRGB.r - offTextRGB.r) / Frames;
        float diffG = sign * Mathf.Abs(onTextRGB.g - offTextRGB.g) / Frames;
        float diffB = sign * Mathf.Abs(onTextRGB.b - offTextRGB.b) / Frames;
        Color currTextRGB;
        // The start colour is off for a fade-in and on for a fade-out, or the other way round when
        // reverseColorBehaviour is set.
        if(!reverseColorBehaviour)
        {
            currTextRGB = fadeIn == true ? offTextRGB : onTextRGB;
        }
        else
        {
            currTextRGB = fadeIn == true ? onTextRGB : offTextRGB;
        }
        for(int i = 0; i <= Frames; i++)
        {
            overlayImage.color = new Color(1f,1f,1f,currVal);
            overlayImagePressed.color = new Color(1f,1f,1f,currVal);
            if(changeTextColor)
            {
                textComponent.color = currTextRGB;
            }

            // This only changes the cached struct; the button shows that sprite once setOnState
            // assigns the struct to it.
            pressedSpriteOn.pressedSprite = overlayImagePressed.sprite;
            if(fadeIn)
            {
                // The clamp applies only after alpha passes the limit, so one pass can show a
                // value just beyond maxVal before it is set to maxVal.
                if( currVal < maxVal )
                {
                    currVal += diff;
                }else{
                    currVal = maxVal;
                }
                if( changeTextColor )
                {
                    if(onTextRGB.r > offTextRGB.r)
                    {
                        currTextRGB.r -= diffR;
                    }else{
                        currTextRGB.r += diffR;
                    }

                    if(onTextRGB.g > offTextRGB.g)
                    {
                        currTextRGB.g -= diffG;
                    }else{
                        currTextRGB.g += diffG;
                    }

                    if(onTextRGB.b > offTextRGB.b)
                    {
                        currTextRGB.b -= diffB;
                    }else{
                        currTextRGB.b += diffB;
                    }
                }
            }else{
                if( currVal > minVal )
                {
                    currVal -= diff;
                }else{
                    currVal = minVal;
                }
                if( changeTextColor )
                {
                    if(onTextRGB.r > offTextRGB.r)
                    {
                        currTextRGB.r += diffR;
                    }else{
                        currTextRGB.r -= diffR;
                    }

                    if(onTextRGB.g > offTextRGB.g)
                    {
                        currTextRGB.g += diffG;
                    }else{
                        currTextRGB.g -= diffG;
                    }

                    if(onTextRGB.b > offTextRGB.b)
                    {
                        currTextRGB.b += diffB;
                    }else{
                        currTextRGB.b -= diffB;
                    }
                }
            }
            yield return new WaitForEndOfFrame();
        }
        // on changes only after the last pass, so startBlinking still sees the earlier state while
        // a fade runs.
        if( fadeIn)
        {
            on = true;
        }else{
             on = false;
        }
    }
	#endregion private methods
    /// <summary>
    /// Shows the pressed overlay and moves the label by minus the deltas; fadePointerUp undoes both
    /// steps.
    /// </summary>
    public void fadePointerDown()
    {
        overlayImage.enabled = false;
        overlayImagePressed.enabled = true;
        if( textComponent != null )
        {
            textComponentRect.localPosition = new Vector2( textComponentRect.localPosition.x - OnclickTextDeltaX, textComponentRect.localPosition.y - OnclickTextDeltaY );
        }
    }

	public void fadePointerUp()
	{
		overlayImage.enabled = true;
		overlayImagePressed.enabled = false;
        if( textComponent != null )
        {
            textComponentRect.localPosition = new Vector2( textComponentRect.localPosition.x + OnclickTextDeltaX, textComponentRect.localPosition.y + OnclickTextDeltaY );
        }
	}


    /// <summary>
    /// Image and button are looked up here if not yet cached, so this works before Start. With
    /// fadeTest, an on fade also starts after the instant change.
    /// </summary>
    public override void setOnState()
    {
        if(changeTextColor && textComponent != null)
        {
            if(!reverseColorBehaviour)
            {
                textComponent.color = onTextRGB;
            }
            else
            {
                textComponent.color = offTextRGB;
            }
        }
        if(image == null)
        {
            image = GetComponent<Image>();
        }
        image.sprite = onDefault;
        if( button == null )
        {
            button = GetComponent<Button>();
        }
        button.spriteState = pressedSpriteOn;
        on = true;
        if( fadeTest )
        {
            setNewOnState();
        }
    }

    public override void setOffState()
    {
        if(changeTextColor && textComponent != null)
        {
            if(!reverseColorBehaviour)
            {
                textComponent.color = offTextRGB;
            }
            else
            {
                textComponent.color = onTextRGB;
            }
        }
        if(image == null)
        {
            image = GetComponent<Image>();
        }
        image.sprite = offDefault;
        if( button == null )
        {
            button = GetComponent<Button>();
        }
        button.spriteState = pressedSpriteOff;
        on = false;
        if( fadeTest )
        {
            setNewOffState();
        }
    }
}
