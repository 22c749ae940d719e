/*
 * Plays the stand frames once when a player or "invisible" object first enters the trigger, then
 * loops the idle frames with a 3 s pause between loops.
 */
using UnityEngine;
using System.Collections;

public class elderAnimator : MonoBehaviour
{
	public Texture[] stand;
	public Texture[] idle;
	public float frameRate = 8f;

	bool standUp = false;
	bool isUp = false;
	bool doingIdle = false;
	int i = 0;
	float counter = 0;

	// Use this for initialization
	public void Start ()
	{
		GetComponent<Renderer>().material.mainTexture = stand [0];
	}
	
	// Update is called once per frame
	public void Update ()
	{
		if (standUp) {
			counter += Time.deltaTime * frameRate;

			// Frame i shows once counter reaches i; at frameRate 8, frame 3 appears at 0.375 s.
			if (counter >= i) {
				GetComponent<Renderer>().material.mainTexture = stand [i];
				i++;
				if (i >= stand.Length) {
					standUp = false;
					doingIdle = true;
					// Because doingIdle is checked next in the same frame, idle[0] appears at
					// once.
					i = 0;
					counter = 0;
				}
			}
		}

		if (doingIdle) {
			counter += Time.deltaTime * frameRate;
			
			if (counter >= i) {
				GetComponent<Renderer>().material.mainTexture = idle [i];
				i++;
				if (i >= idle.Length) {
					doingIdle = false;
					
					StartCoroutine(resetIdle());
				}
			}
		}
	}

	public IEnumerator resetIdle(){
		yield return new WaitForSeconds(3.0f);

		doingIdle = true;
		counter = 0;
		i = 0;
	}

	public void OnTriggerEnter (Collider other)
	{
		if (other.tag == "Player" || other.tag == "invisible") {
			if (!isUp) {
				standUp = true;
				// isUp keeps later entries from replaying the stand frames.
				isUp = true;
			}
		}
	}
}
