/*
 * Trigger component whose callbacks have empty bodies, so a Player staying inside changes nothing.
 */
using UnityEngine;
using UnityScript.Lang;

[System.Serializable]
public class waterSplash : MonoBehaviour
{
	
	private float counter;
	
	public virtual void Start()
	{
	}

	public virtual void Update()
	{
	}

	public virtual void OnTriggerStay(Collider other)
	{
		if (other.tag == "Player")
		{
		}
	}
}
