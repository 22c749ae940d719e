/*
 * Controls a name label that starts hidden and is destroyed when no network session is running.
 * Each frame it gives its x scale the same sign as its grandparent's, and turnNameOn/turnNameOff
 * toggle its renderer.
 */
using UnityEngine;

public class nameManager : MonoBehaviour
{
    private float origX;
    public virtual void Start()
    {
        origX = transform.localScale.x;
        GetComponent<Renderer>().enabled = false;
        if(!Network.isServer && !Network.isClient)
        {
            Destroy(gameObject);
        }
    }
    public virtual void Update()
    {
        // Requires a parent that itself has a parent; the label's magnitude stays origX and only
        // the sign changes.
        if(transform.parent.transform.parent.localScale.x < 0)
        {
            var origScale = -origX;
            var tempScale = transform.localScale;
            tempScale.x = origScale;
            transform.localScale = tempScale;
        }
        else
        {
            var temp = origX;
            var tempScale = transform.localScale;
            tempScale.x = temp;
            transform.localScale = tempScale;
        }
    }
    public virtual void turnNameOn()
    {
        GetComponent<Renderer>().enabled = true;
    }
    public virtual void turnNameOff()
    {
        GetComponent<Renderer>().enabled = false;
    }
}
