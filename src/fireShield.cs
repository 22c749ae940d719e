/*
 * Grows a shield from scale 0.05 to 0.5 when enabled, shrinks it back after ten seconds, then
 * deactivates the object. Enemies touching its trigger get a burn effect parented to them. The RPC
 * entry point resets the same state as OnEnable, so a remote call restarts the cycle.
 */
using UnityEngine;


[System.Serializable]
public class fireShield : MonoBehaviour 
{
	public GameObject burnObject;
	
	private float counter = 0.0f;
	private bool isGrowing = false;
	private bool isShrinking = false;
	private float goTime = 0.0f;
	
	void OnEnable ()
	{
		counter = 0;
		goTime = 0;
		transform.localScale = new Vector3(0.05f,0.05f,0.05f);
		isGrowing = true;
	}
	
	void Update () 
	{
		if(isGrowing)
		{
			goTime += Time.deltaTime * 3;
			transform.localScale = Vector3.Lerp(new Vector3(0.05f,0.05f,0.05f), new Vector3(0.5f,0.5f,0.5f), goTime);
		}
		
		if(isShrinking)
		{
			goTime += Time.deltaTime * 3;
			transform.localScale = Vector3.Lerp(new Vector3(0.5f,0.5f,0.5f), new Vector3(0.05f,0.05f,0.05f), goTime);
			// The Lerp factor climbs by 3 per second, so scale drops below 0.075 at a factor of
			// about 0.94, roughly 0.31 seconds into the shrink.
			if(transform.localScale.x < 0.075f)
			{
				isShrinking = false;
				counter = 0;
				gameObject.SetActive(false);
			}
		}
		
		counter += Time.deltaTime;
		// The isShrinking check keeps goTime from being reset every frame once counter passes 10.
		// counter itself is reset only when the shrink completes.
		if(counter > 10 && !isShrinking)
		{
			isGrowing = false;
			goTime = 0;
			isShrinking = true;
		}
		
	}
	
	void OnTriggerEnter (Collider other)
	{
		if(other.tag == "Enemy")
		{
			GameObject burnFX = (GameObject) Instantiate(burnObject, other.transform.position - new Vector3(0,0,0.25f), Quaternion.Euler(0, 0, 0));
			burnFX.transform.parent = other.transform;
			
			burnFX.transform.localScale = new Vector3(0.5f,0.5f,0.5f);
		}
	}
	
	
	[RPC]
	public void networkFireShield ()
	{
		counter = 0;
		goTime = 0;
		transform.localScale = new Vector3(0.05f,0.05f,0.05f);
		isGrowing = true;
	}

}
