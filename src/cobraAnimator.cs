/*
 * Flipbook animator that swaps the renderer's main texture. Walking loops at 8 frames per second
 * and an attack plays once at 12. A daze plays two falling frames, loops frames 2 to 8 while down,
 * then plays from frame 8 to the end to rise. doAttack and gotDazed switch between these modes,
 * and a daze overrides the others.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class cobraAnimator : MonoBehaviour {
	public Texture[] walkTextures;
	public Texture[] attackTextures;
	public Texture[] dazedTextures;
	public GameObject headTrigger;
	bool isAttacking;
	int i;
	float counter;
	bool isDazed;
	float dazedCounter;
	bool didFall;
	bool doRise;

	public void Start (){
	}

	public void Update (){
		if(!isAttacking && !isDazed) {
			counter += (Time.deltaTime * 8);
			// Frame i shows once counter passes i, so counter measures time in frames; both reset
			// when the loop ends.
			if(!(counter <= i) && i < walkTextures.Length) {
				GetComponent<Renderer>().material.mainTexture = walkTextures[i];
				i ++;
			}
			if(i >= walkTextures.Length) {
				counter = 0;
				i = 0;
			}
		}
		if(isAttacking && !isDazed) {
			counter += (Time.deltaTime * 12);
			if(!(counter <= i) && i < attackTextures.Length) {
				if(!(counter > attackTextures.Length)) {
					GetComponent<Renderer>().material.mainTexture = attackTextures[i];
				}
				i ++;
			}
			if(i >= attackTextures.Length) {
				isAttacking = false;
				counter = 0;
				i = 0;
			}
		}
		if(isDazed) {
			counter += (Time.deltaTime * 8);
			if(!didFall) {
				if(!(counter <= i) && i < 2) {
					GetComponent<Renderer>().material.mainTexture = dazedTextures[i];
					i ++;
				}
				if(i >= 2) {
					didFall = true;
					counter = 0;
					i = 0;
				}
			}
			if(didFall && !doRise) {
				if(!(counter <= i) && i < 7) {
					GetComponent<Renderer>().material.mainTexture = dazedTextures[i + 2];
					i ++;
				}
				// The down loop restarts about every 0.875 s, which is seven frames at 8 per
				// second, until gotDazed sets doRise.
				if(!(counter < 7)) {
					i = 0;
					counter = 0;
				}
			}
			if(doRise) {
				if(!(counter <= i) && i < dazedTextures.Length) {
					GetComponent<Renderer>().material.mainTexture = dazedTextures[i];
					i ++;
				}
				if(i >= dazedTextures.Length) {
					isDazed = false;
					didFall = false;
					doRise = false;
					counter = 0;
					i = 0;
				}
			}
		}
	}

	[RPC]
	public void doAttack (){
		isAttacking = true;
		counter = 0;
		i = 0;
	}

	[RPC]
	public IEnumerator gotDazed (){
		isDazed = true;
		counter = 0;
		i = 0;
		yield return new WaitForSeconds(3.5f);
		doRise = true;
		// Starting at 8 makes the rise play only dazedTextures from index 8 onward.
		counter = 8;
		i = 8;
	}

	public void Main (){}
}
