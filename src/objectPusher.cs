using UnityEngine;

/// <summary>
/// Lets a character controller push rigidbodies sideways, and on the server pushes trigger objects
/// for remote players.
/// </summary>
[System.Serializable]
public class objectPusher : MonoBehaviour
{
	public float pushPower = 4.0f;
	
	//For networking.
	Vector3 checkVel;
	
	//Get hit from the dragin...
    public virtual void OnControllerColliderHit(ControllerColliderHit hit)
    {
	
        Rigidbody body = hit.collider.attachedRigidbody;
			
        if (body == null || body.isKinematic)
            return;
		
		// Ignores hits while moving mostly downward, so standing on a body does not push it.
		if (hit.moveDirection.y >= -0.3f)
		{
			// Only the horizontal part is used, so pushes never lift or press the body.
			Vector3 pushDir = new Vector3(hit.moveDirection.x, 0, 0);
		
			body.velocity = pushDir * pushPower;
		}
    }
	
	[RPC]
	public virtual void networkHit(int amount)
	{
		
	}
	
	//Do Network checks
	public virtual void Update()
	{
		if(Network.isServer)
		{
			// Only remote characters on the server need velocity read from their network update.
			if(!GetComponent<NetworkView>().isMine)
			{
				//Fix Velocity
				objectNetUpdate objectNet = (objectNetUpdate)GetComponent(typeof(objectNetUpdate));
		
				if(objectNet != null)
				{
					checkVel = objectNet.checkVelocity();
				}
			}
		}
	}
	
	//This is for object interaction...
	public virtual void OnTriggerStay(Collider other)
	{
		//What are we?
		if(other.tag == "triggerobject")
		{
			//Check if we have a rgidbody...
			if(other.transform.GetComponent<Rigidbody>() != null)
			{			
				//Time to do network logic
				if(Network.isServer)
				{
					if(!GetComponent<NetworkView>().isMine)
					{
						//Get our pow
						float push = checkVel.x;
						
						// Push becomes 1 or -1 only when the object is on the side the character
						// moves toward; otherwise it is 0 and stops the object.
						if(push > 0)
						{
							if(other.transform.position.x > transform.position.x)
							{
								push = 1;
							}
							else
							{
								push = 0;	
							}
						}

						if(push < 0)
						{
							if(other.transform.position.x < transform.position.x)
							{
								push = -1;
							}
							else
							{
								push = 0;
							}
						}
				
					
						//Get what we are pushing...
						float pushCalc = push * pushPower;
				
						//Cool now push it..
						Vector3 pusher = other.transform.GetComponent<Rigidbody>().velocity;
						
						//Apply new value, I guess we are pushing you..
						pusher.x = pushCalc;
						
						//Send it to them
						other.transform.GetComponent<Rigidbody>().velocity = pusher;
					}
				}
			}
		}
	}
}
