/*
 * Tints this object red when something enters its trigger and grey when it leaves. Both changes go
 * through RPCs that set the renderer's colour from the passed RGB with alpha 0.25.
 */
using UnityEngine;

public class spherescript : MonoBehaviour
{
    public virtual void OnTriggerEnter()
    {
        print("你好！");
        Vector3 newColor;
        newColor = new Vector3(1, 0, 0);
        // AllBuffered runs the call on every peer, this one included, and stores it. Peers that
        // join later replay the stored calls in order and end on the latest colour.
        GetComponent<NetworkView>().RPC("SetColor", RPCMode.AllBuffered, newColor);
    }
    public virtual void OnTriggerExit()
    {
        Vector3 newColor;
        newColor = new Vector3(0.25f, 0.25f, 0.25f);
        GetComponent<NetworkView>().RPC("RevertColor", RPCMode.AllBuffered, newColor);
    }
    [RPC] public virtual void SetColor(Vector3 newColor)
    {
        print("所有缓冲已改变颜色");
        GetComponent<Renderer>().material.color = new Color(newColor.x, newColor.y, newColor.z, 0.25f);
    }
    [RPC] public virtual void RevertColor(Vector3 newColor)
    {
        print("所有缓冲已改变颜色");
        GetComponent<Renderer>().material.color = new Color(newColor.x, newColor.y, newColor.z, 0.25f);
    }
}
