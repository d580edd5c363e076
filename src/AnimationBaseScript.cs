/*
 * Base of the blinking button and item scripts: the on and off looks (sprites and text colours),
 * the blink interval, and the state the subclasses switch.
 */
using UnityEngine;
using UnityEngine.UI;

public abstract class AnimationBaseScript : MonoBehaviour
{
    public Sprite onDefault, offDefault;
    public Text textComponent;
    public bool changeTextColor;
    public Color onTextRGB = Color.white;
    public Color offTextRGB = Color.white;
    public float interval = 0.5f;

    protected Image image;
    protected bool on;
    protected bool isAnimating;

    public virtual void Start()
    {
        image = GetComponent<Image>();
    }

    public abstract void startAnimation();
    public abstract void stopAnimation();
    public abstract void setOnState();
    public abstract void setOffState();
}
