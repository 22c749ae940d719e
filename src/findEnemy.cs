using UnityEngine;

[System.Serializable]
public class findEnemy : MonoBehaviour
{
	
	public virtual void  Start (){
	
	}
	
	public virtual void  Update (){
	
	}
	
	public virtual void  OnTriggerEnter ( Collider other  ){
		// Reports any enemy entering this trigger to the parents as their new target; parents
		// without newTarget ignore it.
		if(other.tag == "Enemy"){
			SendMessageUpwards("newTarget",other.gameObject, SendMessageOptions.DontRequireReceiver);
		}
	}
}
