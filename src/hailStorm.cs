/*
 * Damages enemies in its trigger and moves its hit effect to a random x between -9 and 9 every
 * 0.05 seconds. After ten seconds it stops its particles, disables its collider, and destroys
 * itself two seconds later.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class hailStorm : MonoBehaviour 
{
	public GameObject hailHit;

	private float counter = 0.0f;
	private float damageCounter = 0.0f;
	private bool canHail = true;
	
	private float hitCounter = 0.0f;
	
	void Start () 
	{
	
	}
	
	void Update () 
	{
		damageCounter += Time.deltaTime;
		
		counter += Time.deltaTime;
		if(counter >= 10 && canHail)
		{
			// canHail is cleared at the start of setForDestroy, so this coroutine is started only
			// once.
			StartCoroutine(setForDestroy());
		}
		
		hitCounter += Time.deltaTime;
		if(hitCounter > 0.05f)
		{
			float randomX = Random.Range(-9f, 9f);
			Vector3 hailPosition = hailHit.transform.localPosition;
			hailPosition.x = randomX;
			hailHit.transform.localPosition = hailPosition;
			hitCounter = 0;
		}
	}
	
	void OnTriggerStay (Collider other)
	{
		if(other.tag == "Enemy")
		{
			// A single damageCounter serves every enemy, so at most one gotHit of 1 goes out per
			// second, to whichever enemy is checked first.
			if(damageCounter > 1)
			{
				damageCounter = 0;
				other.BroadcastMessage("gotHit", 1, SendMessageOptions.DontRequireReceiver);
			}
		}
	}
	
	IEnumerator setForDestroy ()
	{
		canHail = false;
		GetComponent<Collider>().enabled = false;
		GetComponent<ParticleSystem>().Stop();
		yield return new WaitForSeconds(2);
		Destroy(gameObject);
	}	

}
