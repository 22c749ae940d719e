/*
 * Spawns a chosen item prefab at this object's position, locally when offline or through the
 * network otherwise, then asks it to apply its drop velocity.
 */
using UnityEngine;

[System.Serializable]
public class itemDropper : MonoBehaviour
{
	public GameObject[] items;

	public virtual void dropItem(int type) {
		print(("扔下已获得的物品" + type));

		// Type is one-based: type 2 spawns items[1], and zero or less drops nothing.
		if (type > 0) {
			if (!Network.isServer && !Network.isClient) {
				print("物品已扔下");
				GameObject theItem = (GameObject)(Instantiate(items[type - 1], transform.position, Quaternion.Euler(0, 0, 0)));
				theItem.SendMessage("dropVelocity", SendMessageOptions.DontRequireReceiver);
			} else {
				print("复数玩家模式中物品已扔下");
				GameObject theItem = (GameObject)(Network.Instantiate(items[type - 1], transform.position, Quaternion.Euler(0, 0, 0), 0));
				theItem.SendMessage("dropVelocity", SendMessageOptions.DontRequireReceiver);
			}
		}
	}
}
