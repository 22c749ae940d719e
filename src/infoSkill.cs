/*
 * Sends this object's name to ancestors' checkForInfo handlers when the mouse enters it.
 */
using System;
using UnityEngine;

[Serializable]
public class infoSkill : MonoBehaviour
{
	public infoSkill()
	{
	}

	public virtual void OnMouseEnter()
	{
		SendMessageUpwards("checkForInfo", this.gameObject.name,SendMessageOptions.DontRequireReceiver);
	}

	public virtual void Main()
	{
	}
}
