/*
 * Sets the target object active or inactive when an object tagged Player or invisible enters the
 * trigger, then turns this component off.
 */
using UnityEngine;

[System.Serializable]
public class activateTrigger : MonoBehaviour
{
	public GameObject target;
	public bool activateOnEnter;
	public bool deactivateOnEnter;
	
	public virtual void OnTriggerEnter(Collider other)
	{
		if(other.tag == "Player" || other.tag == "invisible")
		{
			if(activateOnEnter)
			{
				target.SetActive(true);
			}
			// If both flags are set, deactivation runs last, so the target ends inactive.
			if(deactivateOnEnter)
			{
				target.SetActive(false);
			}
			enabled = false;
		}
	}
}
