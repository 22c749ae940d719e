/*
 * Plate that fires when touched by an object tagged "Player" or "invisible". It plays triggerSound
 * and broadcasts "shootArrow" to every object in targets and its children, then sinks and rises
 * back before it can fire again. canShoot, goingDown and goingUp form a cycle: the plate goes down
 * in local y at 3 units/s until it is more than 0.5 below the rest height taken in Start. It then
 * rises in world y at 0.25 units/s until it passes that height, which re-arms it.
 */
using System;
using UnityEngine;

[Serializable]
public class pressurePlate : MonoBehaviour
{
    public GameObject[] targets;

    private bool canShoot;

    private float localY;

    private bool goingDown;

    private bool goingUp;

    public pressurePlate()
    {
        canShoot = true;
    }

    public AudioClip triggerSound;

    public virtual void Start()
    {
        localY = transform.localPosition.y;
    }

    public virtual void Update()
    {
        if (goingDown)
        {
            Vector3 localPosition = transform.localPosition;
            float num = localPosition.y - Time.deltaTime * 3;
            Vector3 localPosition2 = transform.localPosition;
            localPosition2.y = num;
            transform.localPosition = localPosition2;
            Vector3 localPosition3 = transform.localPosition;
            // At 3 units/s, the 0.5 drop takes about 0.17 s.
            if (!(localPosition3.y >= localY - 0.5f))
            {
                goingUp = true;
                goingDown = false;
            }
        }

        if (goingUp)
        {
            Vector3 position = transform.position;
            // With a parent scale of 1, recovering the 0.5 drop at a quarter unit per second takes
            // about 2 s.
            float num2 = position.y + Time.deltaTime / 4;
            Vector3 position2 = transform.position;
            position2.y = num2;
            transform.position = position2;
            if (!(transform.localPosition.y <= localY))
            {
                // Snapping back to localY removes the overshoot from the last frame's step.
                float num3 = localY;
                Vector3 localPosition4 = transform.localPosition;
                localPosition4.y = num3;
                transform.localPosition = localPosition4;
                goingUp = false;
                canShoot = true;
            }
        }
    }

    public virtual void OnTriggerEnter(Collider other)
    {
        if (other.tag == "Player" || other.tag == "invisible")
        {
            if (canShoot)
            {
                // Cleared before broadcasting, so further entries during the down-and-up cycle do
                // nothing. The object needs an AudioSource component.
                canShoot = false;
                GetComponent<AudioSource>().PlayOneShot(triggerSound);
                int i = 0;
                for (; i < targets.Length; i++)
                {
                    targets[i].BroadcastMessage("shootArrow", SendMessageOptions.DontRequireReceiver);
                }

                goingDown = true;
            }
        }
    }

    public virtual void Main()
    {
    }
}
