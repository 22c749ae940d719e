using UnityEngine;


[System.Serializable]
public class food : MonoBehaviour {
	
	public int healthAmount = 1; //amount the player is healed
	
	public GameObject eatParticles; //particle effect when eaten
	
	public bool eatOnTouch; //if you eat on contact to food
	private bool canEat;
	
	private GameObject target; // the dude to recieve the health
	
	//mobile controls
	private bool mobilePressed;
	private GameObject joyIn;
	private GameObject joyOut;
	
	//saveNum
	private int saveNum;


public virtual void Start () {
		saveNum = PlayerPrefs.GetInt ("saveNum");
		//mobile controls
		joyIn = GameObject.Find ("GUI/joystickinner");
		joyOut = GameObject.Find ("GUI/joystickouter");
}

//sets target on Trigger Enter
public virtual void  OnTriggerEnter ( Collider other  ){
	if (other.tag == "Player" || other.tag=="invisible")
	{
		target = other.gameObject;
		canEat = true;
		
		//if this is an auto-food item, eat it on touch
		if (eatOnTouch)
		{
			eatPlant(other.gameObject);
		}
	}
}
	
public virtual void  OnTriggerExit ( Collider other  ){
	if (other.tag == "Player" || other.tag=="invisible")
	{
		target = null;
		canEat = false;
	}
}

//keyboard & gamepad for eat plant
public virtual void  Update (){
	//check to see if plant is over solid ground
	RaycastHit hit;
	if (Physics.Raycast (transform.position, -transform.up, out hit)) {
	} else {
				
		//in multiplayer only the server destroys the item
		if (Network.isServer || Network.isClient) {
			// On a network only the server removes it, so clients never destroy an object the
			// network still owns.
			if (Network.isServer) {
				Network.Destroy (gameObject);
			}
		} else {
			Destroy (gameObject);
		}
	}
	
	if (Input.GetButtonDown("key1down") || Input.GetAxis("p1vertical") > 0.75f || Input.GetAxis("win-dpad-vert") > 0.75f || Input.GetAxis("lin-dpad-vert") > 0.75f || Input.GetKeyDown (KeyCode.Joystick1Button6)) {
		if (canEat) {
			eatPlant (target);
		}
	}
	
	//OUYA CONTROLS
	if( OuyaSDK.OuyaInput.GetAxis(0, 1) > 0.5f )
	{
		if (canEat)
		{
			eatPlant (target);
		}
	}
				
	//mobile controls
	if( Input.touchCount > 0 )
	{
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
				if(Input.touches[i].position.x >= Screen.width/3*2 )
				{
					continue;
				}
				{
					mobilePressed = true;
					if (canEat)
					{
						eatPlant (target);
					}
				}
			}
		}
	}
	else
	{
		mobilePressed = false;
	}
	
	//eat if joystick is below its center
	if( joyIn.transform.position.y < joyOut.transform.position.y )
	{
		if (canEat)
		{
			eatPlant (target);
		}
	}
}
	
public virtual void  eatPlant ( GameObject other  ){
	//track authority for nahooligans
		if (Network.isServer && other.GetComponent<NetworkView>().isMine || Network.isClient && other.GetComponent<NetworkView>().isMine || (Network.isServer == false && Network.isClient == false)) {
		//check to see if player's a carnivore
		if (PlayerPrefs.GetInt ("isCarnivore" + saveNum) == 0) {
			//record food eaten by player
			int foodie = PlayerPrefs.GetInt ("foodAchieve" + saveNum) + 1;
			// Counts are per save slot, but the achievement flags in the check methods are global
			// keys without a slot suffix.
			PlayerPrefs.SetInt ("foodAchieve" + saveNum, foodie);
			
			//check for achievement 
			if (foodie >= 100) {
				checkFoodAchieve ();
			}
			
			//mushroom check
			if (transform.name == "mushroom") {
				foodie = PlayerPrefs.GetInt ("mushroomCount" + saveNum) + 1;
				PlayerPrefs.SetInt ("mushroomCount" + saveNum, foodie);
				
				//check for shroomin achievement
				if (foodie >= 25) {
					checkMushroomAchieve ();
				}
			}
				
			
			other.BroadcastMessage ("gotFood", healthAmount, SendMessageOptions.DontRequireReceiver);
			
			//destroy food item
			if (Network.isServer == false && Network.isClient == false) {
				doDestroy ();
			} else {
				// Over the network every peer runs doDestroy, so each one shows the particles and
				// removes its copy.
				GetComponent<NetworkView>().RPC ("doDestroy", RPCMode.All);
			}
		}
	}
}

//checks the food achievement for hungry jacks
public virtual void  checkFoodAchieve (){
	int hungryJack = PlayerPrefs.GetInt ("hungryJack");
	
	//give achieve if player doesn't have it
	if (hungryJack == 0) {
		GameObject achieveManager = GameObject.Find ("achievementManager");
		if (achieveManager != null) {
			achieveManager.SendMessage ("completedAchievement", "hungryJack");
		}
		PlayerPrefs.SetInt ("hungryJack", 1);
	}
}

//checks shroom count for foodie achievement
public virtual void  checkMushroomAchieve (){
	int foodie = PlayerPrefs.GetInt ("foodie");
	
	//give achieve if player doesn't have it
	if (foodie == 0) {
		GameObject achieveManager = GameObject.Find ("achievementManager");
		if (achieveManager != null) {
			achieveManager.SendMessage ("completedAchievement", "foodie");
		}
		PlayerPrefs.SetInt ("foodie", 1);
	}
}

//wolverine steals this item
public virtual void  stoleFood (){
	//destroy food item
	if (Network.isServer == false && Network.isClient == false) {
		doDestroy ();
	} else {
		GetComponent<NetworkView>().RPC ("doDestroy", RPCMode.All);
	}
}


	
	[RPC]
public virtual void  doDestroy (){
	if (eatParticles != null) {
		Instantiate (eatParticles, transform.position, Quaternion.Euler (0, 0, 0));
	}
	Destroy (gameObject);
}
}
