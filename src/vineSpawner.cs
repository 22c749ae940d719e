/*
 * Spawns a platform 0.75 below this object and three vine pieces 2 units apart, placed 1.7 seconds
 * apart, while Update raises the platform.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]

public class vineSpawner : MonoBehaviour {
	
	public GameObject vine;
	private float goTime;
	
	public GameObject platform;
	private GameObject plat;
	private float origY;
	
	public IEnumerator Start () {
		
		plat = Instantiate(platform, transform.position - new Vector3(0, 0.75f, 0), Quaternion.Euler(0, 0, 0)) as GameObject;
		origY = plat.transform.position.y;
		
		Instantiate(vine, transform.position, Quaternion.Euler(0, 0, 0));
		yield return new WaitForSeconds(1.7f);
		Instantiate(vine, transform.position + new Vector3(0, 2, 0), Quaternion.Euler(0, 0, 0));
		yield return new WaitForSeconds(1.7f);
		Instantiate(vine, transform.position + new Vector3(0, 4, 0), Quaternion.Euler(0, 0, 0));
		
	}
	
	public void Update() {
		// goTime reaches 1 after 5.1 seconds. The platform rises linearly from origY to origY plus
		// 6.5 and then stays there, because Lerp clamps t at 1.
		goTime+= Time.deltaTime / 5.1f;
		float newY = Mathf.Lerp(origY, origY + 6.5f, goTime);
		Vector3 platPos = plat.transform.position;
		platPos.y = newY;
		plat.transform.position = platPos;
	}
	
}
