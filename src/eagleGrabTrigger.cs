/*
 * Forwards a player or "invisible" object entering this trigger to the assigned eagle's getPlayer.
 */
using UnityEngine;

public class eagleGrabTrigger : MonoBehaviour
{
	public GameObject eagle;
	public void OnTriggerEnter (Collider other)
	{
		if (other.tag == "Player" || other.tag == "invisible") {
			eagle.SendMessage ("getPlayer", other.gameObject, SendMessageOptions.DontRequireReceiver);
		}
	}
}
