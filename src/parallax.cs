/*
 * Moves a background layer each frame relative to the camera object found in Start. It can drift
 * along x at scrollSpeed, and it sets its y to the camera's y plus its own starting y, either
 * one-to-one or scaled by 1/1.5. Unless lockX is set, it jumps 800 units whenever it strays more
 * than 400 from the camera's x, or from world x 0 if no camera was found. When randomTextures has
 * entries, Start and every such jump pick a random texture for it.
 */
using System;
using Boo.Lang.Runtime;
using UnityEngine;

[Serializable]
public class parallax : MonoBehaviour
{
    public bool canScroll;

    public bool lockX;

    public bool lockY;

    public float scrollSpeed;

    /// <summary>
    /// Defaults: y follows the camera one-to-one, and when canScroll is on the layer drifts toward
    /// negative x at 0.5 units per second.
    /// </summary>
    public parallax()
    {
        lockY = true;
        scrollSpeed = -0.5f;
    }

    /// <summary>
    /// When this array is empty, the material's texture is left as it is, both in Start and on
    /// every jump.
    /// </summary>
    public Texture[] randomTextures;

    /// <summary>
    /// Stays null if the path is not found. Update then skips the y-follow and measures jumps from
    /// world x 0.
    /// </summary>
    private GameObject target;

    /// <summary>
    /// World y at Start, added as a fixed offset to the camera's y every frame.
    /// </summary>
    private float origY;

    public virtual void Start()
    {
        target = GameObject.Find("001 - Camera/Gameplay Camera");
        origY = transform.position.y;
        int num;
        if (randomTextures.Length > 0)
        {
            // The int overload of Random.Range excludes the upper bound, so the index is always a
            // valid slot.
            num = UnityEngine.Random.Range(0, randomTextures.Length);
            GetComponent<Renderer>().material.mainTexture = randomTextures[num];
        }
    }

    public virtual void Update()
    {
        int index;
        int index2;
        int index3;
        int index4;
        if (canScroll)
        {
            Vector3 position = transform.position;
            // Scrolling runs before the follow and jump checks, so a drift that crosses the 400
            // limit is corrected in the same frame.
            float num = position.x + scrollSpeed * Time.deltaTime;
            Vector3 position2 = transform.position;
            position2.x = num;
            transform.position = position2;
        }

        if (target != null)
        {
            if (!lockY)
            {
                Vector3 position3 = target.transform.position;
                // Moves two-thirds as far as the camera vertically. For example, camera y 3 and
                // origY 2 give y 4.
                float num2 = position3.y / 1.5f + origY;
                Vector3 position4 = transform.position;
                position4.y = num2;
                transform.position = position4;
            }
            else
            {
                Vector3 position5 = target.transform.position;
                float num3 = position5.y + origY;
                Vector3 position6 = transform.position;
                position6.y = num3;
                transform.position = position6;
            }
        }

        if (!lockX)
        {
            if (target != null)
            {
                Vector3 position7 = transform.position;
                // Example: layer x 100 and camera x 550 differ by -450, so the layer moves to 900,
                // now 350 ahead. A layer more than 1200 behind stays outside the band after one
                // jump and moves again on later frames.
                if (position7.x - target.transform.position.x < -400)
                {
                    Vector3 position8 = transform.position;
                    float num4 = position8.x + 800;
                    Vector3 position9 = transform.position;
                    position9.x = num4;
                    transform.position = position9;
                    if (randomTextures.Length > 0)
                    {
                        index = UnityEngine.Random.Range(0, randomTextures.Length);
                        GetComponent<Renderer>().material.mainTexture = randomTextures[index];
                    }
                }

                Vector3 position10 = transform.position;
                // Checked after the first jump, on the updated position, so a single frame can
                // apply both a forward and a backward shift.
                if (position10.x - target.transform.position.x > 400)
                {
                    Vector3 position11 = transform.position;
                    float num5 = position11.x - 800;
                    Vector3 position12 = transform.position;
                    position12.x = num5;
                    transform.position = position12;
                    if (randomTextures.Length > 0)
                    {
                        index2 = UnityEngine.Random.Range(0, randomTextures.Length);
                        GetComponent<Renderer>().material.mainTexture = randomTextures[index2];
                    }
                }
            }
            else
            {
                Vector3 position13 = transform.position;
                // Same 800-unit jump, with the band centred on world x 0 instead of the camera.
                if (position13.x < -400)
                {
                    Vector3 position14 = transform.position;
                    float num6 = position14.x + 800;
                    Vector3 position15 = transform.position;
                    position15.x = num6;
                    transform.position = position15;
                    if (randomTextures.Length > 0)
                    {
                        index3 = UnityEngine.Random.Range(0, randomTextures.Length);
                        GetComponent<Renderer>().material.mainTexture = randomTextures[index3];
                    }
                }

                Vector3 position16 = transform.position;
                if (position16.x > 400)
                {
                    Vector3 position17 = transform.position;
                    float num7 = position17.x - 800;
                    Vector3 position18 = transform.position;
                    position18.x = num7;
                    transform.position = position18;
                    if (randomTextures.Length > 0)
                    {
                        index4 = UnityEngine.Random.Range(0, randomTextures.Length);
                        GetComponent<Renderer>().material.mainTexture = randomTextures[index4];
                    }
                }
            }
        }
        else if (target != null)
        {
            // With lockX the layer copies the camera's x exactly; without a camera it keeps its x.
            float x = target.transform.position.x;
            Vector3 position19 = transform.position;
            position19.x = x;
            transform.position = position19;
        }
    }

    public virtual void Main()
    {
    }
}
