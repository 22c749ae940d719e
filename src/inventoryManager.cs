using UnityEngine;

/// <summary>
/// The inventory on "GUI/Inventory".
/// </summary>
[System.Serializable]
public class inventoryManager : MonoBehaviour {

// The distance is the player's saved x in this slot, which playerLocation keeps while over terrain.
public float getDistanceTraveled() {
return PlayerPrefs.GetFloat("playerX" + PlayerPrefs.GetInt("saveNum"));
}
}
