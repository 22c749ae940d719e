/*
 * Restores the player's saved position at startup. Every tenth of a second while alive, it stores
 * the current x and y in PlayerPrefs under the active save slot. Each tick it raycasts downward
 * and, if the hit object has a parent, sends that parent an id-check message chosen by network
 * role before saving. Crossing x 50020 triggers a one-time distance achievement. Network copies
 * not owned locally are disabled, and died stops all updates.
 */
using UnityEngine;

[System.Serializable]
public class playerLocation : MonoBehaviour {

public bool forceNewPos = false;
private GameObject generator;
private GameObject terrain;
private RaycastHit ray;
private float counter;
private bool isDead = false;
private int saveNum;
private bool checkedDist = false;

public void Start() {
if (Network.isServer || Network.isClient) {
	if (!GetComponent<NetworkView>().isMine) {
	enabled = false;
	}
}

// Every key is suffixed with this slot number; for example, slot 2 reads "playerX2".
saveNum = PlayerPrefs.GetInt("saveNum");


generator = GameObject.Find("Generators/MainTerrain");
terrain = GameObject.Find("Terrain");

int gameMode = PlayerPrefs.GetInt("gameMode" + saveNum);

float getPosX;
float getPosY;
    if (!Network.isServer && !Network.isClient) {
		// Mode 1 restores the checkpoint written by xmlManager.saveTerrainData; other modes
		// restore the last tracked position.
		if (gameMode == 1) {
		getPosX = PlayerPrefs.GetFloat("saveX" + saveNum);
		getPosY = PlayerPrefs.GetFloat("saveY" + saveNum);
		}
		else {
		getPosX = PlayerPrefs.GetFloat("playerX" + saveNum);
		getPosY = PlayerPrefs.GetFloat("playerY" + saveNum);
		}
	// GetFloat returns 0 for a missing key, so x equal to 0 is treated as no saved position.
	if (getPosX != 0) {
	if (forceNewPos) {
		// forceNewPos shifts the player 500 units right; the +1 lifts them above the ground, and z
		// is fixed at 0.5.
		transform.position = new Vector3(getPosX + 500,getPosY + 1,0.5f);
		}
		else {
		transform.position = new Vector3(getPosX,getPosY + 1,0.5f);
		}
	}
    }


}

public void Update() {
		counter = counter + Time.deltaTime;
		// Throttles the raycast and save to roughly ten times a second.
		if (counter > 0.1f && !isDead) {

		if (Physics.Raycast(transform.position,-transform.up,out ray)) {
		
		// The position is saved only while the player stands over an object that has a parent.
		if (ray.transform.parent != null) {
            if (!Network.isServer && !Network.isClient) {
            ray.transform.parent.SendMessage("checkId", SendMessageOptions.DontRequireReceiver);
            }
            else {
            if (Network.isServer) {
            ray.transform.parent.SendMessage("checkNetworkId", false, SendMessageOptions.DontRequireReceiver);
            }
            if (Network.isClient) {
            ray.transform.parent.SendMessage("checkClientId", SendMessageOptions.DontRequireReceiver);
            }
            }
		PlayerPrefs.SetFloat("playerX" + saveNum, transform.position.x);
		PlayerPrefs.SetFloat("playerY" + saveNum, transform.position.y);
		
			// checkedDist limits this to once per run; checkDistAchieve also checks a PlayerPrefs
			// flag across runs.
			if (transform.position.x > 50020 && !checkedDist) {
			checkedDist = true;
			checkDistAchieve();
			}
		}
		
		
		}
		counter = 0;
		
		}
}

public void checkDistAchieve() {
int thisInt = PlayerPrefs.GetInt("longJohnSilver");
// 0 means not yet awarded; the flag is set even when no achievement manager is found.
if (thisInt == 0) {
GameObject theAchieve = GameObject.Find("achievementManager");
if (theAchieve != null) {
theAchieve.SendMessage("completedAchievement","longJohnSilver");
}
PlayerPrefs.SetInt("longJohnSilver",1);
}
}

/// <summary>
/// Disabling the component stops Update, so no more positions are saved after death.
/// </summary>
public void died() {
isDead = true;
enabled = false;
}

}
