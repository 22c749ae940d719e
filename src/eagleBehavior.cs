/*
 * A boss bird that first waits at its start point, then swoops on a target handed to it by
 * getPlayer, carries it past two nest points, lets go and flies back. After babiesDied it instead
 * loops between diving at the target and swooping to a random point above it. Every frame, Update
 * eases the CharacterController from oldVel toward vel*speed by goTime, which grows at transSpeed;
 * each phase change resets that easing through updateOldVel or by hand. gotHit handles damage, a
 * short hurt flash and the health bar, and deathAnimation ends the fight.
 */
using UnityEngine;
using System.Collections;

public class eagleBehavior : MonoBehaviour
{
	public Transform nestPointOne;
	public Transform nestPointTwo;
	public float speed = 12f;
	public AudioClip eagleSound;
	public int health = 20;
	public Material hurtMaterial;
	public GameObject rewardItem;
	public GameObject deathAnim;
	public GameObject healthBar;

	/// <summary>
	/// Carry-phase flags, normally one set at a time in the order grabbingPlayer, havePlayerOne,
	/// havePlayerTwo, goHome.
	/// </summary>
	private bool grabbingPlayer = false;
	private bool havePlayerOne = false;
	private bool havePlayerTwo = false;
	private bool goHome = false;
	private GameObject target;
	private CharacterController controller;
	private Vector3 origPos;
	private float origX;
	/// <summary>
	/// vel is a unit direction scaled by speed when moving; oldVel is already in units per second,
	/// taken from controller.velocity.
	/// </summary>
	private Vector3 vel;
	private Vector3 oldVel;
	/// <summary>
	/// Blend factor for the Lerp in Update; Vector3.Lerp clamps it, so values past 1 mean full
	/// target velocity.
	/// </summary>
	private float goTime = 0;
	private float transSpeed = 1.5f;
	private bool babiesGone = false;

	/// <summary>
	/// Attack loop used only once babiesGone is set: chase while isAttacking, otherwise swoop
	/// toward attackPoint, timed by attackCounter.
	/// </summary>
	private bool isAttacking = false;
	private float attackCounter = 0;
	private bool switchDir = false;
	private Vector3 attackPoint;

	private Material origMaterial;
	private bool canHurt = true;
	private bool isDead = false;

	RaycastHit hit;
	GameObject bossBar;
	GameObject music;

	// Use this for initialization
	public void Start ()
	{
		origPos = transform.position;
		origX = transform.localScale.x;
		controller = (CharacterController)GetComponent (typeof(CharacterController));
		origMaterial = GetComponent<Renderer>().material;

		music = GameObject.Find("Music");
	}
	
	// Update is called once per frame
	public void Update ()
	{
		//redirect
		if (controller.velocity.x <= 0.5f) {
			Vector3 scale = transform.localScale;
			scale.x = origX;
			transform.localScale = scale;
		}
		// Flips the sprite when moving right; at exactly 0.5 both branches run and this later one
		// decides.
		if (controller.velocity.x >= 0.5f) {
			Vector3 scale = transform.localScale;
			scale.x = -origX;
			transform.localScale = scale;
		}

		//movement stuff
		if (!isDead && target != null) {
			if (!babiesGone) {

				//going to target
				if (grabbingPlayer) {
					vel = (target.transform.position - transform.position).normalized;
				}
				//one direction
				if (havePlayerOne) {
					vel = (nestPointOne.position - transform.position).normalized;

					float dist = Vector3.Distance (nestPointOne.position, transform.position);
					// On reaching nest one, easing restarts and the same frame's next block
					// already steers toward nest two.
					if (dist < 0.33f) {
						transSpeed = 1.0f;
						updateOldVel ();
						havePlayerOne = false;
						havePlayerTwo = true;
					}
				}
				if (havePlayerTwo) {
					vel = (nestPointTwo.position - transform.position).normalized;
					
					float dist2 = Vector3.Distance (nestPointTwo.position, transform.position);
					if (dist2 < 0.33f){
						transSpeed = 1.0f;
						// Unparenting undoes the attachment made in OnTriggerEnter before the
						// target is told it was released.
						target.transform.parent = null;
						target.BroadcastMessage("eagleLetGo", SendMessageOptions.DontRequireReceiver);
						updateOldVel ();
						havePlayerTwo = false;
						goHome = true;
						GetComponent<AudioSource>().PlayOneShot (eagleSound);
					}
				}
				if (goHome) {
					vel = (origPos - transform.position).normalized;
					
					float dist3 = Vector3.Distance (origPos, transform.position);
					// Zero velocity with goTime 1 holds the bird still at its start until
					// getPlayer is called again.
					if (dist3 < 0.33f){
						oldVel = new Vector3(0f,0f,0f);
						vel = new Vector3(0f,0f,0f);
						goTime = 1.0f;
						goHome = false;
					}
				}
			}
			else {
				if(isAttacking){
					//go after target
					vel = (target.transform.position - transform.position).normalized;
				}
				else {
					//swoop after hitting
					vel = (attackPoint - transform.position).normalized;

					attackCounter += Time.deltaTime;

					// switchDir makes this run once per swoop: easing restarts from the current
					// velocity and attackPoint shifts up to 20 more units sideways.
					if(attackCounter > 3.5f){
						if(switchDir == false){
							switchDir = true;
							goTime = 0;
							oldVel = controller.velocity;
							attackPoint.x = attackPoint.x + Random.Range (-20f, 20f); 
						}
					}
					// Example: after resetAttack the counter starts at 0, so the sideways shift
					// comes at 3.5 s and the next chase at 5.5 s.
					if(attackCounter > 5.5f){
						attackCounter = 0;
						isAttacking = true;
					}
				}
			}
		}

		// apply 'easing'
		goTime += Time.deltaTime * transSpeed;

		// Example: with transSpeed 1.5 the move blends fully into vel*speed after about 0.67 s.
		controller.Move (Vector3.Lerp (oldVel * Time.deltaTime, vel*Time.deltaTime*speed, goTime));

		// kill things if they fall off map
		if (Physics.Raycast (transform.position, -transform.up, out hit)) {

		} else {
			//destroy boss bar
			if(bossBar != null){
				Destroy (bossBar);
			}

			music.SendMessage("stopBossSong", SendMessageOptions.DontRequireReceiver);

			Destroy (gameObject);
		}
	}

