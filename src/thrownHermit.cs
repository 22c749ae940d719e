using UnityEngine;
using System.Collections;
[System.Serializable]
public class thrownHermit : MonoBehaviour {
	/// <summary>
	/// Starts at 23 upward and drops 15 per second. The figure peaks after about 1.5 s (23/15) and
	/// falls at full speed after about 3.5 s (53/15).
	/// </summary>
	private float speed = 23;
	// Use this for initialization
	public virtual IEnumerator Start () {
		// The two waits add up to 11 seconds before the figure is removed.
		yield return new WaitForSeconds(3);
		yield return new WaitForSeconds(8);
		Object.Destroy(gameObject);
	}
	
	// Update is called once per frame
	public virtual void Update () {
    // Rotates the object about its z axis
    transform.eulerAngles = new Vector3(transform.eulerAngles.x, transform.eulerAngles.y, transform.eulerAngles.z - Time.deltaTime * 270);
	// moves the person through the air
	transform.position = new Vector3(transform.position.x, transform.position.y + (Time.deltaTime * speed), transform.position.z);
	// Floor of -30. The last step can take speed slightly below it.
	if(speed > -30){
	  speed -= (Time.deltaTime * 15);
	}
	
	// Moves the person along z until it reaches a certain point
	if(transform.position.z < 57.5f){
	  // Moves 35 units per second along z. The last frame can carry it a little past 57.5.
	  transform.position = new Vector3(transform.position.x, transform.position.y, transform.position.z + Time.deltaTime * 35);
	}
	
	}
}
