/*
 * Keeps the screen awake while a cutscene runs. After delay seconds, or as soon as jump, space or
 * the left mouse button is pressed, it fades the GUI texture in and loads loadScene.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]

public class cutsceneEnd : MonoBehaviour {
	
	public float delay = 40;
	public string loadScene;
	
	private bool canFade;
	
	public IEnumerator Start () {
		int sleepTimeout = 0;
		Screen.sleepTimeout = sleepTimeout;
		Screen.sleepTimeout = SleepTimeout.NeverSleep;
		yield return new WaitForSeconds(delay);
		canFade = true;
	}
	
	public void Update () {
		if(canFade) {
			Color fadeColor = GetComponent<GUITexture>().color;
			// Alpha rises by 0.25 per second, so from 0 it passes 0.75 after about three seconds,
			// and the scene loads once.
			fadeColor.a += Time.deltaTime  / 4;
			GetComponent<GUITexture>().color = fadeColor;
			if(GetComponent<GUITexture>().color.a > 0.75f) {
				canFade = false;
				loadLevel();
			}
		}
		
		if(Input.GetButtonDown("p1jump") || Input.GetKeyDown("space") || Input.GetMouseButtonDown(0)) {
			canFade = true;
		}
		
	}
	
	public void loadLevel() {
		Application.LoadLevel(loadScene);
	}
	
}
