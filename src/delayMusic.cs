/*
 * Starts the attached audio source playing once delay seconds have passed after Start.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]

public class delayMusic : MonoBehaviour {
	
	public float delay = 1;
	
	public IEnumerator Start () {
		
		yield return new WaitForSeconds(delay); 
		
		GetComponent<AudioSource>().Play();
		
	}
	
}
