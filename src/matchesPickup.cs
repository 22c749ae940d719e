/*
 * A matches pickup that pops out with a random velocity, falls under its own gravity, and ignores
 * collisions with other pickups and players. It becomes collectable after 0.5 s. Collecting it
 * sets the per-slot "matchesPickup" flag, plays a GUI animation at the pickup's screen position,
 * and spawns a particle effect. In networked play, only the server moves it and decides the
 * pickup, then tells every peer by RPC.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class matchesPickup : MonoBehaviour
{
	public Texture guiTxtr;
	public GameObject guiAnimation;
	public GameObject takeParticle;
	
	GameObject cam;
	bool canPickup;
	CharacterController controller;
	Vector3 vel;
	float goTime;
	
	int saveNum;
	
	public virtual IEnumerator Start ()
	{
		saveNum = PlayerPrefs.GetInt ("saveNum");
		
		if (!Network.isClient) {
			controller = (CharacterController)GetComponent (typeof(CharacterController));

			// The launch velocity is random: X between -9 and 9, and Y upward between 10 and 17.
			vel = new Vector3 (UnityEngine.Random.Range (-9f, 9f), UnityEngine.Random.Range (10f, 17f), 0);
		}
		
		for (int i = 0; i < GameObject.FindGameObjectsWithTag ("pickup").Length; i++) {
			if (GameObject.FindGameObjectsWithTag ("pickup") [i].transform != transform) {
				Physics.IgnoreCollision (GameObject.FindGameObjectsWithTag ("pickup") [i].GetComponent<Collider> (), GetComponent<Collider> ());
			}
		}
		
		for (int i = 0; i < GameObject.FindGameObjectsWithTag ("Player").Length; i++) {
			if (GameObject.FindGameObjectsWithTag ("Player") [i].transform != transform) {
				Physics.IgnoreCollision (GameObject.FindGameObjectsWithTag ("Player") [i].GetComponent<Collider> (), GetComponent<Collider> ());
			}
		}
		
		for (int i = 0; i < GameObject.FindGameObjectsWithTag ("invisible").Length; i++) {
			if (GameObject.FindGameObjectsWithTag ("invisible") [i].transform != transform) {
				Physics.IgnoreCollision (GameObject.FindGameObjectsWithTag ("invisible") [i].GetComponent<Collider> (), GetComponent<Collider> ());
			}
		}
		
		cam = GameObject.Find ("001 - Camera/Gameplay Camera");
		// The 0.5 s wait before canPickup is set keeps the pickup from being collected the moment
		// it spawns.
		yield return new WaitForSeconds (0.5f);
		canPickup = true;
	}
	
	public virtual void Update ()
	{
		if (!Network.isClient) {
			// goTime grows by 2 per second, so horizontal speed lerps to 0 in 0.5 s. For example,
			// after 0.25 s, goTime is 0.5 and X speed is halved. Gravity is 40 units per second
			// squared.
			goTime += Time.deltaTime * 2;
			vel.y -= Time.deltaTime * 40;	
			controller.Move (new Vector3 (Mathf.Lerp (vel.x, 0, goTime) * Time.deltaTime, vel.y * Time.deltaTime, 0));
		}
		
		RaycastHit hit = default(RaycastHit);
		// With nothing below it, the pickup is removed. Online, only the server destroys it,
		// through Network.Destroy. Offline, a plain Destroy is used.
		if (Physics.Raycast (transform.position, -transform.up, out hit)) {
		} else {
			if (Network.isServer || Network.isClient) {
				if (Network.isServer) {
					Network.Destroy (gameObject);
				}
			} else {
				Destroy (gameObject);
			}
		}
	}
	
	public virtual void OnTriggerEnter (Collider other)
	{
		if (other.tag == "Player" && canPickup || other.tag == "invisible" && canPickup) {
			canPickup = false;
			if (Network.isServer || Network.isClient) {
				if (Network.isServer) {
					// Sends whether the touching player's root NetworkView belongs to the server.
					// AllBuffered means late joiners also receive the pickup.
					GetComponent<NetworkView>().RPC ("networkPickup", RPCMode.AllBuffered, other.transform.root.GetComponent<NetworkView>().isMine);
				}
			} else {
				pickupItem ();
			}
		}
		
		if (other.tag == "Enemy" || other.tag == "Friendly") {
			Physics.IgnoreCollision (other.GetComponent<Collider> (), GetComponent<Collider> ());
		}
	}
	
	[RPC()]public virtual void networkHit (int amount)
	{
	}
	
	[RPC()]public virtual void networkPickup (bool mine)
	{
		// The peer that owns the collecting player runs pickupItem. On any other peer, the object
		// is just destroyed.
		if (mine && Network.isServer || !mine && Network.isClient) {
			pickupItem ();
		} else {
			Destroy (gameObject);
		}
	}

	public virtual void pickupItem ()
	{
		PlayerPrefs.SetInt ("matchesPickup" + saveNum, 1);
		// Dividing by the screen size turns pixel coordinates into 0–1 viewport coordinates for
		// the GUITexture. For example, x 400 on an 800-wide screen becomes 0.5.
		Vector3 position = cam.GetComponent<Camera> ().WorldToScreenPoint (transform.position);
		position.x /= Screen.width;
		position.y /= Screen.height;
		position.z = 0;
		GameObject guiObj = (GameObject)Instantiate (guiAnimation, position, Quaternion.Euler (0, 0, 0));
		guiObj.transform.GetComponent<GUITexture> ().texture = guiTxtr;
		Instantiate (takeParticle, transform.position, Quaternion.Euler (0, 0, 0));

		Destroy (gameObject);
	}
	
	public virtual void alreadyUsed ()
	{
		Destroy (gameObject);
	}
	
	/// <summary>
	/// Waits one frame, then replaces the velocity with a fixed (9, 9) throw.
	/// </summary>
	public virtual IEnumerator dropVelocity ()
	{
		yield return null;
		vel = new Vector3 (9, 9, 0);
	}
}
