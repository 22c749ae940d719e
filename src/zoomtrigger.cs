/*
 * Asks the gameplay camera, found by path in Start, to zoom while a Player-tagged object is inside
 * the trigger. Entry sends zoomOut with x offset, y offset and zoom amount packed into a Vector3;
 * exit sends cancelZoom.
 */
using UnityEngine;

[System.Serializable]
public class zoomtrigger : MonoBehaviour
{
	public float zoomAmount = 2;
	public float xOffset;
	public float yOffset;
	GameObject cam;
	
	public virtual void Start()
	{
		cam = GameObject.Find("001 - Camera/Gameplay Camera");
	}
	
	public virtual void Update()
	{
	}
	
	public virtual void OnTriggerEnter(Collider other)
	{
		// Unlike the other triggers here, objects tagged invisible are not accepted.
		if(other.tag == "Player")
		{
			cam.SendMessage("zoomOut", new Vector3(xOffset, yOffset, zoomAmount), SendMessageOptions.DontRequireReceiver);
		}
	}
	
	public virtual void OnTriggerExit(Collider other)
	{
		if(other.tag == "Player")
		{
			cam.SendMessage("cancelZoom", SendMessageOptions.DontRequireReceiver);
		}
	}
}
