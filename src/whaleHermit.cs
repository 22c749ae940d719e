/*
 * Drives a walking character under gravity that faces the way it moves. It shows idle frames at 8
 * per second when still, or walk frames at 4 × speed per second. Its lightFire coroutine walks it
 * left at 3 units per second for 1.1 s, stops, and after 2 more seconds sends lightFire to
 * fireTarget.
 */
using UnityEngine;

[System.Serializable]
public class whaleHermit : MonoBehaviour
{
	public Texture[] idleTextures;
	public Texture[] walkTextures;
	public GameObject fireTarget;
	private CharacterController controller;
	private float origX;
	private float counter;
	private int i;
	private Vector3 vel;
	
	public virtual void  Start ()
	{
		controller = (CharacterController)GetComponent(typeof(CharacterController));
		origX = transform.localScale.x;
	}
	
	public virtual void  Update ()
	{
		float speed;
		speed = controller.velocity.x;
		
		if (speed < 0)
		{
			speed *= -1;
		}
		// At zero x velocity neither branch runs, so the last facing is kept.
		if (controller.velocity.x > 0)
		{
			Vector3 rightScale = transform.localScale;
			rightScale.x = origX;
			transform.localScale = rightScale;
		}
		
		if (controller.velocity.x < 0)
		{
			Vector3 leftScale = transform.localScale;
			leftScale.x = -origX;
			transform.localScale = leftScale;
		}
		
		if (speed == 0)
		{
			counter += Time.deltaTime * 8;
			if (counter > i && i < idleTextures.Length)
			{
				GetComponent<Renderer>().material.mainTexture = idleTextures[i];
				i++;
			}
			
			if (i >= idleTextures.Length)
			{
				counter = 0;
				i = 0;
			}
		}
		
		if (speed > 0)
		{
			counter += (Time.deltaTime * 4 * speed);
			if (counter > i && i < walkTextures.Length)
			{
				GetComponent<Renderer>().material.mainTexture = walkTextures[i];
				i++;
			}
			
			if (i >= walkTextures.Length)
			{
				counter = 0;
				i = 0;
			}
		}
		
		if (!controller.isGrounded)
		{
			
			// Unlike the spider, gravity here is scaled by time, at 50 units per second squared;
			// on the ground a constant -1 keeps the controller in contact.
			vel.y -= Time.deltaTime * 50;
			
			
		}
		else
		{
			
			vel.y = -1;
			
			
		}
		
		controller.Move(vel * Time.deltaTime);
	}
	
	public virtual System.Collections.IEnumerator lightFire ()
	{
		vel.x = -3f;
		yield return new WaitForSeconds(1.1f);
		
		vel.x = 0;
		yield return new WaitForSeconds(2.0f);
		
		fireTarget.BroadcastMessage("lightFire", SendMessageOptions.DontRequireReceiver);
	}
}
