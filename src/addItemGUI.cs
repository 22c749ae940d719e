/*
 * Drifts a GUI texture toward the upper-left screen point (0.06, 0.9) while fading it out, then
 * destroys its game object once its alpha reaches zero.
 */
using UnityEngine;
[System.Serializable]
public class addItemGUI : MonoBehaviour {

	private float goTime = 0;
	
	// Update is called once per frame
	public virtual void Update () {
		goTime += Time.deltaTime / 4;
		transform.position = Vector3.Lerp(transform.position, new Vector3(0.06f, 0.9f, 0), goTime);
       	Color tmpColor = GetComponent<GUITexture>().color;
		tmpColor.a = GetComponent<GUITexture>().color.a - (Time.deltaTime / 3);
		GetComponent<GUITexture>().color = tmpColor;
		
		if(GetComponent<GUITexture>().color.a <= 0){
			Object.Destroy(gameObject);
		}
	}
}
