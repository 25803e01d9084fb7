/*
 * Formats seconds as a zero-padded "MM : SS" string after subtracting the current frame's delta
 * time.
 */
using UnityEngine;

public class TimerUtility : MonoBehaviour
{
    public static string SecToMin(float numSec)
    {
        numSec = numSec - Time.deltaTime;
        int min = (int)(numSec / 60);
        int sec = (int)(numSec % 60);
        // For example, 125 seconds with a delta of 0.02 gives 124.98, which is 2 minutes and 4
        // seconds, so the result is "02 : 04".
        if (min >= 10)
        {
            if (sec >= 10)
                return min + " : " + sec;
            else
                return min + " : " + "0" + sec;
        }
        else
        {
            if (sec >= 10)
                return "0" + min + " : " + sec;
            else
                return "0" + min + " : " + "0" + sec;
        }
    }
}
