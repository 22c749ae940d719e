/*
 * Broadcasts gotTamed to anything entering its trigger during the first half second, then disables
 * the collider.
 */
using UnityEngine;
using System.Collections;


[System.Serializable]
public class tameAnimal : MonoBehaviour 
{

	IEnumerator Start () 
	{
		yield return new WaitForSeconds(0.5f);
		GetComponent<Collider>().enabled = false; 
	}
	
	void OnTriggerEnter (Collider other)
	{
		other.BroadcastMessage("gotTamed", SendMessageOptions.DontRequireReceiver);
	}


}
