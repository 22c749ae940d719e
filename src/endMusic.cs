/*
 * After stopMusic is called, lowers the audio volume by 0.25 per second and destroys the object
 * once it reaches zero.
 */
using UnityEngine;

[System.Serializable]

public class endMusic : MonoBehaviour {
	
	private bool fadeVolume;
	
	public void Start () {
		
	}
	
	public void Update () {
		
		if(fadeVolume) {
			GetComponent<AudioSource>().volume -= Time.deltaTime / 4;
			
			if(GetComponent<AudioSource>().volume <= 0) {
				Destroy(gameObject);
			}
		}
		
	}
	
	public void stopMusic() {
		fadeVolume = true;
	}
	
}
