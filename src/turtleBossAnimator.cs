/*
 * Picks the renderer's texture each frame from the CharacterController's horizontal speed. It
 * cycles walk frames faster as the speed rises and holds the first walk frame when nearly still.
 * doAttack plays the attack frames at twelve per second, and doHide plays a fixed hide sequence.
 * While hiding, headTrigger's collider is switched to a trigger.
 */
using System;
using System.Collections;
using UnityEngine;

[Serializable]
public class turtleBossAnimator : MonoBehaviour
{
	public Texture[] walkTextures;
	public Texture[] hideTextures;
	public Texture[] attackTextures;
	public GameObject headTrigger;
	private CharacterController controller;
	private bool isAttacking;
	private bool isHiding;
	private int i;
	private float counter;

	public virtual void Start()
	{
		controller = (CharacterController)GetComponent(typeof(CharacterController));
	}

	public virtual void Update()
	{
		// Only the absolute horizontal speed is used, so the walk looks the same in either
		// direction.
		float num = controller.velocity.x;
		if (!(num >= 0f))
		{
			num *= -1f;
		}
		if (!isAttacking && !isHiding)
		{
			if (!(num <= 0.25f))
			{
				// The walk advances at twice the speed in frames per second, so a speed of 2 gives
				// about four textures per second, and the cycle wraps once counter passes the
				// frame count.
				counter += Time.deltaTime * 2f * num;
				if (!(counter <= (float)walkTextures.Length))
				{
					counter = 0f;
					i = 0;
				}
				if (!(counter <= (float)i))
				{
					GetComponent<Renderer>().material.mainTexture = walkTextures[i];
					i++;
				}
			}
			// Below 0.25 the first walk frame is held. At exactly 0.25 neither branch runs, so the
			// current frame stays.
			if (!(num >= 0.25f) && GetComponent<Renderer>().material.mainTexture != walkTextures[0])
			{
				GetComponent<Renderer>().material.mainTexture = walkTextures[0];
			}
		}
		if (isAttacking)
		{
			counter += Time.deltaTime * 12f;
			if (!(counter <= (float)i))
			{
				// On the last step i runs past the array, but this guard skips drawing it, and the
				// attack then ends once counter exceeds the frame count.
				if (!(counter > (float)attackTextures.Length))
				{
					GetComponent<Renderer>().material.mainTexture = attackTextures[i];
				}
				i++;
				if (!(counter <= (float)attackTextures.Length))
				{
					isAttacking = false;
					counter = 0f;
					i = 0;
				}
			}
		}
	}

	public virtual IEnumerator doHide()
	{
		isHiding = true;
		isAttacking = false;
		// headTrigger becomes a trigger for the whole hide sequence and is turned back into a
		// solid collider at the end, so hideTextures needs at least four entries.
		headTrigger.GetComponent<Collider>().isTrigger = true;
		GetComponent<Renderer>().material.mainTexture = hideTextures[0];
		yield return new WaitForSeconds(0.05f);
		GetComponent<Renderer>().material.mainTexture = hideTextures[1];
		yield return new WaitForSeconds(0.05f);
		GetComponent<Renderer>().material.mainTexture = hideTextures[2];
		yield return new WaitForSeconds(0.05f);
		GetComponent<Renderer>().material.mainTexture = hideTextures[3];
		yield return new WaitForSeconds(1.5f);
		GetComponent<Renderer>().material.mainTexture = hideTextures[2];
		yield return new WaitForSeconds(0.025f);
		GetComponent<Renderer>().material.mainTexture = hideTextures[1];
		yield return new WaitForSeconds(0.025f);
		GetComponent<Renderer>().material.mainTexture = hideTextures[0];
		headTrigger.GetComponent<Collider>().isTrigger = false;
		isHiding = false;
	}

	public virtual IEnumerator doAttack()
	{
		isAttacking = true;
		counter = 0f;
		i = 0;
		// This ends the attack after one second even if Update has not finished, and at twelve per
		// second that gives room for about twelve attack frames.
		yield return new WaitForSeconds(1f);
		isAttacking = false;
	}

	public virtual void Main()
	{
	}
}
