/*
 * Turns item and power uses into in-game effects for the local player. checkAssignType gets a
 * Vector2 whose y picks the action. Values 2 to 19 use an inventory item: they spawn a prefab from
 * items or send messages to this object and the GUI object, then ask the GUI to subtract the item.
 * Values above 100 store the request and ask for the current energy, and powerWithEnergy runs the
 * power from powers only if that energy covers its cost. Start reads the save slot, restores the
 * essence skull and unlocks control after 4.25 seconds; fakeDeath and resumeLife toggle the same
 * flag.
 */
using UnityEngine;

[System.Serializable]
public class playerPowers : UnityEngine.MonoBehaviour
{
    /// <summary>
    /// Item prefabs, indexed by item type minus one: type 9 reads entry 8, and the essence skull at
    /// type 16 is entry 15, the same entry Start uses.
    /// </summary>
    public GameObject[] items;
    /// <summary>
    /// Power prefabs, indexed by power type minus 101, so type 101 is entry 0 and type 110 is entry
    /// 9; entries 3, 5 and 7 are also used directly by doFireshield, doLight and doTeleport.
    /// </summary>
    public GameObject[] powers;
    public AudioClip turnipSound;
    /// <summary>
    /// GUI object found by name in Start; buff and item-count messages are broadcast to it, so it
    /// must exist before any item is used.
    /// </summary>
    private GameObject inv;
    private CharacterController controller;
    /// <summary>
    /// Last power request from checkAssignType, kept so powerWithEnergy knows which power the
    /// energy reply is for.
    /// </summary>
    private Vector2 powerInfo;
    
    /// <summary>
    /// Skull tied to life essence; created in Start or applyEssence, and it must be non-null when
    /// showHead runs.
    /// </summary>
    private GameObject deathSkull;
    /// <summary>
    /// Gate for checkAssignType: false until the start delay ends, and false again between
    /// fakeDeath and resumeLife.
    /// </summary>
    private bool canControl;
    /// <summary>
    /// Save slot number appended to the per-save PlayerPrefs keys.
    /// </summary>
    private int saveNum;
    /// <summary>
    /// Cleared on a networked copy owned by another peer so that Start skips all setup.
    /// </summary>
    private bool canCheck = true;

    public virtual System.Collections.IEnumerator Start()
    {
        // In networked play, a copy this peer doesn't own disables itself; canControl then stays
        // false, so it never acts on item or power requests.
        if (UnityEngine.Network.isServer || UnityEngine.Network.isClient)
        {
            if (!this.GetComponent<NetworkView>().isMine)
            {
                this.canCheck = false;
                this.enabled = false;
            }
        }
        if (this.canCheck)
        {
            this.saveNum = PlayerPrefs.GetInt("saveNum");
            this.inv = UnityEngine.GameObject.Find("GUI");
            this.controller = ((CharacterController) this.GetComponent(typeof(CharacterController)));
            //spawn deathskull if you have essence
            if (PlayerPrefs.GetInt("lifeEssence" + this.saveNum) > 0)
            {
                UnityEngine.MonoBehaviour.print("ESSENCE WAS CHECKED FROM: " + this.gameObject.name);
                GameObject tempSkull = (GameObject) UnityEngine.Object.Instantiate(this.items[(15)], new UnityEngine.Vector3(.5f,.3f,(0)), UnityEngine.Quaternion.Euler((0), (0), (0)));
                tempSkull.SendMessage("quickMove", SendMessageOptions.DontRequireReceiver);
                this.deathSkull = tempSkull;
            }
            //this is all the time in falling from sky
            yield return new WaitForSeconds(4.25f);
            // Control unlocks only when the coroutine resumes, so requests made during the first
            // 4.25 seconds are dropped.
            this.canControl = true;
        }
    }
    
