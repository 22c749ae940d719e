/*
 * Makes a game-mode button: pressing it tints it blue, and releasing over it broadcasts
 * gameModeSelected with this object's name to the menu.
 */
using System;
using UnityEngine;

[System.Serializable]
public class gameModeMouse : MonoBehaviour {

	public GameObject menu;
	
	private bool over = false;

	public virtual void OnMouseEnter ()
	{
		over = true;
	}


	public virtual void OnMouseExit ()
	{
		over = false;
	}


	public virtual void OnMouseDown ()
	{	
		GetComponent<GUITexture>().color = new Vector4(0, 0.25f, 0.5f, 0.25f);
	}


	public virtual void Update () 
	{	
		if (Input.GetMouseButtonUp(0))
		{
			// Any mouse release restores the grey, so a press dragged off the button still clears
			// its tint.
			GetComponent<GUITexture>().color = new Vector4(0.5f, 0.5f, 0.5f, 0.5f);
			if (over == true)
			{
				// The object's name is sent so that menu receivers can tell which mode was chosen.
				menu.BroadcastMessage("gameModeSelected", transform.name, SendMessageOptions.DontRequireReceiver);	
			}
		}	
	}
}
