/*
 * Keeps up to eight timed buff icons on screen, one per slot in icons, with each slot's countdown
 * in counter. addBuff maps a buff id to a texture and a duration, then refreshes the slot already
 * showing that texture or fills the first empty one. Update counts every slot down and blinks
 * icons in their last three seconds. When a slot runs out, Update clears it and calls updateBuffs
 * to shift the later slots down, so occupied slots stay packed at the front. The jackOfAllTrades
 * achievement is raised once, tracked through a PlayerPrefs flag.
 */
using UnityEngine;
[System.Serializable]
public class buffManager : MonoBehaviour {

	public GUITexture[] icons;
	public Texture[] textures;
	/// <summary>
	/// Remaining seconds per slot. These arrays are sized for eight slots, matching the per-slot
	/// code in Update and in setBuffOne to setBuffEight.
	/// </summary>
	private float[] counter;
	/// <summary>
	/// Time left until the next visibility toggle of each slot's blinking icon.
	/// </summary>
	private float[] flashCounts;
	private float flashSpeed = 0.08f;

	
	
	public virtual void Start () {
		// Counters start at 0, so on the first frame every slot passes the >= 0 check and runs its
		// expiry branch once.
		counter = new float[] {0,0,0,0,0,0,0,0};
		flashCounts = new float[] {0,0,0,0,0,0,0,0};
		int i;
		for(i = 0; i < icons.Length; i++){
		  icons[i].GetComponent<GUITexture>().enabled = false;
		  icons[i].texture = null;
		}
			
	}
	