    /// <summary>
    /// Dispatches on info.y. Each value matches at most one branch, and unlisted values such as 1
    /// or 20 to 100 do nothing. Power requests above 100 only store info and ask for energy, so no
    /// power runs until powerWithEnergy is called.
    /// </summary>
    public virtual void  checkAssignType( UnityEngine.Vector2 info  )
    {
        if (this.canControl)
        {
            if (info.y == 2)
            {
                this.doLuck(info);
            }
            if (info.y == 3)
            {
                this.doCoffeebean(info);
            }
            if (info.y == 4)
            {
                this.doFeather(info);
            }
            if (info.y == 5)
            {
                this.doHoneycomb(info);
            }
            if (info.y == 6)
            {
                this.doLotus(info);
            }
            if (info.y == 7)
            {
                this.doPinecone(info);
            }
            if (info.y == 8)
            {
                this.doBeehive(info);
            }
            // Types 9, 10 and 15 share the plain spawn at the player's position, which uses items
            // entries 8, 9 and 14.
            if ((info.y == 9) || (info.y == 10))
            {
                this.spawnItem(info);
            }
            if (info.y == 11)
            {
                this.doWitchHazel(info);
            }
            if (info.y == 12)
            {
                this.spawnFalcon(info);
            }
            if (info.y == 13)
            {
                this.spawnTortoise(info);
            }
            if (info.y == 14)
            {
                this.doWings(info);
            }
            if (info.y == 15)
            {
                this.spawnItem(info);
            }
            if (info.y == 16)
            {
                this.doEssence(info);
            }
            if (info.y == 17)
            {
                this.doMoonflower(info);
            }
            if (info.y == 18)
            {
                this.doVenom(info);
            }
            if (info.y == 19)
            {
                this.doTurnip(info);
            }
            if (info.y > 100)
            {
                // powerInfo must be stored before checkEnergy, because SendMessage runs its
                // receivers at once and any reply to returnEnergy reads it.
                this.powerInfo = info;
                this.checkEnergy();
            }
        }
    }

    /// <summary>
    /// Asks components on this object for the current energy; if none handles returnEnergy, nothing
    /// answers and the power is not used.
    /// </summary>
    public virtual void  checkEnergy()
    {
        this.SendMessage("returnEnergy", SendMessageOptions.DontRequireReceiver);
    }

    /// <summary>
    /// Runs the stored power only when energyAmount reaches its cost, and each threshold equals the
    /// amount later passed to updateEnergy. Example: power 105 with 6.5 energy fails the 7 check
    /// and does nothing; with 7 it calls doLightning, which charges 7 if the player is grounded.
    /// powerInfo persists, so a later call with no new request repeats the same power type.
    /// </summary>
    public virtual void  powerWithEnergy( System.Single energyAmount  )
    {
        if ((this.powerInfo.y == 101) && !(energyAmount < 3f))
        {
            this.doFireball(this.powerInfo);
        }
        if ((this.powerInfo.y == 102) && !(energyAmount < 5f))
        {
            this.doIceball(this.powerInfo);
        }
        if ((this.powerInfo.y == 103) && !(energyAmount < 6f))
        {
            this.doHail(this.powerInfo);
        }
        if ((this.powerInfo.y == 104) && !(energyAmount < 6f))
        {
            // Networked fireshield goes through an RPC to every peer so each shows the shield;
            // doFireshield itself charges energy only on the owner.
            if (UnityEngine.Network.isServer || UnityEngine.Network.isClient)
            {
                this.GetComponent<NetworkView>().RPC("doFireshield", RPCMode.All);
            }
            else
            {
                this.doFireshield();
            }
        }
        if ((this.powerInfo.y == 105) && !(energyAmount < 7f))
        {
            this.doLightning(this.powerInfo);
        }
        if ((this.powerInfo.y == 106) && !(energyAmount < 2f))
        {
            this.doLight(this.powerInfo);
        }
        if ((this.powerInfo.y == 107) && !(energyAmount < 3f))
        {
            this.doVineGrow(this.powerInfo);
        }
        if ((this.powerInfo.y == 108) && !(energyAmount < 4f))
        {
            this.doTeleport(this.powerInfo);
        }
        if ((this.powerInfo.y == 109) && !(energyAmount < 10f))
        {
            this.doDivine(this.powerInfo);
        }
        if ((this.powerInfo.y == 110) && !(energyAmount < 7f))
        {
            this.doTame(this.powerInfo);
        }
    }

