/*
 * Spawns at most one elder at spawnPoint, chosen from save data. Offline, the quest number and
 * stage under the current save slot pick an entry of elders; on a server, the first power still
 * stored as 0 picks an entry of multiplayerElders, spawned through Network.Instantiate. A network
 * client spawns nothing.
 */
using UnityEngine;

[System.Serializable]
public class elderManager : MonoBehaviour {
  public GameObject[] elders;
  
  public GameObject[] multiplayerElders;
  
  public GameObject spawnPoint;
  
  private int saveNum;
  
  /// <summary>
  /// Removes this component in networked sessions; offline it stays.
  /// </summary>
  public virtual void alreadyUsed()
  {
  if(Network.isServer || Network.isClient)
  {
   Destroy(this);
  }
  }
  
  public virtual void Start()
  {
  if(Network.isClient)
  {
   // Disabling does not skip the next line; doSpawn still runs but neither branch applies to a
   // client.
   enabled = false;
  }
  doSpawn();
  }
  
  public virtual void doSpawn()
  {
  saveNum = PlayerPrefs.GetInt("saveNum");
  if(!Network.isServer && !Network.isClient)
  {
   saveNum = PlayerPrefs.GetInt("saveNum");
   int questArea = PlayerPrefs.GetInt((("questNum") + saveNum));
   int questGo = PlayerPrefs.GetInt((("questStage") + saveNum));
   int spawnMe = 0;
   bool canSpawn = false;
   // The conditions never overlap, so at most one index is chosen: quest 6 at stage 3 picks
   // elders[1], and quest 11 stage 2 or quest 12 stage 1 picks elders[3].
   if(((questArea == 2) && (questGo == 3)))
   {
    spawnMe = 0;
    canSpawn = true;
   }
   if(((questArea == 6) && (questGo == 3)))
   {
    spawnMe = 1;
    canSpawn = true;
   }
   if(((questArea == 8) && (questGo == 1)))
   {
    spawnMe = 2;
    canSpawn = true;
   }
   if(((((questArea == 11) && (questGo == 2)) || (((questArea == 12) && (questGo == 1))))))
   {
    spawnMe = 3;
    canSpawn = true;
   }
   if(canSpawn)
   {
    Instantiate(elders[spawnMe], spawnPoint.transform.position, Quaternion.Euler(((float)0), ((float)0), ((float)0)));
   }
  }
  else
  {
   if(((Network.isServer)))
   {
    // noElder lets only the first power still at 0 spawn: jumpPower 1 with dashPower 0 spawns
    // multiplayerElders[1] and skips the rest.
    bool noElder = true;
    if((PlayerPrefs.GetInt((("jumpPower") + saveNum)) == 0))
    {
     if(noElder)
     {
      noElder = false;
      Network.Instantiate(multiplayerElders[0], spawnPoint.transform.position, Quaternion.Euler(((float)0), ((float)0), ((float)0)), 0);
      print("spawned elder");
     }
    }
    if((PlayerPrefs.GetInt((("dashPower") + saveNum)) == 0))
    {
     if(noElder)
     {
      noElder = false;
      Network.Instantiate(multiplayerElders[1], spawnPoint.transform.position, Quaternion.Euler(((float)0), ((float)0), ((float)0)), 0);
      print("spawned elder");
     }
    }
    if((PlayerPrefs.GetInt((("razorPower") + saveNum)) == 0))
    {
     if(noElder)
     {
      noElder = false;
      Network.Instantiate(multiplayerElders[2], spawnPoint.transform.position, Quaternion.Euler(((float)0), ((float)0), ((float)0)), 0);
      print("spawned elder");
     }
    }
    if((PlayerPrefs.GetInt((("antlerPower") + saveNum)) == 0))
    {
     if(noElder)
     {
      noElder = false;
      Network.Instantiate(multiplayerElders[3], spawnPoint.transform.position, Quaternion.Euler(((float)0), ((float)0), ((float)0)), 0);
      print("spawned elder");
     }
    }
   }
  }
  }
  
  public virtual void Main()
  {
  }
  
}
