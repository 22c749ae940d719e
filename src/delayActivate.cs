/*
 * Toggles this renderer on a timer. activate hides it until delay passes, and deactivate hides it
 * after delay. With both set, it shows at delay and hides again at twice delay.
 */
using System;
using UnityEngine;

[Serializable]
public class delayActivate : MonoBehaviour
{
	public bool activate;

	public bool deactivate;

	public float delay;

	public delayActivate()
	{
		activate = true;
		delay = 1f;
	}

	public virtual System.Collections.IEnumerator Start()
	{
		if (activate)
		{
			GetComponent<Renderer>().enabled = false;
			yield return new WaitForSeconds(delay);
			GetComponent<Renderer>().enabled = true;
		}
		if (deactivate)
		{
			yield return new WaitForSeconds(delay);
			GetComponent<Renderer>().enabled = false;
		}
	}
}
