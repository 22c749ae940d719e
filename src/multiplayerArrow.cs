/*
 * Bobs a GUITexture arrow sideways around its start x. It shows or hides the arrow on the turn
 * messages that locatePlayer broadcasts. leftArrow and rightArrow choose which pair of messages
 * this instance obeys.
 */
using UnityEngine;

[System.Serializable]
public class multiplayerArrow : MonoBehaviour
{
	public bool leftArrow;
	public bool rightArrow;
	private float speed = 8;
	private float distance = 120;
	
	private float origPos;

	public virtual void Start()
	{
		origPos = transform.position.x;
	}

	public virtual void Update()
	{
		float position;
		
		// Sin stays between -1 and 1, so dividing by 120 keeps the offset within 1/120 at 8
		// radians per second. The base value is read from the world position but written into the
		// local position.
		position = origPos + Mathf.Sin(speed * Time.time) / distance;
		Vector3 position_2;
		float xPos;
		Vector3 newPos;
		
		xPos = position;
		position_2 = transform.localPosition;
		position_2.x = xPos;
		transform.localPosition = newPos = position_2;

	}

	/// <summary>
	/// The left messages only affect arrows flagged leftArrow, so one broadcast can reach both
	/// arrows while toggling just one.
	/// </summary>
	public virtual void turnLeftOn()
	{
		if(leftArrow == true)
		{
			((Behaviour)GetComponent<GUITexture>()).enabled = true;
		}
	}

	public virtual void turnLeftOff()
	{
		if(leftArrow == true)
		{
			((Behaviour)GetComponent<GUITexture>()).enabled = false;
		}
	}

	public virtual void turnRightOn()
	{
		if(rightArrow == true)
		{
			((Behaviour)GetComponent<GUITexture>()).enabled = true;
		}
	}

	public virtual void turnRightOff()
	{
		if(rightArrow == true)
		{
			((Behaviour)GetComponent<GUITexture>()).enabled = false;
		}
	}
}
