/*
 * Fish food that can be eaten only 0.5 seconds after it spawns. eatFishFood then spawns particles,
 * sends subtractFood to its ancestors and destroys the food.
 */
using UnityEngine;
using System.Collections;
using UnityScript.Lang;

[System.Serializable]
public class catfishFood : MonoBehaviour
{
	
	public GameObject particleObject;
	private bool canEat;
	
	public virtual IEnumerator Start()
	{
		yield return new WaitForSeconds(0.5f);
		canEat = true;
	}

	public virtual void eatFishFood()
	{
		if (canEat)
		{
			Instantiate(particleObject, transform.position, Quaternion.Euler(0, 0, 0));
			SendMessageUpwards("subtractFood", SendMessageOptions.DontRequireReceiver);
			Destroy(gameObject);
		}
	}
}
