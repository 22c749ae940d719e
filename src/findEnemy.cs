using UnityEngine;

[System.Serializable]
public class findEnemy : MonoBehaviour
{
	
	public virtual void  Start (){
	
	}
	
	public virtual void  Update (){
	
	}
	
	public virtual void  OnTriggerEnter ( Collider other  ){
		// Reports any enemy entering this trigger to the parents, which may ignore it.
		if(other.tag == "Enemy"){
			SendMessageUpwards("attackEnemy",other.gameObject, SendMessageOptions.DontRequireReceiver);
		}
	}
}
