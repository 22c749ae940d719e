/*
 * Keeps this music object alive across scene loads. After the next scene load, or a musicFade
 * call, it lowers the volume by speed per second and then destroys the object.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]

public class musicSceneFade : MonoBehaviour {
	
	public float speed = 1.0f;
	
	private bool fadeOut = false;
	private bool canFade;
	
	public IEnumerator Start () {
		DontDestroyOnLoad(gameObject);
		// Until this quarter-second wait ends, a scene load does not start the fade.
		yield return new WaitForSeconds(0.25f);
		canFade = true;
	}
	
	public void Update() {
		
		if(fadeOut) {
			GetComponent<AudioSource>().volume -= Time.deltaTime * speed;
			if(GetComponent<AudioSource>().volume <= 0) {
				Destroy(gameObject);
			}
		}
		
	}
	
	public void OnLevelWasLoaded(int level) {
		if(canFade) {
			fadeOut = true;
		}
	}
	
	public void musicFade() {
		fadeOut = true;
	}
	
	
}
