/*
 * Waits until the node reference becomes null, which includes a node object that has been
 * destroyed. It then fades the renderer's alpha by 0.5 per second and destroys itself at 0, so
 * full opacity takes 2 s to melt.
 */
using System;
using UnityEngine;

[Serializable]
public class meltIce : MonoBehaviour
{
	public GameObject node;
	bool isMelting;
	
	public virtual void Start ()
	{
	}
	
	public virtual void Update ()
	{
		if (node == null && !isMelting) {
			isMelting = true;
		}
		
		if (isMelting) {
			Color color = GetComponent<Renderer>().material.color;
			color.a -= Time.deltaTime / 2;
			GetComponent<Renderer>().material.color = color;
			
			if (GetComponent<Renderer>().material.color.a <= 0) {
				Destroy (gameObject);
			}
		}
	}
}
