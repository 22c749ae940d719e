using UnityEngine;
using System.Collections;
//spawns a light ray after mama is born
[System.Serializable]
public class lightrayspawner : MonoBehaviour {

	public GameObject lightray;
	
	/// <summary>
	/// Spawns the ray 1.5 seconds after this object appears, facing along -90 degrees on x.
	/// </summary>
	public virtual IEnumerator  Start (){
		yield return new WaitForSeconds(1.5f);
		//Instantiate birth light rayy
		Instantiate (lightray, transform.position, Quaternion.Euler (-90, 0, 0));
	}
	
	/// <summary>
	/// Runs only when started from outside, through StartCoroutine or SendMessage; it spawns a
	/// second ray after 2.5 seconds.
	/// </summary>
	public virtual IEnumerator  fakeDeath (){
		yield return new WaitForSeconds(2.5f);
		Instantiate (lightray, transform.position, Quaternion.Euler (-90, 0, 0));
	}
}
