/*
 * At start, turns off physics collisions between firstLayer and secondLayer.
 */
using UnityEngine;

[System.Serializable]

public class ignoreLayerCollision : MonoBehaviour {
	
	public int firstLayer;
	public int secondLayer = 6;
	
	public void Start () {
		
		Physics.IgnoreLayerCollision(firstLayer, secondLayer);
		
	}
	
}
