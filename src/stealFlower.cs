/*
 * When a Player- or invisible-tagged collider enters, it sends lostFlower to its ancestors and
 * destroys itself.
 */
using System;
using UnityEngine;

[System.Serializable]
public class stealFlower : MonoBehaviour
{
	public virtual void OnTriggerEnter(Collider other)
	{
		if (other.tag == "Player" || other.tag == "invisible")
		{
			SendMessageUpwards("lostFlower", SendMessageOptions.DontRequireReceiver);
			UnityEngine.Object.Destroy(gameObject);
		}
	}
}
