/*
 * Animates an enemy by swapping its material's texture each frame, choosing a walk cycle, a still
 * frame, a spit sequence or an idle sequence. Velocity comes from the CharacterController, except
 * on networked copies not owned locally. There it comes from objectNetUpdate.checkVelocity, which
 * also sets facing through the x scale. spitAttack and doIdle start one-shot sequences at 12
 * frames per second that take priority over walking; otherwise counter advances with horizontal
 * speed. All sequences share counter, and textures needs at least 46 entries.
 */
using UnityEngine;

[System.Serializable]
public class spiderAnimator : MonoBehaviour
{
	/// <summary>
	/// Frames by index: 0-9 spit, 25 still, 25-39 idle, 40-45 walk.
	/// </summary>
	public Texture[] textures;

	private CharacterController controller;

	private float counter;

	private bool spitAtk;
	private bool idleMove;

	/// <summary>
	/// Needed only on networked copies not owned locally.
	/// </summary>
	private objectNetUpdate syncScript;

	private Vector3 vel;
	private bool checkGrounded;

	/// <summary>
	/// Starting x scale; remote copies face left using its negative.
	/// </summary>
	private float origScale;

	public void Start()
	{
		origScale = transform.localScale.x;
		
		controller = GetComponent<CharacterController>();
			
		if(syncScript==null)
			syncScript = GetComponent<objectNetUpdate>();

	}

