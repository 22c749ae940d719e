/*
 * Plays the attached Animation once, on the first startAnimation call; later calls do nothing.
 */
using UnityEngine;
using UnityScript.Lang;

[System.Serializable]
public class activateAnimation : MonoBehaviour
{
	

	private bool canAnimate = true;
	
	public virtual void startAnimation()
	{
		if (canAnimate)
		{
			canAnimate = false;
			GetComponent<Animation>().Play();
		}
	}
}
