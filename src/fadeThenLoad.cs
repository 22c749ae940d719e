/*
 * fadeToLoad stores a scene name and starts fading the GUI texture in at a third of full alpha per
 * second; once alpha reaches 0.6, that scene is loaded.
 */
using UnityEngine;

[System.Serializable]

public class fadeThenLoad : MonoBehaviour {

	private bool fadeIn;
	private string levelForLoad;

	public void Start () {
		
	}
	
	public void Update () {
	
		if(fadeIn) {
			Color fadeColor = GetComponent<GUITexture>().color;
			fadeColor.a += Time.deltaTime / 3;
			GetComponent<GUITexture>().color = fadeColor;
			if(GetComponent<GUITexture>().color.a >= 0.6f) {
				Application.LoadLevel(levelForLoad);
			}
		}
	
	}
	
	public void fadeToLoad(string level) {
		fadeIn = true;
		levelForLoad = level;
	}
}
