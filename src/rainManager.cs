/// <summary>
/// Holds a private isRaining flag; Start and Update have empty bodies.
/// </summary>
[System.Serializable]
public class rainManager : UnityEngine.MonoBehaviour
{
	private bool isRaining;
	
	public void Start()
	{
	
	}
	
	public void Update()
	{
	
	}
}
