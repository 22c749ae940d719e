/*
 * Keeps a heart sprite hidden until activateHeart shows it one second later; breakHeart then plays
 * heartTextures as a one-shot animation and destroys the object.
 */
using System;
using UnityEngine;
using System.Collections;

[Serializable]
public class heartBroken : MonoBehaviour
{
    public Texture[] heartTextures;
    private bool isBroken;
    private float counter;
    private int i;

    public virtual void Start()
    {
        GetComponent<Renderer>().enabled = false;
    }

    public virtual void Update()
    {
        if(isBroken)
        {
        	// The animation runs at ten frames per second. With 5 textures the last frame appears
        	// once counter passes 4, and the object is destroyed once counter passes 5, about half
        	// a second after breaking.
        	counter += Time.deltaTime*10;
        	
        	if(counter < heartTextures.Length && counter > i)
        	{
        		GetComponent<Renderer>().material.mainTexture = heartTextures[i];
        		i++;
        	}
        	
        	if(counter > heartTextures.Length)
        	{
        		Destroy(gameObject);
        	}
        }
    }

    public virtual void breakHeart()
    {
        isBroken = true;
    }

    public virtual IEnumerator activateHeart()
    {
        yield return new WaitForSeconds(1f);
        GetComponent<Renderer>().enabled = true;
    }

    public virtual void Main()
    {
    }
}
