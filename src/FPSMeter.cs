/*
 * Reports the instantaneous frame rate as the reciprocal of the last frame's duration; a 0.02 s
 * frame gives 50.
 */
using UnityEngine;
using UnityEngine.UI;

public class FPSMeter : MonoBehaviour {

	// Update is called once per frame
	void Update () {
	   
	}

    private static float fps = 0;

    public static float GetFPS()
    {
        fps = 1.0f / Time.deltaTime;

        return fps;
    }

}
