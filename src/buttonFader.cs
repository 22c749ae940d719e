/*
 * Keeps a GUITexture button dim and lets it pulse. Each frame its alpha sinks toward minimum, and
 * the flash coroutines keep pushing it back up to 0.75. A skill button hides itself at start when
 * the buttonSet preference is 0.
 */
using System;
using UnityEngine;
using System.Collections;

[System.Serializable]
public class buttonFader : MonoBehaviour {
	
	public float minimum = 0.075f;
	public float maximum = 0.25f;
	
	public bool skillButton = false;
	
	public Texture tutTexture;

	// Use this for initialization
	public virtual void Start () 
	{
		if (skillButton == true)
		{
			// PlayerPrefs.GetInt returns 0 for a missing key, so a skill button also stays hidden
			// until buttonSet is saved as nonzero.
			if (PlayerPrefs.GetInt("buttonSet") == 0)
			{
				gameObject.SetActive(false);
			}
		}
	}
	
	// Update is called once per frame
	public virtual void Update () 
	{
		if (GetComponent<GUITexture>().color.a > minimum)
		{
			// Alpha drops by one unit per second of frame time. The check below clamps any
			// overshoot so the alpha settles exactly at minimum.
			float newAmount = GetComponent<GUITexture>().color.a - Time.deltaTime;
			
			Color c = GetComponent<GUITexture>().color;
			c.a = newAmount;
			GetComponent<GUITexture>().color = c;
			
			if (GetComponent<GUITexture>().color.a < minimum)
			{
				float setAmount = minimum;
			
				Color f = GetComponent<GUITexture>().color;
				f.a = setAmount;
				GetComponent<GUITexture>().color = f;
			}
		}
	}

	public virtual IEnumerator doFlash () 
	{
		yield return new WaitForSeconds(1);
		
		// Eight pulses half a second apart, with Update fading each one back down in between, so
		// the flashing lasts about four seconds after the first one-second wait.
		for (int i = 0; i < 8; i++)
		{
			float uI = 0.75f;
			Color uC = GetComponent<GUITexture>().color;
			uC.a = uI;
			GetComponent<GUITexture>().color = uC;
			
			yield return new WaitForSeconds(0.5f);
		}
	}
	
	public virtual IEnumerator doTextureFlash () 
	{
		GetComponent<GUITexture>().texture = tutTexture;
		
		yield return new WaitForSeconds(1);
		
		for (int i = 0; i < 8; i++)
		{
			float uI = 0.75f;
			Color uC = GetComponent<GUITexture>().color;
			uC.a = uI;
			GetComponent<GUITexture>().color = uC;
			
			yield return new WaitForSeconds(0.5f);
		}
		
		// Clearing the texture removes the tutorial image once the flashing ends.
		GetComponent<GUITexture>().texture = null;
	}
}
