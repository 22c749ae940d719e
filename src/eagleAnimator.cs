/*
 * Animates the eagle from its CharacterController velocity. It loops the flap frames while rising,
 * shows the first frame while falling and shows idle when completely still. It destroys itself as
 * soon as a downward ray hits nothing.
 */
using UnityEngine;
[System.Serializable]
public class eagleAnimator : MonoBehaviour {

	public float frameRate = 8f;

	public Texture idle;
	public Texture[] textures;

	private CharacterController controller;
	private float counter;
	private RaycastHit hit;
	private int i;

	// Use this for initialization
	public virtual void  Start (){
		controller = (CharacterController)GetComponent(typeof(CharacterController));
	}
	
	// Update is called once per frame
	public virtual void  Update (){
		if (Physics.Raycast(transform.position, -transform.up, out hit)) {

		}
		else{
			Destroy(gameObject);
		}
		counter += Time.deltaTime*frameRate;
		if (controller.velocity.y > 0) {
			// Frame i is shown once counter passes i. With 4 textures at 8 frames per second, the
			// loop restarts every half second.
			if (counter < textures.Length)  {
				if (counter > i) {
					GetComponent<Renderer>().material.mainTexture = textures[i];
					i++;
				}
			}
			if (counter >= textures.Length) {
				counter = 0;
				i = 0;
			}
		}
		if (controller.velocity.y < 0) {
			GetComponent<Renderer>().material.mainTexture = textures[0];
		}
			
		// Checked last so that a fully stopped eagle shows idle over any flap frame.
		if (controller.velocity == new Vector3(0,0,0)) {
			GetComponent<Renderer>().material.mainTexture = idle;
		}
	}
}
