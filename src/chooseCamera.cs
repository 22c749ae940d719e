/*
 * Moves the camera from startZ toward endZ on the choice screen. Once zoomDeer or zoomHuman
 * arrives, it moves toward a point 6 units along -z from the chosen block.
 */
using UnityEngine;

[System.Serializable]
public class chooseCamera : MonoBehaviour
{
	public float startZ = -55;
	public float endZ = -26;
	public float speed = 15;
	public GameObject deerBlock;
	public GameObject humanBlock;
	float goTime;
	bool choseDeer;
	bool choseHuman;
	Vector3 choicePos;
	
	public virtual void Start()
	{
		float z = startZ;
		var zz = transform.position;
		zz. z = z;
		transform.position = zz;
	}
	
	public virtual void Update()
	{
		if(!choseDeer && !choseHuman)
		{
			// goTime grows by deltaTime/(speed*100), i.e. deltaTime/1500 with speed 15. Since each
			// lerp starts from the current position, the camera eases in while the factor keeps
			// rising.
			goTime += Time.deltaTime/(speed*100);
			var z = Mathf.Lerp(transform.position.z, endZ, goTime);
			var x = transform.position;
			x. z = z;
			transform.position = x;
		}
		if(choseDeer || choseHuman)
		{
			// The factor is reset each frame, e.g. about 0.011 at 60 fps, so each frame covers
			// roughly 1.1% of the remaining distance.
			goTime = Time.deltaTime/1.5f;
			transform.position = Vector3.Lerp(transform.position, choicePos, goTime);
		}
	}
	
	public virtual void zoomDeer()
	{
		choseDeer = true;
		choicePos = deerBlock.transform.position - new Vector3(0, 0, 6);
		goTime = 0;
	}
	
	public virtual void zoomHuman()
	{
		choseHuman = true;
		choicePos = humanBlock.transform.position - new Vector3(0, 0, 6);
		goTime = 0;
	}
}
