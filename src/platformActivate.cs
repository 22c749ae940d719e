/*
 * At start, keeps this object active only when forAndroid is set; otherwise the object is
 * deactivated.
 */
using UnityEngine;

[System.Serializable]

public class platformActivate : MonoBehaviour {
	
	public bool forIos;
	
	public bool forStandalone;
	
	public bool forAndroid;
	
	private bool keep;
	
	public void Start () {
		
		if(forAndroid) {
			keep = true;
		}
		
		if(!keep) {
			gameObject.SetActive(false);
		}
	}
	
}
