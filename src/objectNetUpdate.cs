/*
 * Keeps networked objects in step over Unity's legacy networking. The owner streams position,
 * velocity and grounded state, and every other copy extrapolates a target position from them and
 * glides toward it in Update. Animators and behaviours read the received velocity and grounded
 * state through checkVelocity and checkGround. The component removes itself in an offline game,
 * and it destroys its object when the connection to the server is lost.
 */
using UnityEngine;
[System.Serializable]
public class objectNetUpdate : MonoBehaviour {

	#region Class variables

	private float lastSynchronizationTime;
	private float syncTime;
	private float syncDelay;
	private Vector3 syncStartPosition;
	private Vector3 syncEndPosition;
	private Vector3 moveDirection = Vector3.zero;
	private float jumpSpeed = 8.0f;
	private float speed = 16.0f;
	private float gravity = 9.8f;
	private Vector3 syncedVel;
	private bool syncGround = true;
	private CharacterController controller;

	#endregion

	#region Start function


	public virtual void  Start (){
		controller = (CharacterController)GetComponent(typeof(CharacterController));
		if (!Network.isServer && !Network.isClient) {
			// Destroy takes effect at the end of the frame, so the start positions below are still
			// set.
			Destroy(this);
		}

		syncStartPosition = transform.position;
		syncEndPosition = transform.position;
	}

	#endregion

	#region Serialize Network View

	/// <summary>
	/// The owner writes position, then velocity and grounded, whether it has a CharacterController,
	/// a Rigidbody or neither. The reader always reads the same three fields.
	/// </summary>
	public virtual void  OnSerializeNetworkView ( BitStream stream  ,   NetworkMessageInfo info   ){
		Vector3 syncPosition = new Vector3(0.001f,0.001f,0.001f);
		Vector3 syncVel = new Vector3(0.001f,0.001f,0.001f);
		if (stream.isWriting) {
			syncPosition = transform.position;
			stream.Serialize(ref syncPosition);
			
			if (controller != null) {
				syncVel = ((CharacterController)GetComponent(typeof(CharacterController))).velocity;
				stream.Serialize(ref syncVel);
				syncGround = ((CharacterController)GetComponent(typeof(CharacterController))).isGrounded;
				stream.Serialize(ref syncGround);
			}
			else if (	GetComponent<Rigidbody>() !=null) {
				syncVel = GetComponent<Rigidbody>().velocity;
				stream.Serialize(ref syncVel);
				stream.Serialize(ref syncGround);
			}
			else {
				stream.Serialize(ref syncVel);
				stream.Serialize(ref syncGround);
			}
			
		} else {
			stream.Serialize(ref syncPosition);
			stream.Serialize(ref syncVel);
			stream.Serialize(ref syncGround);
			
			syncedVel = syncVel;
			
			syncTime = 0f;
			// Time since the previous packet. For the first packet lastSynchronizationTime is 0,
			// so this equals Time.time.
			syncDelay = Time.time - lastSynchronizationTime;
			syncStartPosition = transform.position;
			// Extrapolates one interval ahead. With position (10,0,0), velocity (4,0,0) and a 0.1
			// s delay, the end point is about (10.4,0,0).
			syncEndPosition = syncPosition + syncVel * syncDelay + new Vector3(0.001f,0.001f,0f);
			
			
			lastSynchronizationTime = Time.time;
			
		}
		
	}

	#endregion

	#region SyncedMovement

	public virtual void  SyncedMovement (){
		syncTime += Time.deltaTime;
		// The fraction reaches 1 after one packet interval. Lerp clamps it, so the object holds at
		// the end point until the next packet.
		transform.position = Vector3.Lerp(syncStartPosition, syncEndPosition, syncTime/syncDelay);
	}
	#endregion


	#region Update function

	public virtual void  Update (){
		if (Network.isServer || Network.isClient) {
			if (!GetComponent<NetworkView>().isMine) {
				SyncedMovement();
			}
		}
	}

	#endregion

	#region functions

	/// <summary>
	/// Last received velocity, which is zero before any packet arrives.
	/// </summary>
	public virtual Vector3 checkVelocity(){
		return syncedVel;
	}

	/// <summary>
	/// Last received grounded flag, which is true before any packet arrives.
	/// </summary>
	public virtual bool checkGround(){
		return syncGround;
	}

	#endregion

	#region OnDisconnectedFromServer

	public virtual void  OnDisconnectedFromServer (){
		Destroy(gameObject);
	}
	#endregion
}
