/*
 * Drives a ground creature on a flat 2D plane through a CharacterController. Each Update picks a
 * horizontal goal speed from one mode (random patrol, chasing a target, following a friendly
 * target, frozen, scared or ridden), then adds gravity and jumps and moves. Horizontal motion
 * blends from oldVel to vel by goTime, so a direction change sets oldVel to the current velocity,
 * sets vel to the new speed and resets goTime to 0. Other objects drive it through messages such
 * as newTarget, hitByTarget, gotFrozen, scaredAway, gotTamed and gotRide. It sends startAggro,
 * endAggro, groundAttack and doIdle to its own hierarchy.
 */
using System;
using System.Collections;
[System.Serializable]
public class groundEnemyBehavior : UnityEngine.MonoBehaviour
{
    /// <summary>
    /// Upward speed put into vel.y for every jump: ledge jumps, obstacle jumps, and the jumpHeight
    /// &gt;= 10 test that decides whether spikes are ignored.
    /// </summary>
    public float jumpHeight;
    public float attackJumpHeight;
    public float runSpeed;
    public float attackSpeed;
    public float walkSpeed;
    /// <summary>
    /// Target distance under which a grounded chase may start a ground attack; Start scales it
    /// randomly by 0.75 to 1.25.
    /// </summary>
    public float attackDist;
    public bool groundAttack;
    public bool canAggro;
    public bool canJump;
    public bool isFriendly;
    public bool canAtkEnemies;
    public bool canEat;
    public bool friendlyFollow;
    public UnityEngine.GameObject biteObject;
    public UnityEngine.GameObject tameParticle;
    public UnityEngine.AudioClip idleSound;
    public UnityEngine.AudioClip attackSound;
    public bool canTame;
    /// <summary>
    /// When set, spikes under the creature do not make it bounce back.
    /// </summary>
    public bool isTortoise;
    private UnityEngine.CharacterController controller;
    private UnityEngine.GameObject target;
    private bool onPatrol;
    private bool isAggro;
    private bool goingLeft;
    private bool goingRight;
    private bool isClose;
    private bool isFrozen;
    private float transSpeed;
    private float origTransSpeed;
    /// <summary>
    /// Blend factor for the horizontal move. Mathf.Lerp clamps it to 0..1, so speed eases from
    /// oldVel.x to vel.x over one second of game time, and setting it to 1 applies vel.x at once.
    /// </summary>
    private float goTime;
    private float patrolCounter;
    private float jumpCounter;
    private float attackCounter;
    private float idleCounter;
    private float frozenCounter;
    private float scaredCounter;
    private int idleCount;
    /// <summary>
    /// Horizontal speed the blend starts from; only its x is used when moving.
    /// </summary>
    private UnityEngine.Vector3 oldVel;
    private UnityEngine.Vector3 vel;
    private UnityEngine.Vector3 origPos;
    private bool isScared;
    private bool isTamed;
    private bool isRiding;
    private UnityEngine.GameObject ridingObject;
    /// <summary>
    /// True while the ridden creature moves toward positive x.
    /// </summary>
    private bool rideDir;
    /// <summary>
    /// Cooldown after an obstacle jump; it is set to 1.5 seconds and such jumps wait until it drops
    /// to 0 or below.
    /// </summary>
    private float jump2Counter;
    private UnityEngine.RaycastHit rayRight;
    private UnityEngine.RaycastHit rayLeft;
    private UnityEngine.RaycastHit hit;
    private bool followTarget;
    /// <summary>
    /// Throttles the obstacle, fire and ground checks to one pass per 0.15 seconds.
    /// </summary>
    private float raycastCounter;
    private UnityEngine.RaycastHit rayDown;
    /// <summary>
    /// Seconds spent off the ground; it is reset to 0 while grounded.
    /// </summary>
    private float groundCounter;
    /// <summary>
    /// Defaults for the fields. Inspector values serialized on the object replace the public ones
    /// after construction.
    /// </summary>
    public groundEnemyBehavior()
    {
        jumpHeight = 14f;
        attackJumpHeight = 4f;
        runSpeed = 11f;
        attackSpeed = 14f;
        walkSpeed = 3f;
        attackDist = 1.5f;
        groundAttack = true;
        canAggro = true;
        canJump = true;
        canTame = true;
        onPatrol = true;
        transSpeed = 2f;
        patrolCounter = 0.5f;
    }
    public void Start()
    {
        // On a network client the component removes itself, so only the server or a single-player
        // game moves the creature. Destroy takes effect at the end of the frame, so the rest of
        // Start still runs.
        if (UnityEngine.Network.isClient)
        {
            UnityEngine.Object.Destroy(this);
        }
        // Detaching from any parent lets the controller move the creature in world space.
        this.transform.parent = null;
        this.controller = (UnityEngine.CharacterController) this.GetComponent(typeof(UnityEngine.CharacterController));
        // Per-creature variation, for example runSpeed 11 becomes between 8.25 and 13.75.
        runSpeed *= UnityEngine.Random.Range(0.75f, 1.25f);
        origTransSpeed = UnityEngine.Random.Range(1.5f, 2.5f);
        // With the default 1.5, the attack distance ends up between 1.125 and 1.875.
        attackDist *= UnityEngine.Random.Range(0.75f, 1.25f);
        transSpeed = origTransSpeed * 2;
        origPos = this.transform.position;
        if (isFriendly)
        {
            this.transform.tag = "Friendly";
            if (biteObject != null)
            {
                biteObject.SetActive(false);
            }
        }
        // Delay before the first idle sound.
        idleCounter = UnityEngine.Random.Range(3f, 10f);
    }
    public void Update()
    {
        // Stays 0 when there is no target or when the creature is scared, frozen or ridden. A
        // value of 0 passes the "within 16" idle check below and never reaches the 300 despawn
        // distance.
        float targDist = 0;
        // Losing the target returns the creature to patrol and tells its children that aggression
        // ended.
        if (target == null)
        {
            isAggro = false;
            followTarget = false;
            this.BroadcastMessage("endAggro");
            onPatrol = true;
        }
        // A target tagged "invisible" ends aggression but stays stored, so following it can go on.
        if (target != null && target.tag == "invisible")
        {
            isAggro = false;
            this.BroadcastMessage("endAggro");
            onPatrol = true;
        }
        if (!(isRiding))
        {
            if (!(isScared))
            {
                if (!(isFrozen))
                {
                    if (target != null)
                    {
                        targDist = UnityEngine.Vector3.Distance(target.transform.position, this.transform.position);
                    }
                    int action;
                    // Pins the creature to z = 0.5 so that it stays on the play plane.
                    UnityEngine.Vector3 tempVector_0003 = this.transform.position;
                    tempVector_0003.z = 0.5f;
                    this.transform.position = tempVector_0003;
                    if (onPatrol)
                    {
                        patrolCounter -= UnityEngine.Time.deltaTime;
                        // When the patrol timer runs out, Random.Range(0, 5) returns 0 to 4. A 0
                        // walks left, a 1 walks right, and 2 to 4 stand still, so standing is
                        // chosen three times in five.
                        if (!(patrolCounter >= 0))
                        {
                            action = UnityEngine.Random.Range(0, 5);
                            patrolCounter = UnityEngine.Random.Range(1f, 3f);
                            if (action == 0)
                            {
                                idleCount = 0;
                                goingLeft = true;
                                goingRight = false;
                                oldVel = controller.velocity;
                                vel = new UnityEngine.Vector3(-4, vel.y, 0);
                                goTime = 0;
                            }
                            if (action == 1)
                            {
                                idleCount = 0;
                                goingLeft = false;
                                goingRight = true;
                                oldVel = controller.velocity;
                                vel = new UnityEngine.Vector3(4, vel.y, 0);
                                goTime = 0;
                            }
                            // The second idle pick in a row plays doIdle and holds for 4 seconds.
                            // idleCount keeps growing after that and only a walk pick resets it,
                            // so each run of idle picks triggers doIdle once.
                            if (action >= 2)
                            {
                                idleCount++;
                                patrolCounter = UnityEngine.Random.Range(1.5f, 4f);
                                oldVel = controller.velocity;
                                vel = new UnityEngine.Vector3(0, vel.y, 0);
                                goTime = 0;
                                if (idleCount == 2)
                                {
                                    this.BroadcastMessage("doIdle", UnityEngine.SendMessageOptions.DontRequireReceiver);
                                    patrolCounter = 4f;
                                }
                            }
                        }
                    }
                    // Leash: a chased target more than 16 units away drops the creature back to
                    // patrol.
                    if (isAggro && !(targDist <= 16))
                    {
                        onPatrol = true;
                        isAggro = false;
                        this.BroadcastMessage("endAggro");
                        transSpeed = origTransSpeed * 2;
                    }
                    // Chase: the direction is only reset when the target crosses to the other
                    // side. Repeating it every frame would restart the blend and stall the
                    // creature. A target at exactly the same x picks neither branch.
                    if (isAggro && !(isTamed))
                    {
                        jumpCounter += UnityEngine.Time.deltaTime;
                        if (!(target.transform.position.x >= this.transform.position.x) && !goingLeft && !isClose)
                        {
                            goingLeft = true;
                            goingRight = false;
                            oldVel = controller.velocity;
                            vel = new UnityEngine.Vector3(-runSpeed, vel.y, 0);
                            goTime = 0;
                        }
                        if (!(target.transform.position.x <= this.transform.position.x) && !goingRight && !isClose)
                        {
                            goingLeft = false;
                            goingRight = true;
                            oldVel = controller.velocity;
                            vel = new UnityEngine.Vector3(runSpeed, vel.y, 0);
                            goTime = 0;
                        }
                        // The attack needs ground contact, a target within attackDist, more than 2
                        // seconds since the last attack or follow reset, and groundAttack.
                        if (controller.isGrounded && !(targDist >= attackDist) && !(jumpCounter <= 2f) && groundAttack)
                        {
                            jumpCounter = 0;
                            doGroundAttack();
                            if (attackSound != null && !(targDist >= 18))
                            {
                                this.GetComponent<UnityEngine.AudioSource>().PlayOneShot(attackSound);
                            }
                            // With goTime 0, horizontal speed starts at attackSpeed (14 by
                            // default) and eases back to runSpeed within a second, which gives a
                            // lunge. The y of oldVel is not used by the move.
                            if (goingLeft)
                            {
                                oldVel = new UnityEngine.Vector3(-attackSpeed, attackJumpHeight, 0);
                                vel = new UnityEngine.Vector3(-runSpeed, vel.y, 0);
                                goTime = 0;
                            }
                            if (goingRight)
                            {
                                oldVel = new UnityEngine.Vector3(attackSpeed, attackJumpHeight, 0);
                                vel = new UnityEngine.Vector3(runSpeed, vel.y, 0);
                                goTime = 0;
                            }
                        }
                    }
                    // Following uses the same direction logic as the chase, but stops within 5
                    // units and starts again beyond 6. The 5 to 6 gap keeps it from flickering
                    // between the two states.
                    if (followTarget && target != null)
                    {
                        jumpCounter += UnityEngine.Time.deltaTime;
                        if (!(target.transform.position.x >= this.transform.position.x) && !goingLeft && !isClose)
                        {
                            goingLeft = true;
                            goingRight = false;
                            oldVel = controller.velocity;
                            vel = new UnityEngine.Vector3(-runSpeed, vel.y, 0);
                            goTime = 0;
                        }
                        if (!(target.transform.position.x <= this.transform.position.x) && !goingRight && !isClose)
                        {
                            goingLeft = false;
                            goingRight = true;
                            oldVel = controller.velocity;
                            vel = new UnityEngine.Vector3(runSpeed, vel.y, 0);
                            goTime = 0;
                        }
                        // On resuming, the direction flags are still false from the stop, so the
                        // next frame's direction branches choose a way and start the run.
                        if (!(targDist <= 6) && isClose)
                        {
                            jumpCounter = 0;
                            isClose = false;
                            goTime = 0;
                            oldVel = new UnityEngine.Vector3(0, vel.y, 0);
                        }
                        if (!(targDist >= 5) && !isClose)
                        {
                            jumpCounter = 0;
                            isClose = true;
                            oldVel = controller.velocity;
                            vel = new UnityEngine.Vector3(0, vel.y, 0);
                            goTime = 0;
                            goingLeft = false;
                            goingRight = false;
                        }
                    }
                }
                else
                {
                    // Frozen creatures get no horizontal motion but still fall. Clearing the
                    // direction flags when the freeze ends lets a chase pick a direction again.
                    frozenCounter -= UnityEngine.Time.deltaTime;
                    oldVel.x = 0;
                    vel.x = 0;
                    if (!(frozenCounter >= 0))
                    {
                        isFrozen = false;
                        goingLeft = false;
                        goingRight = false;
                    }
                }
            }
            else
            {
                // Fear lasts 5 seconds, after which scaredEnd resumes the attack on the same
                // target.
                scaredCounter += UnityEngine.Time.deltaTime;
                if (!(scaredCounter <= 5f))
                {
                    scaredEnd();
                }
            }
        }
        else
        {
            // A ridden creature runs the way the rider faces, judged by the sign of the rider's x
            // scale, at 1.5 times runSpeed (16.5 for runSpeed 11). rideDir makes the speed change
            // only when the facing flips.
            if (!(ridingObject.transform.localScale.x <= 0) && !rideDir)
            {
                rideDir = true;
                oldVel = controller.velocity;
                vel = new UnityEngine.Vector3(runSpeed * 1.5f, vel.y, 0);
                goTime = 0;
            }
            if (!(ridingObject.transform.localScale.x >= 0) && rideDir)
            {
                rideDir = false;
                oldVel = controller.velocity;
                vel = new UnityEngine.Vector3(-runSpeed * 1.5f, vel.y, 0);
                goTime = 0;
            }
            // A solid untagged or terrain collider within 1.5 units ahead stops the ridden
            // creature at once, since goTime is 1.
            if (rideDir && UnityEngine.Physics.Raycast(this.transform.position, this.transform.right, out rayRight) && !(rayRight.distance >= 1.5f) && !rayRight.transform.GetComponent<UnityEngine.Collider>().isTrigger)
            {
                if (rayRight.transform.tag == "Untagged" || rayRight.transform.tag == "terrain")
                {
                    oldVel = controller.velocity;
                    vel = new UnityEngine.Vector3(0, vel.y, 0);
                    goTime = 1f;
                }
            }
            if (!rideDir && UnityEngine.Physics.Raycast(this.transform.position, -this.transform.right, out rayLeft) && !(rayLeft.distance >= 1.5f) && !rayLeft.transform.GetComponent<UnityEngine.Collider>().isTrigger)
            {
                if (rayLeft.transform.tag == "Untagged" || rayLeft.transform.tag == "terrain")
                {
                    oldVel = controller.velocity;
                    vel = new UnityEngine.Vector3(0, vel.y, 0);
                    goTime = 1f;
                }
            }
        }
        // Gravity of 50 units per second squared while airborne. On the ground, downward speed is
        // capped at -1.5 so each move still presses into the ground and isGrounded stays true.
        if (!(controller.isGrounded))
        {
            vel.y = vel.y - 50 * UnityEngine.Time.deltaTime;
            groundCounter += UnityEngine.Time.deltaTime;
        }
        else
        {
            groundCounter = 0;
            if (!(vel.y >= -1.5f))
            {
                vel.y = -1.5f;
            }
        }
        goTime += UnityEngine.Time.deltaTime;
        // Example: with oldVel.x 0, vel.x 11 and goTime 0.5, the creature moves at 5.5 units per
        // second this frame. Vertical speed is applied directly.
        controller.Move(new UnityEngine.Vector3(UnityEngine.Mathf.Lerp(oldVel.x * UnityEngine.Time.deltaTime, vel.x * UnityEngine.Time.deltaTime, goTime), vel.y * UnityEngine.Time.deltaTime, 0));
        // Within 16 units of the target, or with no target, the idle timer runs. When it expires,
        // doIdleSound plays the clip and sets a new delay of 3 to 10 seconds.
        if (!(targDist >= 16))
        {
            idleCounter -= UnityEngine.Time.deltaTime;
            if (!(idleCounter >= 0))
            {
                idleCounter = 1f;
                if (!(targDist >= 18))
                {
                    doIdleSound();
                }
            }
        }
        raycastCounter += UnityEngine.Time.deltaTime;
        jump2Counter -= UnityEngine.Time.deltaTime;
        // Ledge jump: shortly after leaving the ground, under 0.15 seconds airborne, with more
        // than 5 units of drop below, a creature that can jump leaps instead of falling.
        if (UnityEngine.Physics.Raycast(this.transform.position, -this.transform.up, out rayDown))
        {
            if (canJump && !(groundCounter >= 0.15f) && !(rayDown.distance <= 5))
            {
                vel.y = jumpHeight;
            }
            // Spikes below push the creature back against its direction at 2 units per second and
            // upward, unless it can jump with jumpHeight of at least 10.
            if (rayDown.transform.tag == "spikes" && !isTortoise)
            {
                if (!canJump || !(jumpHeight >= 10))
                {
                    if (goingRight)
                    {
                        oldVel = new UnityEngine.Vector3(-2, 5f, 0);
                        vel = new UnityEngine.Vector3(0, vel.y, 0);
                        goTime = 0;
                    }
                    if (goingLeft)
                    {
                        oldVel = new UnityEngine.Vector3(2, 5f, 0);
                        vel = new UnityEngine.Vector3(0, vel.y, 0);
                        goTime = 0;
                    }
                }
            }
        }
        // The throttled checks below run once every 0.15 seconds.
        if (!(raycastCounter <= 0.15f))
        {
            raycastCounter = 0;
            if (isAggro || followTarget)
            {
                // Obstacle jump ahead in two cases. Either the creature is moving faster than 60%
                // of runSpeed (6.6 for 11) with an obstacle within 6 units, or an obstacle is
                // within 1.5 units while the target is over 5 away. Players, food, triggers and
                // "ignorejump" objects never cause a jump, and each jump starts the 1.5 second
                // cooldown.
                if (goingRight && UnityEngine.Physics.Raycast(this.transform.position, this.transform.right, out rayRight))
                {
                    if (!(rayRight.distance >= 6))
                    {
                        if (!(controller.velocity.x <= runSpeed * 0.6f) && rayRight.transform.tag != "Player" && rayRight.transform.tag != "invisible" && rayRight.transform.tag != "Food" && rayRight.transform.tag != "ignorejump" && !rayRight.collider.isTrigger && controller.isGrounded && !(jump2Counter > 0))
                        {
                            vel.y = jumpHeight;
                            jump2Counter = 1.5f;
                        }
                    }
                    if (!(rayRight.distance >= 1.5f) && !(targDist <= 5) && rayRight.transform.tag != "Player" && rayRight.transform.tag != "invisible" && rayRight.transform.tag != "Food" && rayRight.transform.tag != "ignorejump" && !rayRight.collider.isTrigger && controller.isGrounded && !(jump2Counter > 0))
                    {
                        vel.y = jumpHeight;
                        jump2Counter = 1.5f;
                    }
                    // An object named "forestfireSingle(Clone)" within 7 units ahead stops the
                    // creature at once.
                    if (!(rayRight.distance >= 7.0) && rayRight.transform.name == "forestfireSingle(Clone)" && goingRight)
                    {
                        oldVel = controller.velocity;
                        vel = new UnityEngine.Vector3(0, vel.y, 0);
                        goTime = 1.0f;
                    }
                }
                if (goingLeft && UnityEngine.Physics.Raycast(this.transform.position, -this.transform.right, out rayLeft))
                {
                    if (!(rayLeft.distance >= 6))
                    {
                        if (!(controller.velocity.x >= -runSpeed * 0.6f) && rayLeft.transform.tag != "Player" && rayLeft.transform.tag != "invisible" && rayLeft.transform.tag != "Food" && rayLeft.transform.tag != "ignorejump" && !rayLeft.collider.isTrigger && controller.isGrounded && !(jump2Counter > 0))
                        {
                            vel.y = jumpHeight;
                            jump2Counter = 1.5f;
                        }
                    }
                    if (!(rayLeft.distance >= 1.5f) && !(targDist <= 5) && rayLeft.transform.tag != "Player" && rayLeft.transform.tag != "invisible" && rayLeft.transform.tag != "Food" && rayLeft.transform.tag != "ignorejump" && !rayLeft.collider.isTrigger && controller.isGrounded && !(jump2Counter > 0))
                    {
                        vel.y = jumpHeight;
                        jump2Counter = 1.5f;
                    }
                    if (!(rayLeft.distance >= 7.0) && rayLeft.transform.name == "forestfireSingle(Clone)" && goingLeft)
                    {
                        oldVel = controller.velocity;
                        vel = new UnityEngine.Vector3(0, vel.y, 0);
                        goTime = 1.0f;
                    }
                }
            }
            // With nothing below, the creature has left the level. It is removed locally in single
            // player, or through the network by the server.
            if (!UnityEngine.Physics.Raycast(this.transform.position, -this.transform.up, out hit))
            {
                if (!UnityEngine.Network.isServer && !UnityEngine.Network.isClient)
                {
                    UnityEngine.Object.Destroy(this.gameObject);
                }
                else
                {
                    if (UnityEngine.Network.isServer)
                    {
                        UnityEngine.Network.Destroy(this.gameObject);
                    }
                }
            }
        }
        // In single player, a creature more than 300 units from its target is removed.
        if (!UnityEngine.Network.isServer && !UnityEngine.Network.isClient)
        {
            if (targDist > 300)
            {
                UnityEngine.Object.Destroy(this.gameObject);
            }
        }
    }
    /// <summary>
    /// Friendly creatures never send the attack message to their children.
    /// </summary>
    public void doGroundAttack()
    {
        if (!(isFriendly))
        {
            this.BroadcastMessage("groundAttack", UnityEngine.SendMessageOptions.DontRequireReceiver);
        }
    }
    /// <summary>
    /// Food in reach is taken and heals 1. A "bouncy" object launches the creature at 30 units per
    /// second upward only when it is above the object's position plus half the object's y scale.
    /// </summary>
    public void OnTriggerEnter(UnityEngine.Collider other)
    {
        if (other.tag == "Food" && canEat)
        {
            other.BroadcastMessage("stoleFood", UnityEngine.SendMessageOptions.DontRequireReceiver);
            this.BroadcastMessage("addHealth", 1, UnityEngine.SendMessageOptions.DontRequireReceiver);
        }
        if (other.tag == "bouncy")
        {
            if (!(this.transform.position.y <= other.transform.position.y + other.transform.localScale.y / 2))
            {
                vel.y = 30;
                goTime = 1;
            }
        }
    }
    /// <summary>
    /// The PlayerPrefs flag "rideATortoise" makes this fire at most once per saved profile, and
    /// only while being ridden.
    /// </summary>
    public void checkForRideAchievement()
    {
        if (isRiding)
        {
            // "rideATortoise" records the "tortoiseMaster" achievement, so it is sent only once.
            int dispCheck = UnityEngine.PlayerPrefs.GetInt("rideATortoise");
            if (dispCheck == 0)
            {
                UnityEngine.GameObject achievementManager = UnityEngine.GameObject.Find("achievementManager");
                if (achievementManager != null)
                {
                    achievementManager.SendMessage("completedAchievement", "tortoiseMaster");
                }
                UnityEngine.PlayerPrefs.SetInt("rideATortoise", 1);
            }
        }
    }
    /// <summary>
    /// Plays the idle clip if one is set and schedules the next idle sound 3 to 10 seconds ahead.
    /// </summary>
    public void doIdleSound()
    {
        if (idleSound != null)
        {
            this.GetComponent<UnityEngine.AudioSource>().PlayOneShot(idleSound);
        }
        idleCounter = UnityEngine.Random.Range(3f, 10f);
    }
    /// <summary>
    /// Freezes for amount seconds; the counter runs down in Update.
    /// </summary>
    public void gotFrozen(float amount)
    {
        isFrozen = true;
        frozenCounter = amount;
    }
    /// <summary>
    /// Flees away from the current target at runSpeed for the 5 seconds Update counts. The target
    /// must be set, since its position is read here.
    /// </summary>
    public void scaredAway()
    {
        scaredCounter = 0;
        isScared = true;
        isAggro = false;
        if (!(target.transform.position.x <= this.transform.position.x))
        {
            goingLeft = true;
            goingRight = false;
            oldVel = controller.velocity;
            vel = new UnityEngine.Vector3(-runSpeed, vel.y, 0);
            goTime = 0;
        }
        if (!(target.transform.position.x >= this.transform.position.x))
        {
            goingLeft = false;
            goingRight = true;
            oldVel = controller.velocity;
            vel = new UnityEngine.Vector3(runSpeed, vel.y, 0);
            goTime = 0;
        }
    }
    /// <summary>
    /// Resumes aggression against the stored target and tells the children to show it.
    /// </summary>
    public void scaredEnd()
    {
        isScared = false;
        this.BroadcastMessage("startAggro", target);
        isAggro = true;
    }
    /// <summary>
    /// Taming clears aggro and canAggro, so newTarget can no longer start a chase. It needs
    /// tameParticle and biteObject to be assigned.
    /// </summary>
    public void gotTamed()
    {
        if (canTame)
        {
            isTamed = true;
            isAggro = false;
            canAggro = false;
            onPatrol = true;
            tameParticle.SetActive(true);
            biteObject.SetActive(false);
            this.transform.tag = "Friendly";
            oldVel = controller.velocity;
            vel = new UnityEngine.Vector3(0, vel.y, 0);
            goTime = 0;
        }
    }
    /// <summary>
    /// rideDir is set opposite to the rider's facing on purpose. The first ridden Update then sees
    /// a mismatch and applies the riding speed.
    /// </summary>
    public void gotRide(UnityEngine.GameObject other)
    {
        isRiding = true;
        ridingObject = other;
        if (!(ridingObject.transform.localScale.x <= 0))
        {
            rideDir = false;
        }
        else
        {
            rideDir = true;
        }
    }
    /// <summary>
    /// Clearing the rider sends the creature back to its normal modes on the next Update.
    /// </summary>
    public void lostRide()
    {
        isRiding = false;
        ridingObject = null;
    }
    /// <summary>
    /// A new target is only taken when the creature is not already aggressive and can aggro.
    /// Creatures with friendlyFollow never attack players or "invisible" objects and follow them
    /// instead. The second block is skipped once the first has set isAggro.
    /// </summary>
    public void newTarget(UnityEngine.GameObject other)
    {
        if (!(isAggro) && canAggro)
        {
            if (friendlyFollow && other.tag != "Player" && other.tag != "invisible" || !friendlyFollow)
            {
                target = other;
                followTarget = false;
                // Collision is turned off between the creature and its target, except when the
                // target is this object itself.
                if (other.GetComponent<UnityEngine.Collider>() != this.GetComponent<UnityEngine.Collider>())
                {
                    UnityEngine.Physics.IgnoreCollision(other.GetComponent<UnityEngine.Collider>(), this.GetComponent<UnityEngine.Collider>());
                }
                isAggro = true;
                this.BroadcastMessage("startAggro", other);
                onPatrol = false;
                transSpeed = origTransSpeed * 3;
                goingLeft = false;
                goingRight = false;
            }
        }
        if (friendlyFollow && !(isAggro))
        {
            if (other.tag == "Player" || other.tag == "invisible")
            {
                followTarget = true;
                target = other;
                if (other.GetComponent<UnityEngine.Collider>() != this.GetComponent<UnityEngine.Collider>())
                {
                    UnityEngine.Physics.IgnoreCollision(other.GetComponent<UnityEngine.Collider>(), this.GetComponent<UnityEngine.Collider>());
                }
                onPatrol = false;
                transSpeed = origTransSpeed * 3;
                goingLeft = false;
                goingRight = false;
            }
        }
    }
    /// <summary>
    /// Network entry point: finds the player object by name and treats it as the attacker.
    /// </summary>
    [UnityEngine.RPC]
    public void networkTarget()
    {
        this.hitByTarget(UnityEngine.GameObject.Find("Player-new(Clone)"));
    }
    /// <summary>
    /// Unlike newTarget, this runs even while already aggressive, so a hit switches targets.
    /// Because &amp;&amp; binds tighter than ||, a friendlyFollow creature attacks any non-player
    /// attacker even when canAggro is false.
    /// </summary>
    public void hitByTarget(UnityEngine.GameObject other)
    {
        var isEnabled = true;
        if (friendlyFollow && other.tag != "Player" && other.tag != "invisible" || !friendlyFollow && canAggro)
        {
            target = other;
            // Collision is only turned off when both colliders are enabled.
            if (other.GetComponent<UnityEngine.Collider>().enabled == isEnabled && this.GetComponent<UnityEngine.Collider>().enabled == isEnabled)
            {
                UnityEngine.Physics.IgnoreCollision(other.GetComponent<UnityEngine.Collider>(), this.GetComponent<UnityEngine.Collider>());
            }
            isAggro = true;
            this.BroadcastMessage("startAggro", other);
            onPatrol = false;
            transSpeed = origTransSpeed * 3;
            goingLeft = false;
            goingRight = false;
        }
    }
    /// <summary>
    /// Knockback to the left. Speed is two thirds of runSpeed with a floor of 6, for example 11
    /// gives 7.33 and 8.25 gives 6. It applies at once with an upward push of 6, then after 0.25
    /// seconds eases to a stop.
    /// </summary>
    public IEnumerator hitFromLeft()
    {
        oldVel = new UnityEngine.Vector3(0, 0, 0);
        float hitSpeed = runSpeed / 3 * 2;
        if (!(hitSpeed >= 6))
        {
            hitSpeed = 6;
        }
        vel = new UnityEngine.Vector3(-hitSpeed, 6, 0);
        goTime = 1f;
        yield return new UnityEngine.WaitForSeconds(0.25f);
        oldVel = controller.velocity;
        vel = new UnityEngine.Vector3(0, vel.y, 0);
        goTime = 0;
        goingLeft = false;
        goingRight = false;
    }
    /// <summary>
    /// Mirror of hitFromLeft, pushing the creature toward positive x.
    /// </summary>
    public IEnumerator hitFromRight()
    {
        oldVel = new UnityEngine.Vector3(0, 0, 0);
        float hitSpeed = runSpeed / 3 * 2;
        if (!(hitSpeed >= 6))
        {
            hitSpeed = 6;
        }
        vel = new UnityEngine.Vector3(hitSpeed, 6, 0);
        goTime = 1f;
        yield return new UnityEngine.WaitForSeconds(0.25f);
        oldVel = controller.velocity;
        vel = new UnityEngine.Vector3(0, vel.y, 0);
        goTime = 0;
        goingLeft = false;
        goingRight = false;
    }
}
