/*
 * Each public method forwards a button press by sending a fixed message name to the
 * inspector-assigned game object, where any component method with that name runs, such as
 * MenuController's PressedBtn handlers.
 */
using UnityEngine;
using UnityEngine.UI;

/**************************************************
 * MenuButtonsScript class
 * ================================================
 * 
 * Description: This class handles different
 * user actions in menu scenes.
 **************************************************/
public class MenuButtonsScript : MonoBehaviour {
    /**
	 * PUBLIC/INSPECTOR PROPERTIES
	 **/
    // Inspector properties
    public GameObject game;

    public void PressedPlay()
    {
        // SendMessage requires a receiver by default, so Unity logs an error if nothing on game
        // has a method with this name.
        game.SendMessage("PressedBtnPlay");
    }

    public void PressedInstructions()
    {
        game.SendMessage("PressedBtnInstructions");
    }

    public void PressedSounds()
    {
        game.SendMessage("PressedBtnSounds");
    }

    public void PressedAbout()
    {
        game.SendMessage("PressedBtnAbout");
    }

    public void PressedResume()
    {
        game.SendMessage("PressedBtnResume");
    }

    public void PressedQuitToMenu()
    {
        game.SendMessage("PressedBtnQuitToMenu");
    }

    public void PressedBack()
    {
        game.SendMessage("PressedBtnBack");
    }

    public void PressedYes()
    {
        game.SendMessage("PressedBtnYes");
    }

    public void PressedNo()
    {
        game.SendMessage("PressedBtnNo");
    }
}
