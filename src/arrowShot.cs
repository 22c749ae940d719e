/*
 * Fires a pair of arrows from this object's position, one moving left and one moving right along x
 * at arrowSpeed, after playing an optional sound. Offline the arrows are local instances. On a
 * server they are spawned through Network.Instantiate so that clients receive them, and a client
 * spawns none itself.
 */
using System;
using UnityEngine;

[Serializable]
public class arrowShot : MonoBehaviour
{
	public GameObject arrow;

	public AudioClip arrowSound;

	private float arrowSpeed;

	public arrowShot()
	{
		arrowSpeed = 25f;
	}

	public virtual void shootArrow()
	{
		GameObject leftArrow = null;
		GameObject rightArrow = null;
		if (arrowSound != null)
		{
			GetComponent<AudioSource>().PlayOneShot(arrowSound);
		}
		if (!Network.isServer && !Network.isClient)
		{
			leftArrow = (GameObject)UnityEngine.Object.Instantiate(arrow, transform.position, Quaternion.Euler(0f, 0f, 0f));
			rightArrow = (GameObject)UnityEngine.Object.Instantiate(arrow, transform.position, Quaternion.Euler(0f, 0f, 0f));
			// Rigidbody.velocity returns a copy, so the vector is read, its x is changed, and it
			// is written back. With the default speed the left arrow gets -25 and the right arrow
			// gets +25.
			Vector3 leftVelocity = leftArrow.GetComponent<Rigidbody>().velocity;
			leftVelocity.x = 0f - arrowSpeed;
			leftArrow.GetComponent<Rigidbody>().velocity = leftVelocity;
			Vector3 rightVelocity = rightArrow.GetComponent<Rigidbody>().velocity;
			rightVelocity.x = arrowSpeed;
			rightArrow.GetComponent<Rigidbody>().velocity = rightVelocity;
		}
		else if (Network.isServer)
		{
			leftArrow = (GameObject)Network.Instantiate(arrow, transform.position, Quaternion.Euler(0f, 0f, 0f), 0);
			rightArrow = (GameObject)Network.Instantiate(arrow, transform.position, Quaternion.Euler(0f, 0f, 0f), 0);
			Vector3 leftVelocity = leftArrow.GetComponent<Rigidbody>().velocity;
			leftVelocity.x = 0f - arrowSpeed;
			leftArrow.GetComponent<Rigidbody>().velocity = leftVelocity;
			Vector3 rightVelocity = rightArrow.GetComponent<Rigidbody>().velocity;
			rightVelocity.x = arrowSpeed;
			rightArrow.GetComponent<Rigidbody>().velocity = rightVelocity;
		}
	}
}
