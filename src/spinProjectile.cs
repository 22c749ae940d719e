/*
 * Spins its object about the z axis at speed degrees per second. At the default of 90, a full turn
 * takes 4 seconds.
 */
using System;
using UnityEngine;

[Serializable]
public class spinProjectile : MonoBehaviour
{
    public float speed;

    public spinProjectile()
    {
        speed = 90f;
    }

    public virtual void Update()
    {
        float num = transform.eulerAngles.z + speed * Time.deltaTime;
        Vector3 eulerAngles = transform.eulerAngles;
        eulerAngles.z = num;
        transform.eulerAngles = eulerAngles;
    }

    public virtual void Main()
    {
    }
}
