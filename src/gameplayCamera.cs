using UnityEngine;

/// <summary>
/// The gameplay camera, "001 - Camera/Gameplay Camera": eases after the target the player sends
/// through getTarget in x and y and keeps its own z depth, as doorTeleporter's snap does. A zoom
/// trigger adds an x and y offset and pulls the camera back along z by the zoom amount.
/// </summary>
[System.Serializable]
public class gameplayCamera : MonoBehaviour
{
	private Transform target;
	private float xOffset;
	private float yOffset;
	private float zoom = 1f;
	private float startZ;

	public virtual void Start()
	{
		startZ = transform.position.z;
	}

	public virtual void Update()
	{
		Vector3 pos = transform.position;
		if (target != null)
		{
			pos.x = Mathf.Lerp(pos.x, target.position.x + xOffset, Time.deltaTime * 5);
			pos.y = Mathf.Lerp(pos.y, target.position.y + yOffset, Time.deltaTime * 5);
		}
		// A zoom of 2 doubles the distance from the play plane at z 0.
		pos.z = Mathf.Lerp(pos.z, startZ * zoom, Time.deltaTime * 2);
		transform.position = pos;
	}

	public virtual void getTarget(Transform other)
	{
		target = other;
	}

	/// <summary>
	/// The Vector3 holds x offset, y offset and zoom amount, as zoomtrigger packs them.
	/// </summary>
	public virtual void zoomOut(Vector3 info)
	{
		xOffset = info.x;
		yOffset = info.y;
		zoom = info.z;
	}

	public virtual void cancelZoom()
	{
		xOffset = 0;
		yOffset = 0;
		zoom = 1f;
	}
}
