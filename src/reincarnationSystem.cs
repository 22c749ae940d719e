/*
 * At start, reads the current save slot. If a reincarnation type is stored, it replaces the
 * scene's player with the matching prefab at the saved position. In test mode, it writes testNum
 * as the type and spawns that prefab.
 */
using UnityEngine;

[System.Serializable]

public class reincarnationSystem : MonoBehaviour {

	public GameObject player;
	
	public GameObject[] playerTypes;
	
	public bool test;
	public int testNum;
	
	private int saveNum;
	
	public void Start () {
		
		saveNum = PlayerPrefs.GetInt("saveNum");
		
		int type = PlayerPrefs.GetInt("reincarnationType" + saveNum);
		
		float spawnX;
		float spawnY;
		
		if(!test) {
		
			// Type 0 keeps the scene's player. Type n spawns playerTypes[n - 1] 0.25 above the
			// saved y, at z 0.5.
			if(type != 0) {
				spawnX = PlayerPrefs.GetFloat("playerX" + saveNum);
				spawnY = PlayerPrefs.GetFloat("playerY" + saveNum);
				
				Destroy(player);
		
				Instantiate(playerTypes[type - 1], new Vector3(spawnX, spawnY + 0.25f, 0.5f), Quaternion.Euler(0, 0, 0));
			}
		
		} else {
		
			PlayerPrefs.SetInt("reincarnationType" + saveNum, testNum);
		
			spawnX = PlayerPrefs.GetFloat("playerX" + saveNum);
			spawnY = PlayerPrefs.GetFloat("playerY" + saveNum);
		
			Destroy(player);
		
			Instantiate(playerTypes[testNum], new Vector3(spawnX, spawnY + 0.25f, 0.5f), Quaternion.Euler(0, 0, 0));
		
		}
		
	}
	
}
