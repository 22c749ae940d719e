/*
 * Shows a key prompt while a Player- or invisible-tagged collider is inside this trigger, and
 * hides it while deactivateKey is in effect. Each frame it also mirrors the prompt's x scale to
 * match this object's facing.
 */
using System;
using UnityEngine;

[System.Serializable]
public class showKey : MonoBehaviour
{
	public GameObject key;

	private bool keyOn;

	private float origX;

	private bool canUseKey = true;

	public virtual void Start()
	{
		// The starting x scale is stored so the flip below can set the value to plus or minus it
		// instead of negating it again each frame.
		origX = key.transform.localScale.x;
		key.GetComponent<Renderer>().enabled = false;
	}

	public virtual void Update()
	{
		if (canUseKey)
		{
			if (keyOn && !key.GetComponent<Renderer>().enabled)
			{
				key.GetComponent<Renderer>().enabled = true;
			}

			if (!keyOn && key.GetComponent<Renderer>().enabled == true)
			{
				key.GetComponent<Renderer>().enabled = false;
			}
		}
		else if (key.GetComponent<Renderer>().enabled == true)
		{
			key.GetComponent<Renderer>().enabled = false;
		}

		// Pressing key1down hides the prompt until the player leaves the trigger and enters it
		// again.
		if (Input.GetButtonDown("key1down") && keyOn)
		{
			keyOn = false;
		}

		// A negative x scale means this object is flipped. For example, with origX 0.5 the prompt
		// gets x -0.5 while flipped and 0.5 otherwise.
		if (transform.localScale.x < 0)
		{
			Vector3 tempScale1;
			float tempName9;
			tempScale1 = key.transform.localScale;
			tempScale1.x = tempName9 = -origX;
			key.transform.localScale = tempScale1;
		}
		else
		{
			Vector3 tempScale1;
			float tempName10;
			tempScale1 = key.transform.localScale;
			tempScale1.x = tempName10 = origX;
			key.transform.localScale = tempScale1;
		}
	}

	public virtual void OnTriggerEnter(Collider other)
	{
		if (other.tag == "Player" || other.tag == "invisible")
		{
			keyOn = true;
		}
	}

	public virtual void OnTriggerExit(Collider other)
	{
		if (other.tag == "Player" || other.tag == "invisible")
		{
			keyOn = false;
		}
	}

	/// <summary>
	/// Also disables this component, so Update no longer touches the destroyed key.
	/// </summary>
	public virtual void deleteKey()
	{
		UnityEngine.Object.Destroy(key);
		enabled = false;
	}

	public virtual void deactivateKey()
	{
		canUseKey = false;
	}

	public virtual void activateKey()
	{
		canUseKey = true;
	}
}
