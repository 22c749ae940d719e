/*
 * Tracks light and dark karma for the current save slot, saves both to PlayerPrefs under keys
 * carrying the slot number, and shows them on two GUI bars and an alignment label. Start loads the
 * slot's values and draws them. addLightKarma and addDarkKarma each raise one side and push the
 * other down so the pair never totals more than 100, then save and redraw through updateStatus.
 * Reaching 100 on either side zeroes the other and grants a one-time achievement through a message
 * to an object named achievementManager.
 */
using System;
using UnityEngine;

[Serializable]
public class karmaManager : MonoBehaviour
{
    public GUITexture darkBar;

    public GUITexture lightBar;

    public GUIText alignmentStatus;

    /// <summary>
    /// The add methods keep the sum of darkKarma and lightKarma at or below 100.
    /// </summary>
    private float darkKarma;

    private float lightKarma;

    /// <summary>
    /// Save slot number appended to every karma key, so each slot keeps its own pair.
    /// </summary>
    private int saveNum;


    public void Start()
    {
        // Missing keys read as 0, so a fresh slot starts neutral with empty bars.
        saveNum = PlayerPrefs.GetInt("saveNum");
        darkKarma = PlayerPrefs.GetFloat("darkKarma" + saveNum);
        lightKarma = PlayerPrefs.GetFloat("lightKarma" + saveNum);
        updateStatus();
    }


    public void Update()
    {
    }


    public void addLightKarma(float amount)
    {
        lightKarma += amount;
        float num = darkKarma + lightKarma;
        // When the total passes 100, dark drops by the excess, which leaves dark at 100 minus
        // light. For example, dark 40 and light 50 plus 20 gives light 70, a total of 110, and
        // dark 30.
        if (num > 100f)
        {
            darkKarma -= (num - 100f);
        }
        // This cap also catches overshoot. With dark 5 and light 90, adding 20 first sets dark to
        // -10, then this step resets light to 100 and dark to 0.
        if (lightKarma >= 100f)
        {
            lightKarma = 100f;
            darkKarma = 0f;
            checkLightAchieve();
        }
        // Both values are written because both may have changed.
        PlayerPrefs.SetFloat("darkKarma" + saveNum, darkKarma);
        PlayerPrefs.SetFloat("lightKarma" + saveNum, lightKarma);
        updateStatus();
    }


    public void addDarkKarma(float amount)
    {
        darkKarma += amount;
        float num = darkKarma + lightKarma;
        // Mirror of addLightKarma, with the light side absorbing the excess.
        if (num > 100f)
        {
            lightKarma -= (num - 100f);
        }
        if (darkKarma >= 100f)
        {
            darkKarma = 100f;
            lightKarma = 0f;
            checkDarkAchieve();
        }
        PlayerPrefs.SetFloat("darkKarma" + saveNum, darkKarma);
        PlayerPrefs.SetFloat("lightKarma" + saveNum, lightKarma);
        updateStatus();
    }


    public void updateStatus()
    {
        // Balance runs from -100 (all dark) to +100 (all light). Each 12.5-wide band picks one of
        // seventeen labels, and exactly zero gets its own. A balance outside -100..100 matches no
        // band and leaves the label unchanged.
        float num = -darkKarma + lightKarma;
        if (num < -87.5f && num >= -100f)
        {
            alignmentStatus.GetComponent<GUIText>().text = "邪恶";
        }
        if (num < -75f && num >= -87.5f)
        {
            alignmentStatus.GetComponent<GUIText>().text = "无情";
        }
        if (num < -62.5f && num >= -75f)
        {
            alignmentStatus.GetComponent<GUIText>().text = "冷酷";
        }
        if (num < -50f && num >= -62.5f)
        {
            alignmentStatus.GetComponent<GUIText>().text = "恶毒";
        }
        if (num < -37.5f && num >= -50f)
        {
            alignmentStatus.GetComponent<GUIText>().text = "腐败";
        }
        if (num < -25f && num >= -37.5f)
        {
            alignmentStatus.GetComponent<GUIText>().text = "罪孽";
        }
        if (num < -12.5f && num >= -25f)
        {
            alignmentStatus.GetComponent<GUIText>().text = "下作";
        }
        if (num < 0f && num >= -12.5f)
        {
            alignmentStatus.GetComponent<GUIText>().text = "离经叛道";
        }
        if (num == 0f)
        {
            alignmentStatus.GetComponent<GUIText>().text = "中立";
        }
        if (num > 0f && num <= 12.5f)
        {
            alignmentStatus.GetComponent<GUIText>().text = "善良";
        }
        if (num > 12.5f && num <= 25f)
        {
            alignmentStatus.GetComponent<GUIText>().text = "仁慈";
        }
        if (num > 25f && num <= 37.5f)
        {
            alignmentStatus.GetComponent<GUIText>().text = "宽容";
        }
        if (num > 37.5f && num <= 50f)
        {
            alignmentStatus.GetComponent<GUIText>().text = "治愈";
        }
        if (num > 50f && num <= 62.5f)
        {
            alignmentStatus.GetComponent<GUIText>().text = "高尚";
        }
        if (num > 62.5f && num <= 75f)
        {
            alignmentStatus.GetComponent<GUIText>().text = "纯洁";
        }
        if (num > 75f && num <= 87.5f)
        {
            alignmentStatus.GetComponent<GUIText>().text = "神圣";
        }
        if (num > 87.5f && num <= 100f)
        {
            alignmentStatus.GetComponent<GUIText>().text = "非凡";
        }
        // Each karma point widens a bar by 0.001325, so 100 points gives 0.1325.
        float num2 = 0.001325f * darkKarma;
        Vector3 localScale = darkBar.transform.localScale;
        localScale.x = num2;
        darkBar.transform.localScale = localScale;
        // Offsetting by half the width keeps the dark bar's right edge at -0.015 so it grows
        // leftward. Dark 40 gives width 0.053 and x -0.0415.
        float x2 = -0.015f - (darkBar.transform.localScale.x / 2f);
        Vector3 localPosition = darkBar.transform.localPosition;
        localPosition.x = x2;
        darkBar.transform.localPosition = localPosition;
        float num3 = 0.001325f * lightKarma;
        Vector3 localScale3 = lightBar.transform.localScale;
        localScale3.x = num3;
        lightBar.transform.localScale = localScale3;
        // The light bar's left edge stays at 0.012 and it grows rightward.
        float x4 = 0.012f + (lightBar.transform.localScale.x / 2f);
        Vector3 localPosition3 = lightBar.transform.localPosition;
        localPosition3.x = x4;
        lightBar.transform.localPosition = localPosition3;
    }


    public void checkLightAchieve()
    {
        int @int = PlayerPrefs.GetInt("blessedSoul");
        // The flag is set even when no achievementManager exists, so the achievement is offered at
        // most once and never retried. The key has no slot number, so the flag is shared across
        // save slots.
        if (@int == 0)
        {
            GameObject gameObject = GameObject.Find("achievementManager");
            if (gameObject != null)
            {
                gameObject.SendMessage("completedAchievement", "blessedSoul");
            }
            PlayerPrefs.SetInt("blessedSoul", 1);
        }
    }


    public void checkDarkAchieve()
    {
        int @int = PlayerPrefs.GetInt("serialKiller");
        if (@int == 0)
        {
            GameObject gameObject = GameObject.Find("achievementManager");
            if (gameObject != null)
            {
                gameObject.SendMessage("completedAchievement", "serialKiller");
            }
            PlayerPrefs.SetInt("serialKiller", 1);
        }
    }
}
