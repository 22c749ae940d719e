using UnityEngine;
using System.Collections;

[System.Serializable]
public class objectHealth : MonoBehaviour
{
	public int health = 1;
	public bool needsDash = true;
	public bool needsRazorHoof;
	public bool destroyOnTouch;
	public float destroyDelay = 1.0f;
	public GameObject deathPrefab;
	public GameObject[] itemDrop;
	public float dropDelay;
	public bool useDropLimit = true;
	public bool exactLimit;
	public int dropLimit = 2;
	public bool useCameraShake;
	
	bool cantUse;
	int saveNum;
	bool popped;
		
	//Get our saveNum
    public virtual void Start()
    {
        //Get savenum
        saveNum = PlayerPrefs.GetInt("saveNum");
		
		//Get Drop limit
		if(useDropLimit)
		{
			if(!exactLimit)
			{
				// Random.Range with ints excludes the max, so the +1 lets the roll reach dropLimit
				// itself, e.g. 2 gives 0, 1 or 2 drops.
				dropLimit = Random.Range(0, dropLimit + 1);
			}			
		}
		else
		{
			// Without a limit, the drop count equals the number of drop prefabs, but items are
			// still chosen at random and may repeat.
			dropLimit = itemDrop.Length;	
		}
    }
	
	//Got Hit
	[RPC]
	public virtual void networkHit(int amount)
	{
		//Is It dashed?
        if(PlayerPrefs.GetInt("dashPower" + saveNum) != 0 || !needsDash)
        {	
			StartCoroutine(reduceHealth(amount));
        }
	}
	
	//Got hit, not dashed
	[RPC]
	public virtual void networkDamage(bool mine, int amount)
	{
	}
	
	//Got hit
	public virtual void gotHit(int amount)
	{		
		//If it's set this way then you can also use dash on it
		if(!needsRazorHoof)
		{
			//Is It dashed?
			if(PlayerPrefs.GetInt("dashPower" + saveNum) != 0 || !needsDash)
			{	
				StartCoroutine(reduceHealth(amount));
			}
		}
	}
	
	//Got hit by Razor Hoof
	public virtual void razorHit(int amount)
	{
		StartCoroutine(reduceHealth(amount));
	}

	//Reduce it
	public virtual IEnumerator reduceHealth(int amount)
	{
		//Reduce it
		health -= amount;
		
		//Are we dead?
		if(health <= 0)
		{			
			//Destroy Us!
            int luck;
			// Luck from the current save adds extra drops only for random limits.
			if(useDropLimit && !exactLimit)             
			{
				luck = PlayerPrefs.GetInt("luck" + saveNum);//Add some luck
			}
			else
			{
				luck = 0;
			}
			
			//If you can only use it once but hit it again, then no loot for ya..
			if(cantUse && useDropLimit)
			{
				// An object already used gives no loot when broken again.
				dropLimit = 0;
				luck = 0;	
			}
			
			//Disable the collider
			if(GetComponent<Collider>() != null)
			{
				// Collider and renderer are switched off at once so the object cannot be hit again
				// during dropDelay, before it is destroyed.
				GetComponent<Collider>().enabled = false;
			}
			
			//Disable the renderer if it has one
			if(GetComponent<Renderer>() != null)
			{		
				GetComponent<Renderer>().enabled = false;
			}
			
			//Instantiate pop effect
			if(deathPrefab != null && deathPrefab != null)
			{
				Instantiate(deathPrefab, transform.position, Quaternion.Euler(0,0,0));
				popped = true;
			}
	
			//Delay
			yield return new WaitForSeconds(dropDelay);
				
			//Do the loot drop
			for(var i = 0; i < dropLimit + luck; i ++)
			{
				//Do we have drop items?
				if(itemDrop.Length > 0)
				{
					//The random
					Vector3 randVel = new Vector3(Random.Range(-14.0f, 14.0f), Random.Range(10.0f, 22.0f), 0.0f);
				
					//Get a random Item
					var randItem = Random.Range(0,itemDrop.Length);
				
					GameObject obj = null;
				
					// Offline drops are local; on a network only the server spawns them so each
					// client sees one copy, and a client spawns nothing here.
					if(!Network.isServer && !Network.isClient)
					{
						//Instantiate a new item drop
						obj = (GameObject)Instantiate(itemDrop[randItem],transform.position, Quaternion.Euler(0,0,0));
					}
					else if(Network.isServer)
					{
						//Instantiate a new item drop
						obj = (GameObject)Network.Instantiate(itemDrop[randItem],transform.position, Quaternion.Euler(0,0,0), 0);								
					}
				}
			}
			
			//Check to see if we can shake the camera?
			if(useCameraShake)
			{
				//Shake It..
				GameObject cam = GameObject.Find("001 - Camera/Gameplay Camera");
				cam.BroadcastMessage("startShaking", 0.33f, SendMessageOptions.DontRequireReceiver);
			}
			
			//Check to see if its a treasure block, if so add to the count
			if(transform.name == "treasure-block(Clone)")
			{
				// The count is kept per save slot; the achievement flag is shared across slots.
				int tAmount = PlayerPrefs.GetInt("treasureCount" + saveNum) + 1;
				
				PlayerPrefs.SetInt("treasureCount" + saveNum, tAmount);
				
				//Checking for achievement compeltion
				if(tAmount >= 10)
				{
					checkTreasureAchieve();	
				}
			}
						
			//Now destroy ourselves
			doDestroy();
		}
	}
	
