/*
 * Passes an icon press on to the RewardedVideo method of the game object through SendMessage.
 */
using UnityEngine;

public class RewardedVideoIconScript : MonoBehaviour {

    public GameObject game;

    public void PressedRewardedVideoIcon()
    {
        game.SendMessage("RewardedVideo");
    }
}