    /// <summary>
    /// Spawns at the player, parents the new object, then adds a fixed offset to its local
    /// position; because parenting keeps the world position, the offset works in the player's local
    /// space and mirrors when localScale.x is negative.
    /// </summary>
    public virtual void  doFireball( UnityEngine.Vector2 info  )
    {
        UnityEngine.GameObject fbTemp = null;
        if (UnityEngine.Network.isServer || UnityEngine.Network.isClient)
        {
            fbTemp = (GameObject) UnityEngine.Network.Instantiate(this.powers[(int)(info.y - 101)], this.transform.position, UnityEngine.Quaternion.Euler((0), (0), (0)), (0));
        }
        else
        {
            fbTemp = (GameObject) UnityEngine.Object.Instantiate(this.powers[(int)(info.y - 101)], this.transform.position, UnityEngine.Quaternion.Euler((0), (0), (0)));
        }
        fbTemp.transform.parent = this.transform;
        fbTemp.transform.localPosition = fbTemp.transform.localPosition + new UnityEngine.Vector3(.18f, .58f, .3f);
        this.updateEnergy(3);
    }

    /// <summary>
    /// Same steps as doFireball, with the iceball prefab at entry 1 and a cost of 5.
    /// </summary>
    public virtual void  doIceball( UnityEngine.Vector2 info  )
    {
        UnityEngine.GameObject fbTemp = null;
        if (UnityEngine.Network.isServer || UnityEngine.Network.isClient)
        {
            fbTemp = (GameObject) UnityEngine.Network.Instantiate(this.powers[(int)(info.y - 101)], this.transform.position, UnityEngine.Quaternion.Euler((0), (0), (0)), (0));
        }
        else
        {
            fbTemp = (GameObject) UnityEngine.Object.Instantiate(this.powers[(int)(info.y - 101)], this.transform.position, UnityEngine.Quaternion.Euler((0), (0), (0)));
        }
        fbTemp.transform.parent = this.transform;
        fbTemp.transform.localPosition = fbTemp.transform.localPosition + new UnityEngine.Vector3(.18f, .58f, .3f);
        this.updateEnergy(5);
    }

    /// <summary>
    /// Grows a vine platform one unit below the player, only when grounded and the downward ray
    /// hits something closer than 3 units that is not a vine platform; energy is charged only when
    /// it spawns.
    /// </summary>
    public virtual void  doVineGrow( UnityEngine.Vector2 info  )
    {
        if (this.controller.isGrounded)
        {
            //check beneath to see so you don't get 2 on top of each other
            RaycastHit rh = new RaycastHit();
            if (UnityEngine.Physics.Raycast(this.transform.position, - this.transform.up, out rh))
            {
                UnityEngine.MonoBehaviour.print("VINE DIST: " + rh.distance);
                // Matches by name, so only objects named exactly vineplatform(Clone), the name
                // Unity gives instantiated copies, are rejected; a hit 3 or more units down also
                // blocks the spawn.
                if (((rh.transform.name != "vineplatform(Clone)") && !(rh.distance >= 3)))
                {
                    if (UnityEngine.Network.isServer || UnityEngine.Network.isClient)
                    {
                        UnityEngine.Network.Instantiate(this.powers[(int)(info.y - 101)], this.transform.position - new UnityEngine.Vector3((0), (1), (0)), UnityEngine.Quaternion.Euler((0), (0), (0)), (0));
                    }
                    else
                    {
                        UnityEngine.Object.Instantiate(this.powers[(int)(info.y - 101)], this.transform.position - new UnityEngine.Vector3((0), (1), (0)), UnityEngine.Quaternion.Euler((0), (0), (0)));
                    }
                    this.updateEnergy(3);
                }
            }
        }
    }

    /// <summary>
    /// Triggers teleport with no grounded check: networked play sends an RPC through the
    /// NetworkView on powers entry 7 (type 108 minus 101), offline play broadcasts to this object
    /// and its children, and 4 energy is charged either way.
    /// </summary>
    public virtual void  doTeleport( UnityEngine.Vector2 info  )
    {
        if (UnityEngine.Network.isServer || UnityEngine.Network.isClient)
        {
            this.powers[7].GetComponent<NetworkView>().RPC("teleport", RPCMode.All);
        }
        else
        {
            this.BroadcastMessage("teleport", SendMessageOptions.DontRequireReceiver);
        }
        this.updateEnergy(4);
    }

