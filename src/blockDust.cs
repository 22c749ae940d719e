/*
 * Runs a sliding block's effects: while its speed is above 0.25 and it is not falling faster than
 * 0.5, it plays its AudioSource and the ajy particle system, and it stops both otherwise. It also
 * clamps horizontal speed to 3 either way, cancels upward velocity, and pushes the block away from
 * overlapping objects tagged antlerlight.
 */
using System;
using UnityEngine;

[Serializable]
public class blockDust : MonoBehaviour
{
	public GameObject ajy;

	private bool isOn;

	public virtual void Start()
	{
		ajy.transform.GetComponent<ParticleSystem>().Stop();
		GetComponent<Rigidbody>().drag = 1f;
	}

	public virtual void Update()
	{
		// isOn keeps Play and Stop from being called every frame. Each branch runs only on the
		// frame the state flips.
		if (GetComponent<Rigidbody>().velocity.magnitude < 0.25f && isOn || (GetComponent<Rigidbody>().velocity.y < -0.5f && isOn))
		{
			isOn = false;
			if (GetComponent<AudioSource>() != null)
			{
				GetComponent<AudioSource>().Stop();
			}
			if (ajy != null)
			{
				ajy.transform.GetComponent<ParticleSystem>().Stop();
			}
		}
		if (GetComponent<Rigidbody>().velocity.magnitude > 0.25f && !isOn && GetComponent<Rigidbody>().velocity.y > -0.5f)
		{
			isOn = true;
			if (GetComponent<AudioSource>() != null)
			{
				GetComponent<AudioSource>().Play();
			}
			if (ajy != null)
			{
				ajy.transform.GetComponent<ParticleSystem>().Play();
			}
		}
		if (GetComponent<Rigidbody>().velocity.x > 3f)
		{
			Vector3 velocity = GetComponent<Rigidbody>().velocity;
			velocity.x = 3f;
			GetComponent<Rigidbody>().velocity = velocity;
		}
		if (GetComponent<Rigidbody>().velocity.x < -3f)
		{
			Vector3 velocity = GetComponent<Rigidbody>().velocity;
			velocity.x = -3f;
			GetComponent<Rigidbody>().velocity = velocity;
		}
		if (GetComponent<Rigidbody>().velocity.y > 0f)
		{
			Vector3 velocity = GetComponent<Rigidbody>().velocity;
			velocity.y = 0f;
			GetComponent<Rigidbody>().velocity = velocity;
		}
	}

	public virtual void OnTriggerStay(Collider other)
	{
		// The push of 3 matches the clamp in Update and points away from the other object's x
		// position.
		if (other.tag == "antlerlight")
		{
			if (other.transform.position.x > transform.position.x)
			{
				Vector3 velocity = GetComponent<Rigidbody>().velocity;
				velocity.x = -3f;
				GetComponent<Rigidbody>().velocity = velocity;
			}
			else
			{
				Vector3 velocity = GetComponent<Rigidbody>().velocity;
				velocity.x = 3f;
				GetComponent<Rigidbody>().velocity = velocity;
			}
		}
	}
}
