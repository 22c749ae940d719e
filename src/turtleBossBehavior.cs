/*
 * Drives a ground boss enemy that chases a target horizontally, lunges to bite, hides for a while
 * when hit, and resets or removes itself. newTarget switches it to aggro, creates the boss health
 * bar and starts the boss music. Update then walks toward the target each frame and stops close
 * in. Trigger contact starts setupAttack. takeHealth interrupts any attack and restarts one after
 * hiding. Movement is shared through vel, oldVel and goTime: Update blends from oldVel to vel as
 * goTime rises, and the other methods reset these three values to start a new blend.
 */
using UnityEngine;
using System.Collections;

public class turtleBossBehavior : MonoBehaviour {
    public int health = 40;
    public float speed = 6.0f;
    public GameObject bite;
    public GameObject blood;
    public Material hurtMaterial;
    public GameObject deathAnimation;
    public GameObject healthBar;
    public GameObject reward;
    private CharacterController controller;
    private GameObject target;
    private Material origMaterial;
    /// <summary>
    /// Set only by newTarget and cleared when the target gets too far away; without it Update
    /// applies gravity and facing but no chasing.
    /// </summary>
    private bool isAggro = false;
    private Vector3 vel;
    private Vector3 oldVel;
    /// <summary>
    /// Blend factor for Lerp(oldVel.x, vel.x). It gains 2 per second and Lerp clamps it at 1, so
    /// each new blend finishes in 0.5 s.
    /// </summary>
    private float goTime;
    /// <summary>
    /// Stored as a positive magnitude so facing can be set by sign alone.
    /// </summary>
    private float origX;
    private bool isWalking = false;
    private bool isHiding = false;
    private bool isAttacking = false;
    /// <summary>
    /// goingLeft and goingRight both true marks the boss as stopped near the target; both false
    /// lets the direction checks fire again.
    /// </summary>
    private bool goingLeft = false;
    private bool goingRight = false;
    private bool canDamage = true;
    private GameObject bossBar;
    private RaycastHit hit;
    private int origHealth;
    private GameObject music;

    // Use this for initialization
    public void Start () {
        origHealth = health;
        origX = transform.localScale.x;
        if (origX < 0)
            origX *= -1;
        origMaterial = GetComponent<Renderer>().material;
        controller = (CharacterController) GetComponent(typeof(CharacterController));
        music = GameObject.Find("Music");
    }
    
    // Update is called once per frame
    public void Update () {
        // Fixes z depth
        float forceZ = 0;
        // Pins z to 0 so the CharacterController stays on the 2D plane.
        transform.position = new Vector3(transform.position.x, transform.position.y, forceZ);
        // Physics
        if (controller.isGrounded == false)
        {
            vel.y -= 50 * Time.deltaTime;
        }
        if (controller.velocity.x < 0)
        {
            float newX = -origX;
            transform.localScale = new Vector3(newX, transform.localScale.y, transform.localScale.z);
        }
        if (controller.velocity.x > 0)
        {
            float newX = origX;
            transform.localScale = new Vector3(newX, transform.localScale.y, transform.localScale.z);
        }
        if (controller.isGrounded == true)
        {
            // A small constant downward speed while grounded keeps the controller pressed to the
            // floor.
            vel.y = -3;
        }
        // Movement control
        if (isHiding == true)
        {
            vel = new Vector3(0, 0, 0);
            oldVel = new Vector3(0, 0, 0);
        }
        if (isAggro == true)
        {
            // Absolute horizontal gap only; height difference is ignored.
            float distance = target.transform.position.x - transform.position.x;
            if (distance < 0)
                distance *= -1;
            if (isWalking == true)
            {
                if (target.transform.position.x < transform.position.x)
                {
                    // Only on a change of direction, so the blend from the current velocity is not
                    // restarted every frame.
                    if (goingLeft == false)
                    {
                        goingLeft = true;
                        goingRight = false;
                        vel.x = -speed;
                        oldVel = controller.velocity;
                        goTime = 0;
                    }
                }
                else
                {
                    if (goingRight == false)
                    {
                        goingRight = true;
                        goingLeft = false;
                        vel.x = speed;
                        oldVel = controller.velocity;
                        goTime = 0;
                    }
                }
                // Within 4.5 units the boss blends to a stop. Starting goTime at 0.5 puts the
                // blend halfway at once. At exactly 4.5 neither this branch nor the next one runs.
                if (distance < 4.5f)
                {
                    goingLeft = true;
                    goingRight = true;
                    vel.x = 0;
                    oldVel = controller.velocity;
                    goTime = 0.5f;
                }
                if (distance > 4.5f)
                {
                    if (goingLeft == true && goingRight == true)
                    {
                        goingLeft = false;
                        goingRight = false;
                    }
                }
                // Past 60 units the boss gives up: it drops the target, restores full health,
                // removes the bar and stops the music.
                if (distance > 60.0f)
                {
                    goingLeft = false;
                    goingRight = false;
                    isAggro = false;
                    target = null;
                    isAttacking = false;
                    isHiding = false;
                    health = origHealth;
                    if (bossBar != null)
                        Destroy(bossBar);
                    music.SendMessage("stopBossSong", SendMessageOptions.DontRequireReceiver);
                }
            }
        }
        goTime += Time.deltaTime * 2.0f;
        controller.Move(new Vector3(Mathf.Lerp(oldVel.x, vel.x, goTime) * Time.deltaTime, vel.y * Time.deltaTime, 0));

        // If a downward ray hits nothing, the boss destroys itself along with its bar and the
        // music.
        if(!Physics.Raycast(transform.position, -(transform.up), out hit)){
			if(bossBar != null)
				Destroy(bossBar);
			music.SendMessage("stopBossSong", SendMessageOptions.DontRequireReceiver);
			Destroy(gameObject);
		}
    }

