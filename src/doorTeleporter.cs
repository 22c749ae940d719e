/*
 * Runs a door trigger that moves a "Player" or "invisible" object to the destination object.
 * Entering the trigger shows a bobbing arrow and stores the object as target, and leaving clears
 * both. The door is used by pressing up while inside, by a touch released in the middle third of
 * the screen, or at once on entry when enterOnTouch is set. doDoor starts the destination's
 * cooldown, then doTeleport fades the screen, moves the object and the camera, and fades back.
 */
using UnityEngine;
using System.Collections;


[System.Serializable]
public class doorTeleporter : MonoBehaviour {
	
	public GameObject destination;
	public GameObject arrow;
	public bool outsideDoor;
	public bool insideDoor;
	public bool enterOnTouch;
	
	private bool arrowOn;
	private bool mobilePressed;
	
	private bool canUseDoor;
	private float useCounter;
	
	private bool playerHere;
	private GameObject target;

	// Use this for initialization
	public virtual void  Start (){
		// The door's own mesh is hidden while its trigger collider keeps working, and the arrow
		// stays hidden until something enters.
		GetComponent<Renderer>().enabled = false;
		arrow.GetComponent<Renderer>().enabled = false;
	}
	
	// Update is called once per frame
	public virtual void  Update (){
		if (arrowOn)
		{
			Vector3 arrowPos = arrow.transform.localPosition;
			// The arrow bobs around 1.5 local units, with a sine amplitude of 1/6, so it ranges
			// from about 1.33 to 1.67 with a period of 2π/8 ≈ 0.79 s.
			arrowPos.y = 1.5f + (Mathf.Sin(8 * Time.time) / 6);
			arrow.transform.localPosition = arrowPos;
		}
		
		// This is a cooldown: after resetUseDoor the counter counts up from 0 and re-enables the
		// door after 0.5 s. canUseDoor starts false, so the door also waits 0.5 s after the scene
		// starts.
		if (!canUseDoor)
		{
			useCounter += Time.deltaTime;
			if (useCounter > 0.5f)
			{
				canUseDoor = true;
			}
		}
		
		
		// mobile controls
		if( Input.touchCount > 0 )
		{
			// mobilePressed is set when a release uses the door and is cleared only once no
			// touches remain, so later frames ignore touches until then.
			if( mobilePressed == false )
			{
				for( int i = 0,iend = Input.touches.Length; i < iend; i ++ )
				{
					// ignore left third
					if( Input.touches[i].position.x <= Screen.width/3 )
					{
						continue;
					}
					// ignore right third
					if( Input.touches[i].position.x >= Screen.width/3*2 )
					{
						continue;
					}
					// middle third of the screen, on touch release
					if( Input.touches[i].phase == TouchPhase.Ended && target!=null && playerHere==true)
					{
						mobilePressed = true;
						StartCoroutine( doDoor(target) );
					}
				}
			}
		}
		else
		{
			mobilePressed = false;
		}
	}
	
	//teleport when player touches door only
	public virtual void  OnTriggerStay ( Collider other  ){
			//time not paused
			if (Time.timeScale == 1 && canUseDoor) {
				//keyboard & gamepad
				if (Input.GetButtonDown ("key1down") || Input.GetAxis("p1vertical") > 0.75f ||Input.GetAxis("win-dpad-vert") > 0.75f || Input.GetAxis("lin-dpad-vert") > 0.75f || Input.GetKeyDown(KeyCode.Joystick1Button6)) {
					if (other.tag == "Player" || other.tag == "invisible") {
						//teleport me
						resetUseDoor ();
						StartCoroutine (doDoor (other.gameObject));
					}
				}
				
				
								//OUYA CONTROLS
				if( canUseDoor && OuyaSDK.OuyaInput.GetAxis(0, 1) > 0.5f )
				{
					if (other.tag == "Player" || other.tag=="invisible")
					{
						resetUseDoor ();
						StartCoroutine( doDoor(other.gameObject) );
					}
				}
			}
	}
	
