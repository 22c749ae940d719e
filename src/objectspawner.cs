/*
 * Lets the owning player place networked objects. Each frame it casts a ray forward from this
 * object and moves a local, hidden ghost copy to the hit point. Pressing "1" shows the ghost and
 * enables spawning, after which a left click network-instantiates the object at the last hit
 * point.
 */
using UnityEngine;

public class objectspawner : MonoBehaviour
{
    public GameObject @object;
    public GameObject ghostObject;
    RaycastHit ray;
    GameObject ghostRef;
    bool isActive;
    int spawnType;
    public virtual void Start()
    {
        // The ghost is created with plain Instantiate, so it exists only on this peer.
        ghostRef = Instantiate(ghostObject, Vector3.zero, Quaternion.Euler(0, 0, 0)) as GameObject;
        ghostRef.GetComponent<Renderer>().enabled = false;
    }
    public virtual void Update()
    {
        if(transform.parent.GetComponent<NetworkView>().isMine)
        {
            // A miss leaves ray unchanged, so a click spawns at the previous hit point, or at the
            // origin before any hit.
            if(Physics.Raycast(transform.position, transform.forward, out ray))
            {
                {
                    ghostRef.transform.position = ray.point;
                } 
            }
            if(Input.GetMouseButtonDown(0))
            {
                if(spawnType == 1)
                {
                    Network.Instantiate(@object, ray.point, Quaternion.Euler(0, 0, 0), 0);
                }
            }
            if(Input.GetKeyDown("1"))
            {
                // Once set to 1, nothing here sets spawnType back, so spawning stays enabled.
                if(spawnType != 1)
                {
                    ghostRef.GetComponent<Renderer>().enabled = true;
                    spawnType = 1;
                }
            }
    }
}
}
