/*
 * On start, passes this object's tutorial type and delay to the object named tutorialBox, if
 * found, as one Vector2.
 */
using UnityEngine;
using System;
using Boo.Lang;

[Serializable]
public class sendTutorial : MonoBehaviour
{
	public int tutorialType;

	public float delay;

	public sendTutorial()
	{
	}

	public virtual void Start()
	{
		GameObject gameObject = GameObject.Find("tutorialBox");
		if (gameObject != null)
		{
			// The int type travels as the vector's float x and the delay as its y.
			gameObject.SendMessage("setTutorial", new Vector2(tutorialType, delay), SendMessageOptions.DontRequireReceiver);
		}
	}
}
