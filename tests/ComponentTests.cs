/*
 * Tests each component alone in a newly loaded scene, then steps frames, optionally holding an
 * input, and checks sprites, colours, material values and static position helpers. Place builds
 * the scene, sets the fields and runs one frame before handing the component back. Frames then
 * moves the game clock forward by a given time.
 */
using System;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>The components made for other objects, run through their public calls on the stand-in engine.</summary>
public class ComponentTests
{
    /// <summary>
    /// The setup runs inside the scene builder, so fields are set before the component sees any
    /// frame. The closure fills in script during LoadScene, and Place returns it after that.
    /// </summary>
    private static T Place<T>(Action<T> setup = null) where T : MonoBehaviour
    {
        T script = null;
        Engine.RegisterScene("Components", () =>
        {
            script = new GameObject(typeof(T).Name).AddComponent<T>();
            setup?.Invoke(script);
        });
        Engine.LoadScene("Components");
        // One frame after loading lets the component run its start-up code before the test calls
        // into it.
        Engine.Frame();
        return script;
    }

    private static void Frames(float seconds, Action input = null)
    {
        // The end time is taken once, and frames run until the clock reaches it. Subtracting 1e-6
        // absorbs float drift: after a 0.5 s wait whose frame times sum to 0.4999999, the loop
        // stops instead of running one extra frame.
        double end = Time.timeAsDouble + seconds;
        while (Time.timeAsDouble < end - 1e-6) Engine.Frame(input);
    }

    /// <summary>
    /// These are two separate instances, so Assert.Same can tell which one an Image shows.
    /// </summary>
    private static readonly Sprite On = new Sprite { name = "on" }, Off = new Sprite { name = "off" };

    private static readonly Color Black = new Color(0f, 0f, 0f, 1f);

    /// <summary>
    /// Turns on label colouring, white when on and Black when off, and attaches a new Text. The
    /// assignment's value is returned, so tests can read the colour from it.
    /// </summary>
    private static Text Label(AnimationBaseScript script)
    {
        script.changeTextColor = true;
        script.onTextRGB = Color.white;
        script.offTextRGB = Black;
        return script.textComponent = new GameObject("label").AddComponent<Text>();
    }

    [Fact]
    public void ItemBlinksEveryIntervalUntilStoppedOff()
    {
        var item = Place<AnimationItemScript>(s => { s.onDefault = On; s.offDefault = Off; s.interval = 0.5f; });
        var image = item.GetComponent<Image>();

        // With an interval of 0.5, the sprite is expected to flip every half second, starting on
        // On.
        item.startAnimation();
        Assert.Same(On, image.sprite);
        Frames(0.5f);
        Assert.Same(Off, image.sprite);
        Frames(0.5f);
        Assert.Same(On, image.sprite);
        // After stopping, the item should come to rest on Off, even though a whole interval
        // passes.
        item.stopAnimation();
        Frames(1f);
        Assert.Same(Off, image.sprite);
    }

    [Fact]
    public void ButtonBlinksTheGivenCountAndStaysOn()
    {
        Text label = null;
        var button = Place<AnimationButtonScript>(s => { s.onDefault = On; s.offDefault = Off; s.interval = 0.5f; s.onPressed = On; label = Label(s); });
        var image = button.GetComponent<Image>();

        // Counted blinking: on, off after 0.5 s, on again after 1 s, and still on 2 s later. It
        // ends lit, and the label follows the on and off colours.
        button.startAnimation(2);
        Assert.Same(On, image.sprite);
        Assert.Equal(Color.white, label.color);
        Frames(0.5f);
        Assert.Same(Off, image.sprite);
        Assert.Equal(Black, label.color);
        Frames(0.5f);
        Assert.Same(On, image.sprite);
        Frames(2f);
        Assert.Same(On, image.sprite);
        Assert.Same(On, button.GetComponent<Button>().spriteState.pressedSprite);
    }

