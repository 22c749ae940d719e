/*
 * Acts as one tracked piece of an event. It stores the manager passed through eventObject, and
 * when a collider tagged triggerTag enters, it sends lostObject to that manager and destroys
 * itself.
 */
using System;
using UnityEngine;

[Serializable]
public class eventNode : MonoBehaviour
{	
	public string triggerTag = "triggerobject";
	
	GameObject eventTarget;

	public virtual void Start ()
	{
	}

	public virtual void Update ()
	{
	}
	
	public virtual void eventObject (GameObject obj)
	{
		eventTarget = obj;
	}
	
	public virtual void OnTriggerEnter (Collider other)
	{
		if (other.tag == triggerTag) {
			// eventTarget must have been set by eventObject before this trigger fires.
			eventTarget.SendMessage ("lostObject", SendMessageOptions.DontRequireReceiver);			
			Destroy (gameObject);
		}
	}
}
