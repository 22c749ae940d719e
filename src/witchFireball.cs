/*
 * Grows a projectile to full size while it is attached to its spawner, then fires it at the object
 * given through getTarget. It steers toward that object for 0.4 s and then flies straight. When it
 * touches a Player- or invisible-tagged collider, it sends turnToToad, calls resetCounter on the
 * returnTo object, spawns the impact effect and destroys itself. It also destroys itself when
 * either axis of its controller velocity is zero after a move.
 */
using System;
using UnityEngine;

[System.Serializable]
public class witchFireball : MonoBehaviour
{
	public GameObject impactParticle;

	public float speed = 14f;

	public AudioClip shotSound;

	private bool shotBall;

	private float homingCounter;

	private float scale;

	private GameObject target;

	private GameObject returnTarget;

	private CharacterController controller;

	private Vector3 dir;

	public virtual void Start()
	{
		controller = (CharacterController)GetComponent(typeof(CharacterController));
	}

	public virtual void Update()
	{
		if (scale < 1f && !shotBall)
		{
			// At 2.2 per second, growing from 0 to 1 takes about 0.45 s.
			scale += Time.deltaTime * 2.2f;
			if (scale >= 1)
			{
				GetComponent<AudioSource>().PlayOneShot(shotSound);
				shotBall = true;
				scale = 1f;
				if (target != null)
				{
					// Detaching from the parent keeps the flight from following the spawner's
					// later motion.
					transform.parent = null;
					dir = (target.transform.position - transform.position).normalized;
				}
			}

			if (transform.parent != null)
			{
				// Dividing by the parent's scale cancels it out, so the world size equals scale.
				// For example, a parent with x scale 2 gives a local x of 0.5 at scale 1.
				transform.localScale = new Vector3(scale / transform.parent.transform.localScale.x, scale / transform.parent.transform.localScale.y, scale / transform.parent.transform.localScale.z);
			}
			else
			{
				transform.localScale = new Vector3(scale, scale, scale);
			}
		}

		if (shotBall)
		{
			homingCounter += Time.deltaTime;
			// Until 0.4 s has passed, the direction is recomputed every frame; after that, the
			// last direction is kept.
			if (homingCounter < 0.4f)
			{
				dir = (target.transform.position - transform.position).normalized;
			}

			controller.Move(dir * Time.deltaTime * speed);
			if (controller.velocity.x == 0 || controller.velocity.y == 0)
			{
				if (impactParticle != null)
				{
					Instantiate(impactParticle, transform.position, Quaternion.Euler(0, 0, 0));
				}

				UnityEngine.Object.Destroy(gameObject);
			}
		}
	}

	public virtual void getTarget(GameObject other)
	{
		target = other;
	}

	public virtual void returnTo(GameObject other)
	{
		returnTarget = other;
	}

	public virtual void OnTriggerEnter(Collider other)
	{
		if (shotBall)
		{
			if (other.tag == "Player" || other.tag == "invisible")
			{
				other.SendMessage("turnToToad", SendMessageOptions.DontRequireReceiver);
				if (returnTarget != null)
				{
					returnTarget.SendMessage("resetCounter", SendMessageOptions.DontRequireReceiver);
				}

				if (impactParticle != null)
				{
					Instantiate(impactParticle, transform.position, Quaternion.Euler(0, 0, 0));
				}

				UnityEngine.Object.Destroy(gameObject);
			}
		}
	}
}
