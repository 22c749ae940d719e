/*
 * Ceiling hazard that settles 2 units below its start. It shakes for 2 s when a Player- or
 * invisible-tagged collider enters its trigger or gotHit arrives, then falls under gravity. It
 * breaks after 3 s of falling or on touching stalactiteStopper; touching headTrigger also sends
 * stalactiteHit to that trigger's parent and its children.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class stalactite : MonoBehaviour {
	public GameObject breakParticle;
	bool falling;
	bool shaking;
	Vector3 vel;
	float origY;
	float origX;
	float goTime;
	CharacterController controller;
	float counter;

	public void Start (){
		controller = ((CharacterController)GetComponent(typeof(CharacterController)));
		origY = transform.position.y;
		origX = transform.position.x;
	}

	public void Update (){
		if(!falling) {
			// goTime reaches 1 after 2 s, and lerping from the current height eases the motion;
			// from then on y stays at origY - 2.
			goTime += (Time.deltaTime / 2);
			float y = Mathf.Lerp(transform.position.y, (origY - 2), goTime);
			Vector3 position = transform.position;
			position.y = y;
			transform.position = position;
		}
		if(shaking) {
			// Sways up to 0.1 units either side of origX, at about 4.8 cycles per second.
			float x = (origX + (Mathf.Sin((30 * Time.time)) / 10));
			Vector3 position = transform.position;
			position.x = x;
			transform.position = position;
		}
		if(falling) {
			vel.y = vel.y - (Time.deltaTime * 50);
			controller.Move((vel * Time.deltaTime));
			counter += Time.deltaTime;
			if(!(counter <= 3)) {
				Instantiate(breakParticle, transform.position, Quaternion.Euler(0, 0, 0));
				Destroy(gameObject);
			}
		}
	}

	public IEnumerator gotHit( int amount  ){
		shaking = true;
		yield return new WaitForSeconds(2);
		shaking = false;
		falling = true;
	}

	public IEnumerator OnTriggerEnter( Collider other  ){
		// Turns off collision with each collider it touches, except its own.
		if(other.GetComponent<Collider>() != null && other.GetComponent<Collider>() != GetComponent<Collider>()) {
			Physics.IgnoreCollision(other.GetComponent<Collider>(), GetComponent<Collider>());
		}
		if(other.tag == "Player" || other.tag == "invisible") {
			shaking = true;
			yield return new WaitForSeconds(2);
			shaking = false;
			falling = true;
		}
		if(((Object) other).name == "stalactiteStopper") {
			Instantiate(breakParticle, transform.position, Quaternion.Euler(0, 0, 0));
			Destroy(gameObject);
		}
		if(((Object) other).name == "headTrigger") {
			other.transform.parent.BroadcastMessage("stalactiteHit", SendMessageOptions.DontRequireReceiver);
			Instantiate(breakParticle, transform.position, Quaternion.Euler(0, 0, 0));
			Destroy(gameObject);
		}
	}

	public void Main (){}
}
