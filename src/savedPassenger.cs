/*
 * When robberKilled arrives, re-enables the dialogueOnly component on the same object and disables
 * this component.
 */
using System;
using UnityEngine;

[Serializable]
public class savedPassenger : MonoBehaviour
{	
	public virtual void robberKilled ()
	{
		dialogueOnly script = (dialogueOnly)GetComponent (typeof(dialogueOnly));
		script.enabled = true;
		enabled = false;
	}
}