	/// <summary>
	/// Sends the achievement once; the flag is set even if no manager is found, so it is not sent
	/// again later.
	/// </summary>
	public virtual void checkTreasureAchieve()
	{
		int checkAchieve = PlayerPrefs.GetInt("treasureHunter");
			
		if(checkAchieve == 0)
		{
			//Find the achievement manager, so we know we opened a new one
			GameObject controller = GameObject.Find("achievementManager");	
			
			if(controller != null)
			{
				controller.SendMessage("completedAchievement", "treasureHunter");
			}
			
			PlayerPrefs.SetInt("treasureHunter", 1);
		}//end achieve check
	}
	
	//Hit by a player projectile
	public virtual void projectileHit(int amount)
	{
		// Projectiles count as a hit even without dash power, and this stays set for later hits.
		needsDash = false;
		
		gotHit(amount);
	}
	
	//For switches and crystal destory
	public virtual IEnumerator destroy()
	{
		int luck;
			
		if(useDropLimit && !exactLimit)             
		{
			luck = PlayerPrefs.GetInt("luck" + saveNum);//Add some luck
		}
		else
		{
			luck = 0;
		}
		
		//Disable the collider
		if(GetComponent<Collider>() != null)
		{
			GetComponent<Collider>().enabled = false;
		}
		
		//Check to see if we can shake the camera?
		if(useCameraShake)
		{
			//Shake It..
			GameObject cam = GameObject.Find("001 - Camera/Gameplay Camera");
			cam.BroadcastMessage("startShaking", 0.33f, SendMessageOptions.DontRequireReceiver);
		}
		
		if(GetComponent<Renderer>() != null)
		{
			GetComponent<Renderer>().enabled = false;
			
			//Instantiate pop effect
			if(deathPrefab != null)
			{					
				Instantiate(deathPrefab, transform.position, Quaternion.Euler(0,0,0));
				popped = true;
			}
			
		}
		
		//Delay
		yield return new WaitForSeconds(dropDelay);
			
		//Do the loot drop
		for(var i = 0; i < dropLimit + luck; i ++)
		{
			//Do we have drop items?
			if(itemDrop.Length > 0)
			{				
				//The random
				Vector3 randVel = new Vector3(Random.Range(-14.0f, 14.0f), Random.Range(10.0f, 22.0f), 0.0f);
				
				//Get a random Item
				var randItem = Random.Range(0,itemDrop.Length);
				
				//Instantiate a new item drop
				GameObject obj = (GameObject)Instantiate(itemDrop[randItem],transform.position, Quaternion.Euler(0,0,0));
								
			}
		}
		
		// Clients ask the server to destroy the object so every peer removes it through the
		// server.
		if(!Network.isServer && !Network.isClient)
		{
			doDestroy();
		}
		else
		{
			//Back up?
			if(Network.isServer)
			{
				doDestroy();
			}
			
			//Must be one of two clients then, tell to server to destroy it for us..
			if(Network.isClient)
			{
				GetComponent<NetworkView>().RPC("doDestroy", RPCMode.Server);
			}
		}
	}
		
	//Are we hitting something? (Only for destructible objects like the breakable box)
	public virtual void OnTriggerEnter(Collider other)
	{
		if(other.tag == "Player" || other.tag == "invisible")
		{
			//Bomb or Boulder or such
			if(destroyOnTouch)
			{
				// Cleared first so repeated trigger entries during the delay do not start more
				// countdowns.
				destroyOnTouch = false;
				
				//Start the delay...
				if(!Network.isServer && !Network.isClient)
				{
					StartCoroutine(delay());
				}
				else if(Network.isServer)
				{					
					// The server runs the countdown on every peer.
					GetComponent<NetworkView>().RPC("delay", RPCMode.All);
				}
				
				
			}
		}
	}

	//Destory it, hit by a turtle
	public virtual void turtleBite()
	{
		// Passing the full health always brings it to zero.
		StartCoroutine(reduceHealth(health));
	}
	
	//Delay
	[RPC]
	public virtual IEnumerator delay()
	{
		//Wait a sec
		yield return new WaitForSeconds(destroyDelay);
		
		//Kaboom!
		StartCoroutine(reduceHealth(health));
	}
	
	//Can't use it, Player frozen..
	public virtual void alreadyUsed()
	{
		cantUse = true;
	}
	
	//For Death, or with invisi crystal
	[RPC]
	public virtual void doDestroy()
	{		
		//Instantiate pop effect
		if(deathPrefab != null)
		{
			if(!popped)
			{
				Instantiate(deathPrefab, transform.position, Quaternion.Euler(0,0,0));
			}
		}
		
		//Get rid of us!
		if(Network.isServer)
		{
			Network.Destroy(gameObject);
		}
		else
		{
			Destroy(gameObject);
		}
	}
}
