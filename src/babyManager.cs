/*
 * Each frame, checks whether all three baby objects are gone; Unity's == null treats destroyed
 * objects as null. When they are, it tells the eagle boss, destroys both water blockers, then
 * destroys itself so this runs only once.
 */
using UnityEngine;

[System.Serializable]
public class babyManager : MonoBehaviour
{
	public GameObject baby1;
	public GameObject baby2;
	public GameObject baby3;
	public GameObject waterBlocker1;
	public GameObject waterBlocker2;
	public GameObject eagleBoss;
	
	public virtual void Start()
	{
	}
	
	public virtual void Update()
	{
		if(baby1 == null && baby2 == null && baby3 == null)
		{
			eagleBoss.BroadcastMessage("babiesDied", SendMessageOptions.DontRequireReceiver);
			Destroy(waterBlocker1);
			Destroy(waterBlocker2);
			Destroy(gameObject);
		}
	}
}
