/*
 * Keeps one upside-down copy of the stalactite prefab at this object's position. It spawns the
 * copy on Start and respawns it once the copy has been destroyed for more than three seconds.
 */
using System;
using UnityEngine;

[Serializable]
public class stalactiteSpawner : MonoBehaviour
{
	public GameObject stalactite;
	private GameObject obj;
	private float counter;

	public virtual void Start()
	{
		GameObject gameObject = (GameObject)UnityEngine.Object.Instantiate(stalactite, base.transform.position, Quaternion.Euler(0f, 0f, 180f));
		obj = gameObject;
	}

	public virtual void Update()
	{
		if (obj == null)
		{
			// counter only advances while no copy exists and is zeroed after each respawn, so
			// every respawn waits the full delay again.
			counter += Time.deltaTime;
			if (!(counter <= 3f))
			{
				GameObject gameObject = (GameObject)UnityEngine.Object.Instantiate(stalactite, base.transform.position, Quaternion.Euler(0f, 0f, 180f));
				obj = gameObject;
				counter = 0;
			}
		}
	}

	public virtual void Main()
	{
	}
}
