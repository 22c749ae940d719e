/*
 * Keeps a separate platform object at this object's position every frame and reports who is riding
 * it. A Player- or invisible-tagged collider parented under the platform triggers gotRide with
 * that object. One with no parent triggers lostRide. Stay and Exit rerun the same checks, so the
 * state follows parent changes while overlapping and on leaving.
 */
using UnityEngine;

[System.Serializable]
public class turtlePlatform : MonoBehaviour
{
	public GameObject platform;
	private GameObject target;
	private bool isRiding;
	
	public virtual void  Start ()
	{
		platform.transform.parent = null;
	}
	
	public virtual void  Update ()
	{
		platform.transform.position = transform.position;
	}
	
	public virtual void  OnTriggerEnter (Collider other)
	{
		if (!(other.tag == "Player" || other.tag == "invisible"))
		{
			return;
		}
		
		target = other.gameObject;
		
		if (target.transform.parent == platform.transform && !isRiding)
		{
			// isRiding makes each gotRide and lostRide broadcast happen once per change, even
			// though the checks run every physics step.
			isRiding = true;
			
			BroadcastMessage("gotRide", target, SendMessageOptions.DontRequireReceiver);
		}
		
		if (target.transform.parent == null && isRiding)
		{
			isRiding = false;
			
			BroadcastMessage("lostRide", SendMessageOptions.DontRequireReceiver);
		}
	}
	
	public virtual void  OnTriggerStay (Collider other)
	{
		OnTriggerEnter(other);
	}
	
	public virtual void  OnTriggerExit (Collider other)
	{
		OnTriggerEnter(other);
	}
}