    /// <summary>
    /// Marked as an RPC so powerWithEnergy can run it on all peers; each peer that receives it
    /// activates powers entry 3.
    /// </summary>
    [RPC]
    public virtual void  doFireshield()
    {
        this.powers[3].transform.gameObject.SetActive(true);
        // Only the owner charges the 6 energy, so an RPC that reaches all peers pays the cost
        // once.
        if (UnityEngine.Network.isServer || UnityEngine.Network.isClient)
        {
            if (this.GetComponent<NetworkView>().isMine)
            {
                this.updateEnergy(6);
            }
        }
        else
        {
            this.updateEnergy(6);
        }
    }

    /// <summary>
    /// Needs the player grounded. The bolt spawns 5 units above the player, then moves 6 units
    /// along x toward the side given by the sign of localScale.x: from x 10 facing right it lands
    /// at x 16, facing left at x 4.
    /// </summary>
    public virtual void  doLightning( UnityEngine.Vector2 info  )
    {
        if (this.controller.isGrounded)
        {
            UnityEngine.GameObject ltemp = null;
            if (UnityEngine.Network.isServer || UnityEngine.Network.isClient)
            {
                ltemp = (GameObject) UnityEngine.Network.Instantiate(this.powers[(int)(info.y - 101)], this.transform.position + new UnityEngine.Vector3((0), (5), (0)), UnityEngine.Quaternion.Euler((0), (0), (0)), (0));
            }
            else
            {
                ltemp = (GameObject) UnityEngine.Object.Instantiate(this.powers[(int)(info.y - 101)], this.transform.position + new UnityEngine.Vector3((0), (5), (0)), UnityEngine.Quaternion.Euler((0), (0), (0)));
            }
            //right or left
            Vector3 lpos = ltemp.transform.position;
            if (this.transform.localScale.x > 0)
            {
                lpos.x = lpos.x + 6;
            }
            else
            {
                lpos.x = lpos.x - 6;
            }
            ltemp.transform.position = lpos;
            this.updateEnergy(7);
        }
    }

    /// <summary>
    /// Grounded only; spawns the tame prefab (entry 9) as a child at local z -2 so it follows the
    /// player, then charges 7.
    /// </summary>
    public virtual void  doTame( UnityEngine.Vector2 info  )
    {
        if (this.controller.isGrounded)
        {
            UnityEngine.GameObject ourCover = null;
            if (UnityEngine.Network.isServer || UnityEngine.Network.isClient)
            {
                ourCover = (GameObject) UnityEngine.Network.Instantiate(this.powers[(int)(info.y - 101)], this.transform.position, UnityEngine.Quaternion.Euler((0), (0), (0)), (0));
            }
            else
            {
                ourCover = (GameObject) UnityEngine.Object.Instantiate(this.powers[(int)(info.y - 101)], this.transform.position, UnityEngine.Quaternion.Euler((0), (0), (0)));
            }
            ourCover.transform.parent = this.transform;
            ourCover.transform.localPosition = new UnityEngine.Vector3((0), (0), (-2));
            this.updateEnergy(7);
        }
    }

    /// <summary>
    /// Works like doTeleport but for light: networked play uses the NetworkView on powers entry 5
    /// (type 106), and the cost is 2.
    /// </summary>
    public virtual void  doLight( UnityEngine.Vector2 info  )
    {
        if (UnityEngine.Network.isServer || UnityEngine.Network.isClient)
        {
            this.powers[5].GetComponent<NetworkView>().RPC("usedLight", RPCMode.All);
        }
        else
        {
            this.BroadcastMessage("usedLight", SendMessageOptions.DontRequireReceiver);
        }
        this.updateEnergy(2);
    }

    /// <summary>
    /// Grounded only; drops the hail prefab 10.5 units above the player, rotated 90 degrees on x
    /// and 180 on y, then charges 6. It is not parented, so it stays where it spawned.
    /// </summary>
    public virtual void  doHail( UnityEngine.Vector2 info  )
    {
        if (this.controller.isGrounded)
        {
            if (UnityEngine.Network.isServer || UnityEngine.Network.isClient)
            {
                UnityEngine.Network.Instantiate(this.powers[(int)(info.y - 101)], this.transform.position + new UnityEngine.Vector3((0), (10.5f), (0)), UnityEngine.Quaternion.Euler((90), (180), (0)), (0));
            }
            else
            {
                UnityEngine.Object.Instantiate(this.powers[(int)(info.y - 101)], this.transform.position + new UnityEngine.Vector3((0), (10.5f), (0)), UnityEngine.Quaternion.Euler((90), (180), (0)));
            }
            this.updateEnergy(6);
        }
    }

