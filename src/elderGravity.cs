/*
 * Applies simple gravity to a CharacterController and lets players and "invisible" objects pass
 * through it.
 */
using UnityEngine;

public class elderGravity : MonoBehaviour
{
	CharacterController controller;
	float yVel;

	// Use this for initialization
	public void Start ()
	{
		controller = (CharacterController)GetComponent (typeof(CharacterController));
	}
	
	// Update is called once per frame
	public void Update ()
	{
		if (!controller.isGrounded) {
			// Falls at 50 units per second squared, so after 0.5 s in the air yVel is -25.
			yVel -= Time.deltaTime * 50;
		} else {
			// A small downward push while grounded keeps the controller touching the ground.
			yVel = -1;
		}
		
		controller.Move (new Vector3 (0, yVel * Time.deltaTime, 0));
	}

	public void OnTriggerEnter (Collider other)
	{
		if (other.tag == "Player" || other.tag == "invisible") {
			Physics.IgnoreCollision(other.GetComponent<Collider>(), GetComponent<Collider>());
		}
	}
}
