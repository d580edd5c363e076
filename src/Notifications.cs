/*
 * Holds static notification settings: an enable flag and two delays.
 */
using UnityEngine;

public class Notifications : MonoBehaviour {
    public static bool NOTIF_ENABLED = true;
    public static int NEW_CHIPS_DELAY_IN_MINUTES = 15;
    public static int FREE_SPIN_DELAY_IN_HOURS = 8;
}