	// Update is called once per frame
	public virtual void Update () {
		bool tmp = true;
		// Each slot runs the same steps: count down, blink once under three seconds, and on
		// reaching zero clear the texture and close the gap. For example, with flashSpeed 0.08 an
		// icon at 2.5 seconds left toggles about 12 times a second.
		if(counter[0] >= 0){
				counter[0] = counter[0] - Time.deltaTime;
				if(counter[0] < 3){
					flashCounts[0] = flashCounts[0] - Time.deltaTime;
					if(flashCounts[0] <= 0){
					   	flashCounts[0] = flashSpeed;
						if(icons[0].enabled == tmp){
							icons[0].GetComponent<GUITexture>().enabled = false;
						}else{
							icons[0].GetComponent<GUITexture>().enabled = true;
						}
					}	
				}
				if(counter[0] <= 0){
					icons[0].texture = null;
					updateBuffs(0);
				}
		}
		if(counter[1] >= 0){
				counter[1] = counter[1] - Time.deltaTime;
				if(counter[1] < 3){
					flashCounts[1] = flashCounts[1] - Time.deltaTime;
					if(flashCounts[1] <= 0){
					   	flashCounts[1] = flashSpeed;
						if(icons[1].enabled == tmp){
							icons[1].GetComponent<GUITexture>().enabled = false;
						}else{
							icons[1].GetComponent<GUITexture>().enabled = true;
						}
					}	
				}
				if(counter[1] <= 0){
					icons[1].texture = null;
					updateBuffs(1);
				}
		}
		if(counter[2] >= 0){
				counter[2] = counter[2] - Time.deltaTime;
				if(counter[2] < 3){
					flashCounts[2] = flashCounts[2] - Time.deltaTime;
					if(flashCounts[2] <= 0){
					   	flashCounts[2] = flashSpeed;
						if(icons[2].enabled == tmp){
							icons[2].GetComponent<GUITexture>().enabled = false;
						}else{
							icons[2].GetComponent<GUITexture>().enabled = true;
						}
					}	
				}
				if(counter[2] <= 0){
					icons[2].texture = null;
					updateBuffs(2);
				}
		}
		if(counter[3] >= 0){
				counter[3] = counter[3] - Time.deltaTime;
				if(counter[3] < 3){
					flashCounts[3] = flashCounts[3] - Time.deltaTime;
					if(flashCounts[3] <= 0){
					   	flashCounts[3] = flashSpeed;
						if(icons[3].enabled == tmp){
							icons[3].GetComponent<GUITexture>().enabled = false;
						}else{
							icons[3].GetComponent<GUITexture>().enabled = true;
						}
					}	
				}
				if(counter[3] <= 0){
					icons[3].texture = null;
					updateBuffs(3);
				}
		}	
		if(counter[4] >= 0){
				counter[4] = counter[4] - Time.deltaTime;
				if(counter[4] < 3){
					flashCounts[4] = flashCounts[4] - Time.deltaTime;
					if(flashCounts[4] <= 0){
					   	flashCounts[4] = flashSpeed;
						if(icons[4].enabled == tmp){
							icons[4].GetComponent<GUITexture>().enabled = false;
						}else{
							icons[4].GetComponent<GUITexture>().enabled = true;
						}
					}	
				}
				if(counter[4] <= 0){
					icons[4].texture = null;
					updateBuffs(4);
				}
		}
		if(counter[5] >= 0){
				counter[5] = counter[5] - Time.deltaTime;
				if(counter[5] < 3){
					flashCounts[5] = flashCounts[5] - Time.deltaTime;
					if(flashCounts[5] <= 0){
					   	flashCounts[5] = flashSpeed;
						if(icons[5].enabled == tmp){
							icons[5].GetComponent<GUITexture>().enabled = false;
						}else{
							icons[5].GetComponent<GUITexture>().enabled = true;
						}
					}	
				}
				if(counter[5] <= 0){
					icons[5].texture = null;
					updateBuffs(5);
				}
		}
		if(counter[6] >= 0){
				counter[6] = counter[6] - Time.deltaTime;
				if(counter[6] < 3){
					flashCounts[6] = flashCounts[6] - Time.deltaTime;
					if(flashCounts[6] <= 0){
					   	flashCounts[6] = flashSpeed;
						if(icons[6].enabled == tmp){
							icons[6].GetComponent<GUITexture>().enabled = false;
						}else{
							icons[6].GetComponent<GUITexture>().enabled = true;
						}
					}	
				}
				if(counter[6] <= 0){
					icons[6].texture = null;
					updateBuffs(6);
				}
		}
		if(counter[7] >= 0){
				counter[7] = counter[7] - Time.deltaTime;
				if(counter[7] < 3){
					flashCounts[7] = flashCounts[7] - Time.deltaTime;
					if(flashCounts[7] <= 0){
					   	flashCounts[7] = flashSpeed;
						if(icons[7].enabled == tmp){
							icons[7].GetComponent<GUITexture>().enabled = false;
						}else{
							icons[7].GetComponent<GUITexture>().enabled = true;
						}
					}	
				}
				// The last slot has nothing after it to shift down, so here it is only cleared.
				if(counter[7] <= 0){
					icons[7].texture = null;
				}
		}	
	}
	
