using UnityEngine;

[System.Serializable]

public class checkController : MonoBehaviour {
	
	/// <summary>
	/// This value is read once in Start and is updated whenever this script writes
	/// PlayerPrefs.
	/// </summary>
	private int usingController;
	
	public void Start () {
		usingController = PlayerPrefs.GetInt("usingController");
	}
	
	public void Update () {
		
		if(Input.GetButtonUp("key1left") || Input.GetButtonUp("key1right")) {
			
			if(usingController == 1) {
				PlayerPrefs.SetInt("usingController", 0);
				usingController = 0;
			}
			
		}
		
		// The 0.25 dead zone keeps stick drift from switching the setting to controller.
		if(Input.GetAxis("p1horizontal") > 0.25f || Input.GetAxis("p1horizontal") < -0.25f ) {
			
			if(usingController == 0) {	
				PlayerPrefs.SetInt("usingController", 1);
				usingController = 1;
			}
			
		}
		
	}
	
}
