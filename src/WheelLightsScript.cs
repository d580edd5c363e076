/*
 * Makes the wheel's ring of lights blink. Every 150 ms each light swaps between a small and a big
 * sprite, with neighbours always opposite.
 */
using UnityEngine;
using UnityEngine.UI;

public class WheelLightsScript : MonoBehaviour
{
    public UnityEngine.U2D.SpriteAtlas  atlasWheelLights;
    public GameObject[]                 lights;

    /// <summary>
    /// Filled in Awake with the same indices as lights.
    /// </summary>
    private Image[]                     imagesLights;
    private Sprite                      spriteLightSmall, spriteLightBig;

    private float counter;
	private int step;
    private float DELAY = 150;


	void Awake()
    {
        imagesLights = new Image[lights.Length];
        for (int i = 0; i < lights.Length; i++)
        {
            imagesLights[i] = lights[i].GetComponent<Image>();
        }
        spriteLightSmall = atlasWheelLights.GetSprite("lucky_wheell_light_small");
        spriteLightBig = atlasWheelLights.GetSprite("lucky_wheell_light_big");
    }


	// Use this for initialization
	void Start ()
    {
        for (int i = 0; i < lights.Length; i++)
        {
            // Start puts the small sprite on even indices and the big sprite on odd ones.
            if (i % 2 == 0)
            {
                imagesLights[i].sprite = spriteLightSmall;
            }
            else
            {
                imagesLights[i].sprite = spriteLightBig;
            }
        }

        step = 0;
    }
	
	// Update is called once per frame
	void Update ()
    {
        // The counter starts at 0, so the first Update swaps at once; after that it counts down
        // DELAY milliseconds.
        counter -= Time.deltaTime * 1000;

        if (counter <= 0)
        {
            counter = DELAY;

            ChangeLights();
        }
    }

    void ChangeLights()
    {
        // step flips between 0 and 1, and lights whose index parity equals step become small. The
        // first call sets step to 1, so the even lights become big and the odd lights become
        // small, which swaps every light.
        if (step == 0)
        {
            step = 1;
        }
        else
        {
            step = 0;
        }

        for (int i = 0; i < lights.Length; i++)
        {
            if (i % 2 == step)
            {
                imagesLights[i].sprite = spriteLightSmall;
            }
            else
            {
                imagesLights[i].sprite = spriteLightBig;
            }
        }
    }
}
