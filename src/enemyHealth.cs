/*
 * Tracks a creature's integer health and what happens when it changes: hits reduce it behind a
 * half-second cooldown, a texture-based health bar and a red material flash show the damage, and
 * at zero the creature spawns a death effect, updates PlayerPrefs counters and karma, and destroys
 * itself. Other objects drive it through SendMessage or RPC calls such as gotHit, enemyHit,
 * spikeHit, eatMeat, startAggro and gotFrozen. While aggro, it also deals touch damage to its
 * current target through OnTriggerStay, limited by its own cooldown and by the frozen timer that
 * Update counts down. checkBar relies on origHealth and barXScale, which Start captures.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class enemyHealth : MonoBehaviour
{
	/// <summary>
	/// Gate for gotHit and enemyHit: each accepted hit clears it and resetCanHurt restores it 0.5 s
	/// later, while healthOn and healthOff set it directly. The starting value comes from the
	/// inspector.
	/// </summary>
	public bool canHurt;
	public bool canBeEaten;
	public bool damageOnTouch;
	public bool spikesDontHurt;
	/// <summary>
	/// Start copies this value into origHealth, which becomes the full-health ceiling for healing
	/// and for the bar.
	/// </summary>
	public int healthAmount = 1;
	public GameObject deathAnimation;
	
	public int attackPower = 1;
	
	public GameObject bloodAnimation;
	
	public GameObject healthBar;
	public bool attackEnemies;
	/// <summary>
	/// checkBar indexes this array by the fraction of health left, so the textures run from lowest
	/// to fullest.
	/// </summary>
	public Texture[] barTextures;
	
	private float origHealth;
	private float barXScale;
	/// <summary>
	/// Cooldown for touch damage: OnTriggerStay clears it and resetDamage sets it again after 0.5
	/// s.
	/// </summary>
	private bool canDamage = true;
	private bool isAggro;
	private GameObject target;
	/// <summary>
	/// On a player kill, gotHit stores this under "lastKill" plus the save slot.
	/// </summary>
	public int reincarnationType;
	public Material hurtMaterial;
	private Material mainMaterial;
	public bool useForQuest;
	
	/// <summary>
	/// Save-slot number read in Start and appended to the per-save PlayerPrefs keys, such as
	/// "cowsKilled".
	/// </summary>
	private int saveNum;
	
	public GameObject saveParticle;
	public AudioClip saveSound;
	
	private bool isSaved;
	/// <summary>
	/// Cached "rideATortoise" flag; spikeHit re-reads it only while it is still 0.
	/// </summary>
	private int spikesAchieved;
	
	/// <summary>
	/// Set for 5 s by hitWithFire and checked at death to count fox kills by fire.
	/// </summary>
	private bool fireHit;
	
	public virtual void  Start (){
		saveNum = PlayerPrefs.GetInt("saveNum");
		mainMaterial = transform.GetComponent<Renderer>().material;
		if(healthBar != null){
			// Kept so Update can give the bar the sign of the creature's x scale without changing
			// its size.
			barXScale = healthBar.transform.localScale.x;
		}
		origHealth = healthAmount;
		if(healthBar != null){
			// The bar stays hidden until checkBar or showHideBar first shows it.
			healthBar.GetComponent<Renderer>().enabled = false;
		}
		
		spikesAchieved = PlayerPrefs.GetInt("rideATortoise");
	}
	
	public virtual void  Update (){
		if(healthBar != null){
			// For example, with barXScale 2 a creature at x scale -1 gets a bar x scale of -2. At
			// exactly 0, neither branch runs and the bar is left as it was.
			if(transform.localScale.x > 0){
				Vector3 barScale = healthBar.transform.localScale;
				barScale.x = barXScale;
				healthBar.transform.localScale = barScale;
			}
			
			if(transform.localScale.x < 0){
				Vector3 flippedScale = healthBar.transform.localScale;
				flippedScale.x = -barXScale;
				healthBar.transform.localScale = flippedScale;
			}
		
		}
		
		//check to see if we're frozen
		if(isFrozen){
			// For example, gotFrozen(3) blocks touch damage for about three seconds of frames.
			frozenCounter -= Time.deltaTime;
			if(frozenCounter <= 0){
				isFrozen = false;
			}
		}
		
	}
	
	[RPC]
	public virtual void  networkHit ( int amount  ){
		print("ENEMY RECEIVED HIT");
		gotHit(amount);
	}
	
	/// <summary>
	/// Runs as a coroutine. When two calls overlap, the earlier one clears the flag first: hits at
	/// t=0 and t=3 leave it false from t=5.
	/// </summary>
	public virtual IEnumerator  hitWithFire (){
      fireHit = true;
      yield return new WaitForSeconds (5);
      fireHit = false;
   }
	
	public virtual void  gotHit ( int damageAmount  ){
		// Saved creatures ignore these hits. Clearing canHurt first means any further hits within
		// 0.5 s are dropped.
		if(canHurt && !isSaved){
			canHurt = false;
			StartCoroutine(resetCanHurt());
			
			//subtract damage
			healthAmount -= damageAmount;
			
			// checkBar does nothing once health is 0 or below, so a killing blow leaves the bar on
			// its previous texture.
			checkBar();
			
			//flash character red
			StartCoroutine(hurtFlash());
			
			if(healthAmount <= 0){
				
				//count up for achievements
				if(transform.name == "Cow2(Clone)"){
					//cow count
					int cowCount = PlayerPrefs.GetInt("cowsKilled" + saveNum) + 1;
					PlayerPrefs.SetInt("cowsKilled" + saveNum,cowCount);
					//check for achieve
					if(cowCount >= 10){
						checkCowAchieve();
					}
				}
				
				//deer
				if(transform.name == "DeerFriendly(Clone)" || transform.name == "DeerFriendlyFemale(Clone)"){
					int deerCount = PlayerPrefs.GetInt("friendlyDeerKilled" + saveNum) + 1;
					PlayerPrefs.SetInt("friendlyDeerKilled" + saveNum,deerCount);
					//check for achieve
					if(deerCount >= 10){
						checkDeerAchieve();
					}
				}
				
				//fire
				if(fireHit){
					// Fox kills count only when hitWithFire ran within the last 5 s.
					if(transform.name == "Fox(Clone)" || transform.name == "ArcticFox(Clone)"){
						int foxCount = PlayerPrefs.GetInt("foxFireKilled" + saveNum) + 1;
						PlayerPrefs.SetInt("foxFireKilled" + saveNum,foxCount);
						//check for achieve
						if(foxCount >= 5){
							checkFoxFireAchieve();
						}
					}
				}
				
				//reset the day counter
				GameObject aManager = GameObject.Find("achievementManager");
				if(aManager != null){
					aManager.SendMessage("resetDaysCounter", SendMessageOptions.DontRequireReceiver);
				}
				
				//track enemy killed for quest
				if(transform.tag == "Enemy" && target != null){
					PlayerPrefs.SetInt("enemyCount0", PlayerPrefs.GetInt("enemyCount0") + 1);
				}
				
				if(useForQuest){
					SendMessageUpwards("removeObject", SendMessageOptions.DontRequireReceiver);
				}
				
				GameObject GUIhandler = GameObject.Find("GUI");
				if(GUIhandler != null){
					// Killing a non-"Friendly" creature adds 0.5 light karma, while killing a
					// "Friendly" one adds 3.5 dark karma.
					if(transform.tag != "Friendly"){
						GUIhandler.BroadcastMessage("addLightKarma", 0.5f);
					}
					else{
						GUIhandler.BroadcastMessage("addDarkKarma", 3.5f);
					}
				}
				
				//add death animation
				if(Network.isServer || Network.isClient){
					// In a network session the effect is network-instantiated and the renderer is
					// hidden before destruction.
					Network.Instantiate(deathAnimation, transform.position, Quaternion.Euler(0,0,0), 0);
					GetComponent<Renderer>().enabled = false;
				}
				else{
					Instantiate(deathAnimation, transform.position, Quaternion.Euler(0,0,0));
				}
				
				//start player reincarnation counter
				PlayerPrefs.SetInt("lastKill" + saveNum, reincarnationType);
				
				//destroy enemy
				doDestroy();
			}
		}
	}
	
	//Enemy damage (to hurt other enemies)
	public virtual void  enemyHit ( int damageAmount  ){
		// Uses the same cooldown, damage and death effect as gotHit, but ignores isSaved and skips
		// the achievement, quest, karma and reincarnation bookkeeping.
		if(canHurt){
			canHurt = false;
			StartCoroutine(resetCanHurt());
			
			//subtract damage
			healthAmount -= damageAmount;
			
			checkBar();
			
			//flash character red
			StartCoroutine(hurtFlash());
			
			if(healthAmount <= 0){
			
				//add death animation
				if(Network.isServer || Network.isClient){
					Network.Instantiate(deathAnimation, transform.position, Quaternion.Euler(0,0,0), 0);
				}
				else{
					Instantiate(deathAnimation, transform.position, Quaternion.Euler(0,0,0));
				}
			
				//destroy enemy
				doDestroy();
			}
		}
	}
	
	/// <summary>
	/// Kills outright, regardless of health or canHurt, unless spikesDontHurt is set. Saved
	/// creatures are spared.
	/// </summary>
	public virtual void  spikeHit (){
		//check to see if we're immortal from them
		if(spikesDontHurt){
			//stubborn (ride a tortoise)
			if(spikesAchieved == 0){
				// Until the flag becomes nonzero, each spike touch re-reads it and asks this
				// object and its children to run checkForRideAchievement.
				spikesAchieved = PlayerPrefs.GetInt("rideATortoise");
				BroadcastMessage("checkForRideAchievement", SendMessageOptions.DontRequireReceiver);
			}
		}
		else{
			if(!isSaved){
				//add death animation
				if(Network.isServer || Network.isClient){
					Network.Instantiate(deathAnimation, transform.position, Quaternion.Euler(0,0,0), 0);
				}
				else{
					Instantiate(deathAnimation, transform.position, Quaternion.Euler(0,0,0));
				}
				
				//destroy enemy
				doDestroy();
			}
		}
	}
	
	public virtual void  gotHealed (){
		//heal only if you're friendly
		if(transform.tag == "Friendly"){
			// Only "Friendly"-tagged creatures heal. Health returns to full and the bar is shown
			// for 4 s.
			healthAmount = (int)origHealth;
			checkBar();
			StartCoroutine(showHideBar());
		}
	}
	
	public virtual void  addHealth ( int amount  ){
		// Clamped to origHealth: with an origin of 5, health 4 plus 3 gives 7, which becomes 5.
		// There is no tag check here.
		healthAmount += amount;
		if(healthAmount > origHealth){
			healthAmount = (int)origHealth;
		}
		
		checkBar();
		StartCoroutine(showHideBar());
	}
	
	public virtual IEnumerator  resetCanHurt (){
		yield return new WaitForSeconds (0.5f);
		canHurt = true;
	}
	
	public virtual void  checkBar (){
		if(healthAmount > 0 && healthBar != null){
			// origHealth is a float, so the division is fractional. For example, with origHealth
			// 10 and 4 textures, health 7 gives floor(2.8) = 2, which selects barTextures[1].
			// Health 1 gives 0, which is raised to 1 and selects barTextures[0].
			int barNum = Mathf.FloorToInt(healthAmount / origHealth * barTextures.Length);
			if(barNum < 1){
				barNum = 1;
			}
			healthBar.GetComponent<Renderer>().material.mainTexture = barTextures[barNum -1];
			
			showBar();
		}
	}
	
	public virtual void  showBar (){
		if(healthBar != null){
			healthBar.GetComponent<Renderer>().enabled = true;
		}
	}
	
	/// <summary>
	/// Shows the bar for 4 s and then hides it. If two calls overlap, the earlier one hides the bar
	/// first.
	/// </summary>
	public virtual IEnumerator  showHideBar (){
		if(healthBar != null){
			healthBar.GetComponent<Renderer>().enabled = true;
			yield return new WaitForSeconds (4);
			healthBar.GetComponent<Renderer>().enabled = false;
		}
	}
	
	public virtual void  healthOn (){
		canHurt = true;
	}
	
	public virtual void  healthOff (){
		canHurt = false;
	}
	
	//eat meat
	public virtual void  eatMeat ( GameObject other  ){
		// Eating ignores health: the eater receives "gotFood" with 6, a blood effect spawns, and
		// the creature is destroyed.
		if(canBeEaten){
			//add food to hunger meter
			other.BroadcastMessage("gotFood", 6, SendMessageOptions.DontRequireReceiver);
			
			//blood animation
			if(Network.isServer || Network.isClient){
				Network.Instantiate(bloodAnimation, transform.position, Quaternion.Euler(0,0,0), 0);
			}
			else{
				Instantiate(bloodAnimation, transform.position, Quaternion.Euler(0,0,0));
			}
			
			
			//destroy enemy
			doDestroy();
		}
	}
	
	[RPC]
	public virtual void  networkDamage ( bool mine ,   int  amount  ){
		gotHit(amount);
	}
	
	public virtual void  OnTriggerStay ( Collider other  ){
		// Hits only the object set by startAggro, and only while not frozen, with damageOnTouch
		// set and the cooldown clear, so at most once per 0.5 s. Online, damage goes through the
		// target's networkDamage RPC. Offline, it goes through OnDamage. enemyHit and hitByTarget
		// are broadcast in both cases.
		if(isAggro && target == other.gameObject && !isFrozen){
			if(damageOnTouch && canDamage){
				canDamage = false;
				if(Network.isServer || Network.isClient){
					if(other.GetComponent<NetworkView>() != null){
						print(other.GetComponent<NetworkView>().isMine);
						other.GetComponent<NetworkView>().RPC("networkDamage", RPCMode.AllBuffered, other.GetComponent<NetworkView>().isMine, attackPower);
					}
				}
				else{
					other.BroadcastMessage("OnDamage",attackPower, SendMessageOptions.DontRequireReceiver);
				}
				
				other.BroadcastMessage("enemyHit",attackPower, SendMessageOptions.DontRequireReceiver);
				other.BroadcastMessage("hitByTarget",gameObject, SendMessageOptions.DontRequireReceiver);
				
				//blood thing..
				Vector3 pos = (transform.position + other.transform.position) / 2;
				//Do blood effect
				if(Network.isServer || Network.isClient){
					Network.Instantiate(bloodAnimation, transform.position, Quaternion.Euler(0, 0, 0), 0);
				}
				else{
					Instantiate(bloodAnimation, transform.position, Quaternion.Euler(0, 0, 0));
				}
				
				StartCoroutine(resetDamage());
			}
		}
	}
	
	//network frozen
	[RPC]
	public virtual void  networkFrozen ( float amount  ){
		// Broadcasts to this object and its children, which reaches gotFrozen here.
		BroadcastMessage("gotFrozen", amount);
	}
	
	private bool isFrozen;
	private float frozenCounter;
	public virtual void  gotFrozen ( float amount  ){
		isFrozen = true;
		frozenCounter = amount;
	}
	
	public virtual void  OnTriggerEnter ( Collider other  ){
		// A "Player" or "invisible" collider saves a friendly deer only when the save's "deerType"
		// is 5. After that, isSaved blocks gotHit and spikeHit for this creature.
		if(other.tag == "Player" || other.tag == "invisible"){
			//track saved animals
			if(!isSaved){
				if(transform.name == "DeerFriendly(Clone)" || transform.name == "DeerFriendlyFemale(Clone)"){
					if(PlayerPrefs.GetInt("deerType" + saveNum) == 5){
						isSaved = true;
						//add 1 to category
						PlayerPrefs.SetInt("deerSaved" + saveNum, PlayerPrefs.GetInt("deerSaved" + saveNum) + 1);
						
						//particle and sound effect
						doSavedAnim();
					}
				}
			}
		}
	}
	
	[RPC]
	public virtual void  networkTarget (){
	}
	
	public virtual void  doDestroy (){
		// Every death path in this class ends here.
		Destroy(gameObject);
	}
	
	public virtual void  OnDamage ( int amount  ){
	
	}
	
	public virtual IEnumerator  resetDamage (){
		yield return new WaitForSeconds (0.5f);
		canDamage = true;
	}
	
	public virtual void  startAggro ( GameObject other  ){
		// Sets the target used by OnTriggerStay and by the quest kill count. endAggro leaves this
		// reference in place.
		isAggro = true;
		target = other;
	}
	
	public virtual void  endAggro (){
		isAggro = false;
	}
	
	public virtual IEnumerator  hurtFlash (){
		// The current texture is carried onto the hurt material, and back again after 0.1 s, so a
		// texture swapped in meanwhile is kept.
		Texture lastTxtr1 = GetComponent<Renderer>().material.mainTexture;
		transform.GetComponent<Renderer>().material = hurtMaterial;
		GetComponent<Renderer>().material.mainTexture = lastTxtr1;
		yield return new WaitForSeconds (0.1f);
		Texture lastTxtr2 = GetComponent<Renderer>().material.mainTexture;
		transform.GetComponent<Renderer>().material = mainMaterial;
		GetComponent<Renderer>().material.mainTexture = lastTxtr2;
	}
	
	public virtual void  gotTamed (){
		// Stops touch damage by clearing both the cooldown flag and aggro.
		canDamage = false;
		isAggro = false;
	}
	
	//particle and sound effect
	public virtual void doSavedAnim(){
		// Needs saveParticle to have a ParticleSystem and this object to have an AudioSource.
		saveParticle.GetComponent<ParticleSystem>().Play();
		GetComponent<AudioSource>().PlayOneShot(saveSound);
	}
	
	//check to see if we have enough cow kills for the achievement
	public virtual void  checkCowAchieve (){
		// The achievement flags have no save-slot suffix, so each achievement fires once across
		// all saves. The flag is set even when no achievement manager is found.
		int achieveCow = PlayerPrefs.GetInt("cowTipper");
		if(achieveCow == 0){
			//tell GUI manager to show achievement
			GameObject aManager = GameObject.Find("achievementManager");
			if(aManager != null){
				aManager.SendMessage("completedAchievement", "cowTipper");
			}
			
			PlayerPrefs.SetInt("cowTipper", 1);
		}
	}
	
	//check to see if we have enough deer kills for the psychopath achievement
	public virtual void  checkDeerAchieve (){
		int achieveDeer = PlayerPrefs.GetInt("psychopath");
		if(achieveDeer == 0){
			//tell GUI manager to show achievement
			GameObject aManager = GameObject.Find("achievementManager");
			if(aManager != null){
				aManager.SendMessage("completedAchievement", "psychopath");
			}
			
			PlayerPrefs.SetInt("psychopath", 1);
		}
	}
	
	//check to see if we have enough fox (or arctic fox) kills for the fox fire achievement
	public virtual void  checkFoxFireAchieve (){
		int foxFire = PlayerPrefs.GetInt("foxFire");
		if(foxFire == 0){
			//tell GUI manager to show achievement
			GameObject aManager = GameObject.Find("achievementManager");
			if(aManager != null){
				aManager.SendMessage("completedAchievement", "foxFire");
			}
			
			PlayerPrefs.SetInt("foxFire", 1);
		}
	}
}
