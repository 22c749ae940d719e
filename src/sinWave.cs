/*
 * Moves this object up and down around its starting local height along a sine of time.
 */
using System;
using UnityEngine;

[System.Serializable]
public class sinWave : MonoBehaviour
{
	public float speed = 8f;

	public float distance = 6f;

	public bool invert;

	private float origY;

	public virtual void Start()
	{
		origY = transform.localPosition.y;
	}

	public virtual void Update()
	{
		if (!invert)
		{
			Vector3 tempScale1;
			float tempName11;
			tempScale1 = transform.localPosition;
			// Dividing by distance shrinks the swing. With the defaults 8 and 6, the swing is ±1/6
			// unit and one cycle takes 2π/8, about 0.79 s.
			tempScale1.y = tempName11 = origY + Mathf.Sin(speed * Time.time) / distance;
			transform.localPosition = tempScale1;
		}
		else
		{
			Vector3 tempScale2;
			float tempName12;
			tempScale2 = transform.localPosition;
			// Negating the argument flips the phase, so inverted objects move opposite to plain
			// ones.
			tempScale2.y = tempName12 = origY + Mathf.Sin(-speed * Time.time) / distance;
			transform.localPosition = tempScale2;
		}
	}
}
