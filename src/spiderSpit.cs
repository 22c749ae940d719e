/*
 * Web projectile. An object tagged Player or invisible that enters its trigger becomes its parent.
 * The web then turns off its collider and physics, broadcasts caughtInWeb, and 2.5 seconds later
 * broadcasts breakFromWeb and destroys itself. Any object not tagged Player, invisible, Enemy or
 * Friendly, and not named aggroCollider, destroys it at once.
 */
using UnityEngine;
using System.Collections;
using UnityScript.Lang;

[System.Serializable]
public class spiderSpit : MonoBehaviour
{
	
	private bool isCaught;
	private GameObject target;
	
	public virtual void Update()
	{
		// Once attached, the web sits 0.1 in front of or behind the target, depending on the sign
		// of its local x scale.
		if (target != null)
		{
			if (transform.localScale.x < 0)
			{
				Vector3 frontPosition = transform.localPosition;
				frontPosition.z = 0.1f;
				transform.localPosition = frontPosition;
			}
			else
			{
				Vector3 backPosition = transform.localPosition;
				backPosition.z = -0.1f;
				transform.localPosition = backPosition;
			}
		}
	}

	public virtual void OnTriggerEnter(Collider other)
	{
		if (other.tag == "Player" || other.tag == "invisible")
		{
			transform.parent = other.transform;
			transform.localScale = new Vector3(0.5f, 0.5f, 0.5f);
			transform.localPosition = new Vector3(0, -0.15f, 0);
			GetComponent<Collider>().enabled = false;
			GetComponent<Rigidbody>().isKinematic = true;
			target = other.gameObject;
			StartCoroutine(playerCaught());
		}
		if (other.tag != "Player" && other.tag != "invisible" && other.tag != "Enemy" && other.tag != "Friendly" && other.name != "aggroCollider")
		{
			Destroy(gameObject);
		}
	}

	public virtual IEnumerator playerCaught()
	{
		target.BroadcastMessage("caughtInWeb", SendMessageOptions.DontRequireReceiver);
		yield return new WaitForSeconds(2.5f);
		target.BroadcastMessage("breakFromWeb", SendMessageOptions.DontRequireReceiver);
		Destroy(gameObject);
	}
}
