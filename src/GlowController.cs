/*
 * Shows a rotating glow behind a content image. With endless set, the glow is always on and
 * spinning. Otherwise it runs a cycle: wait START_DELAY ms, then show the glow from zero rotation
 * with the content transparent. The content fades in while it is at or below the center object's
 * height, and fading switches to fade-out once the content is both below and left of the center.
 * During fade-out, once the content passes right of the center, the glow is hidden and the wait
 * restarts with DELAY ms.
 */
using UnityEngine;
using UnityEngine.UI;

public class GlowController:MonoBehaviour
{
    public GameObject objGlow;
    public GameObject content;
    public GameObject center;
    public bool endless;

    private float counter;
    private Image imageContent;

    private Color col;
    private float opacityStep;
	
	public float speed = 150f;
    public int START_DELAY = 500;
    public int DELAY = 5000;

	private bool opacityRaise = true;

	void Awake()
	{
		imageContent = content.GetComponent<Image>();
	}

    // Use this for initialization
    void Start()
    {
        if (endless)
        {
            objGlow.SetActive(true);
        }
        else
        {
            objGlow.SetActive(false);

            counter = START_DELAY;

			col = new Color (1f, 1f, 1f, 0);
			imageContent.color = col;

			opacityRaise = true;
            // With the default speed of 150 this is 0.015, and it is applied times 3.5, giving
            // 0.0525 alpha per frame, so a full fade takes about 20 frames; the step is floored at
            // 0.001.
            opacityStep = speed / 10000;
            if (opacityStep < 0.001f)
            {
                opacityStep = 0.001f;
            }
        }
    }

    // Update is called once per frame
    void Update()
    {
        if (endless)
        {
            Rotate();
        }
        else
        {
            if (counter > 0)
            {
                // deltaTime is in seconds, so multiplying by 1000 keeps the counter in
                // milliseconds like the delay fields.
                counter -= Time.deltaTime * 1000;
                if (counter <= 0)
                {
					col = new Color(1f, 1f, 1f, 0);
                    imageContent.color = col;
					opacityRaise = true;

                    objGlow.transform.localEulerAngles = new Vector3(0f, 0f, 0f);

                    objGlow.SetActive(true);
                }
            }
            else
            {
                Rotate();

                if (!opacityRaise)
                {
                    if (content.transform.position.x > center.transform.position.x)
                    {
                        objGlow.SetActive(false);

                        counter = DELAY;
                    }
                }
            }
        }
    }

    private void Rotate()
    {
        Quaternion newRotation = objGlow.transform.localRotation;
        // The turn is speed/50 degrees per frame (3 at speed 150) and is not scaled by frame time;
        // Slerp clamps its factor to 1, so the glow lands on the new rotation whenever a frame
        // lasts 1 ms or more.
        newRotation *= Quaternion.AngleAxis(speed / 50, Vector3.back);
        objGlow.transform.localRotation = Quaternion.Slerp(objGlow.transform.localRotation, newRotation, 1000f * Time.deltaTime);
        if (!endless)
        {
            float currOp = col.a;
            if (opacityRaise)
            {
                if (currOp < 1)
                {
                    if (content.transform.position.y <= center.transform.position.y)
                    {
                        currOp += opacityStep * 3.5f;
                    }
                    if (currOp > 1f)
                    {
                        currOp = 1f;
                    }
                }
                if (content.transform.position.y < center.transform.position.y && content.transform.position.x < center.transform.position.x)
                {
                        opacityRaise = false;
				}
            }
            else
            {
                if (currOp > 0)
                {
                    if (content.transform.position.y >= center.transform.position.y)
                    {
                        currOp -= opacityStep * 3.5f;
                    }
                    if (currOp < 0)
                    {
                        currOp = 0;
                    }
                }
            }

			col = new Color(1f, 1f, 1f, currOp);
			imageContent.color = col;
        }
    }
}
