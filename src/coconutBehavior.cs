/*
 * Moves a thrown, spinning projectile with a CharacterController. distance sets its launch speed,
 * Update applies accumulating gravity, and on touching ground doDestroy spawns breakParticle and
 * removes it. Movement and destruction run only offline or on the server.
 */
using System;
using UnityEngine;

[Serializable]
public class coconutBehavior : MonoBehaviour
{
	public GameObject breakParticle;

	private Vector3 speed;

	private bool isThrowing;

	private Vector3 vel;

	private CharacterController controller;

	public virtual void Start()
	{
		controller = (CharacterController)GetComponent(typeof(CharacterController));
	}

	public virtual void Update()
	{
		Vector3 eulerAngles = transform.eulerAngles;
		eulerAngles.z = eulerAngles.z + Time.deltaTime * 360f;
		transform.eulerAngles = eulerAngles;
		if ((!Network.isServer && !Network.isClient) || Network.isServer)
		{
			// Gravity of 50 units per second squared builds up in vel.y from frame to frame.
			vel.y -= Time.deltaTime * 50f;
			controller.Move(new Vector3(speed.x, vel.y + speed.y, 0f) * Time.deltaTime);
			if (controller.isGrounded)
			{
				doDestroy();
			}
		}
	}

	public virtual void distance(Vector3 num)
	{
		isThrowing = true;
		// Only num.x is used: num.x 4 gives speed (8, -1), and num.x -4 gives (-8, -5).
		speed.x = num.x * 2f;
		speed.y = num.x / 2f - 3f;
	}

	public virtual void doDestroy()
	{
		if (!Network.isServer && !Network.isClient)
		{
			if (breakParticle != null)
			{
				UnityEngine.Object.Instantiate(breakParticle, transform.position, Quaternion.Euler(0f, 0f, 0f));
			}
			UnityEngine.Object.Destroy(gameObject);
		}
		else if (Network.isServer)
		{
			if (breakParticle != null)
			{
				Network.Instantiate(breakParticle, transform.position, Quaternion.Euler(0f, 0f, 0f), 0);
			}
			Network.Destroy(gameObject);
		}
	}
}
