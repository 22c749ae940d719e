/*
 * Pauses or resumes the target's train-loop animation by setting its speed to 0 or 1 when a
 * collider tagged Player or invisible enters. If both flags are set, starts wins.
 */
using UnityEngine;
[System.Serializable]
public class trainTrigger : MonoBehaviour {
	public bool starts = false;
	public bool stops = false;
	public GameObject target;
	bool isTriggered = false;
	public virtual void OnTriggerEnter (Collider other) {
		if(other.tag == "Player" || other.tag == "invisible"){
			if(stops){
				target.GetComponent<Animation>()["train-loop"].speed = 0;
			}
			if(starts){
				target.GetComponent<Animation>()["train-loop"].speed = 1;
			}
		}
	}     
}
