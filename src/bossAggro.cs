using UnityEngine;

[System.Serializable]
public class bossAggro : MonoBehaviour {
	public bool ignorePhysics;

	/// <summary>
	/// Players and "invisible"-tagged objects both count as targets. The message goes up the
	/// hierarchy, so a parent script with newTarget receives it.
	/// </summary>
	public void OnTriggerEnter( Collider other  ){
		if(((Component) other).tag == "Player" || ((Component) other).tag == "invisible") {
			if(ignorePhysics) {
				Physics.IgnoreCollision(((Component)((Component) this).transform.parent).GetComponent<Collider>(), ((Component) other).GetComponent<Collider>());
			}
			((Component) this).SendMessageUpwards("newTarget", ((Component) other).gameObject);
		}
	}

	public void Main (){}
}
