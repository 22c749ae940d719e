/*
 * Lets a mouse click choose deer or human. OnMouseEnter and OnMouseExit track hovering, and
 * releasing the left button while hovering sends choseDeer or choseHuman up the hierarchy. After
 * eight seconds, Start sets the texture alpha to 0.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class chooseMouse : MonoBehaviour
{
	public bool chooseDeer;
	public bool chooseHuman;
	bool over;
	
	public virtual IEnumerator Start()
	{
		yield return new WaitForSeconds(8);
		float a = 0;
		var b = GetComponent<GUITexture>().color;
		b.a = a;
		GetComponent<GUITexture>().color = b;
	}
	
	public virtual void OnMouseEnter()
	{
		over = true;
	}
	
	public virtual void OnMouseExit()
	{
		over = false;
	}
	
	public virtual void Update()
	{
		// The message goes on button release, not press; if both flags are set, both messages are
		// sent.
		if(Input.GetMouseButtonUp(0) && over)
		{
			if(chooseDeer)
			{
				SendMessageUpwards("choseDeer", SendMessageOptions.DontRequireReceiver);
			}
			if(chooseHuman)
			{
				SendMessageUpwards("choseHuman", SendMessageOptions.DontRequireReceiver);
			}
		}
	}
}
