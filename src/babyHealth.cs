/*
 * Tracks the deer's hit points: damage and addHealth each change health by one, healing is capped
 * at the value captured in Start, and zero health or a spike hit spawns deathAnimation and
 * destroys the deer.
 */
using UnityEngine;

[System.Serializable]
public class babyHealth : MonoBehaviour {

	public int health = 5;
	public GameObject deathAnimation;
	private int origHealth;
	
	public void Start (){	
		origHealth = health;
	}

	[RPC]
	public void networkDamage (bool mine, int amount){	
		OnDamage(amount);
	}
	
	[RPC]
	public void networkHit (int amount){
	}
	
	public void OnDamage (int amount){
		health-=1;
		if(health <= 0){	
			if (deathAnimation != null){	
				Instantiate(deathAnimation, transform.position, Quaternion.Euler(0, 0, 0));
			}
			Destroy(gameObject);
		}
	}
	
	public void addHealth (int amount){
		health += 1;
		if (health > origHealth){
			health = origHealth;
		}
	}
	
	public void spikeHit (){
		Instantiate(deathAnimation, transform.position, Quaternion.Euler(0, 0, 0));
		Destroy(gameObject);
	}
}
