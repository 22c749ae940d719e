/*
 * Shows a power icon that fades in from transparent to half alpha, holds for two seconds, then
 * drifts to screen point (0.06, 0.9) while fading out and destroys itself. It is also destroyed
 * whenever the game is paused through a zero time scale.
 */
using UnityEngine;
using System.Collections;
[System.Serializable]
public class addPowerGUI : MonoBehaviour {

	public Texture[] powerTextures;
	private bool fadingIn = true;
	private bool moveFade = false;
	private float goTime = 0;
	
	public virtual void Start () {
		float tmpFloat0 = 0;
		Color tmpColor1 = GetComponent<GUITexture>().color;
		tmpColor1.a = tmpFloat0;
		GetComponent<GUITexture>().color = tmpColor1;
	}
	
	// Update is called once per frame
	public virtual void Update () {
		if(fadingIn){
       		Color tmpColor2 = GetComponent<GUITexture>().color;
			tmpColor2.a = GetComponent<GUITexture>().color.a + (Time.deltaTime / 3);
			GetComponent<GUITexture>().color = tmpColor2;
			// At a third of alpha per second, the fade-in from 0 to 0.5 takes about 1.5 seconds.
			// Clearing fadingIn here makes sure the coroutine starts only once.
			if(GetComponent<GUITexture>().color.a >= 0.5f){
					fadingIn = false;
					StartCoroutine(setMoveFade());
			}
		}
		if(moveFade){
			goTime += Time.deltaTime / 4;
			transform.position = Vector3.Lerp(transform.position, new Vector3(0.06f, 0.9f, 0), goTime);
	       	Color tmpColor3 = GetComponent<GUITexture>().color;
			tmpColor3.a = GetComponent<GUITexture>().color.a - (Time.deltaTime / 3);
			GetComponent<GUITexture>().color = tmpColor3;
			
			if(GetComponent<GUITexture>().color.a <= 0){
				Object.Destroy(gameObject);
			}
		}
		if(Time.timeScale == 0){
			Object.Destroy(gameObject);
		}
	}
	
	public virtual IEnumerator setMoveFade () {
		yield return new WaitForSeconds (2);
		moveFade = true;
	}
	
	public virtual void updateIcon(int powerType){
	  // powerType indexes powerTextures directly, so it must lie within that array.
	  GetComponent<GUITexture>().texture =  powerTextures[powerType];
	}
}
