/*
 * Moves a sun, or a moon when invert is set, up and down in local y for a day and night cycle, and
 * scales it with height. Start restores position, goTime and the day and night flags from
 * PlayerPrefs keys that end in the save slot number. Update advances goTime, lerps y and writes
 * the state back about once a second. doDay and doNight are coroutines with swapped roles: the sun
 * rises 10 s after day begins and sets at once at night, and the moon does the reverse.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Boo.Lang.Runtime;
using UnityEngine;

[Serializable]
public class sun : MonoBehaviour
{
    public bool invert;

    public bool changeSize;

    public float speed;

    public float maxHeight;

    private bool doingDay;

    private bool doingNight;

    /// <summary>
    /// Lerp factor: it counts up from 0 while rising and down from 1 while setting.
    /// </summary>
    private float goTime;

    /// <summary>
    /// Seconds since the last save.
    /// </summary>
    private float posCounter;

    private int saveNum;

    public sun()
    {
        changeSize = true;
        speed = 12000f;
        maxHeight = 20f;
    }

    public virtual void Start()
    {
        saveNum = PlayerPrefs.GetInt("saveNum");
        float num = 0f;
        string text = null;
        string text2 = null;
        if (!invert)
        {
            num = PlayerPrefs.GetFloat(RuntimeServices.op_Addition("sunPos", saveNum));
            // A stored 0 counts as no save, so a body saved at exactly y 0 keeps its scene
            // position.
            if (num != 0)
            {
                float y = num;
                Vector3 localPosition = transform.localPosition;
                localPosition.y = y;
                transform.localPosition = localPosition;
            }

            goTime = PlayerPrefs.GetFloat(RuntimeServices.op_Addition("sunGoTime", saveNum));
            text = PlayerPrefs.GetString(RuntimeServices.op_Addition("sunDay", saveNum));
            text2 = PlayerPrefs.GetString(RuntimeServices.op_Addition("sunNight", saveNum));
        }
        else
        {
            num = PlayerPrefs.GetFloat(RuntimeServices.op_Addition("moonPos", saveNum));
            if (num != 0)
            {
                float y2 = num;
                Vector3 localPosition2 = transform.localPosition;
                localPosition2.y = y2;
                transform.localPosition = localPosition2;
            }

            goTime = PlayerPrefs.GetFloat(RuntimeServices.op_Addition("moonGoTime", saveNum));
            text = PlayerPrefs.GetString(RuntimeServices.op_Addition("moonDay", saveNum));
            text2 = PlayerPrefs.GetString(RuntimeServices.op_Addition("moonNight", saveNum));
        }

        // Only exact "True" or "False" strings match. A missing key leaves both flags false, so
        // nothing moves until doDay or doNight runs.
        if (text == "True")
        {
            doingDay = true;
        }

        if (text == "False")
        {
            doingDay = false;
        }

        if (text2 == "True")
        {
            doingNight = true;
        }

        if (text2 == "False")
        {
            doingNight = false;
        }
    }

    public virtual void Update()
    {
        float num;
        // Skipped while time is stopped (timeScale 0), so goTime does not advance.
        if (doingDay && !(Time.timeScale <= 0))
        {
            // With the default speed, goTime grows by 1/4000 per second. Lerping from the current
            // y closes a goTime fraction of the gap to maxHeight each frame. For example, y 0 with
            // goTime 0.001 gives y 0.02.
            goTime += Time.deltaTime / (speed / 3);
            Vector3 localPosition = transform.localPosition;
            float num2 = Mathf.Lerp(localPosition.y, maxHeight, goTime);
            Vector3 localPosition2 = transform.localPosition;
            localPosition2.y = num2;
            transform.localPosition = localPosition2;
        }

        if (doingNight && !(Time.timeScale <= 0))
        {
            goTime -= Time.deltaTime / speed;
            // With goTime falling from 1, each frame moves y a fraction (1 - goTime) of the way to
            // -20. This runs three times slower than rising, at 1/12000 per second. Lerp clamps
            // goTime at 0, which pins y at -20.
            float num3 = Mathf.Lerp(-20, transform.localPosition.y, goTime);
            Vector3 localPosition3 = transform.localPosition;
            localPosition3.y = num3;
            transform.localPosition = localPosition3;
        }

        if (changeSize)
        {
            Vector3 localPosition4 = transform.localPosition;
            // The body grows as it sinks: y 20 gives 17.5, y 0 gives 20 and y -20 gives 22.5.
            num = -localPosition4.y / 8 + 20;
            transform.localScale = new Vector3(num, num, 1f);
        }

        posCounter += Time.deltaTime;
        // The counter resets to 0 rather than subtracting a second, so saves land slightly more
        // than a second apart.
        if (!(posCounter <= 1f))
        {
            if (!invert)
            {
                PlayerPrefs.SetFloat(RuntimeServices.op_Addition("sunPos", saveNum), transform.localPosition.y);
                PlayerPrefs.SetFloat(RuntimeServices.op_Addition("sunGoTime", saveNum), goTime);
                // bool.ToString writes "True" or "False", the exact strings Start compares
                // against.
                PlayerPrefs.SetString(RuntimeServices.op_Addition("sunDay", saveNum), doingDay.ToString());
                PlayerPrefs.SetString(RuntimeServices.op_Addition("sunNight", saveNum), doingNight.ToString());
            }
            else
            {
                PlayerPrefs.SetFloat(RuntimeServices.op_Addition("moonPos", saveNum), transform.localPosition.y);
                PlayerPrefs.SetFloat(RuntimeServices.op_Addition("moonGoTime", saveNum), goTime);
                PlayerPrefs.SetString(RuntimeServices.op_Addition("moonDay", saveNum), doingDay.ToString());
                PlayerPrefs.SetString(RuntimeServices.op_Addition("moonNight", saveNum), doingNight.ToString());
            }

            posCounter = 0;
        }
    }

    public virtual IEnumerator doDay()
    {
        if (!invert)
        {
            yield return new WaitForSeconds(10f);
            doingDay = true;
            doingNight = false;
            // goTime restarts at the starting end for the new direction, 0 for rising and 1 for
            // setting.
            goTime = 0;
        }
        else
        {
            doingNight = true;
            doingDay = false;
            goTime = 1f;
        }
    }

    public virtual IEnumerator doNight()
    {
        if (!invert)
        {
            doingNight = true;
            doingDay = false;
            goTime = 1f;
        }
        else
        {
            yield return new WaitForSeconds(10f);
            doingDay = true;
            doingNight = false;
            goTime = 0;
        }
    }

    public virtual void Main()
    {
    }
}
