/*
 * Drives area-based weather (rain, heavy rain, wind, snow and thunder particle groups, plus a
 * fading rain sound) on an object that follows the player. Start loads the saved area for the
 * current save slot, turns it into one area flag, and on single player or the host either starts
 * weather at once or after a random wait. startWeather and forceStartWeather roll wind and
 * thunder, then initiateParticles calls the use*Weather method for the current area. Each
 * use*Weather schedules stopWeather, which ends the spell and starts the next wait, so the cycle
 * repeats. On a network game the host makes every decision and sends it to all machines as RPCs,
 * and clients only apply what they receive.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class weatherGenerator : MonoBehaviour
{
	/// <summary>
	/// Each group is driven only by broadcasting startParticle or stopParticle to it and its
	/// children; the AudioSource on rain also carries the rain sound for every wet area.
	/// </summary>
	public GameObject rain;
	public GameObject heavyRain;
	public GameObject wind;
	public GameObject snow;
	public GameObject thunder;
	
	/// <summary>
	/// True while a weather spell is active; it is set when a spell starts and cleared by
	/// applyStop.
	/// </summary>
	private bool usingWeather;
	private GameObject target;
	/// <summary>
	/// Fade direction flags read by Update: the use*Weather methods and applyStop set one and clear
	/// the other, and Update clears each flag once the volume reaches its end.
	/// </summary>
	private bool rainSoundOn;
	private bool rainSoundOff;
	private bool useWind;
	private bool useThunder;
	/// <summary>
	/// Exactly one of these area flags is normally true, set from lastWeatherUsed by
	/// setSavedWeather.
	/// </summary>
	private bool usingOrchard;
	private bool usingCliff;
	private bool usingCave;
	private bool usingSnow;
	private bool usingSwamp;
	private bool usingDesert;
	private bool usingJungle;
	/// <summary>
	/// Saved per save slot, so the area a player was last in survives a restart.
	/// </summary>
	private string lastWeatherUsed;
	/// <summary>
	/// While true, initiateParticles starts nothing, but the spell and area flags stay as they are
	/// so wentOutdoors can bring the weather back.
	/// </summary>
	private bool isIndoors;
	private bool stopPending;
	private int saveNum;

	public virtual void Start ()
	{
		// The rain sound starts silent and only rises through the fade in Update.
		rain.GetComponent<AudioSource>().volume = 0;
		saveNum = PlayerPrefs.GetInt("saveNum");
		// The key carries the slot number, so slot 2 reads "lastWeatherUsed2" and slots never
		// share an area.
		lastWeatherUsed = PlayerPrefs.GetString("lastWeatherUsed" + saveNum);
		// A slot with no saved area gets "orchard", which is written back so later reads find it.
		if (lastWeatherUsed == string.Empty)
		{
			lastWeatherUsed = "orchard";
			PlayerPrefs.SetString("lastWeatherUsed" + saveNum, lastWeatherUsed);
		}
		target = GameObject.FindGameObjectWithTag("Player");
		// Single player applies the saved area locally, before the dice, so that weather begun at
		// once has its area. The host pushes it to everyone, which means clients adopt the host's
		// area, not their own saved one.
		if (!Network.isServer && !Network.isClient)
		{
			setSavedWeather();
		}
		else if (Network.isServer)
		{
			GetComponent<NetworkView>().RPC("setSavedWeather", RPCMode.All, new object[0]);
		}
		// Clients never roll weather; they wait for the host's RPCs.
		if (!Network.isClient)
		{
			// A roll below 33 (for example 20.5) starts weather at once, about a one in three
			// chance; 33 or more waits through startWeather's delay first.
			float chanceRange = Random.Range(0f, 100f);
			if (!(chanceRange >= 33))
			{
				StartCoroutine(forceStartWeather());
			}
			else
			{
				StartCoroutine(startWeather());
			}
		}
	}

	public virtual void findPlayer ()
	{
		target = GameObject.FindGameObjectWithTag("Player");
	}

	public virtual void Update ()
	{
		if (target == null)
		{
			findPlayer();
		}
		if (target != null)
		{
			// The generator copies the player's x, sits 5 units above the player and keeps its own
			// z, so a player at (10, 2, 7) puts a generator at z 0 at (10, 7, 0).
			var /* float */ temp_x = target.transform.position.x;
			var newPosition = transform.position;
			newPosition.x = temp_x;
			transform.position = newPosition;
			var /* float */ temp_y = target.transform.position.y + 5;
			Vector3 newerPosition = transform.position;
			newerPosition.y = temp_y;
			transform.position = newerPosition;
		}
		if (rainSoundOn)
		{
			// Volume rises by half the frame time each frame, so a fade from 0 to 1 takes about
			// two seconds.
			rain.GetComponent<AudioSource>().volume = rain.GetComponent<AudioSource>().volume + (Time.deltaTime / 2);
			if (!(rain.GetComponent<AudioSource>().volume < 1))
			{
				rainSoundOn = false;
			}
		}
		if (rainSoundOff)
		{
			// Same two-second rate downward; the flag clears once the volume is no longer above 0.
			rain.GetComponent<AudioSource>().volume = rain.GetComponent<AudioSource>().volume - (Time.deltaTime / 2);
			if (!(rain.GetComponent<AudioSource>().volume > 0))
			{
				rainSoundOff = false;
			}
		}
	}

	/// <summary>
	/// Sets exactly the flag matching lastWeatherUsed and clears the rest; a string matching no
	/// area leaves every flag as it was.
	/// </summary>
	[RPC]
	public virtual void setSavedWeather ()
	{
		if (lastWeatherUsed == "orchard")
		{
			usingOrchard = true;
			usingCliff = false;
			usingCave = false;
			usingSnow = false;
			usingSwamp = false;
			usingDesert = false;
			usingJungle = false;
		}
		if (lastWeatherUsed == "cliff")
		{
			usingOrchard = false;
			usingCliff = true;
			usingCave = false;
			usingSnow = false;
			usingSwamp = false;
			usingDesert = false;
			usingJungle = false;
		}
		if (lastWeatherUsed == "cave")
		{
			usingOrchard = false;
			usingCliff = false;
			usingCave = true;
			usingSnow = false;
			usingSwamp = false;
			usingDesert = false;
			usingJungle = false;
		}
		if (lastWeatherUsed == "snow")
		{
			usingOrchard = false;
			usingCliff = false;
			usingCave = false;
			usingSnow = true;
			usingSwamp = false;
			usingDesert = false;
			usingJungle = false;
		}
		if (lastWeatherUsed == "swamp")
		{
			usingOrchard = false;
			usingCliff = false;
			usingCave = false;
			usingSnow = false;
			usingSwamp = true;
			usingDesert = false;
			usingJungle = false;
		}
		if (lastWeatherUsed == "desert")
		{
			usingOrchard = false;
			usingCliff = false;
			usingCave = false;
			usingSnow = false;
			usingSwamp = false;
			usingDesert = true;
			usingJungle = false;
		}
		if (lastWeatherUsed == "jungle")
		{
			usingOrchard = false;
			usingCliff = false;
			usingCave = false;
			usingSnow = false;
			usingSwamp = false;
			usingDesert = false;
			usingJungle = true;
		}
	}

	public virtual IEnumerator startWeather ()
	{
		// Random.Range with integers excludes the upper bound, so the wait is 120 to 179 whole
		// seconds.
		yield return new WaitForSeconds(Random.Range(120, 180));
		usingWeather = true;
		// Wind comes on for a roll below 30 (a 30% chance) and thunder for a roll below 50 (a 50%
		// chance).
		var /* float */ windChance = Random.Range(0f, 100f);
		var /* float */ thunderChance = Random.Range(0f, 100f);
		if (!Network.isServer && !Network.isClient)
		{
			if (!(windChance >= 30))
			{
				useWind = true;
			}
			else
			{
				useWind = false;
			}
		}
		else if (Network.isServer)
		{
			// The host sends to All, which includes itself, so its own flags are set by the same
			// RPC the clients get.
			if (!(windChance >= 30))
			{
				GetComponent<NetworkView>().RPC("setWind", RPCMode.All, new object[]{true});
			}
			else
			{
				GetComponent<NetworkView>().RPC("setWind", RPCMode.All, new object[]{false});
			}
		}
		if (!Network.isServer && !Network.isClient)
		{
			if (!(thunderChance >= 50))
			{
				useThunder = true;
			}
			else
			{
				useThunder = false;
			}
		}
		else if (Network.isServer)
		{
			if (!(thunderChance >= 50))
			{
				GetComponent<NetworkView>().RPC("setThunder", RPCMode.All, new object[]{true});
			}
			else
			{
				GetComponent<NetworkView>().RPC("setThunder", RPCMode.All, new object[]{false});
			}
		}
		if (!Network.isServer && !Network.isClient)
		{
			initiateParticles();
		}
		else if (Network.isServer)
		{
			// The host waits a quarter second after sending the wind and thunder RPCs before
			// sending initiateParticles.
			yield return new WaitForSeconds(0.25f);
			GetComponent<NetworkView>().RPC("initiateParticles", RPCMode.All, new object[0]);
		}
	}

	[RPC]
	public virtual void setWind (bool type)
	{
		useWind = type;
	}

	[RPC]
	public virtual void setThunder (bool type)
	{
		useThunder = type;
	}

	/// <summary>
	/// Does the same as startWeather without the opening wait; Start uses it for weather that
	/// begins at once.
	/// </summary>
	public virtual IEnumerator forceStartWeather ()
	{
		usingWeather = true;
		var /* float */ windChance = Random.Range(0f, 100f);
		var /* float */ thunderChance = Random.Range(0f, 100f);
		if (!Network.isServer && !Network.isClient)
		{
			if (!(windChance >= 30))
			{
				useWind = true;
			}
			else
			{
				useWind = false;
			}
		}
		else if (Network.isServer)
		{
			if (!(windChance >= 30))
			{
				GetComponent<NetworkView>().RPC("setWind", RPCMode.All, new object[]{true});
			}
			else
			{
				GetComponent<NetworkView>().RPC("setWind", RPCMode.All, new object[]{false});
			}
		}
		if (!Network.isServer && !Network.isClient)
		{
			if (!(thunderChance >= 50))
			{
				useThunder = true;
			}
			else
			{
				useThunder = false;
			}
		}
		else if (Network.isServer)
		{
			if (!(thunderChance >= 50))
			{
				GetComponent<NetworkView>().RPC("setThunder", RPCMode.All, new object[]{true});
			}
			else
			{
				GetComponent<NetworkView>().RPC("setThunder", RPCMode.All, new object[]{false});
			}
		}
		if (!Network.isServer && !Network.isClient)
		{
			initiateParticles();
		}
		else if (Network.isServer)
		{
			yield return new WaitForSeconds(0.25f);
			GetComponent<NetworkView>().RPC("initiateParticles", RPCMode.All, new object[0]);
		}
	}

	/// <summary>
	/// Only single player or the host acts here; on a client neither branch runs, and clients
	/// instead receive the area RPC the host sends. Indoors nothing starts, though usingWeather
	/// stays true.
	/// </summary>
	[RPC]
	public virtual void initiateParticles ()
	{
		if (!Network.isServer && !Network.isClient)
		{
			if (!isIndoors)
			{
				if (usingOrchard)
				{
					useOrchardWeather();
				}
				if (usingCliff)
				{
					useCliffWeather();
				}
				if (usingCave)
				{
					useCaveWeather();
				}
				if (usingSnow)
				{
					useSnowWeather();
				}
				if (usingSwamp)
				{
					useSwampWeather();
				}
				if (usingDesert)
				{
					useDesertWeather();
				}
				if (usingJungle)
				{
					useJungleWeather();
				}
			}
		}
		else if (Network.isServer && !isIndoors)
		{
			if (usingOrchard)
			{
				GetComponent<NetworkView>().RPC("useOrchardWeather", RPCMode.All, new object[0]);
			}
			if (usingCliff)
			{
				GetComponent<NetworkView>().RPC("useCliffWeather", RPCMode.All, new object[0]);
			}
			if (usingCave)
			{
				GetComponent<NetworkView>().RPC("useCaveWeather", RPCMode.All, new object[0]);
			}
			if (usingSnow)
			{
				GetComponent<NetworkView>().RPC("useSnowWeather", RPCMode.All, new object[0]);
			}
			if (usingSwamp)
			{
				GetComponent<NetworkView>().RPC("useSwampWeather", RPCMode.All, new object[0]);
			}
			if (usingDesert)
			{
				GetComponent<NetworkView>().RPC("useDesertWeather", RPCMode.All, new object[0]);
			}
			if (usingJungle)
			{
				GetComponent<NetworkView>().RPC("useJungleWeather", RPCMode.All, new object[0]);
			}
		}
	}

	/// <summary>
	/// Weather lasts 45 to 89 seconds, then stops and the next startWeather wait begins, so the
	/// cycle repeats for as long as the object lives. Only weather with no stop pending yet gets
	/// one, so one cycle runs at a time.
	/// </summary>
	public virtual IEnumerator stopWeather ()
	{
		if (!usingWeather || stopPending)
		{
			yield break;
		}
		stopPending = true;
		yield return new WaitForSeconds(Random.Range(45, 90));
		stopPending = false;
		// The host stops the spell through an RPC to all machines, itself included, and only it
		// starts the next wait.
		if (!Network.isServer && !Network.isClient)
		{
			applyStop();
			StartCoroutine(startWeather());
		}
		else if (Network.isServer)
		{
			GetComponent<NetworkView>().RPC("applyStop", RPCMode.All, new object[0]);
			StartCoroutine(startWeather());
		}
	}

	/// <summary>
	/// Ends the spell on the machine that runs it and stops every particle group; the rain sound
	/// fades out over about two seconds through Update instead of cutting off.
	/// </summary>
	[RPC]
	public virtual void applyStop ()
	{
		usingWeather = false;
		useWind = false;
		useThunder = false;
		rainSoundOff = true;
		rainSoundOn = false;
		rain.BroadcastMessage("stopParticle", SendMessageOptions.DontRequireReceiver);
		heavyRain.BroadcastMessage("stopParticle", SendMessageOptions.DontRequireReceiver);
		snow.BroadcastMessage("stopParticle", SendMessageOptions.DontRequireReceiver);
		wind.BroadcastMessage("stopParticle", SendMessageOptions.DontRequireReceiver);
		thunder.BroadcastMessage("stopParticle", SendMessageOptions.DontRequireReceiver);
	}

	[RPC]
	public virtual void useOrchardWeather ()
	{
		// Clients never run the start coroutines, so receiving an area RPC from the host is what
		// marks weather active there.
		if (Network.isClient)
		{
			usingWeather = true;
		}
		// With no active spell only the area is recorded below, so walking through a trigger
		// between spells shows no weather.
		if (usingWeather)
		{
			rain.BroadcastMessage("startParticle", SendMessageOptions.DontRequireReceiver);
			rainSoundOff = false;
			rainSoundOn = true;
			heavyRain.BroadcastMessage("stopParticle", SendMessageOptions.DontRequireReceiver);
			snow.BroadcastMessage("stopParticle", SendMessageOptions.DontRequireReceiver);
			wind.BroadcastMessage("stopParticle", SendMessageOptions.DontRequireReceiver);
			thunder.BroadcastMessage("stopParticle", SendMessageOptions.DontRequireReceiver);
		}
		// The area is saved and the flags refreshed even without a spell, so the next spell and
		// the next session use the area the player is in now.
		lastWeatherUsed = "orchard";
		PlayerPrefs.SetString("lastWeatherUsed" + saveNum, "orchard");
		setSavedWeather();
		// Only the host or single player schedules the stop, so clients never run a timer of their
		// own. stopWeather ignores the call unless weather is on and no stop is pending.
		if (!Network.isClient)
		{
			StartCoroutine(stopWeather());
		}
	}

	[RPC]
	public virtual void useCliffWeather ()
	{
		if (Network.isClient)
		{
			usingWeather = true;
		}
		if (usingWeather)
		{
			rain.BroadcastMessage("startParticle", SendMessageOptions.DontRequireReceiver);
			rainSoundOff = false;
			rainSoundOn = true;
			heavyRain.BroadcastMessage("stopParticle", SendMessageOptions.DontRequireReceiver);
			snow.BroadcastMessage("stopParticle", SendMessageOptions.DontRequireReceiver);
			// Cliff weather is rain plus whatever wind and thunder the last roll chose.
			if (useWind)
			{
				wind.BroadcastMessage("startParticle", SendMessageOptions.DontRequireReceiver);
			}
			if (useThunder)
			{
				print("thunder should have started");
				thunder.BroadcastMessage("startParticle", SendMessageOptions.DontRequireReceiver);
			}
		}
		lastWeatherUsed = "cliff";
		PlayerPrefs.SetString("lastWeatherUsed" + saveNum, "cliff");
		setSavedWeather();
		if (!Network.isClient)
		{
			StartCoroutine(stopWeather());
		}
	}

	[RPC]
	public virtual void useCaveWeather ()
	{
		if (Network.isClient)
		{
			usingWeather = true;
		}
		// Cave clears every group and fades the rain sound whether or not a spell is active, so a
		// cave never shows weather.
		rain.BroadcastMessage("stopParticle", SendMessageOptions.DontRequireReceiver);
		rainSoundOff = true;
		rainSoundOn = false;
		heavyRain.BroadcastMessage("stopParticle", SendMessageOptions.DontRequireReceiver);
		snow.BroadcastMessage("stopParticle", SendMessageOptions.DontRequireReceiver);
		wind.BroadcastMessage("stopParticle", SendMessageOptions.DontRequireReceiver);
		thunder.BroadcastMessage("stopParticle", SendMessageOptions.DontRequireReceiver);
		lastWeatherUsed = "cave";
		PlayerPrefs.SetString("lastWeatherUsed" + saveNum, "cave");
		setSavedWeather();
		if (!Network.isClient)
		{
			StartCoroutine(stopWeather());
		}
	}

	[RPC]
	public virtual void useSnowWeather ()
	{
		if (Network.isClient)
		{
			usingWeather = true;
		}
		// Snow weather is snow alone, with the rain sound faded out.
		if (usingWeather)
		{
			rain.BroadcastMessage("stopParticle", SendMessageOptions.DontRequireReceiver);
			rainSoundOff = true;
			rainSoundOn = false;
			heavyRain.BroadcastMessage("stopParticle", SendMessageOptions.DontRequireReceiver);
			snow.BroadcastMessage("startParticle", SendMessageOptions.DontRequireReceiver);
			wind.BroadcastMessage("stopParticle", SendMessageOptions.DontRequireReceiver);
			thunder.BroadcastMessage("stopParticle", SendMessageOptions.DontRequireReceiver);
		}
		lastWeatherUsed = "snow";
		PlayerPrefs.SetString("lastWeatherUsed" + saveNum, "snow");
		setSavedWeather();
		if (!Network.isClient)
		{
			StartCoroutine(stopWeather());
		}
	}

	[RPC]
	public virtual void useSwampWeather ()
	{
		if (Network.isClient)
		{
			usingWeather = true;
		}
		if (usingWeather)
		{
			// Swamp weather is rain with rolled wind and never thunder.
			rain.BroadcastMessage("startParticle", SendMessageOptions.DontRequireReceiver);
			rainSoundOff = false;
			rainSoundOn = true;
			heavyRain.BroadcastMessage("stopParticle", SendMessageOptions.DontRequireReceiver);
			snow.BroadcastMessage("stopParticle", SendMessageOptions.DontRequireReceiver);
			if (useWind)
			{
				wind.BroadcastMessage("startParticle", SendMessageOptions.DontRequireReceiver);
			}
			thunder.BroadcastMessage("stopParticle", SendMessageOptions.DontRequireReceiver);
		}
		lastWeatherUsed = "swamp";
		PlayerPrefs.SetString("lastWeatherUsed" + saveNum, "swamp");
		setSavedWeather();
		if (!Network.isClient)
		{
			StartCoroutine(stopWeather());
		}
	}

	[RPC]
	public virtual void useDesertWeather ()
	{
		if (Network.isClient)
		{
			usingWeather = true;
		}
		if (usingWeather)
		{
			// Desert weather has no rain; it shows only the rolled wind and thunder.
			rain.BroadcastMessage("stopParticle", SendMessageOptions.DontRequireReceiver);
			rainSoundOff = true;
			rainSoundOn = false;
			heavyRain.BroadcastMessage("stopParticle", SendMessageOptions.DontRequireReceiver);
			snow.BroadcastMessage("stopParticle", SendMessageOptions.DontRequireReceiver);
			if (useWind)
			{
				print("wind should have started");
				wind.BroadcastMessage("startParticle", SendMessageOptions.DontRequireReceiver);
			}
			if (useThunder)
			{
				print("should be using thunder");
				thunder.BroadcastMessage("startParticle", SendMessageOptions.DontRequireReceiver);
			}
		}
		lastWeatherUsed = "desert";
		PlayerPrefs.SetString("lastWeatherUsed" + saveNum, "desert");
		setSavedWeather();
		if (!Network.isClient)
		{
			StartCoroutine(stopWeather());
		}
	}

	[RPC]
	public virtual void useJungleWeather ()
	{
		if (Network.isClient)
		{
			usingWeather = true;
		}
		if (usingWeather)
		{
			// Jungle swaps the normal rain for heavy rain but still fades up the same rain sound;
			// thunder follows the roll and wind stays off.
			rain.BroadcastMessage("stopParticle", SendMessageOptions.DontRequireReceiver);
			rainSoundOff = false;
			rainSoundOn = true;
			heavyRain.BroadcastMessage("startParticle", SendMessageOptions.DontRequireReceiver);
			snow.BroadcastMessage("stopParticle", SendMessageOptions.DontRequireReceiver);
			wind.BroadcastMessage("stopParticle", SendMessageOptions.DontRequireReceiver);
			if (useThunder)
			{
				print("thunder should have started");
				thunder.BroadcastMessage("startParticle", SendMessageOptions.DontRequireReceiver);
			}
		}
		lastWeatherUsed = "jungle";
		PlayerPrefs.SetString("lastWeatherUsed" + saveNum, "jungle");
		setSavedWeather();
		if (!Network.isClient)
		{
			StartCoroutine(stopWeather());
		}
	}

	/// <summary>
	/// Stops rain, heavy rain, snow and wind but leaves thunder and the rain sound as they are;
	/// area and spell flags are kept for wentOutdoors.
	/// </summary>
	public virtual void wentIndoors ()
	{
		isIndoors = true;
		rain.BroadcastMessage("stopParticle", SendMessageOptions.DontRequireReceiver);
		heavyRain.BroadcastMessage("stopParticle", SendMessageOptions.DontRequireReceiver);
		snow.BroadcastMessage("stopParticle", SendMessageOptions.DontRequireReceiver);
		wind.BroadcastMessage("stopParticle", SendMessageOptions.DontRequireReceiver);
	}

	public virtual void wentOutdoors ()
	{
		isIndoors = false;
		// Going back outside re-applies the current area only while a weather spell is active.
		// This runs locally; stopWeather adds a stop only if none is pending.
		if (usingWeather)
		{
			if (usingOrchard)
			{
				useOrchardWeather();
			}
			if (usingCliff)
			{
				useCliffWeather();
			}
			if (usingCave)
			{
				useCaveWeather();
			}
			if (usingSnow)
			{
				useSnowWeather();
			}
			if (usingSwamp)
			{
				useSwampWeather();
			}
			if (usingDesert)
			{
				useDesertWeather();
			}
			if (usingJungle)
			{
				useJungleWeather();
			}
		}
	}

	public virtual void Main ()
	{
	}
}
