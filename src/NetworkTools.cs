/*
 * Polls connectivity by pinging PING_ADDRESS and fires onInternetEnabled or onInternetDisabled
 * when the result differs from the stored INTERNET flag. StartNetworkAndTimeCheck runs
 * NetworkCheck as an endless loop, and CheckNetwork runs the same test once through NetworkCheck2.
 * The static PAUSE flag, set by PauseNetworkTools and ResumeNetworkTools, holds the loop before
 * its next ping.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class NetworkTools : MonoBehaviour
{
    public static NetworkTools i = null;

    // Address that the internet check pings
    public static string PING_ADDRESS = "203.0.113.10";
    
    public bool INTERNET;
    public Action onInternetEnabled;
    public Action onInternetDisabled;

    /// <summary>
    /// Static, so pausing through any instance holds the loops of every instance.
    /// </summary>
    private static bool PAUSE;

    void Awake()
    {
    }

    public void StartNetworkAndTimeCheck()
    {
        StartCoroutine(NetworkCheck());
    }

    private IEnumerator NetworkCheck()
    {
        while (true)
        {
            while (NetworkTools.PAUSE == true)
            {
                yield return new WaitForEndOfFrame();
            }

            Ping p = new Ping(PING_ADDRESS);
            // Each ping gets a fixed 2-second window, and a ping still running after it counts as
            // no answer.
            yield return new WaitForSeconds(2.0f);

            // Callbacks fire only on a change. With INTERNET true, a missing or failed reply fires
            // onInternetDisabled, and the log line is written only when a handler is attached.
            if (INTERNET == true)
            {
                if (p.isDone == false || p.time == -1)
                {
                    if (onInternetDisabled != null)
                    {
                        onInternetDisabled();
                        Debug.Log("Internet disabled");
                    }
                }
            }
            if (INTERNET == false)
            {
                if (p.isDone == true && p.time != -1)
                {
                    if (onInternetEnabled != null)
                    {
                        onInternetEnabled();
                        Debug.Log("Internet enabled");
                    }
                }
            }

            // Updated only after both checks, so each round compares against the result of the
            // previous round.
            INTERNET = p.isDone;
        }
    }

    public void CheckNetwork()
    {
        StartCoroutine("NetworkCheck2");
    }

    private IEnumerator NetworkCheck2()
    {
        Ping p = new Ping(PING_ADDRESS);
        yield return new WaitForSeconds(2.0f);

        if (INTERNET == true)
        {
            if (p.isDone == false || p.time == -1)
            {
                if (onInternetDisabled != null)
                {
                    onInternetDisabled();
                    Debug.Log("Internet disabled");
                }
            }
        }
        if (INTERNET == false)
        {
            if (p.isDone == true && p.time != -1)
            {
                if (onInternetEnabled != null)
                {
                    onInternetEnabled();
                    Debug.Log("Internet enabled");
                }
            }
        }

        INTERNET = p.isDone;
    }

    public void PauseNetworkTools()
    {
        NetworkTools.PAUSE = true;
    }
    public void ResumeNetworkTools()
    {
        NetworkTools.PAUSE = false;
    }
}
