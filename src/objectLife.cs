using UnityEngine;

/// <summary>
/// Disables or destroys its object once lifeTime seconds have passed since it became active.
/// </summary>
[System.Serializable]
public class objectLife : MonoBehaviour
{
	public bool completeDestroy;
	public float lifeTime = 8.0f;
	
	float counter;
	
	//See if were ready to die already!
	public virtual void Update()
	{
		counter += Time.deltaTime;
		
		//Are we dead?
		if(counter > lifeTime)
		{		
			// The counter is never reset, so a reactivated object is disabled again on its next
			// Update.
			if(!completeDestroy)
			{
				//Just disable ourselves
				transform.gameObject.SetActive(false);
			}
			else
			{
				//Destroy us!
				Destroy(gameObject);
			}
		}
	}
}
