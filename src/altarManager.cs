/*
 * Shows relics on an altar. It reads two per-slot counters: relicStage, and altarStage for the
 * relics already placed. On load, the first altarStage relic renderers are shown. When the player
 * enters the trigger, any relics from altarStage up to relicStage are revealed one by one with a
 * sound and particles. altarStage is then stored equal to relicStage, and a relicStage of 6 starts
 * the end fade on the GUI object.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class altarManager : MonoBehaviour
{
	public GameObject[] relics;
	public AudioClip[] sounds;
	public GameObject particles;
	int altarStage;
	int relicStage;
	int saveNum;
	
	public virtual void Start()
	{
		saveNum = PlayerPrefs.GetInt("saveNum");
		particles.BroadcastMessage("stopParticle", SendMessageOptions.DontRequireReceiver);
		altarStage = PlayerPrefs.GetInt("altarStage"+saveNum);
		relicStage = PlayerPrefs.GetInt("relicStage"+saveNum);
		for(var i = 0;i < relics.Length;i++)
		{
			// All relics are hidden first, and relicsOnStart then shows the first altarStage of
			// them; relics must have at least altarStage entries.
			relics[i].GetComponent<Renderer>().enabled = false;
		}
		relicsOnStart();
	}
	
	public virtual void OnTriggerEnter(Collider other)
	{
		if(other.tag == "Player" || other.tag == "invisible")
		{
			// These are read again here so that values written to PlayerPrefs since Start are
			// used.
			altarStage = PlayerPrefs.GetInt("altarStage"+saveNum);
			relicStage = PlayerPrefs.GetInt("relicStage"+saveNum);
			if(altarStage < relicStage)
			{
				StartCoroutine(updateRelics());
			}
			// The save message goes to the entering object on every entry, whether or not relics
			// were revealed.
			other.BroadcastMessage("savePassiveGame", SendMessageOptions.DontRequireReceiver);
		}
	}
	
	public virtual IEnumerator updateRelics()
	{
		particles.BroadcastMessage("startParticle", SendMessageOptions.DontRequireReceiver);
		yield return new WaitForSeconds(1.6f);
		// Example: altarStage 2 and relicStage 4 reveal relics[2] and relics[3], each step taking
		// 0.8 s after the 1.6 s lead-in. sounds and relics need at least relicStage entries.
		for(var i = altarStage;i < relicStage;i++)
		{
			yield return new WaitForSeconds(.3f);
			GetComponent<AudioSource>().PlayOneShot(sounds[i]);
			yield return new WaitForSeconds(0.1f);
			relics[i].GetComponent<Renderer>().enabled = true;
			yield return new WaitForSeconds(0.4f);
		}
		particles.BroadcastMessage("stopParticle", SendMessageOptions.DontRequireReceiver);
		PlayerPrefs.SetInt("altarStage"+saveNum, relicStage);
		if(relicStage == 6)
		{
			StartCoroutine(doEndGame());
		}
	}
	
	public virtual void relicsOnStart()
	{
		for(var i = 0;i < altarStage;i++)
		{
			relics[i].GetComponent<Renderer>().enabled = true;
		}
	}
	
	public virtual IEnumerator doEndGame()
	{
		var gameGUI = GameObject.Find("GUI");
		yield return new WaitForSeconds(0.6f);
    	gameGUI.BroadcastMessage("doEndFade", SendMessageOptions.DontRequireReceiver);
	}
}
