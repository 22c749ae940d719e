/// <summary>
/// Between startParticle and stopParticle, strikes thunder after random waits of 6–17 seconds.
/// doThunder flickers the light between 0.3 and 0.6 every 0.025 seconds, then holds 0.6 and plays
/// thunderSound. Update fades the intensity at 2.5 per second, so 0.6 reaches 0 in 0.24 seconds.
/// </summary>
[System.Serializable]
public class thunderManager : UnityEngine.MonoBehaviour
{
public UnityEngine.GameObject thunderLight;
public UnityEngine.AudioClip thunderSound;

private float lightFloat;
private float thunderTime;
private bool usingThunder;

public void Start()
{
	thunderTime = UnityEngine.Random.Range(6f, 17f);
}

public void Update()
{
	if(usingThunder)
	{
		thunderTime -= UnityEngine.Time.deltaTime;
		
		if(thunderTime <= 0)
		{
			thunderTime = UnityEngine.Random.Range(6f, 17f);
			StartCoroutine(doThunder());
		}
	}
	
	if(lightFloat > 0)
	{
		lightFloat -= UnityEngine.Time.deltaTime * 2.5f;
	}
	
	thunderLight.GetComponent<UnityEngine.Light>().intensity = lightFloat;
}


public void startParticle()
{
	usingThunder = true;
}

public void stopParticle()
{
	usingThunder = false;
}

public System.Collections.IEnumerator doThunder()
{
	// The bound is redrawn on every check, between 8 and 29.
	for(int i = 0; i < UnityEngine.Random.Range(8, 30); i++)
	{
		lightFloat = UnityEngine.Random.Range(0.3f, 0.6f);
		yield return new UnityEngine.WaitForSeconds(0.025f);
	}
	
	lightFloat = 0.6f;
	GetComponent<UnityEngine.AudioSource>().PlayOneShot(thunderSound);
}
}
