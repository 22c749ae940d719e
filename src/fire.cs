using UnityEngine;


[System.Serializable]
public class fire : MonoBehaviour {

	private bool isDousing;
	private Vector3 origScale;
	private float goTime;
	private float raycastCounter;
	
	private RaycastHit hit;
	// Use this for initialization
	public virtual void  Start (){
		origScale = transform.localScale;
	}
	
	//start dousing on trigger with water rain
	public virtual void  OnTriggerEnter ( Collider other  ){
		if (other.tag == "rain") {
			isDousing = true;
		}
	}
	
	// Update is called once per frame
	public virtual void  Update (){
		if (isDousing) {
			// Dividing by 2 makes the shrink take 2 seconds from full size to zero.
			goTime += Time.deltaTime / 2;
			transform.localScale = Vector3.Lerp (origScale, new Vector3 (0, 0, 0), goTime);
		} 
		
		//destroy when shank is 0 after 1 second
		if (goTime > 1.0f) {
			GameObject gui = GameObject.Find ("GUI");
			gui.BroadcastMessage ("addLightKarma", 0.25f, SendMessageOptions.DontRequireReceiver);
			Destroy (gameObject);
		}
		
		//destroy a fire if it's not over terrain
		raycastCounter += Time.deltaTime;
		// Checks for ground below only every 5 seconds rather than every frame.
		if (raycastCounter > 5.0f) {
			raycastCounter = 0;
			if (Physics.Raycast (transform.position, -transform.up, out hit)) {
			} else {
				Destroy (gameObject);
			}
		}
	}
	
	//extingush fire
	public virtual void  doDouse (){
		isDousing = true;
	}
	
}
