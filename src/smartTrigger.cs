using UnityEngine;

/// <summary>
/// A switch named "SmartTrigger" that the antler light turns on: while the light touches it, its
/// target is active.
/// </summary>
[System.Serializable]
public class smartTrigger : MonoBehaviour {

	public GameObject target;

	public virtual void activateByLight() {
		target.SetActive(true);
	}
}
