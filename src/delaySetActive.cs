/*
 * After delay seconds (1 by default), activates objectToActivate and disables this component.
 */
using System;
using UnityEngine;

[Serializable]
public class delaySetActive : MonoBehaviour
{
	public GameObject objectToActivate;

	public float delay;

	public delaySetActive()
	{
		delay = 1f;
	}

	public virtual System.Collections.IEnumerator Start()
	{
		yield return new WaitForSeconds(delay);
		objectToActivate.SetActive(true);
		((Behaviour) this).enabled = false;
	}
}
