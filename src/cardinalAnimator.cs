/*
 * Chooses the cardinal's texture from its velocity. A looping flap cycle plays while falling
 * faster than 2, a single glide frame is shown otherwise, and the perch texture is shown when it
 * is still. Velocity comes from objectNetUpdate on network copies the player does not own, and
 * from the CharacterController otherwise.
 */
using UnityEngine;
[System.Serializable]
public class cardinalAnimator : MonoBehaviour {

	#region Class variables

	public float frameRate = 8.0f;

	public Texture[] textures;
	/// <summary>
	/// Index of the glide frame in textures, so it must be less than textures.Length.
	/// </summary>
	public int glideNum = 4;
	public Texture perch;

	public objectNetUpdate syncScript;

	private float counter;

	private CharacterController controller;
	private Vector3 vel;
	private bool checkGrounded;
	private int i;

	#endregion

	#region Start function

	public virtual void  Start (){
		controller = (CharacterController)GetComponent(typeof(CharacterController));
		if (syncScript == null) {
			syncScript = (objectNetUpdate)GetComponent(typeof(objectNetUpdate));
		}
	}

	#endregion

	#region Update function

	public virtual void  Update (){
		if (Network.isClient || Network.isServer) {
			if (!GetComponent<NetworkView>().isMine) {
				vel = syncScript.checkVelocity();
			}
			else{
				vel = controller.velocity;
			}
		}
		else{
			vel = controller.velocity;
		}

		if (vel.y < -2) {
			counter += Time.deltaTime*frameRate;
			// Frame i is shown once the counter reaches i. With 4 textures at 8 frames per second,
			// the cycle restarts about every half second.
			if (counter >= i) {
				GetComponent<Renderer>().material.mainTexture = textures[i];
				i++;
				if (i >= textures.Length) {
					i = 0;
					counter = 0;
				}
					
			}
		}
		if (vel.y >= -2) {
			if (GetComponent<Renderer>().material.mainTexture != textures[glideNum]) {
				GetComponent<Renderer>().material.mainTexture = textures[glideNum];
			}
		}
		// Checked last so that a velocity of exactly zero overrides the glide frame set just
		// above.
		if (vel.x == 0 && vel.y == 0) {
			if(GetComponent<Renderer>().material.mainTexture != perch) {
				GetComponent<Renderer>().material.mainTexture = perch;
			}
		}

	}

	#endregion
}
