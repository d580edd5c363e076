/*
 * Cycles a UI Image through a sprite array, moving on one sprite each time a per-frame countdown
 * runs out, so the pace is set in frames, not seconds.
 */
using UnityEngine;
using UnityEngine.UI;

public class SimpleAnimationScript : MonoBehaviour {

    public Sprite[] sprites;

    //in [0, 1] second
    private int delayInt = 100;    //delayInt based on Update framerate
    public float delay = 0.1f;

    private int counter;
    private int id;

    private Image image;

    // Use this for initialization
    void Start () {
        image = GetComponent<Image>();
        if(delay < 0)
        {
            delay = 0;
        }
        else if(delay > 1)
        {
            delay = 1;
        }

        // A delay of 0.1 gives 10 frames per sprite, which is 0.2 s at a 50 fps rate.
        delayInt = Mathf.RoundToInt(delay * 100);
        counter = delayInt;
	}
	
	// Update is called once per frame
	void Update () {
	    counter--;

        if(counter <= 0)
        {
            counter = delayInt;
            id++;
            if(id >= sprites.Length)
            {
                id = 0;
            }
            image.sprite = sprites[id];
        }

	}
}
