/*
 * Trigger volume that, when the player or an object tagged invisible enters, asks the object named
 * tutorialBox to show message tutorialType after delay seconds, then destroys itself so it fires
 * once; if tutorialBox isn't found, the trigger stays for a later entry.
 */
using System;
using UnityEngine;

[Serializable]
public class tutorialTrigger : MonoBehaviour
{
	public int tutorialType;

	public float delay;

	public virtual void Start()
	{
	}

	public virtual void OnTriggerEnter(Collider other)
	{
		if (other.tag == "Player" || other.tag == "invisible")
		{
			GameObject tutorialManager = GameObject.Find("tutorialBox");
			if (tutorialManager != null)
			{
				tutorialManager.SendMessage("setTutorial", (object)new Vector2((float)tutorialType, delay), SendMessageOptions.DontRequireReceiver);
				UnityEngine.Object.Destroy(gameObject);
			}
		}
	}

	public virtual void Main()
	{
	}
}
