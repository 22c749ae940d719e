/*
 * Plays a short dash animation by swapping the renderer's main texture through textures[1] to
 * textures[8], 0.04 s apart (about 0.32 s in all), then restoring textures[0]. The dashed
 * coroutine must be started by other code, and the array needs at least nine entries.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Boo.Lang;
using UnityScript.Lang;

[System.Serializable]
public class dashAnimator : MonoBehaviour
{
    /// <summary>
    /// Index 0 is the resting texture and indices 1 to 8 are frames shown in order.
    /// </summary>
    public Texture[] textures;

    public virtual IEnumerator dashed()
    {
        GetComponent<Renderer>().material.mainTexture = textures[1];
        yield return new WaitForSeconds(0.04f);
        GetComponent<Renderer>().material.mainTexture = textures[2];
        yield return new WaitForSeconds(0.04f);
        GetComponent<Renderer>().material.mainTexture = textures[3];
        yield return new WaitForSeconds(0.04f);
        GetComponent<Renderer>().material.mainTexture = textures[4];
        yield return new WaitForSeconds(0.04f);
        GetComponent<Renderer>().material.mainTexture = textures[5];
        yield return new WaitForSeconds(0.04f);
        GetComponent<Renderer>().material.mainTexture = textures[6];
        yield return new WaitForSeconds(0.04f);
        GetComponent<Renderer>().material.mainTexture = textures[7];
        yield return new WaitForSeconds(0.04f);
        GetComponent<Renderer>().material.mainTexture = textures[8];
        yield return new WaitForSeconds(0.04f);
        // Returns to the resting texture so the animation leaves the material as it began.
        GetComponent<Renderer>().material.mainTexture = textures[0];
    }

    public virtual void Main()
    {
    }

}
