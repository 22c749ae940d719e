using System;
using UnityEngine;

[Serializable]
public class messageTrigger : MonoBehaviour
{
	public string message;
	public GameObject targetObject;
	
	public bool oneTimeUse = true;

	public virtual void OnTriggerEnter (Collider other)
	{
		if (other.tag == "Player" || other.tag == "invisible") {
			if ((targetObject) != null) {
				targetObject.SendMessage (message, SendMessageOptions.DontRequireReceiver);
			}
			if (oneTimeUse) {
				// Disabling the component stops later trigger calls only if the engine skips
				// disabled scripts. The flag is meant to make the trigger fire once.
				enabled = false;
			}
		}
	}
}
