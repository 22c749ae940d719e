/*
 * Animates a robber sprite by swapping textures. It starts lying down. A player entering the
 * trigger plays the stand-up frames once, then switches to standing mode, which loops idle frames
 * when still and run frames when moving on the ground. doDeathAnimation hides the sprite, shows
 * the death object, and removes the controller and sphere collider.
 */
using System;
using UnityEngine;

[Serializable]
public class robberAnimator : MonoBehaviour
{
	public Texture[] standTextures;
	public Texture[] idleTextures;
	public Texture[] runTextures;
	public GameObject deathAnim;
	
	CharacterController controller;
	bool isStanding;
	bool getUp;
	bool isDead;
	float counter;
	float origScale;
	int i;

	public virtual void Start ()
	{
		origScale = transform.localScale.x;
		controller = (CharacterController)GetComponent (typeof(CharacterController));
	}

	public virtual void Update ()
	{
		if (!isDead) {
			if (isStanding) {
				if ((controller.isGrounded)) {
					float xSpeed = controller.velocity.x;
					
					// Takes the absolute horizontal speed so both directions use the same frames.
					if (!(xSpeed >= 0)) {
						xSpeed *= -1;
					}
					
					if (xSpeed == 0) {
						// Idle runs at 8 frames per second. The frame index i advances each time
						// counter passes it, and both reset at the end of the array to loop.
						counter += Time.deltaTime * 8;
						
						if (!(counter <= i)) {
							if (i < idleTextures.Length) {
								GetComponent<Renderer>().material.mainTexture = idleTextures [i];
								i += 1;
							}
						}
						
						if (i >= idleTextures.Length) {
							counter = 0;
							i = 0;
						}
					}
					if (!(xSpeed <= 0)) {
						// Run frame rate scales with speed: 4 times the speed per second, so a
						// speed of 5 gives 20 frames per second.
						counter += Time.deltaTime * 4 * xSpeed;
						
						if (!(counter <= i)) {
							if (i < runTextures.Length) {
								GetComponent<Renderer>().material.mainTexture = runTextures [i];
								i += 1;
							}
						}
						
						if (i >= runTextures.Length) {
							counter = 0;
							i = 0;
						}
					}
				} else {
					// While airborne, frame 5 of runTextures is shown, so the array needs at least
					// six entries.
					GetComponent<Renderer>().material.mainTexture = runTextures [5];
				}
			}
			if (getUp) {
				counter += Time.deltaTime * 8;
				
				if (!(counter <= i)) {
					if (i < standTextures.Length) {
						GetComponent<Renderer>().material.mainTexture = standTextures [i];
						i += 1;
					}
				}
				
				// After the last stand-up frame, the robber switches to standing mode with the
				// frame counter reset.
				if (i >= standTextures.Length) {
					getUp = false;
					isStanding = true;
					counter = 0;
					i = 0;
				}
			}
		}
	}
	
	public virtual void OnTriggerEnter (Collider other)
	{
		if (other.tag == "Player" || other.tag == "invisible") {
			Physics.IgnoreCollision (other.GetComponent<Collider>(), GetComponent<Collider>());
			// Only the first entry starts the stand-up animation. Later entries just keep ignoring
			// collisions with the player.
			if (!getUp && !isStanding) {
				getUp = true;
				counter = 0;
				i = 0;
			}
		}
	}
	
	public virtual void doDeathAnimation ()
	{
		isDead = true;
		GetComponent<Renderer>().enabled = false;
		deathAnim.SetActive(true);
		Destroy (controller);
		SphereCollider collider = (SphereCollider)GetComponent (typeof(SphereCollider));
		Destroy (collider);
	}
}
