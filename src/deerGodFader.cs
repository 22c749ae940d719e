/*
 * Runs a timed splash fade on a GUITexture before loading another level. Alpha starts at 0.5 and
 * sinks to 0 over about five seconds. It then waits delayTime, rises back to 0.5, and loads
 * loadLevel. Input can skip the wait once the first phase ends. Despite their names, the fadeIn
 * flag lowers alpha and fadeOut raises it.
 */
using System;
using UnityEngine;
using System.Collections;

[System.Serializable]
public class deerGodFader : MonoBehaviour {

	public float delayTime = 2.0f;

	public string loadLevel = "mainLevel";
	
	private bool fadeIn = true;
	private bool fadeOut;

	// Use this for initialization
	public virtual void Start () 
	{
		// Time is reset to normal speed so the fades and WaitForSeconds run even if an earlier
		// scene paused the game.
		Time.timeScale = 1;
		
		float amount = 0.5f;
	
		Color c = GetComponent<GUITexture>().color;
		c.a = amount;
		GetComponent<GUITexture>().color = c;
	}
	
	// Update is called once per frame
	public virtual void Update () 
	{
		if (fadeIn == true)
		{
			// Dividing by 5 gives 0.2 alpha per second of change, so going from 0.5 to 0 takes
			// about 2.5 seconds.
			float newAmount = GetComponent<GUITexture>().color.a - Time.deltaTime/5;
			
			Color c = GetComponent<GUITexture>().color;
			c.a = newAmount;
			GetComponent<GUITexture>().color = c;
			
			if (GetComponent<GUITexture>().color.a <= 0)
			{
				fadeIn = false;
				StartCoroutine(doFadeOut());
			}
		}
		
		else
		{
			// Jump, left click or space skips straight to the rising fade, but only after the
			// first fade has finished and only when a level name is set.
			if (Input.GetButtonDown("p1jump") || Input.GetMouseButtonDown(0) || Input.GetKeyDown("space"))
			{
				if (loadLevel != String.Empty)
				{
					fadeIn = false;
					fadeOut = true;
				}
			}
		}
		
		if (fadeOut == true)
		{
			float newAmount = GetComponent<GUITexture>().color.a + Time.deltaTime/5;
			
			Color c = GetComponent<GUITexture>().color;
			c.a = newAmount;
			GetComponent<GUITexture>().color = c;
			
			// Reaching 0.5 again means the screen is back where it started, and the level load
			// happens at that point.
			if (GetComponent<GUITexture>().color.a >= 0.5f)
			{
				fadeOut = false;
				
				if (loadLevel != String.Empty)
				{
					Application.LoadLevel(loadLevel);
				}
			}
		}
		
		// This controller check runs in every phase, so it can cut the opening fade short as well.
		if (OuyaSDK.OuyaInput.GetButtonDown(0, 96) == true)
		{
			fadeIn = false;
			fadeOut = true;
		}
	}

	public virtual IEnumerator doFadeOut ()
	{
		yield return new WaitForSeconds(delayTime);
		
		if (loadLevel != String.Empty)
		{
			fadeOut = true;
		}
	}
}
