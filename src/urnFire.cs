/*
 * Lights an urn's fire, locally or through a network RPC, by activating the fire object and
 * raising the capsule collider's height to 11. Each physics step also limits the speed of the
 * urn's rigidbody.
 */
using UnityEngine;
[System.Serializable]
public class urnFire : MonoBehaviour {
	public GameObject fire;
	private CapsuleCollider capCol;
	public virtual void Start () {
		capCol = GetComponent<CapsuleCollider>();
	}
	
	public virtual void lightFire () {
		fire.SetActive(true);
		capCol.height = 11;
	}
	
	[RPC]
	public virtual void networkLightFire(){
		fire.SetActive(true);
		capCol.height = 11;
		
	}	
	public virtual void FixedUpdate () {
	//keep the urn from going too fast off ground
	if(GetComponent<Rigidbody>().velocity.x > 3){
			int num = 3;
			Vector3 tmpVector6 = GetComponent<Rigidbody>().velocity;
			tmpVector6.x = num;
			GetComponent<Rigidbody>().velocity = tmpVector6;
	}
	
	if(GetComponent<Rigidbody>().velocity.x < -3){
		int num2 = -3;
		Vector3 tmpVector7 = GetComponent<Rigidbody>().velocity;
		tmpVector7.x = num2;
		GetComponent<Rigidbody>().velocity = tmpVector7;
	}
		
	if(GetComponent<Rigidbody>().velocity.y > 0){
			int num3 = 0;
			Vector3 tmpVector8 = GetComponent<Rigidbody>().velocity;
			tmpVector8.y = num3;
			GetComponent<Rigidbody>().velocity = tmpVector8;
	}
	}
}
