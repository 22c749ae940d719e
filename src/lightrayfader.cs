/*
 * Fades a light ray in and out. alphaCounter rises by 1/6 per second to 0.5 (3 s), giving a light
 * intensity of up to 2. The ray then holds for 4 s, fades back to 0 over 3 s and is destroyed.
 */
using UnityEngine;
using System.Collections;
//lightray animation
[System.Serializable]
public class lightrayfader : MonoBehaviour {
	
	public AudioClip lifeSound;
	public Light rayLight;
	
	private bool fadeIn = true;
	private bool fadeOut;
	private float alphaCounter;

	public virtual void Start () {
		if (lifeSound != null) {
			GetComponent<AudioSource>().PlayOneShot (lifeSound);
		}
		rayLight.GetComponent<Light>().intensity = 0;
		GetComponent<Renderer>().material.SetColor ("_TintColor", new Vector4 (0.016f, 0.016f, 0.008f, 0));
	}
	// Update is called once per frame
	public virtual void  Update (){
		//fade light ray in
		if (fadeIn) {
			alphaCounter += Time.deltaTime / 6;
			rayLight.GetComponent<Light>().intensity = alphaCounter * 4;
			GetComponent<Renderer>().material.SetColor ("_TintColor", new Vector4 (0.016f, 0.016f, 0.008f, alphaCounter));
			if (alphaCounter >= 0.5f) {
				fadeIn = false;
				// fadeIn is cleared first, so the coroutine starts only once.
				StartCoroutine (waitForFade ());
			}
		}
		
		//fade light ray out
		if (fadeOut) {
			alphaCounter -= Time.deltaTime / 6;
			rayLight.GetComponent<Light>().intensity = alphaCounter * 4;
			GetComponent<Renderer>().material.SetColor ("_TintColor", new Vector4 (0.016f, 0.016f, 0.008f, alphaCounter));
			if (alphaCounter <= 0) {
				fadeOut = false;
				Destroy (gameObject);
			}
		}
	}
	
	public virtual IEnumerator  waitForFade (){
		yield return new WaitForSeconds(4);
		fadeOut = true;
	}
}
