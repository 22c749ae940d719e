/*
 * After delay seconds, lowers the material's alpha by 1/fadeSpeed per second. At zero it either
 * destroys the object or, when completeDestroy is off, hides the renderer and disables this
 * script. With waitForMessage set, the fade waits for doCustomFade instead.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]

public class delayFade : MonoBehaviour {
	
	public float delay = 2;
	public float fadeSpeed = 2;
	public bool completeDestroy = true;
	public bool waitForMessage;
	private bool canFade;
	
	public IEnumerator Start () {
		
		yield return new WaitForSeconds(delay); 
		
		if(!waitForMessage) {
			canFade = true;
		}
		
	}
	
	public void Update() {
		
		if(canFade) {
			Color fadeColor = GetComponent<Renderer>().material.color;
			fadeColor.a -= Time.deltaTime / fadeSpeed;
			GetComponent<Renderer>().material.color = fadeColor;
			if(GetComponent<Renderer>().material.color.a <= 0) {
				if(completeDestroy) {
					Destroy(gameObject);
				} else {
					GetComponent<Renderer>().enabled = false;
					enabled = false;
				}
			}
		}
	}
	
	public void doCustomFade() {
		canFade = true;
	}
}
