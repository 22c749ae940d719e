/*
 * Animates a swimming creature by swapping renderer textures. A swim loop runs faster with
 * horizontal speed, and a one-shot attack sequence starts when doingAttack is broadcast. The
 * attack sequence uses attackUp while rising faster than 5. canSwim and cantSwim, broadcast on
 * entering and leaving water, switch between animating and holding swim[0].
 */
using UnityEngine;
using System.Collections;

public class piranhaAnimator : MonoBehaviour {

public Texture [] swim;
public Texture [] attack;
public Texture [] attackUp;
private CharacterController controller;
private bool isAttacking;
private float counter;
private int i;
private bool canAnimate = true;


	// Use this for initialization
	public virtual void Start () {
		controller = (CharacterController)GetComponent(typeof(CharacterController));
	}
	
	// Update is called once per frame
	public virtual void Update () {
		float val = controller.velocity.x;

		if(val < 0)
		val *= -1;

		if(canAnimate){
			if(!isAttacking){
				// The swim loop advances val + 5 frames per second, so a speed of 3 gives 8 frames
				// per second. Frame i is shown once counter passes i.
				counter += Time.deltaTime * (val + 5);
				if(counter > i){
				GetComponent<Renderer>().material.mainTexture = swim[i];
				i ++;
				
				if(i > swim.Length - 1){
					i = 0;
					counter = 0;
					}}
			}
			
			
			
			if(isAttacking){
				counter += Time.deltaTime * 8;
				
				if(controller.velocity.y > 5){
					// The attack frames advance only while i is below the array length minus one,
					// then hold.
					if(counter > i)
					if(i < attackUp.Length - 1)
					{
						GetComponent<Renderer>().material.mainTexture = attackUp[i];
						i++;
					}
				
				}else{
					if(counter > i)
					if(i < attack.Length - 1)
					{
						GetComponent<Renderer>().material.mainTexture = attack[i];
						i++;
					}
				}
			}
		}else{
			GetComponent<Renderer>().material.mainTexture = swim[0];
		}
	}

	/// <summary>
	/// Index and counter are reset at both ends, so after one second the swim loop restarts at
	/// frame 0.
	/// </summary>
	public virtual IEnumerator doingAttack(){
		isAttacking = true;
		i = 0;
		counter = 0;
		yield return new WaitForSeconds(1);
		isAttacking = false;
		i = 0;
		counter = 0;
	}
	public virtual void canSwim(){
		canAnimate = true;
	}

	public virtual void cantSwim(){
		canAnimate = false;
	}

}