    /// <summary>
    /// Grounded only; attaches the divine prefab at local z -2, restores 10 health through a
    /// gotHealth broadcast and charges 10, the highest cost.
    /// </summary>
    public virtual void  doDivine( UnityEngine.Vector2 info  )
    {
        if (this.controller.isGrounded)
        {
            UnityEngine.GameObject ltemp = null;
            if (UnityEngine.Network.isServer || UnityEngine.Network.isClient)
            {
                ltemp = (GameObject) UnityEngine.Network.Instantiate(this.powers[(int)(info.y - 101)], this.transform.position, UnityEngine.Quaternion.Euler((0), (0), (0)), (0));
            }
            else
            {
                ltemp = (GameObject) UnityEngine.Object.Instantiate(this.powers[(int)(info.y - 101)], this.transform.position, UnityEngine.Quaternion.Euler((0), (0), (0)));
            }
            ltemp.transform.parent = this.transform;
            ltemp.transform.localPosition = new UnityEngine.Vector3((0), (0), (-2));
            this.BroadcastMessage("gotHealth", 10, SendMessageOptions.DontRequireReceiver);
            this.updateEnergy(10);
        }
    }

    /// <summary>
    /// Reports an energy cost as doEnergy to this object and its children; each power passes the
    /// same number it was checked against.
    /// </summary>
    public virtual void  updateEnergy( System.Single amount  )
    {
        this.BroadcastMessage("doEnergy", amount, SendMessageOptions.DontRequireReceiver);
    }

    /// <summary>
    /// Plain item spawn at the player's position, only when grounded; the item is subtracted only
    /// when it spawned, so a use in midair keeps the item.
    /// </summary>
    public virtual void  spawnItem( UnityEngine.Vector2 info  )
    {
        if (this.controller.isGrounded)
        {
            if (UnityEngine.Network.isServer || UnityEngine.Network.isClient)
            {
                UnityEngine.Network.Instantiate(this.items[(int)(info.y - 1)], this.transform.position, UnityEngine.Quaternion.Euler((0), (0), (0)), (0));
            }
            else
            {
                UnityEngine.Object.Instantiate(this.items[(int)(info.y - 1)], this.transform.position, UnityEngine.Quaternion.Euler((0), (0), (0)));
            }
            this.updateItem(info);
        }
    }

    /// <summary>
    /// Grounded only; spawns one unit above the player, then shifts it along x using a ray cast
    /// from the player toward the side it faces.
    /// </summary>
    public virtual void  spawnTortoise( UnityEngine.Vector2 info  )
    {
        if (this.controller.isGrounded)
        {
            GameObject tempGrow = null;
            if (UnityEngine.Network.isServer || UnityEngine.Network.isClient)
            {
                tempGrow = (GameObject) UnityEngine.Network.Instantiate(this.items[(int)(info.y - 1)], this.transform.position + new UnityEngine.Vector3((0), (1), (0)), UnityEngine.Quaternion.Euler((0), (0), (0)), (0));
            }
            else
            {
                tempGrow = (GameObject) UnityEngine.Object.Instantiate(this.items[(int)(info.y - 1)], this.transform.position + new UnityEngine.Vector3((0), (1), (0)), UnityEngine.Quaternion.Euler((0), (0), (0)));
            }
            float dist = 0;
            Vector3 growPos;
            //which direction
            if (this.transform.localScale.x > 0)
            {
                RaycastHit rh = new RaycastHit();
                // A hit at 5 or more places it 4 ahead, a hit at 2 or less places it 1.5 behind,
                // and otherwise it lands 2 short of the hit: a distance of 3.5 gives 1.5. With no
                // hit, dist stays 0 and it stays above the player.
                if (UnityEngine.Physics.Raycast(this.transform.position, this.transform.right, out rh))
                {
                    dist = rh.distance;
                    if (dist >= 5)
                    {
                        dist = 4;
                    }
                    else
                    {
                        if (dist <= 2)
                        {
                            dist = -1.5f;
                        }
                        else
                        {
                            dist = dist - 2;
                        }
                    }   
                }
                growPos = tempGrow.transform.position;
                growPos.x = growPos.x + dist;
                tempGrow.transform.position = growPos;
            }
            else
            {
                RaycastHit rh = new RaycastHit();
                if (UnityEngine.Physics.Raycast(this.transform.position, - this.transform.right, out rh))
                {
                    dist = rh.distance;
                    if (dist >= 5)
                    {
                        dist = 4;
                    }
                    else
                    {
                        if (dist <= 2)
                        {
                            dist = -1.5f;
                        }
                        else
                        {
                            dist = dist - 2;
                        }
                    }
                }
                growPos = tempGrow.transform.position;
                // Facing left subtracts, so the same distances mirror to the other side.
                growPos.x = growPos.x - dist;
                tempGrow.transform.position = growPos;
            }
            this.updateItem(info);
        }
    }

