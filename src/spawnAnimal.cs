/*
 * Spawns the animal prefab at this object's position 0.6 seconds after starting.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class spawnAnimal : MonoBehaviour 
{

	public GameObject animal;

	IEnumerator Start () 
	{
	
		yield return new WaitForSeconds(0.6f);
		Instantiate(animal, transform.position, Quaternion.Euler(0, 0, 0));
	}
	


}
