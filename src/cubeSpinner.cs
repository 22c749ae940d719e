/*
 * Spins the object all the time from a random start angle. Rates are chosen once in Start: 80–120
 * degrees per second around y and 40–80 around z.
 */
using UnityEngine;

[System.Serializable]
public class cubeSpinner : MonoBehaviour
{
	private float ySpeed;
	private float zSpeed;
	
	public virtual void Start()
	{
		transform.eulerAngles = new Vector3(0, Random.Range(-180,0), Random.Range(-180,0));
		ySpeed = Random.Range(80f,120f);
		zSpeed = Random.Range(40f,80f);
	}
	
	public virtual void Update()
	{
		transform.eulerAngles =  transform.eulerAngles + new Vector3(0, ySpeed*Time.deltaTime, zSpeed*Time.deltaTime);
	}
}
