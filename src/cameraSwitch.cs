/*
 * Plays a timed camera sequence. Each cameraSetup entry holds a 1-based camera number in x and a
 * hold time in seconds in y. Start shows the first entry, then doSwitch and Update take turns.
 * doSwitch fades a GUITexture up to half opacity, switches camera, fades back and waits, then sets
 * changeCam so that Update starts the next doSwitch. The index i is shared by Start and doSwitch
 * and stops at the last entry.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class cameraSwitch : MonoBehaviour
{
	public GameObject[] cameras;
	public GUITexture fader;
	public float fadeSpeed = 1.0f;
	int i;
	public Vector2[] cameraSetup;
	bool fadeIn;
	bool fadeOut = true;
	bool changeCam;

	public virtual IEnumerator Start()
	{
		for(int c = 0; c < cameras.Length; c++)
		{
			cameras[c].GetComponent<Animation>().Stop();
		}
		fadeOut = true;
		// cameras[0]'s animation is started here no matter which camera cameraSetup[0] picks.
		cameras[0].GetComponent<Animation>().Play();
		
		setCamera(cameraSetup[i].x);
		yield return new WaitForSeconds(cameraSetup[i].y);
		
		if(i < cameraSetup.Length-1)
		{
			i++;
			StartCoroutine(doSwitch());
		}
	}
	
	public virtual void Update()
	{
		if(fadeIn)
		{
			float a = fader.GetComponent<GUITexture>().color.a;
			// Alpha rises by 1/(2*fadeSpeed) per second, so with fadeSpeed 1 it reaches the 0.5
			// cap in about one second, which matches the wait in doSwitch.
			a += Time.deltaTime/2/fadeSpeed;
			Color color = fader.GetComponent<GUITexture>().color;
			color.a = a;
			fader.GetComponent<GUITexture>().color = color;
			if(fader.GetComponent<GUITexture>().color.a > .5f)
			{
				a = .50f;
				color = fader.GetComponent<GUITexture>().color;
				color.a = a;
				fader.GetComponent<GUITexture>().color = color;
				fadeIn = false;
			}
		}
		if(fadeOut)
		{
			float a = fader.GetComponent<GUITexture>().color.a;
			a -= Time.deltaTime/2/fadeSpeed;
			Color color = fader.GetComponent<GUITexture>().color;
			color.a = a;
			fader.GetComponent<GUITexture>().color = color;
			if(fader.GetComponent<GUITexture>().color.a <= 0)
			{
				a = 0;
				color = fader.GetComponent<GUITexture>().color;
				color.a = a;
				fader.GetComponent<GUITexture>().color = color;
				fadeOut = false;
			}
		}
		if(changeCam)
		{
			changeCam = false;
			StartCoroutine(doSwitch());
		}
	}
	
	public virtual IEnumerator doSwitch()
    {
		fadeIn = true;
		yield return new WaitForSeconds(fadeSpeed);
		
		setCamera(cameraSetup[i].x);
		fadeOut = true;
		yield return new WaitForSeconds(cameraSetup[i].y);
		
		if(i < cameraSetup.Length-1)
		{
			i++;
			// The next switch is handed to Update through this flag instead of being started here.
			changeCam = true;
		}
	}
	
	public virtual void setCamera(float cam)
	{
		for (int c = 0 ; c < cameras.Length ; c++) {
			// cam is 1-based, so x = 2 enables cameras[1] and disables all the others; a value
			// that matches no index leaves every camera disabled.
			if(c != cam-1)
			{
				cameras[c].GetComponent<Camera>().enabled = false;
			}else{
				cameras[c].GetComponent<Camera>().enabled = true;
				cameras[c].GetComponent<Animation>().Play();
			}
		}
	}
}
