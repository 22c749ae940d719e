using UnityEngine;
using System.Collections;

/// <summary>
/// Fades the renderer's material alpha from 0 up to 0.5, holds it for timeOnScreen, fades back to
/// 0, then waits timeOffScreen and loops or destroys the object.
/// </summary>
[System.Serializable]
public class objectFader : MonoBehaviour
{
	public float timeOnScreen = 4.0f;
	public float timeOffScreen = 4.0f;
	public float startDelay = 0;
	public float fadeTime = 2.0f;
	public bool canLoop = true;
	
	private bool fadeIn;
	private bool fadeOut;
	
	//Setup our material
	public virtual IEnumerator Start()
	{
		// Alpha starts at 0 so the object is invisible during startDelay.
		Color newColor = GetComponent<Renderer>().material.color;
		
		newColor.a = 0;
		
		GetComponent<Renderer>().material.color = newColor;
		
		//Wait to fade in
		yield return new WaitForSeconds(startDelay);
		
		//Do it
		fadeIn = true;        
	}
	
	public virtual void Update()
	{	
		//Fade that texture in!
		if(fadeIn)
		{
			//Fade in
			float alpha = GetComponent<Renderer>().material.color.a + Time.deltaTime / fadeTime;
			
			// Each frame alpha moves by deltaTime / fadeTime, so with fadeTime 2 a full 0 to 1
			// ramp would take 2 seconds; stopping at 0.5 takes about 1 second.
			Color newColor = GetComponent<Renderer>().material.color;
			
			newColor.a = alpha;
			
			GetComponent<Renderer>().material.color = newColor;
			
			//Done?
			if(GetComponent<Renderer>().material.color.a >= 0.5f)
			{
				//Start fading out
				fadeIn = false;
				
				// fadeIn is cleared first so the coroutine is started only once.
				StartCoroutine(doFadeOut());
			}
		}
		
		//Fade that sucker out.. >:-)
		if(fadeOut)
		{
			
			//Fade out
			float alpha = GetComponent<Renderer>().material.color.a - Time.deltaTime / fadeTime;
			
			Color newColor = GetComponent<Renderer>().material.color;
			
			newColor.a = alpha;
			
			GetComponent<Renderer>().material.color = newColor;
			
			//Done?
			if(GetComponent<Renderer>().material.color.a <= 0)
			{
				// Cleared before the coroutine starts so this branch runs only once per cycle.
				fadeOut = false;
								
				if(canLoop)
				{
					//Go back again?
					StartCoroutine(doFadeIn());
				}
				else
				{
					Destroy(gameObject);	
				}
			}
		}
	}
	
	
	//Do the fade out
	public virtual IEnumerator doFadeOut()
	{
		//Wait a sec
		yield return new WaitForSeconds(timeOnScreen);
		
		//Do it
		fadeOut = true;
	}
	
	//Do the fade in
	public virtual IEnumerator doFadeIn()
	{
		//Wait a sec
		yield return new WaitForSeconds(timeOffScreen);
		
		//Do it
		fadeIn = true;
	}
}
