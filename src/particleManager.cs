/// <summary>
/// Exposes start, stop and pause of the ParticleSystem on the same object.
/// </summary>
[System.Serializable]
public class particleManager : UnityEngine.MonoBehaviour
{
	public void startParticle()
	{
		GetComponent<UnityEngine.ParticleSystem>().Play();
	}
		
	public void stopParticle()
	{
		GetComponent<UnityEngine.ParticleSystem>().Stop();
	}
	
	public void pauseParticle()
	{
		GetComponent<UnityEngine.ParticleSystem>().Pause();
	}
}
