/*
 * Moves a whale through phases with velocities blended from oldVel to newVel, where goTime × 2
 * means 0.5 s per change. While canRise, startRise and stopRise move it up at 1 or stop it. Once
 * local y passes -6.5, it sprays, stops and lets onWhale and offWhale move it right at 2 or stop
 * it. Past local x 80 it stops for good, broadcasts openMouth and activates outsideDoor.
 */
using UnityEngine;

[System.Serializable]
public class whaleBehavior : MonoBehaviour
{
	public GameObject sprayParticle;
	public AudioClip spraySound;
	public GameObject platform;
	public GameObject platformPoint;
	public GameObject outsideDoor;
	private CharacterController controller;
	private Vector3 newVel;
	private Vector3 oldVel;
	private float goTime;
	private bool isRising;
	private bool canRise = true;
	private bool canMove;
	
	public virtual void  Start ()
	{
		platform.transform.parent = null;
		controller = (CharacterController)GetComponent(typeof(CharacterController));
	}
	
	public virtual void  Update ()
	{
		platform.transform.position = platformPoint.transform.position;
		if (transform.localPosition.y > -6.5f && canRise)
		{
			
			canRise = false;
			canMove = true;
			sprayParticle.GetComponent<ParticleSystem>().Play();
			
			if (spraySound != null)
			{
				GetComponent<AudioSource>().PlayOneShot(spraySound);
			}
			oldVel = controller.velocity;
			// goTime is not reset here, so if more than 0.5 s have passed since the last change,
			// the stop is instant instead of eased.
			newVel = new Vector3(0, 0, 0);
			
			
		}
		if (transform.localPosition.x > 80 && canMove)
		{
			
			canMove = false;
			BroadcastMessage("openMouth", SendMessageOptions.DontRequireReceiver);
			outsideDoor.SetActive(true);
			oldVel = controller.velocity;
			newVel = new Vector3(0, 0, 0);
			goTime = 0;
			
			
		}
		
		goTime += Time.deltaTime * 2;
		// The blend is scaled by deltaTime after lerping, so newVel is in units per second.
		controller.Move(Vector3.Lerp(oldVel, newVel, goTime) * Time.deltaTime);
	}
	
	public virtual void  startRise ()
	{
		if (!canRise)
		{
			return;
		}
		
		oldVel = controller.velocity;
		newVel = new Vector3(0, 1, 0);
		goTime = 0;
	}
	
	public virtual void  stopRise ()
	{
		if (!canRise)
		{
			return;
		}
		
		oldVel = controller.velocity;
		newVel = new Vector3(0, 0, 0);
		goTime = 0;
	}
	
	public virtual void  onWhale ()
	{
		if (canRise || !canMove)
		{
			return;
		}
		
		oldVel = controller.velocity;
		newVel = new Vector3(2, 0, 0);
		goTime = 0;
	}
	
	public virtual void  offWhale ()
	{
		if (canRise || !canMove)
		{
			return;
		}
		
		oldVel = controller.velocity;
		newVel = new Vector3(0, 0, 0);
		goTime = 0;
	}
}
