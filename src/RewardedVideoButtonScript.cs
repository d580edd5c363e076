/*
 * Animates a button by cycling its Image through sprites, and forwards presses to the game object
 * as a RewardedVideo message.
 */
using UnityEngine;
using UnityEngine.UI;

public class RewardedVideoButtonScript : MonoBehaviour
{
    public GameObject game;

    public Sprite[] sprites;

    private int counter;
    private int delayInt = 100;

    public float delay = 0.1f;

    private int id;
    private Image image;

    private bool highlighted;

    void Start()
    {
        image = GetComponent<Image>();

        if (delay < 0)
        {
            delay = 0.0f;
        }
        else if (delay > 1)
        {
            delay = 1.0f;
        }

        // Delay is clamped to 0–1 and turned into a frame count. For example, 0.1 gives 10 frames
        // per sprite, and 0 changes the sprite every frame.
        delayInt = Mathf.RoundToInt(delay * 100.0f);
        counter = delayInt;
    }

    void Update()
    {
        if (highlighted == true) { return; }

        counter--;
        if (counter <= 0)
        {
            counter = delayInt;

            id++;
            if (id >= sprites.Length)
            {
                id = 0;
            }
            image.sprite = sprites[id];
        }
    }

    public void PressedBtnRewardedVideo()
    {
        game.SendMessage("RewardedVideo");
    }

    /// <summary>
    /// Shows the first sprite and freezes the cycle. id is kept, so after StopHighlight the cycle
    /// resumes from the sprite that follows the earlier one.
    /// </summary>
    public void Highlight()
    {
        image.sprite = sprites[0];
        highlighted = true;
    }

    public void StopHighlight()
    {
        highlighted = false;
    }
}