	public virtual IEnumerator  doDoor ( GameObject other  ){
		// Starting the destination door's cooldown stops the arrival from immediately
		// re-triggering a teleport there. DontRequireReceiver lets a destination without this
		// component pass silently.
		destination.SendMessage ("resetUseDoor", SendMessageOptions.DontRequireReceiver);
		yield return new WaitForSeconds(0.1f);
		StartCoroutine (doTeleport (other));
	}
	
	public virtual void  resetUseDoor (){
		canUseDoor = false;
		useCounter = 0;
	}
	
	//show up arrow on objects on trigger enter
	public virtual void  OnTriggerEnter ( Collider other  ){
		if (other.tag == "Player" || other.tag == "invisible") {
			
			// The auto teleport does not return early, so the arrow, saving and target storage
			// below still run.
			if (enterOnTouch) {
				//teleport the player on trigger enter if is auto teleporter
				StartCoroutine (doTeleport (other.gameObject));
			}
			
			arrowOn = true;
			arrow.GetComponent<Renderer>().enabled = true;			
			
			//if this is an outside door, save the game on enter
			if (outsideDoor) {
				// Keys carry the slot number: with saveNum 2, "saveX2" receives "playerX2". Saving
				// happens only when gameMode is 1.
				int saveNum = PlayerPrefs.GetInt ("saveNum");
				int gameMode = PlayerPrefs.GetInt ("gameMode" + saveNum);
				if (gameMode == 1) {
					PlayerPrefs.SetFloat ("saveX" + saveNum, PlayerPrefs.GetFloat ("playerX" + saveNum));
					PlayerPrefs.SetFloat ("saveY" + saveNum, PlayerPrefs.GetFloat ("playerY" + saveNum));
					PlayerPrefs.SetInt ("saveBlock" + saveNum, PlayerPrefs.GetInt ("playerBlock" + saveNum));
					GameObject gui = GameObject.Find ("GUI");
					gui.BroadcastMessage ("savedGameFade", SendMessageOptions.DontRequireReceiver);
					GameObject gener = GameObject.Find ("Generators");
					gener.BroadcastMessage ("saveTerrainData", true, SendMessageOptions.DontRequireReceiver);
				}
			}
			playerHere = true;
			target = other.gameObject;
		}
	}
	
	//hide arrow on trigger exit
	public virtual void  OnTriggerExit ( Collider other  ){
		if (other.tag == "Player" || other.tag == "invisible") {
			arrowOn = false;
			arrow.GetComponent<Renderer>().enabled = false;
			playerHere = false;
			target = null;
		}
	}
	
	//teleporting coroutine
	public virtual IEnumerator  doTeleport ( GameObject other  ){
		GameObject fader = GameObject.Find ("GUI/essenceFader");
		GameObject cam = GameObject.Find ("001 - Camera/Gameplay Camera");
		GameObject generator = GameObject.Find ("Generators");
		fader.SendMessage ("fastFadeIn", SendMessageOptions.DontRequireReceiver);
		other.BroadcastMessage ("usedDoor", SendMessageOptions.DontRequireReceiver);
		if (insideDoor) {
			generator.BroadcastMessage ("wentOutdoors", SendMessageOptions.DontRequireReceiver);
		}
		if (outsideDoor) {
			generator.BroadcastMessage ("wentIndoors", SendMessageOptions.DontRequireReceiver);
		}
		// The wait gives the fast fade time to cover the screen before the object moves.
		yield return new WaitForSeconds(0.375f);
		// The object is placed 1 unit above the destination. The camera keeps its z and snaps to
		// the new x and y.
		other.transform.position = destination.transform.position + new Vector3(0,1,0);
		Vector3 camPos = cam.transform.position;
		camPos.x = other.transform.position.x;
		camPos.y = other.transform.position.y;
		cam.transform.position = camPos;
		fader.SendMessage ("fastFadeOut", SendMessageOptions.DontRequireReceiver);
	}
}