    /// <summary>
    /// Same placement rules as spawnTortoise, but the falcon spawns 0.33 below the player and
    /// counts toward the falconer achievement before the item is subtracted.
    /// </summary>
    public virtual void  spawnFalcon( UnityEngine.Vector2 info  )
    {
        if (this.controller.isGrounded)
        {
            GameObject tempFeather = null;
            if (UnityEngine.Network.isServer || UnityEngine.Network.isClient)
            {
                tempFeather = (GameObject) UnityEngine.Network.Instantiate(this.items[(int)(info.y - 1)], this.transform.position + new UnityEngine.Vector3((0), (-.33f), (0)), UnityEngine.Quaternion.Euler((0), (0), (0)), (0));
            }
            else
            {
                tempFeather = (GameObject) UnityEngine.Object.Instantiate(this.items[(int)(info.y - 1)], this.transform.position + new UnityEngine.Vector3((0), (-.33f), (0)), UnityEngine.Quaternion.Euler((0), (0), (0)));
            }
            float dist = 0;
            Vector3 featherPos;
            //which direction
            if (this.transform.localScale.x > 0)
            {
                RaycastHit rh = new RaycastHit();
                if (UnityEngine.Physics.Raycast(this.transform.position, this.transform.right, out rh))
                {
                    dist = rh.distance;
                    if (dist >= 5)
                    {
                        dist = 4;
                    }
                    else
                    {
                        if (dist <= 2)
                        {
                            dist = -1.5f;
                        }
                        else
                        {
                            dist = dist - 2;
                        }
                    }   
                }
                featherPos = tempFeather.transform.position;
                featherPos.x = featherPos.x + dist;
                tempFeather.transform.position = featherPos;
            }
            else
            {
                RaycastHit rh = new RaycastHit();
                if (UnityEngine.Physics.Raycast(this.transform.position, - this.transform.right, out rh))
                {
                    dist = rh.distance;
                    if (dist >= 5)
                    {
                        dist = 4;
                    }
                    else
                    {
                        if (dist <= 2)
                        {
                            dist = -1.5f;
                        }
                        else
                        {
                            dist = dist - 2;
                        }
                    }
                }
                featherPos = tempFeather.transform.position;
                featherPos.x = featherPos.x - dist;
                tempFeather.transform.position = featherPos;
            }
            this.checkFalconAchieve();
            this.updateItem(info);
        }
    }

    //save falcons for achievement
    public virtual void  checkFalconAchieve()
    {
        // The achievement flag is global, while the falcon count is kept per save slot.
        int gotAchieve = PlayerPrefs.GetInt("falconer");
        //not been acheived
        if (gotAchieve == 0)
        {
            int falkNum = PlayerPrefs.GetInt("falconNumber" + this.saveNum);
            PlayerPrefs.SetInt("falconNumber" + this.saveNum, (falkNum + 1));
            // Fires on the third falcon in a save: counts of 0, 1 and 2 before the call become 1,
            // 2 and 3, and only 3 passes; once the flag is set, counting stops.
            if ((falkNum + 1) >= 3)
            {
                GameObject ourAchieve = UnityEngine.GameObject.Find("achievementManager");
                // The manager is found by name and may be absent; the flag is still set, so the
                // achievement is not sent again.
                if (ourAchieve != null)
                {
                    ourAchieve.SendMessage("completedAchievement", "falconer");
                }
                PlayerPrefs.SetInt("falconer", 1);
            }
        }
    }

