/*
 * Keeps a projectile's gravity off until 0.25 seconds after Start, then turns it on.
 */
using System;
using UnityEngine;

[Serializable]
public class bullet : MonoBehaviour
{
	public virtual System.Collections.IEnumerator Start()
	{
		yield return new WaitForSeconds(0.25f);
		GetComponent<Rigidbody>().useGravity = true;
	}
}
