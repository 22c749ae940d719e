using UnityEngine;


[System.Serializable]
public class growingToadstool : MonoBehaviour {
	//how tall to grow
	public float minSize = 0.1f;
	public float maxSize = 2;
	
	//how low to sink
	public float growthPoint = -2.75f;
	
	//How fast (in seconds)
	public float growthSpeed = 2;
	
	private float goTime;
	
	/// <summary>
	/// Never assigned here, so the platform block in Update does nothing.
	/// </summary>
	private GameObject targetPlatform;
	
	private float waveTime = 1;

	public virtual void Start () {
		//move down innitially
		Vector3 startPos = transform.position;
		startPos.y = startPos.y + growthPoint;
		transform.position = startPos;
		transform.localScale = new Vector3 (minSize, minSize, minSize);
	}

	// Update is called once per frame
	public virtual void  Update (){
		//lerp size
		goTime += Time.deltaTime / (60 / growthSpeed);
		transform.localScale = Vector3.Lerp (transform.localScale, new Vector3 (maxSize, maxSize, maxSize), goTime);
		
		//if there's a platform, and this is a pink plant, grow the platform with the plant
		if (targetPlatform != null) {
			Vector3 platformPos = targetPlatform.transform.position;
			platformPos.y = transform.position.y + transform.localScale.y - 1;
			targetPlatform.transform.position = platformPos;
		}
	}
}
