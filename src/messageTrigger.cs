/*
 * Sends the configured message to targetObject when a collider tagged Player or invisible enters.
 * With oneTimeUse, this happens only the first time.
 */
using System;
using UnityEngine;

[Serializable]
public class messageTrigger : MonoBehaviour
{
	public string message;
	public GameObject targetObject;
	
	public bool oneTimeUse = true;
	/// <summary>
	/// The used flag is what blocks repeats. Disabling the component alone does not stop Unity from
	/// calling OnTriggerEnter.
	/// </summary>
	private bool used;

	public virtual void OnTriggerEnter (Collider other)
	{
		if (!used && (other.tag == "Player" || other.tag == "invisible")) {
			if ((targetObject) != null) {
				targetObject.SendMessage (message, SendMessageOptions.DontRequireReceiver);
			}
			if (oneTimeUse) {
				used = true;
				enabled = false;
			}
		}
	}
}
