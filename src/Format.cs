/*
 * Turns integers into comma-grouped money strings and turns tick-based time spans into clock-style
 * countdown text.
 */
using UnityEngine;

public class Format
{

    public static string GetFormattedMoney(int number)
    {
        return GetFormattedMoney(number, false);
    }

    /// <summary>
    /// Works on the absolute value: digits are appended right to left with a comma after every
    /// third digit unless none remain, then the string is reversed and the sign restored. So
    /// -1234567 first becomes 765,432,1 and then -1,234,567; with dollar set, the result is
    /// -1,234,567 $.
    /// </summary>
    public static string GetFormattedMoney(int number, bool dollar)
    {
        int pNumber = number;
        if (number < 0)
        {
            pNumber = -number;
        }
        string txt = pNumber + string.Empty;
        string result = string.Empty;
        int j = 0;
        for (int i = txt.Length - 1; i >= 0; i--)
        {
            result += txt[i];
            j++;
            if (j >= 3)
            {
                j = 0;
                if (i > 0)
                {
                    result += ",";
                }
            }

        }

        string _result = string.Empty;
        if (number < 0)
        {
            _result = "-";
        }
        for (int i = result.Length - 1; i >= 0; i--)
        {
            _result += result[i];
        }
        if (dollar)
        {
            _result += " $";
        }
        return _result;
    }

    /// <summary>
    /// Counts down from the local clock to a tick value using only the minutes and seconds of the
    /// difference, and clamps past times to 0:00; a target 90 seconds ahead shows 1:30.
    /// </summary>
    public static string GetFormattedTime(long time)
    {
        System.DateTime time1 = new System.DateTime(time);
        System.DateTime time2 = System.DateTime.Now;

        System.TimeSpan timeDiff = time1 - time2;

        int m = timeDiff.Minutes;
        int s = timeDiff.Seconds;
        if (m < 0)
        {
            m = 0;
        }
        if (s < 0)
        {
            s = 0;
        }

        string result = m + ":" + ((s < 10) ? "0" : string.Empty) + s;

        return result;
    }

    //Compare the time returning a string format based by the result
    public static string GetFormattedTime(long time1, long time2)
    {
        // Works like the countdown above but between two tick values; it adds the hours when they
        // are positive and then pads the minutes, so 1 h 5 min 9 s gives 1:05:09.
        System.DateTime timeLocal1 = new System.DateTime(time1);
        System.DateTime timeLocal2 = new System.DateTime(time2);

        System.TimeSpan timeDiff = timeLocal1 - timeLocal2;

        int hour = timeDiff.Hours;
        int m = timeDiff.Minutes;
        int s = timeDiff.Seconds;
        if (m < 0)
        { 
            m = 0;
        }
        if (s < 0)
        {
            s = 0;
        }

        string result = string.Empty;
        if(hour > 0)
        {
            result = hour + ":" + ((m < 10) ? "0" : string.Empty);
        }

        result += m + ":" + ((s < 10) ? "0" : string.Empty) + s;

        return result;
    }

}
