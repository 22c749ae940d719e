/*
 * Moves a lobby deer with a CharacterController, flips its x scale to face the way it moves, and
 * cycles run or idle textures by speed. doRight and doLeft set a travel flag, but only if
 * rightDeer or leftDeer allows it. Update then holds x at 8 units per second until a position
 * limit is crossed, blending from oldVel to vel through goTime.
 */
using UnityEngine;

[System.Serializable]
public class lobbyDeer : MonoBehaviour
{
	public bool leftDeer;
	public bool rightDeer;
	private float transSpeed = 3;
	
	public Texture[] runTextures;
	public Texture[] idleTextures;
	
	private CharacterController controller;
	
	private float origX;
	
	private Vector3 vel;
	private Vector3 oldVel;
	
	private float goTime = 0;
	private bool goingLeft = false;
	private bool goingRight = false;
	
	private float counter = 0;
	private int i = 0;
	
	public virtual void Start()
	{
		origX = transform.localScale.x;
		controller = (CharacterController)GetComponent(typeof(CharacterController));
	}
	
	public virtual void Update()
	{
		// gravity
		if(controller.isGrounded == false)
		{
			// Gravity builds at 50 units per second squared while airborne. When grounded, y is
			// held at -1 so the controller keeps pressing into the ground.
			vel.y -= Time.deltaTime * 50;
		}
		else
		{
			vel.y = -1;
		}
	
		float mag;
		
		if(controller.velocity.x < 0)
		{
			Vector3 localScale;
			float num;
			Vector3 newScale;
			
			// origX was saved in Start, so flipping only changes the sign and keeps the original
			// width.
			num = -origX;
			localScale = transform.localScale;
			localScale.x = num;
			transform.localScale = newScale = localScale;
		}
		if(controller.velocity.x > 0)
		{
			Vector3 localScale_2;
			float num_2;
			Vector3 newScale_2;
			
			num_2 = origX;
			localScale_2 = transform.localScale;
			localScale_2.x = num_2;
			transform.localScale = newScale_2 = localScale_2;
			
		}
	
		
		if(goingLeft)
		{
			oldVel.x = -8;
			vel.x = -8;
			goTime = 1;
			// On crossing the limit, travel stops; oldVel takes the controller's real speed so the
			// Lerp below eases down from it.
			if(transform.position.x < 7.75)
			{
				goingLeft = false;
				vel.x = 0;
				oldVel.x = controller.velocity.x;
				goTime = 0;
			}
		}
		
		if(goingRight)
		{
			oldVel.x = 8;
			vel.x = 8;
			goTime = 1;
			if(transform.position.x > -11.75)
			{
				goingRight = false;
				vel.x = 0;
				oldVel.x = controller.velocity.x;
				goTime = 0;
			}
		}

	
		mag = controller.velocity.x;
		if(mag < 0)
		{
			mag *= -1;
		}

			
		if(mag > 0)
		{
			// The counter advances 1.5 frames per unit of speed per second, so at speed 8 it moves
			// 12 textures a second. i trails the counter, and a texture is set only once the
			// counter has passed i.
			counter += Time.deltaTime * (mag * 1.5f);
			if(counter < runTextures.Length && counter > i)
			{
				if(GetComponent<Renderer>().material.mainTexture != runTextures[i])
				{
					GetComponent<Renderer>().material.mainTexture = runTextures[i];
					i++;
				}
				
			}
			
			if(counter > runTextures.Length)
			{
				counter = 0;
				i = 0;
			}
			
		}
		
		
		if(mag == 0)
		{
			// Idle frames advance at a fixed 8 per second.
			counter += Time.deltaTime * 8f;
			if(counter < idleTextures.Length && counter > i)
			{
				if(GetComponent<Renderer>().material.mainTexture != idleTextures[i])
				{
					GetComponent<Renderer>().material.mainTexture = idleTextures[i];
					i++;
				}
				
			}
			
			if(counter > idleTextures.Length)
			{
				counter = 0;
				i = 0;
			}
			
		}
		
		// goTime rises by 3 per second, so after it is reset to 0 the Lerp reaches vel in about a
		// third of a second. While traveling it is forced to 1, which Lerp clamps to full speed.
		goTime += Time.deltaTime * transSpeed;
		controller.Move(new Vector3(Mathf.Lerp(oldVel.x * Time.deltaTime,vel.x * Time.deltaTime,goTime),vel.y,0));
	}

	public virtual void doRight()
	{
		if(rightDeer == true)
		{
			goingLeft = true;
		}
	}

	public virtual void doLeft()
	{
		if(leftDeer == true)
		{
			goingRight = true;
		}
	}
}
