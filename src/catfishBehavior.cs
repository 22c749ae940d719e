/*
 * Moves a catfish sideways at a random speed between 1.75 and 3 units per second, starting left or
 * right with equal odds. It faces its direction by flipping the sign of its x scale. When the
 * controller reports a side hit it reverses, then waits 0.25 seconds before it can reverse again,
 * so one wall contact can't flip it back and forth. Any collider entering its trigger is sent
 * eatFishFood.
 */
using UnityEngine;
using UnityScript.Lang;

[System.Serializable]
public class catfishBehavior : MonoBehaviour
{
	
	private float speed;
	private CharacterController controller;
	private bool goingLeft;
	private bool canSwitch = true;
	private float switchCounter;
	private float origX;
	
	public virtual void Start()
	{
		origX = transform.localScale.x;
		controller = (CharacterController)GetComponent(typeof(CharacterController));
		speed = Random.Range(1.75f, 3f);
		int random = Random.Range(0, 2);
		if (random == 0)
		{
			goingLeft = true;
		}
		else
		{
			goingLeft = false;
		}
	}

	public virtual void Update()
	{
		if (goingLeft)
		{
			if (canSwitch)
			{
				// Flag value 1 is CollisionFlags.Sides, set when the last Move hit something
				// sideways.
				if (((int)controller.collisionFlags & 1) != 0)
				{
					goingLeft = false;
					canSwitch = false;
				}
			}
			controller.Move(new Vector3(-speed * Time.deltaTime, 0, 0));
			Vector3 leftScale = transform.localScale;
			leftScale.x = -origX;
			transform.localScale = leftScale;
		}
		if (!goingLeft)
		{
			if (canSwitch)
			{
				if (((int)controller.collisionFlags & 1) != 0)
				{
					goingLeft = true;
					canSwitch = false;
				}
			}
			controller.Move(new Vector3(speed * Time.deltaTime, 0, 0));
			Vector3 rightScale = transform.localScale;
			rightScale.x = origX;
			transform.localScale = rightScale;
		}
		if (canSwitch == false)
		{
			switchCounter += Time.deltaTime;
			if (switchCounter > 0.25f)
			{
				switchCounter = 0;
				canSwitch = true;
			}
		}
	}

	public virtual void OnTriggerEnter(Collider other)
	{
		if (other.tag == "Player" || other.tag == "Friendly" || other.tag == "Enemy")
		{
			// Collisions with players, friendlies and enemies are ignored so the fish swims
			// through them, except for its own collider.
			if (other.GetComponent<Collider>() != GetComponent<Collider>())
			{
				Physics.IgnoreCollision(other.GetComponent<Collider>(), GetComponent<Collider>());
			}
		}
		// This is sent for every trigger contact, whatever the tag.
		other.BroadcastMessage("eatFishFood", SendMessageOptions.DontRequireReceiver);
	}
}
