/*
 * Fades a GUI texture's alpha toward 0.5 or toward 0 and clamps at those bounds. Each public
 * method picks a direction and a speed and clears the opposite flag, so the two fades never run
 * together.
 */
using UnityEngine;


[System.Serializable]
public class essenceFader : MonoBehaviour 
{
	private bool fadingIn = false;
	private bool fadingOut = false;
	
	/// <summary>
	/// Divisor of Time.deltaTime. At 3, a full 0 to 0.5 fade takes 1.5 seconds; at 0.75, it takes
	/// 0.375 seconds.
	/// </summary>
	private float fadeSpeed = 3f;
	
	void Start () 
	{
	
	}
	
	void Update () 
	{
		if(fadingIn)
		{
			float alpha = GetComponent<GUITexture>().color.a + Time.deltaTime / fadeSpeed;
			Color change = GetComponent<GUITexture>().color;
			change.a = alpha;
			GetComponent<GUITexture>().color = change;
			
			// Overshoot past 0.5 is pulled back each frame, so the fade flag stays set but alpha
			// holds there.
			if(GetComponent<GUITexture>().color.a > 0.5f)
			{
				alpha = 0.5f;
				change = GetComponent<GUITexture>().color;
				change.a = alpha;
				GetComponent<GUITexture>().color = change;
			}
		}
		
		if(fadingOut)
		{
			float alpha = GetComponent<GUITexture>().color.a - Time.deltaTime / fadeSpeed;
			Color change = GetComponent<GUITexture>().color;
			change.a = alpha;
			GetComponent<GUITexture>().color = change;
			
			if(GetComponent<GUITexture>().color.a < 0.0f)
			{
				alpha = 0.0f;
				change = GetComponent<GUITexture>().color;
				change.a = alpha;
				GetComponent<GUITexture>().color = change;
			}
		}
	}
	
	public void fadeIn ()
	{
		fadeSpeed = 3;
		fadingIn = true;
		fadingOut = false;
	}
	
	public void fadeOut ()
	{
		fadeSpeed = 3;
		fadingOut = true;
		fadingIn = false;
	}
	
	public void fastFadeIn ()
	{
		fadeSpeed = 0.75f;
		fadingIn = true;
		fadingOut = false;
	}
	
	public void fastFadeOut ()
	{
		fadeSpeed = 0.75f;
		fadingOut = true;
		fadingIn = false;
	}

}
