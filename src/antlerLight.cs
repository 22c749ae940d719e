/*
 * Drives a toggleable light: usedLight switches it on (collider, particles, flare broadcast,
 * volume fade toward 0.9) and stopLight undoes each step, both callable as RPCs. While on, Update
 * plays the flare sound about once a second and broadcasts doEnergy to the grandparent; in a
 * networked session only the owning NetworkView does this. Trigger callbacks scare enemies and
 * activate objects named SmartTrigger only while on.
 */
using UnityEngine;
using Boo.Lang.Runtime;
using UnityScript.Lang;

[System.Serializable]
public class antlerLight : MonoBehaviour
{
    public GameObject flare;
    public AudioClip flareSound;
    public GameObject lightParticles;
    bool isOn;
    /// <summary>
    /// Starts at 0.9 so the first sound plays about 0.1 s after switching on, since the counter
    /// must pass 1.
    /// </summary>
    float soundCounter = 0.9f;
    float oldVolume;
    float newVolume;
    float goTime;
    int lightPower;
    int saveNum;

    public virtual void Start()
    {
        saveNum = PlayerPrefs.GetInt("saveNum");
        addPower();
    }

    public virtual void Update()
    {
        if (isOn)
        {
            soundCounter += Time.deltaTime;
            // Once past 1 second the sound plays and the counter resets to 0, giving about one
            // sound per second.
            if (!((double)soundCounter <= 1))
            {
                GetComponent<AudioSource>().PlayOneShot(flareSound);
                soundCounter = 0;
                if (Network.isServer || Network.isClient)
                {
                    if (GetComponent<NetworkView>().isMine)
                    {
                        transform.parent.parent.BroadcastMessage("doEnergy", 2f, SendMessageOptions.DontRequireReceiver);
                    }
                }
                else
                {
                    transform.parent.parent.BroadcastMessage("doEnergy", 2f, SendMessageOptions.DontRequireReceiver);
                }
            }
        }
        // The isOn check binds only to the shift key, so releasing p1power, or saved energy for
        // this slot ("energy" plus saveNum, e.g. "energy2") being 2 or less, calls stopLight every
        // frame.
        if (Input.GetKeyUp("left shift") && isOn || Input.GetButtonUp("p1power") || PlayerPrefs.GetFloat(RuntimeServices.op_Addition("energy", saveNum)) <= 2)
        {
            if (Network.isServer || Network.isClient)
            {
                GetComponent<NetworkView>().RPC("stopLight", RPCMode.All);
            }
            else
            {
                stopLight();
            }
        }
        if (OuyaSDK.OuyaInput.GetButtonUp(0, OuyaSDK.OuyaController.BUTTON_O))
        {
            stopLight();
        }
        // Dividing by 1.5 makes the fade take 1.5 s; for example, 0.75 s in gives goTime 0.5,
        // halfway between the volumes, and Lerp clamps past 1.
        goTime += Time.deltaTime / 1.5f;
        GetComponent<AudioSource>().volume = Mathf.Lerp(oldVolume, newVolume, goTime);
    }

    public virtual void mobilePowerButtonUp()
    {
        if (isOn)
        {
            stopLight();
        }
    }

    public virtual void OnTriggerEnter(Collider other)
    {
        if (other.tag == "Enemy" && isOn)
        {
            other.BroadcastMessage("scaredAway", SendMessageOptions.DontRequireReceiver);
        }
    }

    public virtual void OnTriggerStay(Collider other)
    {
        if (isOn && other.name == "SmartTrigger")
        {
            other.SendMessage("activateByLight", SendMessageOptions.DontRequireReceiver);
        }
    }

    public virtual void OnTriggerExit(Collider other)
    {
        if (other.tag == "Enemy" && isOn)
        {
            other.BroadcastMessage("scaredEnd", SendMessageOptions.DontRequireReceiver);
        }
    }

    public virtual void addPower()
    {
        // Read per save slot, with the key built the same way as the energy key.
        lightPower = PlayerPrefs.GetInt(RuntimeServices.op_Addition("lightPower", saveNum));
    }

    [RPC]
    public virtual void usedLight()
    {
        isOn = true;
        oldVolume = GetComponent<AudioSource>().volume;
        newVolume = 0.9f;
        goTime = 0;
        lightParticles.GetComponent<ParticleSystem>().Play();
        GetComponent<Collider>().enabled = true;
        BroadcastMessage("turnOnFlare", SendMessageOptions.DontRequireReceiver);
    }

    [RPC]
    public virtual void stopLight()
    {
        // Resetting to 0.9 makes the next switch-on sound again after about 0.1 s.
        soundCounter = 0.9f;
        isOn = false;
        oldVolume = GetComponent<AudioSource>().volume;
        newVolume = 0;
        goTime = 0;
        GetComponent<Collider>().enabled = false;
        BroadcastMessage("turnOffFlare", SendMessageOptions.DontRequireReceiver);
        lightParticles.GetComponent<ParticleSystem>().Stop();
    }

    public virtual void Main()
    {
    }

}
