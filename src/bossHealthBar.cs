/*
 * Draws a boss health bar by scaling and shifting a child bar object, easing from the previous
 * health to the current one after each update. getBossHealth sets total and should arrive first,
 * and getTarget makes the bar destroy itself once that target is gone.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class bossHealthBar : MonoBehaviour {
	public GameObject healthBar;
	int health;
	int oldHealth;
	int total;
	float goTime;
	GameObject target;
	bool canDelete;

	public void Start (){
	}

	public void Update (){
		goTime += (Time.deltaTime * 4);
		float health = Mathf.Lerp(this.oldHealth, (float) this.health, (float) goTime);
		// Full width is 0.9375, and the position keeps the left end fixed. At half of total, scale
		// is 0.46875 and x is 0.234375 - 0.46875 = -0.234375; the easing takes 0.25 s because
		// goTime grows by 4 per second.
		float x = ((health / (total)) * 0.9375f);
		Vector3 localScale = healthBar.transform.localScale;
		localScale.x = x;
		healthBar.transform.localScale = localScale;
		x = (healthBar.transform.localScale.x / (2) - 0.46875f);
		Vector3 localPosition = healthBar.transform.localPosition;
		localPosition.x = x;
		healthBar.transform.localPosition = localPosition;
		if(canDelete && target == null) {
			Destroy(gameObject);
		}
	}

	[RPC]
	public void getBossHealth( int amount  ){
		total = amount;
		updateHealth(amount);
	}

	[RPC]
	public void updateHealth( int amount  ){
		oldHealth = health;
		health = amount;
		if(health < 0) {
			health = 0;
		}
		goTime = 0;
	}

	[RPC]
	public IEnumerator deleteBar (){
		print("bar received message");
		yield return new WaitForSeconds(1);
		Destroy(gameObject);
	}

	public void getTarget( GameObject other  ){
		target = other;
		canDelete = true;
	}

	public void Main (){}
}
