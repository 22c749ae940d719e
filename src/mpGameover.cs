/*
 * On the server, reads final stats from slot-0 PlayerPrefs keys and sends each to every peer
 * through buffered RPCs. It then builds a score out of 100 from four parts worth 25 each. The RPC
 * handlers format the labels on each peer, including the server. After 3 seconds, Return, Space, a
 * p1 button or a left click loads "mainMenu".
 */
using Boo.Lang.Runtime;
using UnityEngine;

[System.Serializable]
public class mpGameover : MonoBehaviour
{
	public GUIText traveled;
	public GUIText powers;
	public GUIText skills;
	public GUIText enemies;
	public GUIText score;
	
	private float traveledFloat;
	private int powersInt;
	private int skillsInt;
	private int enemiesInt;
	private float totalScore;
	
	private float counter;
	
	
	public virtual void Start()
	{
		//If it's the server, work out the score and send it to everyone.
		if(Network.isServer)
		{
			traveledFloat = PlayerPrefs.GetFloat("playerDistance");
			// AllBuffered also delivers the call to peers that connect later.
			GetComponent<NetworkView>().RPC("updateTraveled",RPCMode.AllBuffered,new object[]{traveledFloat});
			
			powersInt = PlayerPrefs.GetInt("darkPowerRank0") + PlayerPrefs.GetInt("lightPowerRank0");
			GetComponent<NetworkView>().RPC("updatePowers",RPCMode.AllBuffered,new object[]{powersInt});
			
			skillsInt = PlayerPrefs.GetInt("dashPower0") + PlayerPrefs.GetInt("jumpPower0") + PlayerPrefs.GetInt("razorPower0") + PlayerPrefs.GetInt("antlerPower0");
			GetComponent<NetworkView>().RPC("updateSkills",RPCMode.AllBuffered,new object[]{skillsInt});
			
			enemiesInt = PlayerPrefs.GetInt("enemyCount0");
			GetComponent<NetworkView>().RPC("updateEnemies",RPCMode.AllBuffered,new object[]{enemiesInt});
			
			
			
		//There are 4 categories, each worth 25%. 
		// The distance traveled is from 0-50000, capped at 50000.
		// The power itself is found by the amount / the total amount multiplied by 25.
		// The skills is found by the skill levels / the possible skill levels(4) multiplied by 25.
		// The enemiesKilled is found by the enemiesKilled / 200, capped at 200.
		
			float distanceVariable;
			float powerVariable;
			float skillVariable;
			float enemyVariable;
			
			// Example: 25000 traveled gives 12.5, 4 powers give 10, 2 skills give 12.5, and 300
			// kills are capped to 25, for a total of 60.
			distanceVariable = traveledFloat / 50000;
			if(distanceVariable > 1){distanceVariable = 1;}
			distanceVariable *= 25;
			print(distanceVariable);
			
			// Dividing by 10f keeps the fraction; dividing by 10 as an integer would drop it, so 4
			// powers would count as 0.
			powerVariable = powersInt / 10f;
			powerVariable *= 25;
			print(powerVariable);
			
			skillVariable = skillsInt / 4f;
			skillVariable *= 25;
			print(skillVariable);
			
			enemyVariable = enemiesInt / 200f;
			if(enemyVariable > 1){enemyVariable = 1;}
			enemyVariable *= 25;
			print(enemyVariable);
			
			
			totalScore = distanceVariable + powerVariable + skillVariable + enemyVariable;
			
			GetComponent<NetworkView>().RPC("updateScore",RPCMode.AllBuffered,new object[]{totalScore});
			
		}
		
		
		
	}

	public virtual void Update()
	{
		counter += Time.deltaTime;
		// The 3-second wait ignores inputs made just as the scene loads.
		if(counter > 3)
		{
			if(Input.GetKeyDown(KeyCode.Return) || Input.GetKeyDown(KeyCode.Space) || 
			Input.GetButtonDown("p1jump") || Input.GetButtonDown("p1skill") || Input.GetButtonDown("p1power") ||
			Input.GetMouseButtonDown(0))
			{
				Application.LoadLevel("mainMenu");
			}
		}
	}

	[UnityEngine.RPC]
	public virtual void updateTraveled(float amount)
	{
		// The "#" format rounds to a whole number, so 1234.6 is shown as 1235.
		traveled.text = RuntimeServices.op_Addition(RuntimeServices.op_Addition("已旅行",amount.ToString("#")), " 米。");
	}

	[UnityEngine.RPC]
	public virtual void updatePowers(int amount)
	{
		powers.text = RuntimeServices.op_Addition(RuntimeServices.op_Addition("已发现",amount.ToString()), "10种力量。");
	}

	[UnityEngine.RPC]
	public virtual void updateSkills(int amount)
	{
		skills.text = RuntimeServices.op_Addition(RuntimeServices.op_Addition("已发现",amount.ToString()), "4种技能。");
	}

	[UnityEngine.RPC]
	public virtual void updateEnemies(int amount)
	{
		enemies.text = RuntimeServices.op_Addition(RuntimeServices.op_Addition("已杀死",amount.ToString()), " 敌人。");
	}

	[UnityEngine.RPC]
	public virtual void updateScore(float amount)
	{
		string addition = null;
		// The bands are exclusive at the bottom. A score of exactly 0, or one above 99 but below
		// 100, matches no band and leaves addition null.
		if(amount > 0 && amount <= 30){addition = "哇哦。";}
		if(amount > 30 && amount <= 40){addition = "做得好…";}
		if(amount > 40 && amount <= 50){addition = "做得很好。";}
		if(amount > 50 && amount <= 65){addition = "干得好。";}
		if(amount > 65 && amount <= 75){addition = "干得漂亮！";}
		if(amount > 75 && amount <= 90){addition = "你真牛逼！";}
		if(amount > 90 && amount <= 99){addition = "超厉害！";}
		if(amount == 100){addition = "你一定是鹿神。";}
		
		
		int amountInt;
		// The displayed score is floored, so 62.5 shows as 62.
		amountInt = Mathf.FloorToInt(amount);
		score.text = RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition("已得分",amountInt.ToString()), " 超过100。 \n"),addition);
	}
}
