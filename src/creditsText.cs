/*
 * Fills this object's GUIText with the fixed multi-line credits once, at start.
 */
using System;
using UnityEngine;

[System.Serializable]
public class creditsText : MonoBehaviour {
	
	// Use this for initialization
	public virtual void Start () 
	{
		// Newlines split the credits into one line per role. The double newline leaves a blank
		// line before the closing thanks.
		GetComponent<GUIText>().text = "Programming: Alex Sample\n" + 
									"Design and Art: Jordan Example\n" + 
									"Art: Casey Placeholder\n" + 
									"Music: Morgan Demo\n" + 
									"Level Design: Riley Testperson\n" + 
									"Animation: Taylor Sampleton\n" + 
									"Animation: Jamie Mockname\n" +
									"Happy Janitor: Robin Fictional\n\n" + 
									"Special thanks to our families and\n" +
									"our fans for making this game possible!";
	}
	
	// Update is called once per frame
	public virtual void Update () 
	{
	}
}