	public void Update()
	{
		if(Network.isClient || Network.isServer)
		{
			if(!GetComponent<NetworkView>().isMine)
			{
				vel = syncScript.checkVelocity();
				
				// A zero x velocity keeps the last facing.
				if(vel.x<0)
				{
					Vector3 scale = transform.localScale;
					scale.x = -origScale;
					transform.localScale = scale;
				}
				
				if(vel.x>0)
				{
					Vector3 scale = transform.localScale;
					scale.x = origScale;
					transform.localScale = scale;
				}
					
			}
			
			else
			{
				vel = controller.velocity;
			}
		}
		
		else
		{
			vel = controller.velocity;
		}
		

			// Walk speed sets the animation rate. At speed 5 the counter grows by 20 per second,
			// so each walk frame shows for about 0.05 s.
			float animDist=Mathf.Abs(vel.x);
			
			if(spitAtk==false && idleMove==false)
				counter += Time.deltaTime * (animDist * 4);
			
			// Standing still shows frame 25. The spit and idle blocks run later in the same frame
			// and overwrite it while active.
			if(animDist == 0)
			{
				if(GetComponent<Renderer>().material.mainTexture != textures[25])
					GetComponent<Renderer>().material.mainTexture = textures[25];
			}
			
			if(animDist>0 && spitAtk==false && idleMove==false)
			{		
				// Each later threshold overwrites the earlier one, so the highest crossed wins:
				// counter 2.5 shows textures[42]. The != check skips reassigning a texture already
				// shown.
				if(counter>0)
				{
					if(GetComponent<Renderer>().material.mainTexture != textures[40])
						GetComponent<Renderer>().material.mainTexture = textures[40];
				}
				if(counter>1)
				{
					if(GetComponent<Renderer>().material.mainTexture != textures[41])
						GetComponent<Renderer>().material.mainTexture = textures[41];
				}
				if(counter>2)
				{
					if(GetComponent<Renderer>().material.mainTexture != textures[42])
						GetComponent<Renderer>().material.mainTexture = textures[42];
				}
				
				if(counter>3)
				{
					if(GetComponent<Renderer>().material.mainTexture != textures[43])
						GetComponent<Renderer>().material.mainTexture = textures[43];
				}
				
				if(counter>4)
				{
					if(GetComponent<Renderer>().material.mainTexture != textures[44])
						GetComponent<Renderer>().material.mainTexture = textures[44];
				}
				
				if(counter>5)
				{
					if(GetComponent<Renderer>().material.mainTexture != textures[45])
						GetComponent<Renderer>().material.mainTexture = textures[45];
				}
				
				// Past 6 the walk cycle wraps back to its first frame.
				if(counter>6)
					counter = 0;

			}
			
			// Ten frames at 12 per second take about 0.83 s, after which walking resumes.
			if(spitAtk==true)
			{
				counter += Time.deltaTime * 12;
				if(counter>0)
				{
					if(GetComponent<Renderer>().material.mainTexture != textures[0])
						GetComponent<Renderer>().material.mainTexture = textures[0];
				}
				if(counter>1)
				{
					if(GetComponent<Renderer>().material.mainTexture != textures[1])
						GetComponent<Renderer>().material.mainTexture = textures[1];
				}
				if(counter>2)
				{
					if(GetComponent<Renderer>().material.mainTexture != textures[2])
						GetComponent<Renderer>().material.mainTexture = textures[2];
				}
				
				if(counter>3)
				{
					if(GetComponent<Renderer>().material.mainTexture != textures[3])
						GetComponent<Renderer>().material.mainTexture = textures[3];
				}
				
				if(counter>4)
				{
					if(GetComponent<Renderer>().material.mainTexture != textures[4])
						GetComponent<Renderer>().material.mainTexture = textures[4];
				}
				
				if(counter>5)
				{
					if(GetComponent<Renderer>().material.mainTexture != textures[5])
						GetComponent<Renderer>().material.mainTexture = textures[5];
				}
				
				if(counter>6)
				{
					if(GetComponent<Renderer>().material.mainTexture != textures[6])
						GetComponent<Renderer>().material.mainTexture = textures[6];
				}
				
				if(counter>7)
				{
					if(GetComponent<Renderer>().material.mainTexture != textures[7])
						GetComponent<Renderer>().material.mainTexture = textures[7];
				}
				
				if(counter>8)
				{
					if(GetComponent<Renderer>().material.mainTexture != textures[8])
						GetComponent<Renderer>().material.mainTexture = textures[8];
				}
				
				if(counter>9)
				{
					if(GetComponent<Renderer>().material.mainTexture != textures[9])
						GetComponent<Renderer>().material.mainTexture = textures[9];
				}
		
				// Ending clears the flag and counter so walk counting starts fresh.
				if(counter>10)
				{
					counter = 0;
					spitAtk = false;
				}
			}
			
			// Fifteen frames, 25 through 39, at 12 per second take 1.25 s.
			if(idleMove==true)
			{
				counter += Time.deltaTime * 12;
				
				if(counter>0)
				{
					if(GetComponent<Renderer>().material.mainTexture != textures[25])
						GetComponent<Renderer>().material.mainTexture = textures[25];
				}
				if(counter>1)
				{
					if(GetComponent<Renderer>().material.mainTexture != textures[26])
						GetComponent<Renderer>().material.mainTexture = textures[26];
				}
				if(counter>2)
				{
					if(GetComponent<Renderer>().material.mainTexture != textures[27])
						GetComponent<Renderer>().material.mainTexture = textures[27];
				}
				
				if(counter>3)
				{
					if(GetComponent<Renderer>().material.mainTexture != textures[28])
						GetComponent<Renderer>().material.mainTexture = textures[28];
				}
				
				if(counter>4)
				{
					if(GetComponent<Renderer>().material.mainTexture != textures[29])
						GetComponent<Renderer>().material.mainTexture = textures[29];
				}
				
				if(counter>5)
				{
					if(GetComponent<Renderer>().material.mainTexture != textures[30])
						GetComponent<Renderer>().material.mainTexture = textures[30];
				}
				
				if(counter>6)
				{
					if(GetComponent<Renderer>().material.mainTexture != textures[31])
						GetComponent<Renderer>().material.mainTexture = textures[31];
				}
				
				if(counter>7)
				{
					if(GetComponent<Renderer>().material.mainTexture != textures[32])
						GetComponent<Renderer>().material.mainTexture = textures[32];
				}
				
				if(counter>8)
				{
					if(GetComponent<Renderer>().material.mainTexture != textures[33])
						GetComponent<Renderer>().material.mainTexture = textures[33];
				}
				
				if(counter>9)
				{
					if(GetComponent<Renderer>().material.mainTexture != textures[34])
						GetComponent<Renderer>().material.mainTexture = textures[34];
				}
				
				
				if(counter>10)
				{
					if(GetComponent<Renderer>().material.mainTexture != textures[35])
						GetComponent<Renderer>().material.mainTexture = textures[35];
				}
				
				
				if(counter>11)
				{
					if(GetComponent<Renderer>().material.mainTexture != textures[36])
						GetComponent<Renderer>().material.mainTexture = textures[36];
				}
				
				if(counter>12)
				{
					if(GetComponent<Renderer>().material.mainTexture != textures[37])
						GetComponent<Renderer>().material.mainTexture = textures[37];
				}
			
				if(counter>13)
				{
					if(GetComponent<Renderer>().material.mainTexture != textures[38])
						GetComponent<Renderer>().material.mainTexture = textures[38];
				}
				
				if(counter>14)
				{
					if(GetComponent<Renderer>().material.mainTexture != textures[39])
						GetComponent<Renderer>().material.mainTexture = textures[39];
				}
		
				// Ending here hands the texture back to the still or walk logic on the next frame.
				if(counter>15)
				{
					counter = 0;
					idleMove = false;
				}
			}			
	}

	/// <summary>
	/// Restarts counter so the sequence begins at frame 0 even mid-walk. While spitAtk is set, walk
	/// counting is suspended.
	/// </summary>
	public void spitAttack()
	{
		counter=0;
		spitAtk=true;
	}

	/// <summary>
	/// The same for the idle sequence, which the enemy behaviour triggers by broadcasting doIdle.
	/// </summary>
	public void doIdle()
	{
		counter=0;
		idleMove=true;
	}
}
