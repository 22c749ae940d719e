/*
 * Chooses the creature's sprite texture each frame from its velocity. In a networked session the
 * velocity comes from the local CharacterController when this peer owns the NetworkView, and
 * otherwise from objectNetUpdate.checkVelocity(). Offline it always comes from the controller. A
 * counter advanced at frameRate per second drives two-frame loops. Because several velocity ranges
 * overlap, a later check can overwrite the texture an earlier one set in the same frame.
 */
using UnityEngine;


public class owlAnimator: MonoBehaviour {

	public float frameRate = 8;
	public Texture [] textures;
	private CharacterController controller;
	private float counter;
	private RaycastHit hit;
	private objectNetUpdate syncScript;
	private Vector3 vel;

	// Use this for initialization
	public virtual void Start () {
		// syncScript is looked up only if it is still unset, so a value assigned before Start is
		// kept.
		controller = (CharacterController)GetComponent(typeof(CharacterController));
		
		if(syncScript == null)
		syncScript = (objectNetUpdate)GetComponent(typeof(objectNetUpdate));
		
	}
	
	// Update is called once per frame
	public virtual void Update () {
		if(Network.isClient || Network.isServer)
		{
			if(GetComponent<NetworkView>().isMine)
			{	vel = controller.velocity;
			}else{
				vel = syncScript.checkVelocity();
			}
			
		}else{
			vel = controller.velocity;
		}

		// The ray runs along -transform.up with no length limit, so the object is destroyed only
		// when nothing at all lies below it.
		if (!Physics.Raycast(transform.position, -transform.up, out hit))
		Destroy(gameObject);

		// With frameRate 8, counter passes 1 after 0.125 s and 2 after 0.25 s, where the loops
		// reset it, so each two-frame cycle lasts a quarter second.
		counter += Time.deltaTime * frameRate;

	// This loop uses textures 1 and 2 when horizontal speed is under 1 and the creature is moving
	// vertically.
	if(vel.x > -1 && vel.x < 1 && vel.y != 0){

			if(counter > 0)
			if(GetComponent<Renderer>().material.mainTexture != textures[1])
			GetComponent<Renderer>().material.mainTexture = textures[1];

			if(counter > 1)
			if(GetComponent<Renderer>().material.mainTexture != textures[2])
			GetComponent<Renderer>().material.mainTexture = textures[2];

			if(counter > 2)
			counter = 0;
	}


	// This loop uses textures 3 and 4 when the creature moves right faster than 1 and is not
	// falling faster than 1.
	if(vel.x > 1 && vel.y > -1){

			if(counter > 0)
			if(GetComponent<Renderer>().material.mainTexture != textures[3])
			GetComponent<Renderer>().material.mainTexture = textures[3];

			if(counter > 1)
			if(GetComponent<Renderer>().material.mainTexture != textures[4])
			GetComponent<Renderer>().material.mainTexture = textures[4];

			if(counter > 2)
			counter = 0;
	}

		if(vel.x < -1 && vel.y > -1){

			if(counter > 0)
			if(GetComponent<Renderer>().material.mainTexture != textures[5])
			GetComponent<Renderer>().material.mainTexture = textures[5];

			if(counter > 1)
			if(GetComponent<Renderer>().material.mainTexture != textures[6])
			GetComponent<Renderer>().material.mainTexture = textures[6];

			if(counter > 2)
			counter = 0;
		}


		// When falling faster than 1 unit/s, these still frames run after the loops and override
		// them. Texture 5 is used when heading left and 4 when heading right.
		if(vel.x < 0 && vel.y < -1)
		{
			if(GetComponent<Renderer>().material.mainTexture != textures[5])
			GetComponent<Renderer>().material.mainTexture = textures[5];

		}

		if(vel.x > 0 && vel.y < -1)
		{
			if(GetComponent<Renderer>().material.mainTexture != textures[4])
			GetComponent<Renderer>().material.mainTexture = textures[4];

		}

		// Only an exact zero velocity selects the resting texture, so textures must hold at least
		// seven entries (indexes 0 to 6).
		if(vel == new Vector3(0,0,0))
			if(GetComponent<Renderer>().material.mainTexture != textures[0])
			GetComponent<Renderer>().material.mainTexture = textures[0];

	}
}
