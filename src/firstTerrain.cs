/*
 * Offline only, turns first and second off once the player's x is greater than this object's and
 * back on once it is smaller, checking about every five seconds.
 */
using UnityEngine;

[System.Serializable]
public class firstTerrain : MonoBehaviour {
  public GameObject first;
  
  public GameObject second;
  
  private GameObject player;
  
  /// <summary>
  /// Starting at 4.75 makes the first check run about a quarter second after start; each later
  /// check waits past 5 seconds.
  /// </summary>
  private float checkCounter = (float)4.75;
  
  private bool isActive = true;
  public virtual void Start()
  {
  player = GameObject.FindGameObjectWithTag("Player");
  if(Network.isClient || Network.isServer)
  {
   enabled = false;
  }
  }
  
  public virtual void Update()
  {
  if(!(player == null))
  {
   checkCounter += Time.deltaTime;
   if(!(checkCounter <= 5))
   {
    checkCounter = 0;
    if((!(player.transform.position.x <= transform.position.x) && isActive))
    {
     isActive = false;
     first.SetActive(false);
     second.SetActive(false);
    }
    if((!(player.transform.position.x >= transform.position.x) && !isActive))
    {
     isActive = true;
     first.SetActive(true);
     second.SetActive(true);
    }
   }
  }
  }
  
  public virtual void Main()
  {
  }
  
}
