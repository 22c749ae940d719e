using UnityEngine;

[System.Serializable]
public class spikes : MonoBehaviour
{
	public virtual void  OnTriggerEnter ( Collider other  ){
		// Tells whatever touches the spikes; creatures that spikes hurt receive spikeHit.
		other.SendMessage("spikeHit", SendMessageOptions.DontRequireReceiver);
	}
}