    /// <summary>
    /// Buff items share one pattern: a used message to this object and its children, addBuff with
    /// the item type to the GUI object, then item subtraction. None of them need the player
    /// grounded.
    /// </summary>
    public virtual void  doHoneycomb( UnityEngine.Vector2 info  )
    {
        this.BroadcastMessage("usedHoneycomb", SendMessageOptions.DontRequireReceiver);
        this.inv.BroadcastMessage("addBuff", (int)info.y, SendMessageOptions.DontRequireReceiver);
        this.updateItem(info);
    }

    public virtual void  doFeather( UnityEngine.Vector2 info  )
    {
        this.BroadcastMessage("usedFeather", SendMessageOptions.DontRequireReceiver);
        this.inv.BroadcastMessage("addBuff", (int)info.y, SendMessageOptions.DontRequireReceiver);
        this.updateItem(info);
    }

    public virtual void  doCoffeebean( UnityEngine.Vector2 info  )
    {
        this.BroadcastMessage("usedCoffeebean", SendMessageOptions.DontRequireReceiver);
        this.inv.BroadcastMessage("addBuff", (int)info.y, SendMessageOptions.DontRequireReceiver);
        this.updateItem(info);
    }

    public virtual void  doLotus( UnityEngine.Vector2 info  )
    {
        this.BroadcastMessage("usedLotus", SendMessageOptions.DontRequireReceiver);
        this.inv.BroadcastMessage("addBuff", (int)info.y, SendMessageOptions.DontRequireReceiver);
        this.updateItem(info);
    }

    public virtual void  doWitchHazel( UnityEngine.Vector2 info  )
    {
        this.BroadcastMessage("usedHazel", SendMessageOptions.DontRequireReceiver);
        this.inv.BroadcastMessage("addBuff", (int)info.y, SendMessageOptions.DontRequireReceiver);
        this.updateItem(info);
    }

    public virtual void  doLuck( UnityEngine.Vector2 info  )
    {
        this.BroadcastMessage("usedLuck", SendMessageOptions.DontRequireReceiver);
        this.inv.BroadcastMessage("addBuff", (int)info.y, SendMessageOptions.DontRequireReceiver);
        this.updateItem(info);
    }

    /// <summary>
    /// Unlike the other buff items, wings send no addBuff to the GUI.
    /// </summary>
    public virtual void  doWings( UnityEngine.Vector2 info  )
    {
        this.BroadcastMessage("usedWings", SendMessageOptions.DontRequireReceiver);
        this.updateItem(info);
    }

    public virtual void  doPinecone( UnityEngine.Vector2 info  )
    {
        this.BroadcastMessage("usedPinecone", SendMessageOptions.DontRequireReceiver);
        this.inv.BroadcastMessage("addBuff", (int)info.y, SendMessageOptions.DontRequireReceiver);
        this.updateItem(info);
    }

    public virtual void  doVenom( UnityEngine.Vector2 info  )
    {
        this.BroadcastMessage("usedVenom", SendMessageOptions.DontRequireReceiver);
        this.inv.BroadcastMessage("addBuff", (int)info.y, SendMessageOptions.DontRequireReceiver);
        this.updateItem(info);
    }

    /// <summary>
    /// Restores 10 food and plays turnipSound through this object's AudioSource, which must be
    /// present.
    /// </summary>
    public virtual void  doTurnip( UnityEngine.Vector2 info  )
    {
        this.BroadcastMessage("gotFood", 10, SendMessageOptions.DontRequireReceiver);
        this.GetComponent<AudioSource>().PlayOneShot(this.turnipSound);
        this.updateItem(info);
    }

