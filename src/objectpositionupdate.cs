/*
 * Synchronises a networked object's position. The owner writes its position into each
 * serialization. Other peers read it and move smoothly from where the object was when the packet
 * arrived toward the received position. The move takes about as long as the gap between the last
 * two packets.
 */
using UnityEngine;

public class objectpositionupdate : MonoBehaviour
{
    float lastSynchronizationTime;
	float syncTime;
	float syncDelay;
    Vector3 syncStartPosition = Vector3.zero;
	Vector3 syncEndPosition = Vector3.zero;
    private Vector3 moveDirection;
    private float jumpSpeed;
    private float speed;
    private float gravity;

    public objectpositionupdate()
    {
        jumpSpeed = 8f;
        speed = 16f;
        gravity = 9.8f;
    }
    public virtual void Start()
    {
    }
    public virtual void OnSerializeNetworkView(BitStream stream, NetworkMessageInfo info)
	{
        //Sync Position
		Vector3 syncPosition = Vector3.zero;
		if(stream.isWriting)
		{
			syncPosition = transform.position;
			stream.Serialize(ref syncPosition);
		}
		else
		{
			stream.Serialize(ref syncPosition);
			syncTime = 0f;
			// syncDelay is the measured gap between packets. With packets 0.1 s apart, the object
			// is halfway after 0.05 s. Lerp clamps at 1, so a late packet leaves it resting at the
			// end point.
			syncDelay = Time.time - lastSynchronizationTime;
			lastSynchronizationTime = Time.time;
			syncStartPosition = transform.position;
			syncEndPosition = syncPosition;
        }
    }
    public virtual void SyncedMovement()
	{
		syncTime += Time.deltaTime;
        transform.position = Vector3.Lerp(syncStartPosition, syncEndPosition, syncTime / syncDelay);
    }

    public virtual void Update() 
    {
        // Only copies owned elsewhere interpolate; the owner's own movement is left alone.
        if(!GetComponent<NetworkView>().isMine)
        {
            SyncedMovement();
        }
    }
}
