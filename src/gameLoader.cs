/*
 * Keeps the screen from sleeping, then immediately loads the mainMenu scene.
 */
using UnityEngine;

[System.Serializable]

public class gameLoader : MonoBehaviour {
	
	public void Start () {
		int sleepTimeout = 0;
		Screen.sleepTimeout = sleepTimeout;
		Screen.sleepTimeout = SleepTimeout.NeverSleep;
		Application.LoadLevel("mainMenu");
	}
}
