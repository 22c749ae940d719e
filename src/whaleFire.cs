/*
 * Runs a scripted fire sequence. The first Player- or invisible-tagged collider to enter is kept
 * as target. lightFire starts the fire animation, light and smoke. At 3 s it shakes the camera,
 * and at 6.55 s it knocks the target up. At 6.75 s it fades and sends wentOutdoors. At 7.125 s it
 * moves the target and camera above the spray and stores progress. At 10.125 s it spawns a thrown
 * hermit. target must be set before the 6.55 s step.
 */
using UnityEngine;

[System.Serializable]
public class whaleFire : MonoBehaviour
{
	public Texture[] fireTextures;
	public GameObject fireLight;
	public GameObject smokeParticle;
	public GameObject sprayParticle;
	public GameObject thrownHermit;
	public GameObject teleportPoint;
	public GameObject whaleSmoke;
	private bool onFire;
	private float counter;
	private int i;
	private GameObject target;
	private int saveNum;
	
	public virtual void  Start ()
	{
		// The save slot is read once; with saveNum 2, for example, the key written later is
		// "matchesPickup2".
		saveNum = PlayerPrefs.GetInt("saveNum");
	}
	
	public virtual void  Update ()
	{
		if (!onFire)
		{
			return;
		}
		
		// Once lit, the fire frames loop at 6 per second for as long as this object exists.
		counter += Time.deltaTime * 6;
		if (counter > i && i < fireTextures.Length)
		{
			GetComponent<Renderer>().material.mainTexture = fireTextures[i];
			i++;
		}
		
		if (i >= fireTextures.Length)
		{
			counter = 0;
			i = 0;
		}
	}
	
	public virtual System.Collections.IEnumerator lightFire ()
	{
		onFire = true;
		fireLight.GetComponent<Light>().enabled = true;
		
		smokeParticle.GetComponent<ParticleSystem>().Play();
		whaleSmoke.GetComponent<ParticleSystem>().Play();
		
		yield return new WaitForSeconds(3.0f);
		
		GameObject cam = GameObject.Find("001 - Camera/Gameplay Camera");
		cam.BroadcastMessage("startShaking", 4.0f, SendMessageOptions.DontRequireReceiver);
		
		yield return new WaitForSeconds(3.55f);
		
		target.BroadcastMessage("knockbackUp", SendMessageOptions.DontRequireReceiver);
		
		yield return new WaitForSeconds(0.2f);
		
		GameObject fader = GameObject.Find("GUI/essenceFader");
		GameObject generator = GameObject.Find("Generators");
		fader.SendMessage("fastFadeIn", SendMessageOptions.DontRequireReceiver);
		
		generator.BroadcastMessage("wentOutdoors", SendMessageOptions.DontRequireReceiver);
		
		yield return new WaitForSeconds(0.375f);
		
		target.transform.position = sprayParticle.transform.position + new Vector3(0, 2, 0);
		target.BroadcastMessage("knockbackUp", SendMessageOptions.DontRequireReceiver);
		// The camera gets the target's x and y, but keeps its own z.
		Vector3 camPositionX = cam.transform.position;
		camPositionX.x = target.transform.position.x;
		cam.transform.position = camPositionX;
		
		Vector3 camPositionY = cam.transform.position;
		camPositionY.y = target.transform.position.y;
		cam.transform.position = camPositionY;
		
		fader.SendMessage("fastFadeOut", SendMessageOptions.DontRequireReceiver);
		
		PlayerPrefs.SetInt("matchesPickup" + saveNum, 2);
		
		yield return new WaitForSeconds(3.0f);
		
		Instantiate(thrownHermit, sprayParticle.transform.position + new Vector3(0, 2, 0), Quaternion.Euler(0, 0, 0));
		sprayParticle.GetComponent<ParticleSystem>().Play();
	}
	
	public virtual void  OnTriggerEnter (Collider other)
	{
		if (!(other.tag == "Player" || other.tag == "invisible"))
		{
			return;
		}
		
		// Only the first qualifying collider is kept; later ones are ignored.
		if (!(target == null))
		{
			return;
		}
		
		target = other.gameObject;
		
		print ("whale fire got player as trigger");
	}
}
