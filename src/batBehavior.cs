/*
 * Drives a bat that floats upward until it touches a ceiling, then swoops down at its target every
 * 2.5 seconds while aggressive. Only the owning instance runs it, since Start disables the script
 * on non-owned network copies. newTarget sets the target and turns on aggression. Update blends
 * the displacement per frame from oldVel toward vel using goTime.
 */
using UnityEngine;
[System.Serializable]
public class batBehavior : MonoBehaviour {

	#region Class variables

	private GameObject target;

	private CharacterController controller;

	private bool isAggro;
	private bool isAttacking;

	private float attackCounter;
	private float touchCoolDown;
	private float goTime;
	/// <summary>
	/// Added to vel.y while nothing is above, so the bat rises toward the ceiling instead of
	/// falling.
	/// </summary>
	private float gravity = 10f;
	private float transitionSpeed = 1.5f;

	private Vector3 oldVel;
	private Vector3 vel;

	#endregion

	#region Start function

	public virtual void  Start (){
		if (Network.isServer || Network.isClient) {
			if (!GetComponent<NetworkView>().isMine) {
				enabled = false;
			}
		}
		transform.parent = null;
		controller = (CharacterController)GetComponent(typeof(CharacterController));

	}

	#endregion

	#region Update function

	public virtual void  Update (){
		float distance = 0;
		float newDist;
		transform.position = new Vector3(transform.position.x, transform.position.y, 0.5f);
		
		if ((controller.collisionFlags & CollisionFlags.Above) != 0) {
			// The 0.25 s cooldown stops repeated ceiling hits. Setting attackCounter to 2.5 makes
			// an aggressive bat swoop on the next frame, because any added delta time pushes it
			// past 2.5.
			if (touchCoolDown > 0.25f) {
				attackCounter = 2.5f;
					vel.x = 0;
				    touchCoolDown = 0;
			}
		}
		else{
			vel.y = vel.y + gravity*Time.deltaTime;
		}
		
		if (target != null) {
			touchCoolDown += Time.deltaTime;
			distance = Vector3.Distance(target.transform.position, transform.position);
			if (distance < 8 && !isAggro && target.transform.tag == "Player") {
				isAggro = true;
			}
			if (isAggro && target.transform.tag != "Player") {
				isAggro = false;
			}
			if (isAggro) {
				attackCounter += Time.deltaTime;
				if (attackCounter > 2.5f) {
					if (!isAttacking) {
						newDist = distance;
						// The swoop speed grows with distance but is capped. At distance 4 the
						// horizontal speed is 7; at 10 it is capped at 9. The downward speed is 4
						// to 7.5.
						if (newDist > 6) {
								newDist = 6;
						}
						attackCounter = 0;
						if (target.transform.position.x < transform.position.x) {
							oldVel = controller.velocity;
							vel = new Vector3(-newDist-3,Random.Range(-4.0f,-7.5f),0);	
							// goTime 1 makes the Lerp use the new velocity at once.
							goTime = 1;
						}
						else{
							oldVel = controller.velocity;
							vel = new Vector3(newDist+3,Random.Range(-4.0f,-7.5f),0);	
							goTime = 1;
						}
					}
				}
			}
			// Aggression starts under 8 units and ends over 9, so the bat does not flicker at one
			// boundary.
			if (distance > 9 && isAggro) {
				isAggro = false;
			}
			
		}


		goTime += Time.deltaTime * transitionSpeed;
		controller.Move(Vector3.Lerp(oldVel*Time.deltaTime, vel*Time.deltaTime,goTime));

		// distance stays 0 when there is no target, so a bat without a target is never removed
		// here.
		if (distance > 300) {
			Destroy(gameObject);
		}
	}

	//Called from IdolThrowable to start bat attack!
	public virtual void  newTarget ( GameObject other   ){
		// Calls made while the bat is already aggressive are ignored, so the first target stays.
		if (!isAggro) {
			target = other;
			BroadcastMessage("startAggro", other);
			isAggro = true;
		}
	}
	#endregion
}
