/*
 * Ground chaser kept on the z = 0 plane that moves through a CharacterController and applies its
 * own gravity. Once newTarget gives it a target, it walks toward it horizontally. It jumps when
 * the target is more than 3 units higher and within 2 horizontally, and starts doAttack when
 * within attackDistance. Movement eases between the previous velocity oldVel and the wanted
 * velocity vel over time.
 */
using UnityEngine;
using System.Collections;

public class babyEagleBehavior : MonoBehaviour {

	public float speed;
	public float jumpHeight = 8;
	public float attackDistance = 2;
	
	private GameObject target;
	
	private CharacterController controller;
	private Vector3 oldVel;
	private Vector3 vel;
	private float goTime;
	
	private bool isAggro;
	private float origX;

	private bool goingLeft;
	private bool goingRight;
	
	private bool isAttacking;
	
	private bool canAttack = true;
	private float attackCounter;	
	
	void Start () {
		origX =	transform.localScale.x;	
		
		controller = GetComponent(typeof(CharacterController)) as CharacterController;
	}

	void Update () 
	{	
		
		float dist;
		
		Vector3 pos = transform.position;
		pos.z = 0; //always on the plane
		transform.position = pos;
		
		// Near zero speed both tests pass and the second one wins, so a velocity x of 0.1 leaves
		// the scale at origX.
		if (controller.velocity.x < 0.25f)
		{
			Vector3 scale = transform.localScale;
			scale.x = -origX;
			transform.localScale = scale;		
		}
		
		if (controller.velocity.x > -0.25f)
		{
			Vector3 scale = transform.localScale;
			scale.x = origX;
			transform.localScale = scale;		
		}
		
		if (controller.isGrounded == false)
		{
			// Gravity is 50 units/s² while airborne. When grounded, a small -1 keeps the
			// controller pressed against the floor so isGrounded stays true.
			vel.y -= 50 * Time.deltaTime;
		}
		else
		{ 
			vel.y = -1;
		}
				
		if (isAggro == true)
		{		
			
			dist = target.transform.position.x - transform.position.x;
			if (dist < 0)
			{ 
				dist *= -1;
			}
			
			if (target.transform.position.y > transform.position.y + 3 && dist < 2) //attack up
			{ 
				if (controller.isGrounded == true)
				{ 
					oldVel.x = 0;
					vel.x = 0;
					doJump();
				}					
			}
			else //attack side	
			{ 	
				if (dist > attackDistance)
				{
					if (target.transform.position.x < transform.position.x)
					{ 
						if (goingLeft == false)
						{
							goingLeft = true;
							goingRight = false;
					
							oldVel = controller.velocity;
							vel = new Vector3(-speed, vel.y, 0);
							goTime = 0;
						}
					}
					
					
					if (target.transform.position.x > transform.position.x)
					{ 
						goingLeft = false;
						goingRight = true;
						
						oldVel = controller.velocity;
						vel = new Vector3(speed, vel.y, 0);
						goTime = 0;
					}
				}
				else
				{ 
					if (isAttacking == false && canAttack == true)
					{
						isAttacking = true;
						StartCoroutine(doAttack());	
					}
				}	
			}
		}
		
		
		if (canAttack == false)
		{
			attackCounter += Time.deltaTime;
			if (attackCounter > 1.5f)
			{
				canAttack = true;
				attackCounter = 0;
			}
		}	
		
		goTime += Time.deltaTime * 3;
		// goTime grows by 3 per second, so horizontal speed blends from oldVel to vel over about a
		// third of a second; after 0.1 s it is 30% of the way there.
		controller.Move( new Vector3(Mathf.Lerp(oldVel.x * Time.deltaTime, vel.x * Time.deltaTime, goTime), vel.y * Time.deltaTime, 0) );
	}
	
	void newTarget ( GameObject other )
	{ 
		if (isAggro == false)
		{
			BroadcastMessage("startAggro", other);
			target = other;
			isAggro = true;
		}	
	}
		
	IEnumerator doAttack () {
		BroadcastMessage("doGroundAttack", SendMessageOptions.DontRequireReceiver);
		vel = new Vector3(0, vel.y, 0);
		goTime = 0;	
		
		if (target.transform.position.x < transform.position.x)
		{ 
			// The lunge stores four times speed in oldVel while vel is zero, so the blend in
			// Update starts with a burst toward the target and slows to a stop.
			oldVel = new Vector3(-speed * 4, vel.y, 0);
		}
		else
		{ 
			oldVel = new Vector3(speed * 4, vel.y, 0);
		}
		
		yield return new WaitForSeconds(1);
		
		isAttacking = false;		
	}
	
	
	void doJump ()
	{ 
		vel.y = jumpHeight;
	}
	
}