    public void OnTriggerEnter(Collider other){
		// Any collider entering the trigger starts a bite if the boss has a target and is neither
		// hiding nor mid-attack.
		if(isHiding == false && isAttacking == false){
			if(target != null){
				StartCoroutine(setupAttack());
			}
		}
    }

    public void OnTriggerStay(Collider other){
		if(other.tag == "Player" || other.tag == "invisible"){
			// canDamage limits damage to one hit per 0.5 s; resetDamage turns it back on. Blood
			// spawns halfway between the two objects.
			if(canDamage == true){
				canDamage = false;
				other.BroadcastMessage("OnDamage",1,SendMessageOptions.DontRequireReceiver);
				Vector3 the_blood_place;
				the_blood_place = (transform.position + other.transform.position) / 2;
				Instantiate(blood, the_blood_place, Quaternion.Euler(0,0,0));
				StartCoroutine(resetDamage());
			}
		}
	}

	public IEnumerator resetDamage(){
		yield return new WaitForSeconds(0.5f);
		canDamage = true;
	}

    [RPC]
    public IEnumerator takeHealth(int amount){
        if (isHiding == false){
            health -= amount;
            bossBar.BroadcastMessage("updateHealth", health, SendMessageOptions.DontRequireReceiver);
            // At zero or below it records the defeat in PlayerPrefs, notifies the achievement
            // object if present, spawns the death effect and reward, then destroys the boss.
            if (health <= 0)
            {
                PlayerPrefs.SetInt("turtleDefeated", 1);
                GameObject achieve = GameObject.Find("achievementManager");
                if (achieve != null)
                {
                    achieve.SendMessage("checkBossAchieve", SendMessageOptions.DontRequireReceiver);
                }
                bossBar.BroadcastMessage("deleteBar", SendMessageOptions.DontRequireReceiver);
                Instantiate(deathAnimation, transform.position, Quaternion.Euler(0, 0, 0));
                Instantiate(reward, transform.position, Quaternion.Euler(0, 0, 0));
                music.SendMessage("stopBossSong", SendMessageOptions.DontRequireReceiver);
                Destroy(gameObject);
            }
            StartCoroutine(materialChange());
            BroadcastMessage("doHide", SendMessageOptions.DontRequireReceiver);
            isHiding = true;
            isWalking = false;
            isAttacking = false;
            oldVel = new Vector3(0, 0, 0);
            vel = new Vector3(0, 0, 0);
            yield return new WaitForSeconds(1.7f);
            isWalking = true;
            isHiding = false;
            StartCoroutine(setupAttack());
        }
    }

    public IEnumerator materialChange(){
        // Flashes the hurt material for 0.05 s.
        GetComponent<Renderer>().material = hurtMaterial;
        yield return new WaitForSeconds(0.05f);
        GetComponent<Renderer>().material = origMaterial;
    }

    public void newTarget(GameObject other){
        // Repeated calls with the same object do nothing. The bar and music start only when no bar
        // exists, so a target change keeps the current bar.
        if(other != target){
            target = other;
            if (bossBar == null)
            {
                bossBar = (GameObject)Instantiate(healthBar, new Vector3(0.5f, 0.95f, 0), Quaternion.Euler(0, 0, 0));
                bossBar.BroadcastMessage("getBossHealth", health, SendMessageOptions.DontRequireReceiver);
                music.SendMessage("startBossSong", SendMessageOptions.DontRequireReceiver);
            }
            isAggro = true;
            isWalking = true;
        }
    }

    public IEnumerator setupAttack(){
        if (target != null){
            if(isHiding == false){
                if(isAttacking == false){
                    // Faces the lunge toward the target's side.
                    if (target.transform.position.x < transform.position.x){
                        goingLeft = true;
                        goingRight = false;
                    }
                    else{
                        goingRight = true;
                        goingLeft = false;
                    }
                    if (goingLeft == true){
                        // The blend runs from a 12 unit/s lunge back to the current velocity over
                        // 0.5 s, giving a burst toward the target.
                        oldVel = new Vector3(-12, vel.y, 0);
                        vel = controller.velocity;
                        goTime = 0;
                    }
                    if (goingRight == true){
                        oldVel = new Vector3(12, vel.y, 0);
                        vel = controller.velocity;
                        goTime = 0;
                    }
                    BroadcastMessage("doAttack", SendMessageOptions.DontRequireReceiver);
                    isAttacking = true;
                    isWalking = false;
                    // The bite collider is live for 0.5 s. After a further 0.75 s of recovery the
                    // boss can walk and attack again.
                    bite.GetComponent<Collider>().enabled = true;
                    yield return new WaitForSeconds(0.5f);
                    bite.GetComponent<Collider>().enabled = false;
                    yield return new WaitForSeconds(0.75f);
                    isWalking = true;
                    isAttacking = false;
                    goingLeft = false;
                    goingRight = false;
                }
            }
        }
    }
}
