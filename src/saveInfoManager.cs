/*
 * Fills in and shows or hides one save-slot panel on the load screen. Start derives the slot
 * number from the object name and hides the panel. turnOnSlot refreshes the text from that slot's
 * PlayerPrefs keys before enabling the elements. The optional hint texts appear only when
 * continueInfo is assigned.
 */
using UnityEngine;
using System;
using Boo.Lang.Runtime;

[Serializable]
public class saveInfoManager : MonoBehaviour
{
	public GUIText saveNum;

	public GUIText growthText;

	public GUIText progressText;

	public GUIText dayText;

	public GUIText gameTypeText;

	public GUITexture deerImage;

	public Texture[] deerTextures;

	public GUIText continueInfo;

	public GUIText newInfo1;

	public GUIText newInfo2;

	public GUIText warningInfo;

	private int saveType;

	public saveInfoManager()
	{
	}

	public virtual void Start()
	{
		// Only the names "Save 1" to "Save 3" set a slot; any other name leaves saveType 0, so the
		// keys read end in "0".
		if (transform.name == "Save 1")
		{
			saveType = 1;
		}
		if (transform.name == "Save 2")
		{
			saveType = 2;
		}
		if (transform.name == "Save 3")
		{
			saveType = 3;
		}
		turnOffSlot();
	}

	public virtual void turnOnSlot(int state)
	{
		updateInfo();
		GetComponent<GUITexture>().enabled = true;
		saveNum.enabled = true;
		growthText.enabled = true;
		progressText.enabled = true;
		dayText.enabled = true;
		gameTypeText.enabled = true;
		deerImage.enabled = true;
		// Only continueInfo is null-checked, so the three other hint texts must be assigned
		// whenever it is. State 0 shows the continue hint, and state 1 shows the new-game hints
		// and the warning.
		if (continueInfo != null)
		{
			if (state == 0)
			{
				continueInfo.enabled = true;
			}
			if (state == 1)
			{
				newInfo1.enabled = true;
				newInfo2.enabled = true;
				warningInfo.enabled = true;
			}
		}
	}

	public virtual void turnOffSlot()
	{
		GetComponent<GUITexture>().enabled = false;
		saveNum.enabled = false;
		growthText.enabled = false;
		progressText.enabled = false;
		dayText.enabled = false;
		gameTypeText.enabled = false;
		deerImage.enabled = false;
		if (continueInfo != null)
		{
			continueInfo.enabled = false;
			newInfo1.enabled = false;
			newInfo2.enabled = false;
			warningInfo.enabled = false;
		}
	}

	public virtual void updateInfo()
	{
		int num = PlayerPrefs.GetInt(RuntimeServices.op_Addition("choseHuman", saveType));
		int num2 = PlayerPrefs.GetInt(RuntimeServices.op_Addition("playerBlock", saveType));
		// A slot counts as used when playerBlock is neither 0 nor -1 and choseHuman is not 1.
		// Otherwise every field is cleared and the slot reads "Empty".
		if (num2 != 0 && num2 != -1 && num != 1)
		{
			saveNum.text = transform.name;
			int num3 = PlayerPrefs.GetInt(RuntimeServices.op_Addition("deerType", saveType));
			if (num3 == 0)
			{
				growthText.text = "Fawn";
			}
			if (num3 == 1)
			{
				growthText.text = "Young Teen";
			}
			if (num3 == 2)
			{
				growthText.text = "Teen";
			}
			if (num3 == 3)
			{
				growthText.text = "Young Adult";
			}
			if (num3 == 4)
			{
				growthText.text = "Adult";
			}
			if (num3 == 5)
			{
				growthText.text = "Elder";
			}
			// deerType indexes deerTextures directly, so the array needs one entry for each stage
			// from 0 to 5.
			deerImage.texture = deerTextures[num3];
			// Progress counts completed quests out of 13. questNum minus 1 is clamped at 0;
			// questNum 7 gives 6 / 13 * 100 = 46.15, which is shown as 46%.
			float num4 = PlayerPrefs.GetInt(RuntimeServices.op_Addition("questNum", saveType)) - 1;
			if (!(num4 >= 0))
			{
				num4 = 0f;
			}
			// A non-zero gameFinished overrides the quest count and shows 100%.
			int num5 = PlayerPrefs.GetInt(RuntimeServices.op_Addition("gameFinished", saveType));
			if (num5 == 0)
			{
				float num6 = num4 / 13 * 100;
				int num7 = Mathf.RoundToInt(num6);
				progressText.text = RuntimeServices.op_Addition(num7.ToString(), "% 完成");
			}
			else
			{
				progressText.text = "100% 完成";
			}
			int num8 = PlayerPrefs.GetInt(RuntimeServices.op_Addition("days", saveType));
			if (num8 == 1)
			{
				dayText.text = RuntimeServices.op_Addition(num8.ToString(), " Day");
			}
			else
			{
				dayText.text = RuntimeServices.op_Addition(num8.ToString(), " Days");
			}
			// Mode 0 and mode 1 get different labels; any other value leaves the previous label
			// text.
			int num9 = PlayerPrefs.GetInt(RuntimeServices.op_Addition("gameMode", saveType));
			if (num9 == 0)
			{
				gameTypeText.text = "重口味模式";
			}
			if (num9 == 1)
			{
				gameTypeText.text = "普通模式";
			}
		}
		else
		{
			saveNum.text = "Empty";
			growthText.text = null;
			progressText.text = null;
			dayText.text = null;
			gameTypeText.text = null;
			deerImage.texture = null;
		}
	}
}
