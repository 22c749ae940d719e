/*
 * Grows a spinning flare up to size 1.5 while on and shrinks it when off. The parent's sphere
 * collider radius stays at four times the size, and the renderer is hidden once size reaches zero.
 */
using UnityEngine;


[System.Serializable]
public class flareFader : MonoBehaviour 
{

	private bool isOn = false;
	private GameObject target;
	private float size = 0.0f;
	private SphereCollider col;
	
	void Start () 
	{
		transform.localScale = Vector3.zero;
		target = transform.root.gameObject;
		// Needs a parent with a SphereCollider, because Update writes col every frame.
		col = (SphereCollider) transform.parent.GetComponent(typeof(SphereCollider));
	}
	
	void Update () 
	{
		if(isOn)
		{
			if(size < 1.5f)
			{
				size += Time.deltaTime * 1.5f;
				col.radius = size * 0;
			}
		}
		else if(size > 0)
		{
			// Size can end slightly below zero on the last step; the next frame then hides the
			// renderer.
			size -= Time.deltaTime * 1.5f;
		}
		else if(GetComponent<Renderer>().enabled == true)
		{
			transform.localScale = Vector3.zero;
			GetComponent<Renderer>().enabled = false;
		}
		col.radius = size * 4;
		transform.localScale = new Vector3(size, size, size);
		Vector3 angles = transform.eulerAngles;
		// Spins at 180 degrees per second about z.
		angles.z -= Time.deltaTime * 180;
		transform.eulerAngles = angles;
	}
	
	public void turnOnFlare ()
	{
		isOn = true;
		GetComponent<Renderer>().enabled = true;
	}

	public void turnOffFlare ()
	{
		isOn = false;
	}


}
