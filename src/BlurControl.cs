/*
 * Lets the player change a blur amount on this object's material with the Up and Down input
 * buttons. The value is kept within 0 to 20 and shown on screen.
 */
using UnityEngine;

public class BlurControl:MonoBehaviour
{
    private float value;

    // Use this for initialization
    void Start()
    {
        value = 0;
        transform.GetComponent<Renderer>().material.SetFloat("_blurSizeXY", value);
    }

    // Update is called once per frame
    void Update()
    {
        if (Input.GetButton("Up"))
        {
            // Holding Up raises the value by one unit per second of play.
            value += Time.deltaTime;
            if (value > 20)
            {
                value = 20;
            }
            transform.GetComponent<Renderer>().material.SetFloat("_blurSizeXY", value);
        }
        else if (Input.GetButton("Down"))
        {
            // Holding Down lowers it by one unit per second, and anything below zero is clamped to
            // 0.
            value = (value - Time.deltaTime) % 20;
            if (value < 0)
            {
                value = 0;
            }
            transform.GetComponent<Renderer>().material.SetFloat("_blurSizeXY", value);
        }
    }

    void OnGUI()
    {
        GUI.TextArea(new Rect(10, 10, 200, 50), "Press the 'Up' and 'Down' arrows \nto interact with the blur plane\nCurrent value: " + value);
    }
}
