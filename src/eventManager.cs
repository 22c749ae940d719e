/*
 * Counts the objects in objectsToDestroy and passes itself to each one through eventObject. Each
 * lostObject call decrements the count. When it reaches zero, the manager waits activateDelay,
 * activates finishedObject, hides placeholderObject, adds 4 light karma through the "GUI" object,
 * and destroys itself.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class eventManager : MonoBehaviour
{
	public GameObject placeholderObject;
	public GameObject finishedObject;
	public GameObject[] objectsToDestroy;
	public float activateDelay;
	
	int objectCount;

	public virtual void Start ()
	{
		int i = 0;
		
		for (; i < objectsToDestroy.Length; i++) {
			objectsToDestroy[i].SendMessage ("eventObject", gameObject, SendMessageOptions.DontRequireReceiver);
			objectCount += 1;
		}
	}
	
	public virtual void Update ()
	{
	}
	
	public virtual IEnumerator lostObject ()
	{
		objectCount -= 1;
		
		// Uses <= 0, so with an empty array the first lostObject call already completes the event.
		if (objectCount <= 0) {
			yield return new WaitForSeconds (activateDelay);
			
			finishedObject.SetActive (true);
			placeholderObject.SetActive (false);
			
			GameObject gui = GameObject.Find ("GUI");
			
			gui.BroadcastMessage ("addLightKarma", 4f, SendMessageOptions.DontRequireReceiver);
			
			Destroy (gameObject);
		}
	}
}
