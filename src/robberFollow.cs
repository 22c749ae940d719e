/*
 * Moves the robber. After startFollow, it walks right at speed 5 whenever the target is more than
 * 2 units ahead, with its own gravity and facing flip. playerLeft teleports it to movePoint, sends
 * it left, and marks it falling. The first grounded frame after that runs doDeath, which tells
 * savedWoman robberKilled and triggers doDeathAnimation.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class robberFollow : MonoBehaviour
{
	public GameObject movePoint;
	public GameObject leaveTrigger;
	public GameObject savedWoman;
	
	CharacterController controller;
	bool isFalling;
	bool isFollowing;
	GameObject target;
	Vector3 vel;
	float origX;
	bool isDead;

	public virtual void Start ()
	{
		controller = (CharacterController)GetComponent (typeof(CharacterController));	
		origX = transform.localScale.x;
	}

	public virtual void Update ()
	{
		if (!isDead) {
			if (isFollowing) {
				// target must already be set by OnTriggerEnter before startFollow is called.
				Vector3 pos = target.transform.position;
				float dist = pos.x - transform.position.x;
				// Only moves right. When the target is behind or within 2 units, dist is 2 or less
				// and the robber stops.
				if (!(dist <= 2)) {
					vel.x = 5;
				} else {
					vel.x = 0;
				}
			}
			
			// Applies gravity of 50 while airborne. A small downward speed when grounded keeps
			// isGrounded reporting true.
			if (!(controller.isGrounded)) {
				vel.y -= Time.deltaTime * 50;
			} else {
				vel.y = -0.5f;
			}
			
			Vector3 moveDir = controller.velocity;
			
			// Facing follows the controller's actual velocity. At zero X velocity, the current
			// facing is kept.
			if (!(moveDir.x <= 0)) {
				float rightScaleX = origX;
				Vector3 rightScale = transform.localScale;
				float newRightX = rightScaleX;
				rightScale.x = newRightX;
				transform.localScale = rightScale;
			}
			
			
			if (!(controller.velocity.x >= 0)) {
				float leftScaleX = -origX;
				Vector3 leftScale = transform.localScale;
				float newLeftX = leftScaleX;
				leftScale.x = newLeftX;
				transform.localScale = leftScale;
			}
			controller.Move (vel * Time.deltaTime);
			
			// Death happens on the first Update where the controller is grounded while isFalling
			// is set.
			if (isFalling && controller.isGrounded) {
				doDeath ();
			}
		}
	}
	
	public virtual void startFollow ()
	{
		// Removes the key, enables the leave trigger, and disables dialogueOnly so its Update no
		// longer starts conversations.
		BroadcastMessage ("deleteKey", SendMessageOptions.DontRequireReceiver);
		leaveTrigger.SetActive (true);
		dialogueOnly script = (dialogueOnly)GetComponent (typeof(dialogueOnly));
		script.enabled = false;
		isFollowing = true;
	}

	public virtual void OnTriggerEnter (Collider other)
	{
		if (other.tag == "Player" || other.tag == "invisible") {
			target = other.gameObject;
		}
	}
	
	public virtual IEnumerator playerLeft ()
	{
		if (!isDead) {
			yield return new WaitForSeconds (0.25f);
			transform.position = movePoint.transform.position;
			isFollowing = false;
			vel.x = -4;
			isFalling = true;
		}
	}
	
	public virtual void doDeath ()
	{
		if (!isDead) {
			isDead = true;
			savedWoman.BroadcastMessage("robberKilled", SendMessageOptions.DontRequireReceiver);
			BroadcastMessage("doDeathAnimation", SendMessageOptions.DontRequireReceiver);
		}
	}
}
