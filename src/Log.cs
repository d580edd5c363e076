using UnityEngine;

public class Log
{
  //Debug log enable and disable
  public static bool LOG_ENABLED = true;

    public static void l(string print)
    {
        if (LOG_ENABLED)
        {
            Debug.Log(print);
        }
    }
}
