/*
 * Passes the player's entry into and exit from this trigger (tags Player or invisible) to this
 * object and its parents as startRise and stopRise. Nothing fails if no receiver exists.
 */
using UnityEngine;

[System.Serializable]
public class bellyTrigger : MonoBehaviour
{
	public virtual void OnTriggerEnter(Collider other)
	{
		if(other.tag == "Player" || other.tag == "invisible")
		{
			SendMessageUpwards("startRise", SendMessageOptions.DontRequireReceiver);
		}
	}
	
	public virtual void OnTriggerExit(Collider other)
	{
		if(other.tag == "Player" || other.tag == "invisible")
		{
			SendMessageUpwards("stopRise", SendMessageOptions.DontRequireReceiver);
		}
	}
}
