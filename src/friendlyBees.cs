/*
 * A helper swarm that drifts right while following the player's height until an enemy enters its
 * trigger sphere. It then chases that enemy, hitting it at most every half second. It dies after
 * more than ten hits, or after ten seconds without a target. The movement logic runs only offline
 * or on the peer that owns the network view. The trigger radius is 0.4 while chasing and is set to
 * 10 when the target disappears.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class friendlyBees : MonoBehaviour {

public GameObject beeParticle;

private GameObject target;
private bool isAggro = false;
private SphereCollider col;
private float hurtCounter;
private bool canHurt = true;
private int damageCounter;
private CharacterController controller;
private float deathCounter;
private GameObject player;

public void Start() {

col = (SphereCollider)GetComponent(typeof(SphereCollider));

controller = (CharacterController)GetComponent(typeof(CharacterController));
player = GameObject.Find("Player");
Physics.IgnoreCollision(player.transform.GetComponent<Collider>(), GetComponent<Collider>());
}

public void Update() {
	// True offline, or on a server or client that owns this network view.
	if (!Network.isServer && !Network.isClient || (Network.isServer && GetComponent<NetworkView>().isMine || Network.isClient && GetComponent<NetworkView>().isMine)) {
if (isAggro && target != null) {
hurtCounter = hurtCounter + Time.deltaTime;

	// Half-second hit cooldown; OnTriggerStay clears canHurt and resets hurtCounter after each
	// hit.
	if (hurtCounter > 0.5f) {
	canHurt = true;
	hurtCounter = 0;
	}


Vector3 dir = (target.transform.position - transform.position);
Vector3 dir2 = dir.normalized;

// Moves toward the target at 5 units per second.
Vector3 moveMe = dir2 * 5 * Time.deltaTime;

controller.Move(moveMe);

}


// A destroyed target compares equal to null, so the swarm goes back to roaming with a wide
// detection radius.
if (isAggro && target == null) {
isAggro = false;
col.radius = 10;
}

if (!isAggro) {
deathCounter = deathCounter + Time.deltaTime;

	// A dead band of ±0.5 around its own height: a player 2 units above gives a step of (3, 1) per
	// second, and one within 0.5 gives (3, 0).
	if (player.transform.position.y > transform.position.y + 0.5f) {
	controller.Move (new Vector3(3 * Time.deltaTime,1 * Time.deltaTime,0));
	}
	if (player.transform.position.y < transform.position.y - 0.5f) {
	controller.Move (new Vector3(3 * Time.deltaTime,-1 * Time.deltaTime,0));
	}
	if (player.transform.position.y > transform.position.y - 0.5f && player.transform.position.y < transform.position.y + 0.5f) {
	controller.Move (new Vector3(3 * Time.deltaTime,0,0));
	}
	
	// Idle time is counted only while not chasing and is reset when a new enemy is picked.
	if (deathCounter > 10) {
	StartCoroutine(setupDeath());
	}
}
	}
}

public void OnTriggerEnter(Collider other) {
// The !isAggro check keeps the first enemy as the target until it is gone.
if (other.tag == "Enemy" && !isAggro) {
deathCounter = 0;
isAggro = true;
target = other.gameObject;
col.radius = 0.4f;
}
}
public void OnTriggerStay(Collider other) {
if (other.tag == "Enemy" && canHurt) {
other.BroadcastMessage("gotHit", 1,SendMessageOptions.DontRequireReceiver);
canHurt = false;
hurtCounter = 0;
damageCounter = damageCounter + 1;
	// Death starts on the eleventh hit.
	if (damageCounter > 10) {
	StartCoroutine(setupDeath());
	}
}
}

public IEnumerator setupDeath() {
// Emission stops first and the object lives one more second, so the existing particles can play
// out.
beeParticle.GetComponent<ParticleSystem>().Stop();
yield return new WaitForSeconds(1.0f);
Destroy(gameObject);
}

}
