/*
 * Acts as a bite hitbox: on any trigger contact it turns its own collider off and sends enemyHit,
 * carrying attackPower, and turtleBite to the touched object and its children. Enemy-tagged
 * objects also get the attack sound and a blood effect. The canAttack coroutine turns the collider
 * back on 0.5 s later, so one bite hits at most once in that window.
 */
using UnityEngine;

[System.Serializable]
public class turtleBite : MonoBehaviour
{
	public int attackPower = 1;
	public GameObject bloodAnimation;
	public AudioClip attackSound;
	private GameObject target;
	
	public virtual void  Awake ()
	{
	}
	
	public virtual void  OnTriggerEnter (Collider other)
	{
		if (attackSound != null && other.tag == "Enemy")
		{
			GetComponent<AudioSource>().PlayOneShot(attackSound);
		}
		
		GetComponent<Collider>().enabled = false;
		other.BroadcastMessage("enemyHit", attackPower, SendMessageOptions.DontRequireReceiver);
		other.BroadcastMessage("turtleBite", SendMessageOptions.DontRequireReceiver);
		
		if (other.tag == "Enemy")
		{
			Vector3 bloodPos;
			bloodPos = new Vector3();
			
			if (transform.parent != null)
			{
				// The blood spawns halfway between the biter, or its parent when it has one, and
				// the touched object.
				bloodPos = (transform.parent.transform.position + other.transform.position) / 2;
			}
			else
			{
				bloodPos = (transform.position + other.transform.position) / 2;
			}
			
			Instantiate(bloodAnimation, bloodPos, Quaternion.Euler(0, 0, 0));
		}
		
		StartCoroutine(canAttack());
	}
	
	public virtual System.Collections.IEnumerator canAttack ()
	{
		yield return new WaitForSeconds(0.5f);
		
		GetComponent<Collider>().enabled = true;
	}
}
