/*
 * For the locally owned player, tracks one other "Player"-tagged object. It broadcasts left or
 * right arrow messages to the "multiplayerGUI" object when that player is more than 20 units away
 * in x, and name on/off messages to its own object within 4 units. The using flags ensure each
 * message is sent only when a state changes. The component removes itself when there is no GUI
 * object, or when networked and not owned.
 */
using UnityEngine;

[System.Serializable]
public class locatePlayer : MonoBehaviour
{
	private GameObject target;
	private GameObject arrowGUI;
	
	private bool usingLeft;
	private bool usingRight;
	private bool usingName;
	
	public virtual void Start()
	{
		arrowGUI = GameObject.Find("multiplayerGUI");
	
		if(arrowGUI == null)
		{
			// Removes only this component, not the GameObject.
			Destroy(this);
		}
		
		if(Network.isServer || Network.isClient)
		{
			if(GetComponent<NetworkView>().isMine == false)
			{
				Destroy(this);
			}
		}
	}

	public virtual void Update()
	{
		if(target == null)
		{
			// When the target is lost, any lit arrow is switched off so it does not stay on.
			findTarget();
			
			if(usingLeft == true)
			{
				usingLeft = false;
				turnOffLeft();
			}
			if(usingRight == true)
			{
				usingRight = false;
				turnOffRight();
			}
		}
		
		if(target == transform.gameObject)
		{
			target = null;
		}
		
		if(target != null)
		{

			if(usingLeft == false)
			{
				if(target.transform.position.x < transform.position.x - 20)
				{
					usingLeft = true;
					turnOnLeft();
				}
			}
			
			if(usingRight == false)
			{
				if(target.transform.position.x > transform.position.x + 20)
				{
					usingRight = true;
					turnOnRight();
				}
			}
			
			// At exactly 20 units away, neither the on nor the off test passes, so the arrow keeps
			// its current state.
			if(usingLeft == true)
			{
				if(target.transform.position.x > transform.position.x - 20)
				{
					usingLeft = false;
					turnOffLeft();
				}
			}
			
			if(usingRight == true)
			{
				if(target.transform.position.x < transform.position.x + 20)
				{
					usingRight = false;
					turnOffRight();
				}
			}
			
			
			float distance;
			distance = target.transform.position.x - transform.position.x;
			if(distance < 0){distance *= -1;}
			// At exactly 4 units, neither test passes and the name state is left as it was.
			if(distance < 4 && usingName == false)
			{
				usingName = true;
				turnOnName();
			}
			
			if(distance > 4 && usingName == true)
			{
				usingName = false;
				turnOffName();
			}
			
		}
	}

	public virtual void findTarget()
	{
		GameObject[] players;
		int i;
		
		i = 0;
		
		players = GameObject.FindGameObjectsWithTag("Player");
		// Every non-self match overwrites target, so with several other players the last one
		// returned is tracked.
		for(; i < players.Length; i++)
		{
			if(players[i] != transform.gameObject)
			{
				target = players[i];
			}
		}
	}

	public virtual void turnOnLeft()
	{
		// DontRequireReceiver keeps this from erroring when no child handles the message;
		// multiplayerArrow handles these four.
		arrowGUI.BroadcastMessage("turnLeftOn",SendMessageOptions.DontRequireReceiver);
	}

	public virtual void turnOffLeft()
	{
		arrowGUI.BroadcastMessage("turnLeftOff",SendMessageOptions.DontRequireReceiver);
	}

	public virtual void turnOnRight()
	{
		arrowGUI.BroadcastMessage("turnRightOn",SendMessageOptions.DontRequireReceiver);
	}

	public virtual void turnOffRight()
	{
		arrowGUI.BroadcastMessage("turnRightOff",SendMessageOptions.DontRequireReceiver);
	}

	public virtual void turnOnName()
	{
		// Sent to this object and its children, not to the GUI object.
		BroadcastMessage("turnNameOn",SendMessageOptions.DontRequireReceiver);
	}

	public virtual void turnOffName()
	{
		BroadcastMessage("turnNameOff",SendMessageOptions.DontRequireReceiver);
	}
}
