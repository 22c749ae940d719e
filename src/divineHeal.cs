/*
 * Broadcasts gotHealed to anything entering its trigger during the first half second, after which
 * the collider is disabled.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class divineHeal : MonoBehaviour 
{

	IEnumerator Start () 
	{
		yield return new WaitForSeconds(0.5f);
		GetComponent<Collider>().enabled = false; 
	}
	
	public void OnTriggerEnter (Collider other)
	{
		other.BroadcastMessage("gotHealed", SendMessageOptions.DontRequireReceiver);
	}

}
