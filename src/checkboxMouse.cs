/*
 * Darkens a checkbox while it is pressed and, when the mouse is released over it, sends
 * updateCheckbox with controllerPos to its parents.
 */
using System;
using UnityEngine;

[System.Serializable]
public class checkboxMouse : MonoBehaviour {
	
	public int controllerPos;
	
	private bool over = false;

	public virtual void OnMouseEnter ()
	{
		over = true;
	}


	public virtual void OnMouseExit ()
	{
		over = false;
	}


	public virtual void Update () 
	{
		if (Input.GetMouseButtonDown(0))
		{
			if (over == true)
			{
				// This exact dark color doubles as the pressed state, which the release branch
				// detects by comparing colors.
				GetComponent<GUITexture>().color = new Color(0.25f, 0.25f, 0.25f, 0.5f);
			}
		}	
		
		if (Input.GetMouseButtonUp(0))
		{
			// The reset runs on any release, even off the checkbox, so a drag away still restores
			// the normal grey.
			if (GetComponent<GUITexture>().color == new Color(0.25f, 0.25f, 0.25f, 0.5f))
			{
				GetComponent<GUITexture>().color = new Color(0.5f, 0.5f, 0.5f, 0.5f);
			}
			if (over == true)
			{
				SendMessageUpwards("updateCheckbox", controllerPos, SendMessageOptions.DontRequireReceiver);
			}
		}	
	}
}
