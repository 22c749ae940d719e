/*
 * Trigger volume that, when an object tagged "Player" or "invisible" enters, tells the
 * "Generators" object and its children to switch to each area ticked in the inspector, by
 * broadcasting the matching use*Weather message.
 */
using UnityEngine;

[System.Serializable]
public class weatherTrigger : MonoBehaviour
{
	public bool orchardWeather;
	public bool cliffWeather;
	public bool snowWeather;
	public bool swampWeather;
	public bool caveWeather;
	public bool desertWeather;
	public bool jungleWeather;

	private GameObject generator;

	public virtual void Start ()
	{
		// Looked up by name once, so the object named "Generators" must exist when this starts.
		generator = GameObject.Find("Generators");
	}

	public virtual void OnTriggerEnter (Collider other)
	{
		if (other.tag == "Player" || other.tag == "invisible")
		{
			// If several areas are ticked, each call saves its area in turn and the last one wins,
			// in this order: swamp and desert both ticked leaves desert saved.
			if (orchardWeather)
			{
				generator.BroadcastMessage("useOrchardWeather", SendMessageOptions.DontRequireReceiver);
			}
			if (cliffWeather)
			{
				generator.BroadcastMessage("useCliffWeather", SendMessageOptions.DontRequireReceiver);
			}
			if (snowWeather)
			{
				generator.BroadcastMessage("useSnowWeather", SendMessageOptions.DontRequireReceiver);
			}
			if (swampWeather)
			{
				generator.BroadcastMessage("useSwampWeather", SendMessageOptions.DontRequireReceiver);
			}
			if (caveWeather)
			{
				generator.BroadcastMessage("useCaveWeather", SendMessageOptions.DontRequireReceiver);
			}
			if (desertWeather)
			{
				generator.BroadcastMessage("useDesertWeather", SendMessageOptions.DontRequireReceiver);
			}
			if (jungleWeather)
			{
				generator.BroadcastMessage("useJungleWeather", SendMessageOptions.DontRequireReceiver);
			}
		}
	}

	public virtual void Main ()
	{
	}
}
