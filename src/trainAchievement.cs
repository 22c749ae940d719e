using UnityEngine;
[System.Serializable]
public class trainAchievement : MonoBehaviour {
	int achieved;
	// Use this for initialization
	public virtual void Start () {
		// A stored 1 marks this achievement as already earned.
		achieved = PlayerPrefs.GetInt("trainRider");
		if(achieved == 1){
			enabled = false;
		}
	}
	
	
	public virtual void OnTriggerEnter (Collider other) {
		if(other.tag == "Player" || other.tag == "invisible"){
			// Need to check if the player is on top of the train
			if(other.transform.position.y > transform.position.y){
				GameObject AchievementManager = GameObject.Find("achievementManager");
				if(AchievementManager != null){
					AchievementManager.SendMessage("completedAchievement", "trainRider");
				}
				// Records the achievement so it is reported only once.
				PlayerPrefs.SetInt("trainRider", 1);
				enabled = false;
			}
		}
	}
}