	/// <summary>
	/// Ignored after babiesGone; clearing the other flags restarts the carry from the chase even
	/// mid-route.
	/// </summary>
	public void getPlayer (GameObject other){
		if (!babiesGone) {
			target = other;
			grabbingPlayer = true;
			goHome = false;
			havePlayerOne = false;
			havePlayerTwo = false;
			updateOldVel ();
		}
	}

	public void OnTriggerEnter (Collider other)
	{
		//grabbing
		if (grabbingPlayer) {
			if (other.tag == "Player" || other.tag == "invisible") {
				GetComponent<AudioSource>().PlayOneShot (eagleSound);
				//have player
				other.BroadcastMessage ("grabbedByEagle", SendMessageOptions.DontRequireReceiver);
				// Parenting uses the stored target, while the grab message goes to the object that
				// touched this trigger.
				target.transform.parent = transform;
				// The carry eases from an upward lift of 4 units per second, with transSpeed 4
				// making the blend last 0.25 s.
				oldVel = new Vector3 (0, 4f, 0);
				goTime = 0;
				transSpeed = 4.0f;
				target.transform.localPosition = new Vector3(-0.1f,-0.175f,0);

				havePlayerOne = true;
				grabbingPlayer = false;
			}
		}

		//boss attacking
		if (isAttacking) {
			if (other.tag == "Player" || other.tag == "invisible") {
				resetAttack (true);
			}
		}
	}

	/// <summary>
	/// Needs a non-null target, which it reads for the new attackPoint.
	/// </summary>
	public void resetAttack(bool attacked){
		if (!isDead) {
			GetComponent<AudioSource>().PlayOneShot (eagleSound);
			if (attacked) {
				target.BroadcastMessage ("OnDamage", 3, SendMessageOptions.DontRequireReceiver);
			}
			isAttacking = false;
			attackCounter = 0;
			goTime = 0;
			oldVel = controller.velocity;
			switchDir = false;
			// New swoop goal: up to 20 units to either side of the target and 25 above it, on the
			// z = 0 plane.
			attackPoint = new Vector3 (target.transform.position.x + Random.Range (-20f, 20f), target.transform.position.y + 25, 0);
		}
	}


	public void gotHit (int amount)
	{
		if (canHurt && !isDead) {
			// canHurt stays false until resetHurt finishes, so hits within 0.25 s of each other
			// are ignored.
			canHurt = false;
			health -= amount;
			if (target != null) {
				resetAttack(false);
			}
			if (bossBar != null) {
				bossBar.BroadcastMessage("updateHealth", health, SendMessageOptions.DontRequireReceiver);
			}

			if (health <= 0) {
				//destroy boss bar
				if (bossBar != null) {
					bossBar.BroadcastMessage ("deleteBar", SendMessageOptions.DontRequireReceiver);
				}
				music.SendMessage("stopBossSong", SendMessageOptions.DontRequireReceiver);
				isDead = true;
				StartCoroutine(deathAnimation());
			}

			StartCoroutine (resetHurt ());
		}
	}