    [Fact]
    public void ButtonFadesItsOverlayAndLabelInAndOutAndEndsCountedBlinkingOff()
    {
        Text label = null;
        var button = Place<AnimationButtonScript>(s =>
        {
            // With fadeTest set, the tests expect the overlay alpha and the label colour to fade,
            // instead of the sprites swapping.
            s.fadeTest = true;
            s.overlayImage = new GameObject("overlay").AddComponent<Image>();
            s.overlayImagePressed = new GameObject("overlayPressed").AddComponent<Image>();
            label = Label(s);
        });
        // The overlay starts transparent, so the fade-in can be measured from zero.
        button.overlayImage.color = new Color(1f, 1f, 1f, 0f);

        button.setNewOnState();
        Frames(0.5f);
        // The ranges allow for easing and frame steps; half a second after turning on, the alpha
        // should be near 0.9.
        Assert.InRange(button.overlayImage.color.a, 0.85f, 0.95f);
        Assert.InRange(label.color.r, 0.95f, 1.05f);
        button.setNewOffState();
        Frames(0.5f);
        Assert.InRange(button.overlayImage.color.a, -0.05f, 0.05f);
        Assert.InRange(label.color.r, -0.05f, 0.05f);

        button.startAnimation(2);
        // Unlike the sprite case, counted blinking with fading ends with the overlay faded out,
        // and it stays out afterwards.
        Frames(2.2f);
        Assert.InRange(button.overlayImage.color.a, -0.05f, 0.05f);
        Frames(0.5f);
        Assert.InRange(button.overlayImage.color.a, -0.05f, 0.05f);
    }

    [Fact]
    public void BlurGrowsWithUpShrinksWithDownAndStaysWithinZeroAndTwenty()
    {
        var blur = Place<BlurControl>();
        var material = blur.GetComponent<Renderer>().material;

        // Holding Up for one second gives about 1, which is a rate of one unit per second.
        Frames(1f, () => Input.HoldButton("Up"));
        Assert.Equal(1f, material.GetFloat("_blurSizeXY"), 2);
        Frames(0.5f, () => Input.HoldButton("Down"));
        Assert.Equal(0.5f, material.GetFloat("_blurSizeXY"), 2);
        // A further second of Down would go below zero, so the value is expected to clamp at
        // exactly 0.
        Frames(1f, () => Input.HoldButton("Down"));
        Assert.Equal(0f, material.GetFloat("_blurSizeXY"));
        // Twenty-one seconds of Up would reach 21, so the value is expected to clamp at 20.
        Frames(21f, () => Input.HoldButton("Up"));
        Assert.Equal(20f, material.GetFloat("_blurSizeXY"));
    }

    [Fact]
    public void InternetCheckPingsTheSetAddressAndReportsIt()
    {
        // This is a static field, so it is set before the component exists and points the ping at
        // the loopback address.
        NetworkTools.PING_ADDRESS = "127.0.0.1";
        int enabled = 0;
        var tools = Place<NetworkTools>(s => s.onInternetEnabled = () => enabled++);
        tools.CheckNetwork();
        // The 2.1 s allows time for the ping result; the callback must fire exactly once.
        Frames(2.1f);
        Assert.True(tools.INTERNET);
        Assert.Equal(1, enabled);
    }

    [Fact]
    public void ButtonsSitOnTheScreenEdgesAndLabelsSlideFromOutside()
    {
        // Camera.main finds the camera by its MainCamera tag, so the scene must tag it.
        Engine.RegisterScene("Camera", () => new GameObject("Main Camera") { tag = "MainCamera" }.AddComponent<Camera>());
        Engine.LoadScene("Camera");
        var camera = Camera.main;
        // On each side, the out position lies beyond the in position, and the two in positions sit
        // either side of zero.
        Assert.True(Controls.GetLeftOutPosX(camera) < Controls.GetLeftInPosX(camera));
        Assert.True(Controls.GetLeftInPosX(camera) < 0f && Controls.GetRightInPosX(camera) > 0f);
        Assert.True(Controls.GetRightInPosX(camera) < Controls.GetRightOutPosX(camera));
        Assert.Equal(-2f * Screen.width, FloatingLabel.GetLeftPosX());
        Assert.Equal(0f, FloatingLabel.GetCenterPosX());
        Assert.Equal(2f * Screen.width, FloatingLabel.GetRightPosX());
    }
}
