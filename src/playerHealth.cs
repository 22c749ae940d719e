/*
 * Tracks the player's health, hunger, energy and experience, stores them in PlayerPrefs under keys
 * ending in the current save slot number, and reports changes to a GUI bars object and to sibling
 * components through SendMessage and BroadcastMessage. Start loads the saved values, pushes them
 * to the GUI and keeps the player unhurtable for about five seconds. Update then runs the timers
 * for hunger decay, energy and health regeneration, starvation damage and the timed item effects.
 * Damage passes through OnDamage, and health at zero or below starts doDeath, which revives the
 * player with a life essence or starts one of several reincarnation, deletion or respawn outcomes.
 * In networked play only the locally owned instance keeps running.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class playerHealth : MonoBehaviour
{
    /// <summary>
    /// Health is an integer from 0 to 10. Every gain is clamped at 10 and a value at or below 0
    /// starts death.
    /// </summary>
    public int health = 10;
    /// <summary>
    /// Hunger ranges from 0 to 10. It falls by one point every 12 seconds, so a full bar empties in
    /// about 120 seconds.
    /// </summary>
    public float hunger = 10f;
    public float energy = 10f;
    public int experience;

    public GUITexture essenceFader;

    private GameObject gui;
    /// <summary>
    /// Each counter accumulates Time.deltaTime until it crosses its threshold in Update.
    /// healthCounter is shared by the regeneration and starvation branches, so both advance the
    /// same value.
    /// </summary>
    private float hungerCounter, energyCounter, healthCounter, regenCounter, defenseCounter, guiCounter, hazelCounter;
    private bool isDead, isAttacking;
    /// <summary>
    /// canGetHurt gates all damage in OnDamage. It starts false and is first set true at the end of
    /// Start.
    /// </summary>
    private bool canGetHurt, healthRegening, usingHazel, guiOn, highDefense, inSpikes;
    public AudioClip deathSound;
    public GameObject deathParticle;
    private GameObject cam;
    /// <summary>
    /// Save slot index, read once in Start and appended to every PlayerPrefs key so that each slot
    /// keeps separate values.
    /// </summary>
    private int saveNum;
    /// <summary>
    /// Cleared in Start for a networked copy owned by another peer, which skips all of Start's
    /// setup.
    /// </summary>
    private bool canCheck = true;
    /// <summary>
    /// Copy of Time.time taken each Update. doDeath reads it to treat deaths in the first five
    /// seconds as spikes respawns.
    /// </summary>
    private float getTime;

    public bool useCheats;

    // Use this for initialization
    public IEnumerator Start()
    {
        // In a networked session a remote player's copy is disabled here, so Update never runs for
        // it and only its owner simulates the stats.
        if (Network.isServer || Network.isClient)
        {
            if (GetComponent<NetworkView>().isMine == false)
            {

                canCheck = false;
                enabled = false;
            }
        }
        if (canCheck)
        {
            GameObject spec = GameObject.Find("multiplayerGUI/spectating");

            if (spec != null)
            {
                spec.GetComponent<GUIText>().enabled = false;
            }


            // The slot number must be read before the stat loads below, because every key is built
            // from it.
            saveNum = PlayerPrefs.GetInt("saveNum");

            if (essenceFader == null)
            {
                GameObject fadeObject = GameObject.Find("GUI/essenceFader");
                if (fadeObject != null)
                {
                    essenceFader = fadeObject.GetComponent<GUITexture>();
                }
            }


            gui = GameObject.Find("GUI/Bars");
            cam = GameObject.Find("001 - Camera/Gameplay Camera");
            // These loads overwrite the inspector defaults. A key that was never saved loads as 0
            // through the PlayerPrefs default.
            health = PlayerPrefs.GetInt("health" + saveNum);
            hunger = PlayerPrefs.GetFloat("hunger" + saveNum);
            energy = PlayerPrefs.GetFloat("energy" + saveNum);
            experience = PlayerPrefs.GetInt("experience" + saveNum);

            if (Network.isServer == false && Network.isClient == false)
            {
                // The GUI only tracks this player offline or when this peer owns it, so a
                // networked copy owned by another peer never becomes the bars' target.
                gui.SendMessage("guiTarget", gameObject, SendMessageOptions.DontRequireReceiver);

            }
            else if (GetComponent<NetworkView>().isMine)
            {
                gui.SendMessage("guiTarget", gameObject, SendMessageOptions.DontRequireReceiver);


            }
            // The bars are refreshed with the loaded values so the display matches the save before
            // the first Update.
            gui.SendMessage("updateHealth", health, SendMessageOptions.DontRequireReceiver);
            gui.SendMessage("updateHunger", hunger, SendMessageOptions.DontRequireReceiver);
            gui.SendMessage("updateEnergy", energy, SendMessageOptions.DontRequireReceiver);
            gui.SendMessage("updateExp", experience, SendMessageOptions.DontRequireReceiver);

            //This prevents a player placed in the spikes from taking damage (because he'll get killed) until the screen fader is done.
            yield return new WaitForSeconds(0.2f);

            // Only offline, a flag saved when the player died in spikes causes a teleport back to
            // the position before death.
            if (Network.isServer == false && Network.isClient == false && PlayerPrefs.GetInt("killedInSpikes" + saveNum) == 1)
            {
                BroadcastMessage("teleport", SendMessageOptions.DontRequireReceiver);
                yield return new WaitForSeconds(0.1f);
            }
            // The flag is cleared whether or not it was used, so a later load does not teleport
            // again.
            PlayerPrefs.SetInt("killedInSpikes" + saveNum, 0);

            // Together with the earlier 0.2 second wait, damage stays off for about 5 seconds
            // after Start, or 5.1 seconds when the teleport branch ran.
            yield return new WaitForSeconds(4.8f);
            canGetHurt = true;
        }
    }

    // Update is called once per frame
    public void Update()
    {
        // Recorded before the isDead check so that doDeath sees the current time even while dead.
        getTime = Time.time;
        if (isDead == false)
        {
            if (useCheats)
            {
                // With cheats on, each press of G grants 100 experience through gotExp, which can
                // trigger a growUp.
                if (Input.GetKeyDown("g"))
                {
                    gotExp(100);
                }
            }


            if (usingHazel)
            {
                // The hazel effect lasts just over 20 seconds. While it is active OnDamage removes
                // no health.
                hazelCounter += Time.deltaTime;
                if (hazelCounter > 20)
                {
                    usingHazel = false;
                }
            }


            //Subtract hunger over time. When hunger is 0, you don't get healthier.
            if (hunger != 0)
            {
                hungerCounter += Time.deltaTime;
                if (hungerCounter > 12)
                {
                    // Hunger is clamped at 0, and the GUI and save are updated only when a point
                    // is actually lost.
                    hunger -= 1;
                    if (hunger < 0)
                    {
                        hunger = 0;
                    }
                    gui.SendMessage("updateHunger", hunger, SendMessageOptions.DontRequireReceiver);
                    PlayerPrefs.SetFloat("hunger" + saveNum, hunger);
                    hungerCounter = 0;
                }
            }

            //Increase Energy over time
            if (energy < 10)
            {
                energyCounter += Time.deltaTime;
                // Energy regains one point per second. The energy < 10 check stops further gains
                // at 10 or more.
                if (energyCounter >= 1)
                {
                    energyCounter = 0;
                    energy += 1;
                    BroadcastMessage("energyAmount", energy, SendMessageOptions.DontRequireReceiver);
                    PlayerPrefs.SetFloat("energy" + saveNum, energy);
                }
            }

            //Regain health at a speed determined by hunger
            if ((hunger != 0 && health != 10) || healthRegening)
            {
                if (healthRegening)
                {
                    // Honeycomb regen adds twice deltaTime, giving one health point every half
                    // second.
                    healthCounter += Time.deltaTime * 2;
                }
                else
                {
                    // The regen rate scales with hunger: at hunger 10 the counter grows by 10/15
                    // per second, about one point every 1.5 seconds. At hunger 3 it grows by 0.2
                    // per second, one point every 5 seconds.
                    healthCounter += Time.deltaTime / 15 * hunger;
                }
                if (healthCounter > 1)
                {
                    healthCounter = 0;
                    health += 1;
                    if (health > 10)
                    {
                        health = 10;
                    }
                    // Any regained health point clears the saved spikes-death flag.
                    PlayerPrefs.SetInt("killedInSpikes" + saveNum, 0);
                    gui.SendMessage("updateHealth", health, SendMessageOptions.DontRequireReceiver);
                    PlayerPrefs.SetInt("health" + saveNum, health);
                }
            }

            //Take damage at a rate determined by if you're starving.
            if (hunger <= 0)
            {
                // Starvation adds to the same healthCounter, at one tenth of a unit per second, so
                // an unfed player takes a point of damage about every 10 seconds. OnDamage resets
                // the counter only when the damage is accepted, so while canGetHurt is false the
                // call repeats each frame until it is.
                healthCounter += Time.deltaTime / 10;
                if (healthCounter > 1)
                {
                    OnDamage(1);
                }
            }

            if (healthRegening)
            {
                regenCounter += Time.deltaTime;
                // The honeycomb regen lasts 30 seconds from the most recent use, because
                // usedHoneycomb resets regenCounter.
                if (regenCounter > 30)
                {
                    healthRegening = false;
                }
            }

            if (highDefense)
            {
                defenseCounter += Time.deltaTime;
                // The pinecone defense also lasts 30 seconds from its most recent use.
                if (defenseCounter > 30)
                {
                    highDefense = false;
                }
            }
        }
    }

    /// <summary>
    /// Applies networked damage on a client when the mine flag is false, and on the server when it
    /// is true. Any other combination does nothing.
    /// </summary>
    [RPC]
    public void networkDamage(bool mine, int amount)
    {
        if (mine == false && Network.isClient)
        {
            OnDamage(amount);
        }
        if (mine == true && Network.isServer)
        {
            OnDamage(amount);
        }
    }
    [RPC]
    public void networkHit(int amount)
    {

    }



    public void OnDamage(int amount)
    {
        // Damage is ignored during the 0.3 second attack window and while canGetHurt is false.
        // canGetHurt is cleared at once so a second hit in the same moment is rejected.
        if (isAttacking == false && canGetHurt)
        {
            canGetHurt = false;
            if (highDefense == false)
            {
                if (usingHazel == false)
                {
                    health -= amount;
                }
            }
            else
            {
                // Under high defense, Random.Range(0, 2) returns 0 or 1, so each hit has a one in
                // two chance to land.
                int getRand = Random.Range(0, 2);
                if (getRand == 1)
                {
                    if (usingHazel == false)
                    {
                        health -= amount;
                    }
                }
            }

            // The health bar and camera shake are updated even when the hit was absorbed by
            // defense or hazel. In networked play only the owner's display is updated.
            if (Network.isServer || Network.isClient)
            {

                if (GetComponent<NetworkView>().isMine)
                {

                    gui.SendMessage("updateHealth", health, SendMessageOptions.DontRequireReceiver);
                    cam.BroadcastMessage("startShaking", 0.25f, SendMessageOptions.DontRequireReceiver);
                }
            }
            else
            {
                gui.SendMessage("updateHealth", health, SendMessageOptions.DontRequireReceiver);
                cam.BroadcastMessage("startShaking", 0.25f, SendMessageOptions.DontRequireReceiver);
            }
            // Clearing the shared counter restarts both the regen and starvation timing after an
            // accepted hit.
            healthCounter = 0;
            if (health <= 0)
            {
                StartCoroutine(doDeath());
            }
            else
            {
                StartCoroutine(resetHurt()); //This prevents enemies from hurting you too fast. Right after you take damage, you can't again for a fraction of a second.
            }
        }
    }

    public IEnumerator resetHurt()
    {
        yield return new WaitForSeconds(0.1f);
        canGetHurt = true;
    }

    /// <summary>
    /// Each attack action opens the 0.3 second no-damage window and costs 2 or 3 energy.
    /// </summary>
    public void dashed()
    {
        StartCoroutine(attack());
        doEnergy(3);
    }

    public void smallAttack()
    {
        StartCoroutine(attack());
        doEnergy(2);
    }

    public void attacked()
    {
        StartCoroutine(attack());
        doEnergy(3);
    }

    public void razorHoof()
    {
        StartCoroutine(attack());
        doEnergy(2);
    }

    public void doEnergy(float amount)
    {
        // Energy is subtracted without a lower bound here. Update restores it at one point per
        // second.
        energy -= amount;
        gui.SendMessage("updateEnergy", energy, SendMessageOptions.DontRequireReceiver);
        BroadcastMessage("energyAmount", energy, SendMessageOptions.DontRequireReceiver);
    }

    public void returnEnergy()
    {
        // Reports the current energy to the other components on this object through the
        // powerWithEnergy message.
        SendMessage("powerWithEnergy", energy, SendMessageOptions.DontRequireReceiver);
    }

    /// <summary>
    /// Runs the death sequence only when the mine flag is true, on either the client or the server.
    /// </summary>
    [RPC]
    public void networkDeath(bool mine)
    {
        if (mine && Network.isClient)
        {
            StartCoroutine(doDeath());
        }
        if (mine && Network.isServer)
        {
            StartCoroutine(doDeath());
        }
    }

    public IEnumerator doDeath()
    {
        // Within the first five seconds of Time.time, a death is not processed and the player is
        // teleported instead, as in the else branch below.
        if (getTime > 5)
        {
            if (isDead == false)
            {
                // isDead stops Update's timers and blocks a second death sequence until the
                // essence revive clears it.
                isDead = true;

                GameObject getGUI = GameObject.Find("GUI");
                getGUI.BroadcastMessage("playerDied", SendMessageOptions.DontRequireReceiver);

                GameObject getGen = GameObject.Find("Generators");
                if (getGen != null)
                {
                    getGen.BroadcastMessage("saveTerrainData", false, SendMessageOptions.DontRequireReceiver);
                }

                int checkMode = PlayerPrefs.GetInt("gameMode" + saveNum);
                GetComponent<AudioSource>().PlayOneShot(deathSound);
                // Permanent death applies when there is no life essence left or a reincarnation
                // type is already set. Otherwise the else branch spends an essence to revive.
                if (PlayerPrefs.GetInt("lifeEssence" + saveNum) < 1 || PlayerPrefs.GetInt("reincarnationType" + saveNum) != 0)
                {
                    if (Network.isServer == false && Network.isClient == false)
                    {
                        GameObject music = GameObject.Find("Music");
                        music.SendMessage("musicFade");
                    }

                    //Find the farthest baby deer and set dying player prefs to relevant information.
                    GameObject[] babies = GameObject.FindGameObjectsWithTag("Friendly");
                    // xDist starts at 0, so only baby deer at an x position greater than 0 can be
                    // chosen. The one with the largest x wins.
                    float xDist = 0;
                    GameObject furthestBaby = null;

                    for (int i = 0; i < babies.Length; i++)
                    {
                        if (babies[i].name == "babyDeer")
                        {
                            if (babies[i].transform.position.x > xDist)
                            {
                                xDist = babies[i].transform.position.x;
                                furthestBaby = babies[i];
                            }
                        }
                    }

                    BroadcastMessage("died", SendMessageOptions.DontRequireReceiver);
                    // Stats and deer type are written back to their starting values before the
                    // outcome is chosen. The branches below may overwrite deerType again.
                    PlayerPrefs.SetInt("deerType" + saveNum, 0);
                    PlayerPrefs.SetInt("health" + saveNum, 10);
                    PlayerPrefs.SetFloat("hunger" + saveNum, 10);
                    PlayerPrefs.SetFloat("energy" + saveNum, 10);
                    PlayerPrefs.SetInt("experience" + saveNum, 0);

                    GameObject fader = GameObject.Find("GUI/Fader");



                    if (Network.isServer == false && Network.isClient == false)
                    {

                        if (furthestBaby != null)
                        {
                            // With a baby present, mode 0 and mode 1 both send setBlock to it and,
                            // after the end of the frame, store its babyType as the new deerType.
                            // They differ only in the fade message they send.
                            if (checkMode == 0)
                            {
                                furthestBaby.BroadcastMessage("setBlock", SendMessageOptions.DontRequireReceiver);
                                yield return new WaitForEndOfFrame();
                                PlayerPrefs.SetInt("deerType" + saveNum, PlayerPrefs.GetInt("babyType" + saveNum));
                                fader.SendMessage("doFade", SendMessageOptions.DontRequireReceiver);
                            }
                            if (checkMode == 1)
                            {
                                PlayerPrefs.SetInt("deerType" + saveNum, 0);
                                furthestBaby.BroadcastMessage("setBlock", SendMessageOptions.DontRequireReceiver);
                                yield return new WaitForEndOfFrame();
                                PlayerPrefs.SetInt("deerType" + saveNum, PlayerPrefs.GetInt("babyType" + saveNum));
                                fader.SendMessage("deerReturnFade", SendMessageOptions.DontRequireReceiver);

                            }
                        }
                        else
                        {
                            float darkKarma = PlayerPrefs.GetFloat("darkKarma" + saveNum);
                            float lightKarma = PlayerPrefs.GetFloat("lightKarma" + saveNum);

                            // Gives the dark share of total karma, where 1 is all dark and 0 is
                            // all light. Each 0.001 keeps the denominator nonzero when both are 0.
                            // Example: dark 1, light 5 gives 1.001 / 6.003, about 0.167, which is
                            // the light outcome. Both 0 gives 0.5, the middle outcome.
                            float karmaDif = (darkKarma + 0.001f) / (darkKarma + 0.001f + lightKarma + 0.001f);
                            // 1 is dark, 0 is light.
                            if (karmaDif < 0.25f)
                            {
                                // The light outcome copies darkKarma into lightKarma, fades and
                                // ends the coroutine. This skips the enabled = false at the end of
                                // the offline branch.
                                PlayerPrefs.SetFloat("lightKarma" + saveNum, PlayerPrefs.GetFloat("darkKarma" + saveNum));
                                fader.SendMessage("doFade", SendMessageOptions.DontRequireReceiver);

                                yield break;
                            }
                            else if (karmaDif > 0.75f)
                            {
                                // Mostly dark karma with a recorded last kill and no reincarnation
                                // type yet stores that kill as the reincarnation type and plays
                                // the punish fade.
                                if (PlayerPrefs.GetInt("lastKill" + saveNum) != 0)
                                {
                                    if (PlayerPrefs.GetInt("reincarnationType" + saveNum) == 0)
                                    {
                                        PlayerPrefs.SetInt("reincarnationType" + saveNum, PlayerPrefs.GetInt("lastKill" + saveNum));
                                        fader.SendMessage("doPunishFade", SendMessageOptions.DontRequireReceiver);

                                    }
                                    else if (checkMode == 0)
                                    {

                                        fader.SendMessage("doDeleteFade", SendMessageOptions.DontRequireReceiver);
                                        // Mode 0 outcomes set playerBlock to -1 along with the
                                        // delete fade. Mode 1 outcomes use deerReturnFade instead.
                                        PlayerPrefs.SetInt("playerBlock" + saveNum, -1);

                                    }
                                    else
                                    {

                                        fader.SendMessage("deerReturnFade", SendMessageOptions.DontRequireReceiver);
                                    }
                                }
                                else if (checkMode == 0)
                                {
                                    fader.SendMessage("doDeleteFade", SendMessageOptions.DontRequireReceiver);
                                    PlayerPrefs.SetInt("playerBlock" + saveNum, -1);
                                }
                                else
                                {

                                    fader.SendMessage("deerReturnFade", SendMessageOptions.DontRequireReceiver);
                                }

                            }
                            else if (checkMode == 0)
                            {
                                fader.SendMessage("doDeleteFade", SendMessageOptions.DontRequireReceiver);
                                PlayerPrefs.SetInt("playerBlock" + saveNum, -1);
                            }
                            else
                            {

                                fader.SendMessage("deerReturnFade", SendMessageOptions.DontRequireReceiver);
                            }
                        }

                        // Offline, the component stops updating after any non-light outcome while
                        // the fader takes over.
                        enabled = false;

                    }
                    else
                    {
                        if (GetComponent<NetworkView>().isMine)
                        {
                            // A networked owner zeroes every bar and releases the GUI target.
                            // After three seconds it shows the spectating text, stores a distance
                            // 20 units ahead of its x, spawns the death particle for all peers and
                            // destroys itself across the network.
                            health = 0;
                            hunger = 0;
                            energy = 0;

                            gui.SendMessage("updateHealth", health, SendMessageOptions.DontRequireReceiver);
                            gui.SendMessage("updateHunger", hunger, SendMessageOptions.DontRequireReceiver);
                            gui.SendMessage("updateEnergy", energy, SendMessageOptions.DontRequireReceiver);

                            gui.SendMessage("loseTarget", SendMessageOptions.DontRequireReceiver);
                            yield return new WaitForSeconds(3);

                            GameObject spec = GameObject.Find("multiplayerGUI/spectating");

                            if (spec != null)
                            {
                                spec.GetComponent<GUIText>().enabled = true;
                            }

                            GameObject tutBox = GameObject.Find("tutorialBox");
                            if (tutBox != null)
                            {
                                tutBox.SendMessage("setTutorial", new Vector2(12, 1), SendMessageOptions.DontRequireReceiver);
                            }
                            PlayerPrefs.SetFloat("playerDistance", transform.position.x + 20);
                            Network.Instantiate(deathParticle, transform.position, Quaternion.Euler(0, 0, 0), 0);
                            Network.Destroy(gameObject);
                        }
                    }
                }
                else
                {
                    // The essence revive runs offline or for the owning peer. Its waits add up to
                    // 4.5 seconds, during which damage is blocked and the tag is dead.
                    if ((Network.isServer == false && Network.isClient == false) || GetComponent<NetworkView>().isMine)
                    {
                        canGetHurt = false;
                        string oldTag = transform.tag;
                        transform.tag = "dead";
                        BroadcastMessage("fakeDeath", SendMessageOptions.DontRequireReceiver);
                        if (essenceFader == null)
                        {
                            essenceFader = GameObject.Find("GUI/essenceFader").GetComponent<GUITexture>();
                        }
                        essenceFader.SendMessage("fadeIn", SendMessageOptions.DontRequireReceiver);
                        yield return new WaitForSeconds(2);
                        // The spikes flag comes from OnTriggerStay. A player revived inside spikes
                        // is teleported out.
                        if (inSpikes)
                        {
                            BroadcastMessage("teleport", SendMessageOptions.DontRequireReceiver);
                        }
                        BroadcastMessage("showHead", SendMessageOptions.DontRequireReceiver);
                        // Health and hunger are restored to 10. Energy and experience are left
                        // unchanged.
                        health = 10;
                        hunger = 10;
                        hungerCounter = 0;
                        gui.SendMessage("updateHunger", hunger, SendMessageOptions.DontRequireReceiver);
                        //Use up one essence
                        int essenceAmount = PlayerPrefs.GetInt("lifeEssence" + saveNum);
                        // The stored essence count drops by one, and the skull object refreshes
                        // its displayed amount.
                        PlayerPrefs.SetInt("lifeEssence" + saveNum, essenceAmount - 1);
                        GameObject skull = GameObject.Find("deerskull(Clone)");
                        skull.SendMessage("updateAmount", SendMessageOptions.DontRequireReceiver);
                        yield return new WaitForSeconds(1);
                        essenceFader.SendMessage("fadeOut", SendMessageOptions.DontRequireReceiver);
                        yield return new WaitForSeconds(1.5f);
                        BroadcastMessage("resumeLife", SendMessageOptions.DontRequireReceiver);
                        PlayerPrefs.SetInt("killedInSpikes" + saveNum, 0);
                        // The saved tag is restored before damage is allowed again, and isDead is
                        // cleared so Update resumes.
                        transform.tag = oldTag;
                        canGetHurt = true;
                        isDead = false;
                        gui.SendMessage("updateHealth", health, SendMessageOptions.DontRequireReceiver);

                    }
                }
            }
        }
        else
        {
            //If player falls in spikes, respawns right before they died.
            BroadcastMessage("teleport", SendMessageOptions.DontRequireReceiver);
            // The early-death path clears the spikes-death flag after teleporting.
            PlayerPrefs.SetInt("killedInSpikes" + saveNum, 0);

        }
    }



    public void gotFood(int amount)
    {
        // Food is capped at 10 hunger. Resetting hungerCounter gives a full 12 seconds before the
        // next decay.
        hunger += amount;
        if (hunger > 10)
        {
            hunger = 10;
        }
        hungerCounter = 0;
        if (Network.isServer || Network.isClient)
        {

            if (GetComponent<NetworkView>().isMine)
            {
                gui.SendMessage("updateHunger", hunger, SendMessageOptions.DontRequireReceiver);

            }
        }
        else
        {
            gui.SendMessage("updateHunger", hunger, SendMessageOptions.DontRequireReceiver);
        }
        BroadcastMessage("eatAnimation", SendMessageOptions.DontRequireReceiver);
    }

    public void gotExp(int amount)
    {
        experience += amount;
        gui.SendMessage("updateExp", experience, SendMessageOptions.DontRequireReceiver);
        PlayerPrefs.SetInt("experience" + saveNum, experience);
        // The growth threshold is 100 times the stored deer type plus one. Example: stored type 1
        // needs 200 experience. Growth is allowed while that incremented type is below 5, or below
        // 6 once gameFinished is 1.
        int deerType = PlayerPrefs.GetInt("deerType" + saveNum);
        deerType += 1;

        int gameFinished = PlayerPrefs.GetInt("gameFinished" + saveNum);


        if ((experience >= 100 * deerType && deerType < 5) || (experience >= 100 * deerType && deerType < 6 && gameFinished == 1))
        {
            BroadcastMessage("growUp", SendMessageOptions.DontRequireReceiver);
            // Experience returns to 0 in memory after growing.
            experience = 0;
        }
    }


    public void gotHealth(int amount)
    {
        // Healing is clamped at 10. The GUI is refreshed only for the local owner or offline.
        health += amount;
        if (health > 10)
        {
            health = 10;
        }
        if (GetComponent<NetworkView>().isMine || (Network.isServer == false && Network.isClient == false))
        {
            gui.SendMessage("updateHealth", health, SendMessageOptions.DontRequireReceiver);
        }
    }


    public void OnTriggerStay(Collider other)
    {
        //When you're in spikes and they begin to move, you're teleported to the top of the screen. This gets you back to where you were.
        if (other.tag == "spikes")
        {
            // Set each physics step while touching an object tagged spikes and cleared on exit.
            // doDeath's essence revive reads it to decide whether to teleport.
            inSpikes = true;
        }
    }
    public void OnTriggerExit(Collider other)
    {
        if (other.tag == "spikes")
        {
            inSpikes = false;
        }
    }

    public IEnumerator attack()
    {
        // Used by every attack action. For 0.3 seconds OnDamage ignores all hits.
        isAttacking = true;
        yield return new WaitForSeconds(.3f);
        isAttacking = false;
    }

    public void usedHoneycomb()
    {
        // Starting the effect again resets its 30 second timer rather than adding to it.
        healthRegening = true;
        regenCounter = 0;
    }

    public void usedHazel()
    {
        usingHazel = true;
        hazelCounter = 0;
    }

    public void usedPinecone()
    {
        highDefense = true;
        defenseCounter = 0;
    }

    public void savePassiveGame()
    {
        int checkMode = PlayerPrefs.GetInt("gameMode" + saveNum);

        // Only in game mode 1 does this copy the current player position and block into the save
        // keys, show the saved fade and save terrain data. Other modes do nothing.
        if (checkMode == 1)
        {
            PlayerPrefs.SetFloat("saveX" + saveNum, PlayerPrefs.GetFloat("playerX" + saveNum));
            PlayerPrefs.SetFloat("saveY" + saveNum, PlayerPrefs.GetFloat("playerY" + saveNum));
            PlayerPrefs.SetInt("saveBlock" + saveNum, PlayerPrefs.GetInt("playerBlock" + saveNum));
            GameObject showFade = GameObject.Find("GUI");
            showFade.BroadcastMessage("savedGameFade", SendMessageOptions.DontRequireReceiver);


            GameObject saveTerrain = GameObject.Find("Generators");

            saveTerrain.BroadcastMessage("saveTerrainData", true, SendMessageOptions.DontRequireReceiver);
        }
    }

    /// <summary>
    /// Blocks damage for 15 seconds. Other code that sets canGetHurt in that time, such as
    /// resetHurt, can end the protection early.
    /// </summary>
    public IEnumerator stopAnimalPlayer()
    {
        canGetHurt = false;
        yield return new WaitForSeconds(15);
        canGetHurt = true;
    }
}