	/// <summary>
	/// Runs once isDead is set; Update then stops steering, so the vel set here stays in force.
	/// </summary>
	public IEnumerator deathAnimation ()
	{
		Texture getTxtr = null;
		
		//bring down
		oldVel = new Vector3(0f,0f,0f);
		vel = new Vector3(0f,0.1f,0f);
		goTime = 1.0f;
		
		for (int i = 0; i < 20; i++) {
			if (GetComponent<Renderer>().material != origMaterial) {
				getTxtr = GetComponent<Renderer>().material.mainTexture;
				GetComponent<Renderer>().material = origMaterial;
				GetComponent<Renderer>().material.mainTexture = getTxtr;
			} else {
				getTxtr = GetComponent<Renderer>().material.mainTexture;
				GetComponent<Renderer>().material = hurtMaterial;
				GetComponent<Renderer>().material.mainTexture = getTxtr;
			}
			
			// Waits shrink as 0.6, 0.3, 0.2 and so on, so the 20 toggles take about 2.2 s in all.
			yield return new WaitForSeconds (0.6f / (i + 1));
		}
		
		Instantiate (rewardItem, transform.position, Quaternion.Euler (0, 0, 0));
		
		Instantiate (deathAnim, transform.position, Quaternion.Euler (0, 0, 0));

		//achievement
		int checkAchieve = PlayerPrefs.GetInt ("eagleEye");
		// GetInt returns 0 when the key is absent, so the achievement is reported once and then
		// stored as 1.
		if (checkAchieve == 0) {
			GameObject achObj = GameObject.Find ("achievementManager");
			if (achObj != null) {
				achObj.SendMessage ("completedAchievement", "eagleEye");
			}
			PlayerPrefs.SetInt ("eagleEye", 1);
		}

		//check achievements, once the eagle's own flag is set
		GameObject achManager = GameObject.Find ("achievementManager");
		if(achManager != null){
			achManager.SendMessage("checkBossAchieve", SendMessageOptions.DontRequireReceiver);
		}
		
		//kill self
		Destroy (gameObject);
	}

	/// <summary>
	/// Each swap copies across the texture currently shown, so only the material changes.
	/// </summary>
	public IEnumerator resetHurt ()
	{
		Texture getTxtr = GetComponent<Renderer>().material.mainTexture;
		
		GetComponent<Renderer>().material = hurtMaterial;
		GetComponent<Renderer>().material.mainTexture = getTxtr;
		
		yield return new WaitForSeconds (0.25f);
		
		getTxtr = GetComponent<Renderer>().material.mainTexture;
		
		GetComponent<Renderer>().material = origMaterial;
		GetComponent<Renderer>().material.mainTexture = getTxtr;
		
		canHurt = true;
	}

	public void updateOldVel(){
		oldVel = controller.velocity;
		goTime = 0;
	}

	/// <summary>
	/// Only the first call creates the health bar and starts the boss music; later calls just
	/// change target.
	/// </summary>
	public void newTarget(GameObject other){
		if (!babiesGone) {
			target = other;

			if (bossBar == null) {
				GameObject getBar = (GameObject)Instantiate (healthBar, new Vector3(0.5f,0.95f,0), Quaternion.Euler(0,0,0));
				bossBar = getBar;
				bossBar.BroadcastMessage ("getBossHealth", health, SendMessageOptions.DontRequireReceiver);
				music.SendMessage("startBossSong", SendMessageOptions.DontRequireReceiver);
			}
		}
	}

	/// <summary>
	/// Runs as a coroutine; every field is set before the wait, and only the sound is delayed.
	/// </summary>
	public IEnumerator babiesDied(){
		babiesGone = true;
		speed = 16f;
		transSpeed = 1.5f;
		// Starting at 1 with isAttacking false makes the first swoop aim 30 units up, shift after
		// 2.5 s and dive after 4.5 s.
		attackCounter = 1f;
		goTime = 0;
		attackPoint = transform.position + new Vector3(0f,30f,0f);
		oldVel = controller.velocity;
		canHurt = true;

		yield return new WaitForSeconds (1.0f);
		GetComponent<AudioSource>().PlayOneShot (eagleSound);
	}
}
