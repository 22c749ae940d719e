using UnityEngine;


[System.Serializable]
public class growingPlant : MonoBehaviour {
	//how tall to grow
	public float minSize = 0.1f;
	public float maxSize = 2;
	
	//how low to sink
	public float growthPoint = -2.75f;
	
	//How fast (in seconds)
	public float growthSpeed = 2;
	
	//if a pink plant, spawn a platform for it to use
	public GameObject platform;
	
	private float goTime;
	
	private GameObject targetPlatform;
	
	private RaycastHit hit;


public virtual void Start () {
	//move down innitially
	Vector3 startPos = transform.position;
	// With the default of -2.75 it spawns 2.75 units below where it was placed and rises as it
	// scales.
	startPos.y = startPos.y + growthPoint;
	transform.position = startPos;
	transform.localScale = new Vector3 (minSize, minSize, minSize);
	
	GameObject tp;
	
	//spawn a platform if one is assigned to this plant
	if (platform != null) {
		// Starts 2 units below the sunken plant; Update then moves it along with the plant's
		// height.
		tp = Instantiate (platform, transform.position - new Vector3 (0, 2, 0), Quaternion.Euler (0, 0, 0)) as GameObject;
		targetPlatform = tp;
	}
	
	//random z-ness
	float ra = Random.Range (-0.05f, 0.05f);
	Vector3 zPos = transform.position;
	zPos.z = ra;
	transform.position = zPos;
	
	//if plant is not over solid ground, kick it
	if (Physics.Raycast (transform.position, -transform.up, out hit)) {
	} else {
		Destroy (gameObject);
	}
}

// Update is called once per frame
public virtual void  Update (){
	//lerp size
	goTime += Time.deltaTime / (60 / growthSpeed);
	transform.localScale = Vector3.Lerp (transform.localScale, new Vector3 (maxSize, maxSize, maxSize), goTime);
	
	//if there's a platform, and this is a pink plant, grow the platform with the plant
	if (targetPlatform != null) {
		Vector3 platformPos = targetPlatform.transform.position;
		// Keeps the platform one unit below the top of the plant, so its height follows the scale.
		platformPos.y = transform.position.y + transform.localScale.y - 1;
		targetPlatform.transform.position = platformPos;
	}
}
}
