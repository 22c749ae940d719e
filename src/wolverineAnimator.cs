/*
 * Animates a character by swapping its material texture according to its horizontal speed, whether
 * it is grounded and two RPC-set states, dash and stomp. Under networking, copies that the local
 * player does not own read velocity and grounding from objectNetUpdate instead of their own
 * controller, so remote copies animate from synced data. doDash and doStomp only set flags, and
 * Update clears each flag once the character is grounded.
 */
using UnityEngine;

public class wolverineAnimator : MonoBehaviour {
    public Texture[] idleTextures;
    public Texture[] runTextures;
    public Texture[] jumpTextures;
    public Texture dashTexture;
    public Texture stompTexture;
    public GameObject stompParticle;
    private CharacterController controller;
    private bool isDashing = false;
    private bool isStomping = false;
    /// <summary>
    /// Current frame index, shared by the run and idle cycles; counter is compared against it to
    /// decide when to advance.
    /// </summary>
    private int i = 0;
    private float counter;
    private float jumpCounter = 0;
    private float fallCounter = 0;
    private objectNetUpdate syncScript;
    private Vector3 vel;
    private bool checkGrounded;

	// Use this for initialization
	public void Start() {
        controller = (CharacterController)GetComponent(typeof(CharacterController));
        syncScript = (objectNetUpdate)GetComponent(typeof(objectNetUpdate));
	}
	
	// Update is called once per frame
	public void Update () {
        if (Network.isClient || Network.isServer)
        {
            if (GetComponent<NetworkView>().isMine == false)
            {
                vel = syncScript.checkVelocity();
                checkGrounded = syncScript.checkGround();
            }
            else
            {
                vel = controller.velocity;
                checkGrounded = controller.isGrounded;
            }
        }
        else
        {
            vel = controller.velocity;
            checkGrounded = controller.isGrounded;
        }
        float velX = vel.x;
        if (velX < 0)
            velX *= -1;
        if (isDashing == false && isStomping == false && checkGrounded == true)
        {
            // The run frame rate scales with speed: at 6 units/s the counter gains 9 per second,
            // so about 9 frames show each second.
            counter += Time.deltaTime * 1.5f * velX;
            if (counter > i)
            {
                if (i < runTextures.Length)
                {
                    GetComponent<Renderer>().material.mainTexture = runTextures[i];
                    i += 1;
                }
            }
            if (i >= runTextures.Length)
            {
                counter = 0;
                i = 0;
            }
            // Idle
            if (velX == 0)
            {
                counter += Time.deltaTime * 8;
                if (counter > i)
                {
                    if (i < idleTextures.Length)
                    {
                        GetComponent<Renderer>().material.mainTexture = idleTextures[i];
                        i += 1;
                    }
                }
                if (i >= idleTextures.Length)
                {
                    counter = 0;
                    i = 0;
                }
            }
        }
        if (isDashing == true)
        {
            GetComponent<Renderer>().material.mainTexture = dashTexture;
            if (checkGrounded == true)
            {
                isDashing = false;
            }
        }
        if (isStomping == true)
        {
            // The jump textures are split in half: the first half plays while rising faster than 2
            // and the second half while falling, each at 12 frames per second. Example: with 8
            // textures, rising shows frames 0 to 3 and falling shows 4 to 7.
            int _count = new int();
            if (checkGrounded == false)
            {
                if (vel.y > 2)
                {
                    jumpCounter += Time.deltaTime * 12;
                    if (jumpCounter < jumpTextures.Length / 2)
                    {
                        _count = Mathf.FloorToInt(jumpCounter);
                        GetComponent<Renderer>().material.mainTexture = jumpTextures[_count];
                    }
                }
                if (vel.y < 2)
                {
                    fallCounter += Time.deltaTime * 12;
                    if (fallCounter < jumpTextures.Length / 2)
                    {
                        _count = Mathf.FloorToInt(fallCounter);
                        GetComponent<Renderer>().material.mainTexture = jumpTextures[_count + (jumpTextures.Length / 2)];
                    }
                }
                // Falling faster than 10 overrides the fall frame with the stomp texture.
                if (vel.y < -10)
                {
                    GetComponent<Renderer>().material.mainTexture = stompTexture;
                }
            }
            else
            {
                isStomping = false;
                // Landing ends the stomp and spawns the effect 1 unit below the character.
                Instantiate(stompParticle, transform.position - new Vector3(0,1,0), Quaternion.Euler(0,0,0));
            }
        }
        if (checkGrounded == true)
        {
            // Resets both counters on the ground so the next airborne stretch starts from its
            // first frame.
            jumpCounter = 0;
            fallCounter = 0;
        }
	}

    [RPC]
    public void doDash()
    {
        isDashing = true;
    }

    [RPC]
    public void doStomp()
    {
        isStomping = true;
    }
}
