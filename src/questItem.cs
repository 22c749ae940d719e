/*
 * Implements a collectible quest item. At Start it removes itself if the saved quest has moved
 * past its stage; otherwise it ignores physical contact with the player and becomes collectable
 * after half a second. On pickup it sets its own item flag, shows a GUI animation with its texture
 * at its screen position, spawns a particle, and saves its quest id and stage for the current
 * slot. Relic items also save the relic number and may show a tutorial or unlock an achievement.
 * Its fall speed is clamped each frame.
 */
using System;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

[Serializable]
public class questItem : MonoBehaviour
{
    public string itemName;
    public Texture guiTxtr;
    public GameObject guiAnimation;
    public GameObject takeParticle;
    public int questId;
    public int questStage = 2;
    public bool isRelic;
    public int relicNumber;
    private GameObject cam;
    private bool canPickup;
    private GameObject target;
    private int saveNum;

    public virtual IEnumerator Start()
    {
        saveNum = PlayerPrefs.GetInt("saveNum");
        
        int checkId = PlayerPrefs.GetInt("questNum" + saveNum);
        int checkStage = PlayerPrefs.GetInt("questStage" + saveNum);
        if(checkId == questId)
        {
        	// Example with questId 5 and questStage 2: a saved quest 5 at stage 3, or a saved
        	// quest 6, removes the item; a saved quest 5 at stage 2 keeps it.
        	if(checkStage > questStage)
        	{
        		// Destroy does not stop this method, so the lines below still run this frame.
        		Destroy(gameObject);
        	}
        }
        
        else if(checkId > questId)
        {
        	Destroy(gameObject);
        }
        
        target = GameObject.FindGameObjectWithTag("Player");
        
        // An object tagged Player with a collider must exist here.
        Physics.IgnoreCollision(target.GetComponent<Collider>(), GetComponent<Collider>());
        
        cam = GameObject.Find("001 - Camera/Gameplay Camera");
        
        // The half-second delay keeps a freshly placed item from being collected at once.
        yield return new WaitForSeconds(0.5f);
        
        canPickup = true;
    }

    public virtual void Update()
    {
        // Downward speed is capped at 15 units per second, keeping the x and z velocity.
        if(transform.GetComponent<Rigidbody>().velocity.y < -15)
        {
        	GetComponent<Rigidbody>().velocity = new Vector3(GetComponent<Rigidbody>().velocity.x, -15, GetComponent<Rigidbody>().velocity.z);
        }
    }

    public virtual void OnTriggerEnter(Collider other)
    {
        // && binds tighter than ||, so either tag is accepted only while canPickup is true.
        if(other.tag == "Player" && canPickup || other.tag == "invisible" && canPickup)
        {
        	// canPickup is cleared first, so a second trigger contact before destruction does
        	// nothing.
        	canPickup = false;	
        	GameObject gui;
        	gui = GameObject.Find("GUI");
        	
        	PlayerPrefs.SetInt(itemName + saveNum, 1);
        	Vector3 temp;
        	temp = cam.GetComponent<Camera>().WorldToScreenPoint(transform.position);
        	// This converts pixels to a 0 to 1 fraction of the screen: on a 1920 by 1080 screen, a
        	// point at 960, 540 becomes 0.5, 0.5.
        	temp.x /= Screen.width;
        	temp.y /= Screen.height;
        	temp.z = 0;
        	
        	GameObject guiAnim;
        	guiAnim = ((GameObject)(Instantiate(guiAnimation, temp, Quaternion.Euler(0,0,0)) as GameObject));        	
        	guiAnim.transform.GetComponent<GUITexture>().texture = guiTxtr;
        	
        	Instantiate(takeParticle, transform.position, Quaternion.Euler(0,0,0));
        	
        	PlayerPrefs.SetInt("questNum" + saveNum, questId);
        	PlayerPrefs.SetInt("questStage" + saveNum, questStage);
        	
        	if(isRelic)
        	{
        		// Relic progress is stored per slot.
        		PlayerPrefs.SetInt("relicStage" + saveNum, relicNumber);
        		
        		if(relicNumber == 1)
        		{
        			GameObject tutorialBox;
        			tutorialBox = GameObject.Find("tutorialBox");
                    // This needs an object named tutorialBox; the message goes to it and its
                    // children.
                    tutorialBox.BroadcastMessage("setTutorial", new Vector2(11, 1), SendMessageOptions.DontRequireReceiver);
        		}
                
                if(relicNumber == 6)
                {
                	int achieveCheck;
                	// statuesque has no slot suffix, so the achievement is recorded once across
                	// all slots.
                	achieveCheck = PlayerPrefs.GetInt("statuesque");
                	
                	if(achieveCheck == 0)
                	{
                		GameObject aManager;
                		aManager = GameObject.Find("achievementManager");
                		
                		if(aManager != null)
                		{
                			aManager.SendMessage("completedAchievement","statuesque");
                		}
                		
                		// The flag is set even when no achievementManager is found, so this code
                		// does not send the message again.
                		PlayerPrefs.SetInt("statuesque", 1);
                    }
                }
        		
        	}
        	
        	Destroy(gameObject);
        }
    }

    public virtual void alreadyUsed()
    {
    }

    public virtual void Main()
    {
    }
}
