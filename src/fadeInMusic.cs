/*
 * Raises the audio volume by 1/fadeTime per second, clamps it at 1, then disables itself.
 */
using UnityEngine;

[System.Serializable]

public class fadeInMusic : MonoBehaviour {
	
	public float fadeTime = 2.0f;
	
	public void Start () {
		
	}
	
	public void Update () {
		
		GetComponent<AudioSource>().volume += Time.deltaTime / fadeTime;
		
		if(GetComponent<AudioSource>().volume >= 1) {
			GetComponent<AudioSource>().volume = 1;
			enabled = false;
		}
		
	}
	
}
