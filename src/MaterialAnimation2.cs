/*
 * Scrolls the main texture offset of this renderer's own material instance along U, V or both each
 * frame. With smart set, it switches itself off while the renderer is out of view, so scrolling
 * pauses.
 */
using UnityEngine;

public class MaterialAnimation2 : MonoBehaviour {

	public float scrollSpeed = 0.5f;
	public bool u;
	public bool v;
	public bool smart = true;
	
	private Material cachedMaterial;
	private float offset;
	
	void Start () {
		cachedMaterial = GetComponent<Renderer>().material;
	}
	
	////////////
	// UPDATE //
	////////////
	void Update () {
		
		// Precedence applies % 1 to the per-frame step only, so offset keeps growing; at speed 0.5
		// and a 0.02 s step it adds 0.01 per frame.
		offset += scrollSpeed * Time.smoothDeltaTime % 1f;
		
		if (u == true && v == true)
		{
			cachedMaterial.SetTextureOffset("_MainTex", new Vector2(offset, offset));
		}
		else if (u == true)
		{
			cachedMaterial.SetTextureOffset("_MainTex", new Vector2(offset, 0));
		}
		else if (v == true)
		{
			cachedMaterial.SetTextureOffset("_MainTex", new Vector2(0, offset));
		}
	}
	
	////////////////////////
	// VISIBILITY CHANGES //
	////////////////////////
	void OnBecameVisible ()
	{
		if (smart)
		{
			enabled = true;
		}
	}
	
	void OnBecameInvisible ()
	{
		if (smart)
		{
			enabled = false;
		}
	}
}
