/*
 * Spawns the deer prefab 20 units right and 4 units up from here, then after 0.25 seconds
 * broadcasts goLeft to it.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class spawnDeer : MonoBehaviour 
{

	public GameObject deer;

	IEnumerator Start () 
	{	
		GameObject deerPrefab = (GameObject) Instantiate(deer, transform.position + new Vector3(20, 4, 0), Quaternion.Euler(0, 0, 0));
		
		yield return new WaitForSeconds(0.25f);
		deerPrefab.BroadcastMessage("goLeft", SendMessageOptions.DontRequireReceiver);
	}
	


}