    /// <summary>
    /// Grounded only; spawns the hive one unit above the player and a fixed 4 units toward the side
    /// it faces, with no raycast.
    /// </summary>
    public virtual void  doBeehive( UnityEngine.Vector2 info  )
    {
        if (this.controller.isGrounded)
        {
            GameObject tempHive = null;
            if (UnityEngine.Network.isServer || UnityEngine.Network.isClient)
            {
                tempHive = (GameObject) UnityEngine.Network.Instantiate(this.items[(int)(info.y - 1)], this.transform.position + new UnityEngine.Vector3((0), (1), (0)), UnityEngine.Quaternion.Euler((0), (0), (0)), (0));
            }
            else
            {
                tempHive = (GameObject) UnityEngine.Object.Instantiate(this.items[(int)(info.y - 1)], this.transform.position + new UnityEngine.Vector3((0), (1), (0)), UnityEngine.Quaternion.Euler((0), (0), (0)));
            }
            //which direction
            Vector3 hivePos = tempHive.transform.position;
            if (this.transform.localScale.x > 0)
            {
                hivePos.x = hivePos.x + 4;
            }
            else
            {
                hivePos.x = hivePos.x - 4;
            }
            tempHive.transform.position = hivePos;
            this.updateItem(info);
        }
    }

    /// <summary>
    /// Adds life essence when offline, or in networked play only on the owner; other copies do
    /// nothing.
    /// </summary>
    public virtual void  doEssence( UnityEngine.Vector2 info  )
    {
        if (!UnityEngine.Network.isServer && !UnityEngine.Network.isClient)
        {
            this.applyEssence(info);
        }
        else
        {
            if (this.GetComponent<NetworkView>().isMine)
            {
                print("sending to apply essence");
                this.applyEssence(info);
            }
        }
    }
    /// <summary>
    /// Increments the per-save essence count. The first essence spawns the skull at z -10; later
    /// ones send updateAmount to the existing skull, first spawning one if this session has none.
    /// </summary>
    public virtual void applyEssence(  UnityEngine.Vector2 info  )
    {
        int numInt = PlayerPrefs.GetInt("lifeEssence" + this.saveNum);
        PlayerPrefs.SetInt("lifeEssence" + this.saveNum, (numInt + 1));
        if (numInt == 0)
        {
            GameObject tempSkull = (GameObject) UnityEngine.Object.Instantiate(this.items[(int)(info.y - 1)], new UnityEngine.Vector3(.5f,.3f,(-10)), UnityEngine.Quaternion.Euler((0), (0), (0)));
            this.deathSkull = tempSkull;
        }
        else
        {
            //not first time set to skull
            if (this.deathSkull != null)
            {
                this.deathSkull.SendMessage("updateAmount", SendMessageOptions.DontRequireReceiver);
            }
            else
            {//not in start function still
                GameObject tempSkull = (GameObject) UnityEngine.Object.Instantiate(this.items[(int)(info.y - 1)], new UnityEngine.Vector3(.5f,.3f,(-10)), UnityEngine.Quaternion.Euler((0), (0), (0)));
                this.deathSkull = tempSkull;
                this.deathSkull.SendMessage("updateAmount", SendMessageOptions.DontRequireReceiver);
            }
        }
    }
    public virtual void  doMoonflower( UnityEngine.Vector2 info  )
    {
        this.BroadcastMessage("usedMoonflower", SendMessageOptions.DontRequireReceiver);
        this.inv.BroadcastMessage("addBuff", (int)info.y, SendMessageOptions.DontRequireReceiver);
        this.updateItem(info);
    }

    /// <summary>
    /// Sends the whole request vector to the GUI so it can subtract the item; each item action
    /// calls this only after its effect has been applied.
    /// </summary>
    public virtual void  updateItem( UnityEngine.Vector2 info  )
    {
        this.inv.BroadcastMessage("subtractItem", info, SendMessageOptions.DontRequireReceiver);
    }

    //deathskull shown when eyes are glowing
    public virtual void  showHead()
    {
        // deathSkull must exist here; after glowEyes the skull moves to z 30 and keeps its x and
        // y.
        this.deathSkull.SendMessage("glowEyes", SendMessageOptions.DontRequireReceiver);
        Vector3 skullPos = this.deathSkull.transform.position;
        skullPos.z = 30;
        this.deathSkull.transform.position = skullPos;
    }

    //-----this is if we die--
    public virtual void  fakeDeath()
    {
        // Blocks checkAssignType until resumeLife; a power request already stored can still run
        // through powerWithEnergy.
        this.canControl = false;
    }

    //when we resume
    public virtual void  resumeLife()
    {
        this.canControl = true;
    }
}
