/*
 * Jitters the object's local position while shaking is on. Every speed seconds, x and/or y moves
 * by a random amount within ±intensity. Both public methods carry Unity's legacy networking [RPC]
 * attribute.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class camerashake : MonoBehaviour
{
	public float intensity = .03f;
	public float speed = .05f;
	public bool shakeX = true;
	public bool shakeY = true;
	private float counter = 0.0f;
	private bool isShaking = false;
	
	public virtual void Start()
	{
	}
	
	public virtual void Update()
	{
		if(isShaking == true)
		{
			counter += Time.deltaTime;
			if(counter > speed)
			{
				if(shakeX == true)
				{
					// Offsets add to the current position instead of to a fixed centre, so the
					// object can drift; stopShaking is what brings it back.
					float a = transform.localPosition.x + Random.Range(-intensity, intensity);
					var x = transform.localPosition;
					x.x = a;
					transform.localPosition = x;
				}
				if(shakeY == true)
				{
					float b = transform.localPosition.y + Random.Range(-intensity, intensity);
					var y = transform.localPosition;
					y.y = b;
					transform.localPosition = y;
				}
				counter = 0;
			}
		}
	}
	
	[RPC]
	public virtual IEnumerator startShaking(float shakeTime)
	{
		isShaking = true;
		yield return new WaitForSeconds(shakeTime);
		// This clears shaking at the end of the wait but leaves the position offset in place.
		isShaking = false;
	}
	
	[RPC]
	public virtual void stopShaking()
	{
		isShaking = false;
		// Resetting to the local origin assumes the object rests at (0,0,0) inside its parent.
		transform.localPosition = new Vector3(0, 0, 0);
	}
}
