/*
 * Destroys its game object at start on a network client.
 */
using System;
using UnityEngine;

[System.Serializable]
public class checkForNetwork : MonoBehaviour
{
	public virtual void Start()
	{
		if (Network.isClient)
		{
			UnityEngine.Object.Destroy(gameObject);
		}
	}
}