	/// <summary>
	/// An unmatched id leaves num 0 and delay 0, which reuses the first texture with a zero
	/// duration. For example, id 17 selects textures[7] for 60 seconds.
	/// </summary>
	public virtual void addBuff( int id){
		int num = 0;
		float delay = 0;
		if(id == 2){
			num = 0;
			delay = 30;
		}
		if(id == 6){
			num = 1;
			delay = 20;
		}
		if(id == 7){
			num = 2;
			delay = 30;
		}
		if(id == 5){
			num = 3;
			delay = 30;
		}
		if(id == 11){
			num = 4;
			delay = 20;
		}
		if(id == 3){
			num = 5;
			delay = 20;
		}
		if(id == 4){
			num = 6;
			delay = 20;
		}
		if(id == 17){
			num = 7;
			delay = 60;
		}
		if(id == 18){
			num = 8;
			delay = 45;
		}
		// If a slot already shows this buff's texture, only its timer is reset to the full delay,
		// and no second icon is added.
		int i;
		for(i = 0; i < icons.Length; i++){
			if(icons[i].texture == textures[num]){
				if(i == 0){
					setBuffOne(delay);
				}
				if(i == 1){
					setBuffTwo(delay);
				}
				if(i == 2){
					setBuffThree(delay);
				}
				if(i == 3){
					setBuffFour(delay);
				}
				if(i == 4){
					setBuffFive(delay);
				}
				if(i == 5){
					setBuffSix(delay);
				}
				if(i == 6){
					setBuffSeven(delay);
				}
				if(i == 7){
					setBuffEight(delay);
				}		
				return;
			}
	
		}
		// Otherwise the buff takes the first empty slot. If every slot is filled, the buff is not
		// shown.
		for(i = 0; i < icons.Length; i++){
			if(icons[i].texture == null){
				icons[i].texture = textures[num];
				if(i == 0){
					setBuffOne(delay);
				}
				if(i == 1){
					setBuffTwo(delay);
				}
				if(i == 2){
					setBuffThree(delay);
				}
				if(i == 3){
					setBuffFour(delay);
				}
				if(i == 4){
					setBuffFive(delay);
				}
				if(i == 5){
					setBuffSix(delay);
				}
				if(i == 6){
					setBuffSeven(delay);
				}
				if(i == 7){
					setBuffEight(delay);
				}			
	
			break;
			}
	
		}
	}
	
	public virtual void setBuffOne( float delay){
		icons[0].GetComponent<GUITexture>().enabled = true;
		counter[0] = delay;
	}
	
	public virtual void setBuffTwo( float delay){
		icons[1].GetComponent<GUITexture>().enabled = true;
		counter[1] = delay;
	}
	
	public virtual void setBuffThree( float delay){
		icons[2].GetComponent<GUITexture>().enabled = true;
		counter[2] = delay;
		// Reached when the third slot is set. Because slots fill from the front, this happens once
		// three buffs are shown together.
		int achieved = PlayerPrefs.GetInt("jackOfAllTrades");
		if(achieved == 0){
			setAchieve();
		}
	}
	
	public virtual void setBuffFour( float delay){
		icons[3].GetComponent<GUITexture>().enabled = true;
		counter[3] = delay;
	}
	
	public virtual void setBuffFive( float delay){
		icons[4].GetComponent<GUITexture>().enabled = true;
		counter[4] = delay;
	}
	
	public virtual void setBuffSix( float delay){
		icons[5].GetComponent<GUITexture>().enabled = true;
		counter[5] = delay;
	}
	
	public virtual void setBuffSeven(float delay){
		icons[6].GetComponent<GUITexture>().enabled = true;
		counter[6] = delay;
	}
	
	public virtual void setBuffEight( float delay){
		icons[7].GetComponent<GUITexture>().enabled = true;
		counter[7] = delay;
	}
	
	/// <summary>
	/// Closes the gap at point by copying each later slot's texture and counter down one place,
	/// then empties the last slot. For example, point 2 copies slots 3 to 7 into slots 2 to 6 and
	/// clears slot 7. Copied slots are re-enabled, so a slot caught mid-blink is shown again.
	/// </summary>
	public virtual void updateBuffs( int point){
		int i = point;
		for(i = point; i < icons.Length - 1; i++){
			icons[i].texture = icons[i + 1].texture;
			icons[i].GetComponent<GUITexture>().enabled = true;
			counter[i] = counter[i + 1];
		}
		icons[7].texture = null;
		counter[7] = 0;
	}
	
	/// <summary>
	/// The PlayerPrefs flag is set even when no achievementManager object is found, so the
	/// achievement is attempted only while that flag is unset.
	/// </summary>
	public virtual void setAchieve () {
		int achieved = PlayerPrefs.GetInt("jackOfAllTrades");
		if(achieved == 0){
			GameObject AchievementManager = GameObject.Find("achievementManager");
			if(AchievementManager != null){
				AchievementManager.SendMessage("completedAchievement", "jackOfAllTrades");
			}
			PlayerPrefs.SetInt("jackOfAllTrades", 1);
		}
	}
}
