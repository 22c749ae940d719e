/*
 * Makes a GUITexture act as a main-menu button. Pressing it darkens it, and releasing the left
 * mouse button while the pointer is still over it runs whichever actions its flags enable.
 * Continue, new game and options are broadcast to the menu and options objects, while multiplayer
 * and quit act directly.
 */
using System;
using UnityEngine;

[Serializable]
public class menuButton : MonoBehaviour
{
    public bool continueButton;

    public bool newGameButton;

    public bool multiplayerButton;

    public bool optionsButton;

    public bool quitButton;

    public GameObject menu;

    public GameObject options;

    /// <summary>
    /// Set by the mouse enter and exit callbacks; decides whether a release counts as a click on
    /// this button.
    /// </summary>
    private bool over;


    public void OnMouseEnter()
    {
        over = true;
    }


    public void OnMouseExit()
    {
        over = false;
    }


    public void OnMouseDown()
    {
        GetComponent<GUITexture>().color = new Color(0.25f, 0.25f, 0.25f, 1f);
    }


    public void Update()
    {
        // Any left release anywhere restores the normal tint, so a press dragged off the button
        // cancels without acting.
        if (Input.GetMouseButtonUp(0))
        {
            GetComponent<GUITexture>().color = new Color(0.5f, 0.5f, 0.5f, 1f);
            if (over)
            {
                // The flags are checked independently, so a button with several set performs each
                // of them.
                if (continueButton)
                {
                    menu.BroadcastMessage("gotLoadGameButton", SendMessageOptions.DontRequireReceiver);
                }
                if (newGameButton)
                {
                    menu.BroadcastMessage("gotNewGameButton", SendMessageOptions.DontRequireReceiver);
                }
                if (this.multiplayerButton)
                {
                    Application.LoadLevel("multiplayerMenu");
                }
                if (optionsButton)
                {
                    menu.BroadcastMessage("usingOptions", SendMessageOptions.DontRequireReceiver);
                    options.BroadcastMessage("turnOnOptions", SendMessageOptions.DontRequireReceiver);
                }
                if (quitButton)
                {
                    Application.Quit();
                }
            }
        }
    }
}
