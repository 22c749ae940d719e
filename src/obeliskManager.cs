/*
 * An obelisk that fades its light in on a player's first entry. This happens only when the slot's
 * saved reincarnationType is nonzero. Activation stops the animal player, copies light karma into
 * dark karma, clears the carnivore flag, starts the particles, and after 1 s asks the "GUI" object
 * to run deerReturnFade.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class obeliskManager : MonoBehaviour
{
	public GameObject particleLight;
	public GameObject particles;
	
	int type;
	bool activated;
	bool fadeLight;
	float goTime;
	
	int saveNum;

	public virtual void Start ()
	{
		saveNum = PlayerPrefs.GetInt ("saveNum");
		
		type = PlayerPrefs.GetInt ("reincarnationType" + saveNum);
		
		// The light starts fully off and is only raised by the fade in Update.
		particleLight.GetComponent<Light>().intensity = 0;
	}

	public virtual void Update ()
	{
		if (fadeLight) {
			goTime += Time.deltaTime;
			// Mathf.Lerp clamps its factor, so intensity reaches 1 after 1 s and stays there.
			particleLight.GetComponent<Light>().intensity = Mathf.Lerp (0, 1, goTime);
		}
	}
	
	public virtual void OnTriggerEnter (Collider other)
	{
		if (other.tag == "Player" || other.tag == "invisible") {
			if (type != 0 && !activated) {
				activated = true;
				other.BroadcastMessage ("stopAnimalPlayer", SendMessageOptions.DontRequireReceiver);
				StartCoroutine(doActivation ());
			} 
			// savePassiveGame is broadcast on every entry, whether or not activation happens.
			other.BroadcastMessage("savePassiveGame", SendMessageOptions.DontRequireReceiver);
		}
	}
	
	public virtual IEnumerator doActivation ()
	{
		// Overwrites dark karma with the current light karma value for this save slot.
		PlayerPrefs.SetFloat ("darkKarma" + saveNum, PlayerPrefs.GetFloat ("lightKarma" + saveNum));
		PlayerPrefs.SetInt ("isCarnivore" + saveNum, 0);
		
		fadeLight = true;
		particles.BroadcastMessage ("startParticle", SendMessageOptions.DontRequireReceiver);
		yield return new WaitForSeconds (1.0f);
		GameObject fader = GameObject.Find ("GUI");
		fader.BroadcastMessage ("deerReturnFade", SendMessageOptions.DontRequireReceiver);
	}
}
