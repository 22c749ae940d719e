/*
 * A pickup that the host or offline game launches with a random upward velocity and lets fall
 * under its own gravity, with horizontal speed easing to zero. Start makes it ignore collisions
 * with other pickups and the player, then arms pickup after half a second. Touching the player or
 * an "invisible" object sends doEssence, spawns a particle effect and removes the pickup. Update
 * also removes it once nothing lies below it.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class essencePickup : MonoBehaviour {

public GameObject takeParticle;
private GameObject cam;
private bool canPickup = false;
	private GameObject target;
		private CharacterController controller;
	private Vector3 vel;
	private float goTime;

public IEnumerator Start() {

if (!Network.isClient) {
controller = (CharacterController)GetComponent(typeof(CharacterController));

// Horizontal speed is between -9 and 9 and vertical speed is between 10 and 17 upward.
vel = new Vector3(Random.Range(-9.0f,9.0f),Random.Range(10.0f,17.0f),0);
}
	GameObject[] gos = GameObject.FindGameObjectsWithTag("pickup");

	for (int i =0; i < gos.Length; i++) {
		if (gos[i].transform != transform) {
			Physics.IgnoreCollision(gos[i].GetComponent<Collider>(), GetComponent<Collider>());
		}
	}

	target = GameObject.FindGameObjectWithTag("Player");
	if (target == null) {
	target = GameObject.FindGameObjectWithTag("invisible");
	}
if (target != null) {
	Physics.IgnoreCollision(target.GetComponent<Collider>(), GetComponent<Collider>());
	}
cam = GameObject.Find("001 - Camera/Gameplay Camera");

// Pickup stays disarmed for 0.5 s, so an overlap at spawn time does not collect it at once.
yield return new WaitForSeconds(0.5f);
canPickup = true;

}

public void Update() {

if (!Network.isClient) { 
// goTime grows at twice real time, so the Lerp on x reaches zero after 0.5 s; at 0.25 s goTime is
// 0.5 and horizontal speed is half its start value.
goTime += Time.deltaTime*2;

// Gravity of 40 units per second squared.
vel.y = vel.y - Time.deltaTime * 40;


controller.Move(new Vector3(Mathf.Lerp(vel.x, 0, goTime) * Time.deltaTime, vel.y * Time.deltaTime, 0));
}

RaycastHit ray = new RaycastHit();
// No hit below means the pickup is past any ground; on a network only the server removes it, and
// offline it is destroyed locally.
if (Physics.Raycast(transform.position,-transform.up,out ray)) {
	
}
else if (Network.isServer || Network.isClient) {
if (Network.isServer) {
Network.Destroy(gameObject);
}
}
else {
Destroy(gameObject);
}


}
	[RPC]
	public void networkHit(int amount) {

	}
public void OnTriggerEnter(Collider other) {
	
// && binds tighter than ||, so both tags require canPickup.
if (other.tag == "Player" && canPickup || other.tag == "invisible" && canPickup) {
// Cleared first, so a second trigger before the end-of-frame Destroy cannot collect again.
canPickup = false;
other.BroadcastMessage("doEssence", new Vector2(16,16), SendMessageOptions.DontRequireReceiver);

Vector3 screenPos = cam.GetComponent<Camera>().WorldToScreenPoint(transform.position);
	screenPos.x = screenPos.x / Screen.width;
	screenPos.y = screenPos.y / Screen.height;
	screenPos.z = 0;

Instantiate(takeParticle, transform.position,Quaternion.Euler(0,0,0));

Destroy(gameObject);

}
	if (other.tag == "Enemy" || other.tag == "Friendly") {
		Physics.IgnoreCollision(other.GetComponent<Collider>(), GetComponent<Collider>());
	}

}

public void alreadyUsed() {
Destroy(gameObject);
}

}
