/*
 * Shakes the gameplay camera and deals 5 damage through gotHit to whatever enters its trigger
 * during the first 0.25 seconds. It fades its light and material every frame and destroys itself
 * eight seconds after spawning.
 */
using UnityEngine;
using System.Collections;


[System.Serializable]
public class lightningStrike : MonoBehaviour 
{
	public Light lightningLight;
	
	private GameObject cam;
	
	IEnumerator Start () 
	{
		cam = GameObject.Find("001 - Camera/Gameplay Camera");
		cam.BroadcastMessage("startShaking", 0.5f, SendMessageOptions.DontRequireReceiver);
	
		yield return new WaitForSeconds(0.25f);
		GetComponent<Collider>().enabled = false;
		
		yield return new WaitForSeconds(7.75f);
		Destroy(gameObject);
	}
	
	void Update () 
	{
		lightningLight.intensity -= Time.deltaTime * 8;
		// Alpha falls by 3.2 per second, so a fully opaque material turns clear in about 0.3
		// seconds.
		float alpha = GetComponent<Renderer>().material.color.a - ((Time.deltaTime / 2.5f)* 8);
		Color change = GetComponent<Renderer>().material.color;
		change.a = alpha;
		GetComponent<Renderer>().material.color = change;
	}
	
	void OnTriggerEnter (Collider other)
	{
		other.BroadcastMessage("gotHit", 5, SendMessageOptions.DontRequireReceiver);
	}

}
