/*
 * Fades the material's alpha toward 0 after doDay and toward 0.5 after doNight, at 1/speed per
 * second. Each message clears the other's flag, so only one fade runs at a time. At the default
 * speed of 32, going from 0.5 to 0 takes 16 seconds.
 */
using System;
using UnityEngine;

[Serializable]
public class stars : MonoBehaviour
{
    public float speed;

    private bool doingDay;

    private bool doingNight;

    public stars()
    {
        speed = 32f;
    }

    public virtual void Start()
    {
    }

    public virtual void Update()
    {
        if (doingDay)
        {
            Color color3 = GetComponent<Renderer>().material.color;
            // Alpha is only tested before each step, so the last step may land slightly past 0 or
            // 0.5.
            if (!(color3.a <= 0))
            {
                Color color4 = GetComponent<Renderer>().material.color;
                float num = color4.a - Time.deltaTime / speed;
                Color color5 = GetComponent<Renderer>().material.color;
                color5.a = num;
                GetComponent<Renderer>().material.color = color5;
            }
        }

        if (doingNight)
        {
            Color color8 = GetComponent<Renderer>().material.color;
            if (!(color8.a >= 0.5f))
            {
                float num2 = GetComponent<Renderer>().material.color.a + Time.deltaTime / speed;
                Color color9 = GetComponent<Renderer>().material.color;
                color9.a = num2;
                GetComponent<Renderer>().material.color = color9;
            }
        }
    }

    public virtual void doNight()
    {
        doingNight = true;
        doingDay = false;
    }

    public virtual void doDay()
    {
        doingDay = true;
        doingNight = false;
    }

    public virtual void Main()
    {
    }
}
