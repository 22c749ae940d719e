/*
 * Shows one tutorial message at a time in a box made of this object's GUITexture and two GUIText
 * lines, choosing the text by message number and by whether a controller is connected. setTutorial
 * waits the optional delay, fills the lines and raises fadeIn; Update fades everything in until
 * the box reaches alpha 0.5, then starts setFadeOut, which raises fadeOut after five seconds, and
 * Update fades back to zero and reopens canFade. canFade blocks a second message while one is
 * showing. Some messages queue a follow-up through prePrepTutorial, and CheckForControllers keeps
 * connected current for the text choice.
 */
using System;
using System.Collections;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class tutorialManager : MonoBehaviour
{
	public GUIText line1;

	public GUIText line2;

	private bool fadeIn;

	private bool fadeOut;

	private bool canFade;

	private bool connected;

	public tutorialManager()
	{
		canFade = true;
	}

	public virtual void Start()
	{
		StartCoroutine(CheckForControllers());
		int foo = PlayerPrefs.GetInt("tutorialSet");
		if (foo == 1)
		{
			// A stored tutorialSet of 1 deactivates the whole box, and with it Update, so no
			// fading runs.
			gameObject.SetActive(false);
		}
	}

	public virtual IEnumerator CheckForControllers()
	{
		while (true)
		{
			// Polled every two seconds, so plugging in or removing a controller changes the text
			// up to two seconds later, and only for messages filled after that.
			string[] controllers = Input.GetJoystickNames();
			if (((System.Array)controllers).Length > 0)
			{
				connected = true;
			}
			else
			{
				connected = false;
			}
			yield return new WaitForSeconds(2f);
		}
	}

	public virtual void Update()
	{
		if (fadeIn)
		{
			// Text alpha rises at 3 per second, twice the box rate, so starting from 0 the box
			// reaches 0.5 after about a third of a second while line1 is near 1; line2 just copies
			// line1's alpha.
			float alpha = GetComponent<GUITexture>().color.a + Time.deltaTime * 1.5f;
			Color boxColor = GetComponent<GUITexture>().color;
			boxColor.a = alpha;
			GetComponent<GUITexture>().color = boxColor;
			alpha = line1.GetComponent<GUIText>().color.a + Time.deltaTime * 3;
			Color line1Color = line1.GetComponent<GUIText>().color;
			line1Color.a = alpha;
			line1.GetComponent<GUIText>().color = line1Color;
			alpha = line1.GetComponent<GUIText>().color.a;
			Color line2Color = line2.GetComponent<GUIText>().color;
			line2Color.a = alpha;
			line2.GetComponent<GUIText>().color = line2Color;
			if (GetComponent<GUITexture>().color.a >= 0.5f)
			{
				fadeIn = false;
				StartCoroutine_Auto(setFadeOut());
			}
		}
		if (fadeOut)
		{
			float alpha = GetComponent<GUITexture>().color.a - Time.deltaTime * 1.5f;
			Color boxColor = GetComponent<GUITexture>().color;
			boxColor.a = alpha;
			GetComponent<GUITexture>().color = boxColor;
			alpha = line1.GetComponent<GUIText>().color.a - Time.deltaTime * 3;
			Color line1Color = line1.GetComponent<GUIText>().color;
			line1Color.a = alpha;
			line1.GetComponent<GUIText>().color = line1Color;
			alpha = line1.GetComponent<GUIText>().color.a;
			Color line2Color = line2.GetComponent<GUIText>().color;
			line2Color.a = alpha;
			line2.GetComponent<GUIText>().color = line2Color;
			// The stop test looks only at the box alpha; the text, falling twice as fast from
			// about 1, reaches about 0 on the same frame.
			if (GetComponent<GUITexture>().color.a <= 0)
			{
				fadeOut = false;
				canFade = true;
			}
		}
	}

	public virtual IEnumerator setTutorial(Vector2 type)
	{
		// A type.x of 0, or any call while canFade is false, returns without waiting or changing
		// anything.
		if (canFade && type.x != 0)
		{
			if (type.y != 0)
			{
				yield return new WaitForSeconds(type.y);
			}
			canFade = false;
			bool usingSwipe = false;
			bool usingButton = false;
			if (PlayerPrefs.GetInt("swipeSet") == 0)
			{
				usingSwipe = true;
				usingButton = false;
			}
			// buttonSet equal to 1 overrides swipeSet; with neither in effect, message 2 without a
			// controller sets no new text and fades in whatever the lines held before.
			if (PlayerPrefs.GetInt("buttonSet") == 1)
			{
				usingSwipe = false;
				usingButton = true;
			}
			if (type.x == 1)
			{
				// The chained message is timed from here: about 0.33 s fade-in, 5 s hold and 0.33
				// s fade-out come to roughly 5.67 s, so when the box starts at alpha 0 the
				// follow-up arriving after 6 s finds canFade open; if it is still closed,
				// setTutorial drops the follow-up.
				prePrepTutorial(5);
				if (connected)
				{
					line1.GetComponent<GUIText>().text = "按Y进入菜单";
					line2.GetComponent<GUIText>().text = "管理物品和技能";
				}
				else
				{
					line1.GetComponent<GUIText>().text = "按左上角的标记";
					line2.GetComponent<GUIText>().text = "打开菜单";
				}
			}
			if (type.x == 2)
			{
				if (connected)
				{
					line1.GetComponent<GUIText>().text = "朝敌人移动，按X键";
					line2.GetComponent<GUIText>().text = "发动攻击。";
				}
				else
				{
					if (usingSwipe)
					{
						line1.GetComponent<GUIText>().text = "在屏幕中央左右滑动，";
						line2.GetComponent<GUIText>().text = "发动攻击。";
					}
					if (usingButton)
					{
						GameObject.Find("GUI/skill-mobile").SendMessage("doFlash", SendMessageOptions.DontRequireReceiver);
						line1.GetComponent<GUIText>().text = "朝敌人移动，按s键";
						line2.GetComponent<GUIText>().text = "发动攻击。";
					}
				}
			}
			if (type.x == 3)
			{
				if (connected)
				{
					line1.GetComponent<GUIText>().text = "按下控制器来";
				}
				else
				{
					line1.GetComponent<GUIText>().text = "点击屏幕中央";
				}
				line2.GetComponent<GUIText>().text = "获取食物补充体力";
			}
			if (type.x == 4)
			{
				if (connected)
				{
					line1.GetComponent<GUIText>().text = "按下控制器来";
				}
				else
				{
					line1.GetComponent<GUIText>().text = "点击屏幕中央";
				}
				line2.GetComponent<GUIText>().text = "与别人交流";
			}
			if (type.x == 5)
			{
				prePrepTutorial(6);
				line1.GetComponent<GUIText>().text = "在菜单的1-6个槽里分配";
				line2.GetComponent<GUIText>().text = "物品和力量。";
			}
			if (type.x == 6)
			{
				if (connected)
				{
					line1.GetComponent<GUIText>().text = "使用缓冲器来选择物品";
				}
				else
				{
					line1.GetComponent<GUIText>().text = "按1-6来选择物品和";
				}
				if (connected)
				{
					line2.GetComponent<GUIText>().text = "力量。按B使用";
				}
				else
				{
					GameObject.Find("GUI/power-mobile").SendMessage("doTextureFlash", SendMessageOptions.DontRequireReceiver);
					line2.GetComponent<GUIText>().text = "力量。";
				}
			}
			if (type.x == 7)
			{
				prePrepTutorial(8);
				line1.GetComponent<GUIText>().text = "你死后将如婴儿一般重生！";
				line2.GetComponent<GUIText>().text = "请让他们活着！";
			}
			if (type.x == 8)
			{
				if (connected)
				{
					line1.GetComponent<GUIText>().text = "在婴儿附近按下操纵按钮，";
					line2.GetComponent<GUIText>().text = "令他们坐下。";
				}
				else
				{
					line1.GetComponent<GUIText>().text = "当你靠近婴儿的时候，点击";
					line2.GetComponent<GUIText>().text = "屏幕中央，令他们坐下";
				}
			}
			if (type.x == 9)
			{
				prePrepTutorial(10);
				line1.GetComponent<GUIText>().text = "分配力量到菜单";
				line2.GetComponent<GUIText>().text = "力量槽的其中之一。";
			}
			if (type.x == 10)
			{
				if (connected)
				{
					line1.GetComponent<GUIText>().text = "使用缓冲器来选择力量，";
				}
				else
				{
					line1.GetComponent<GUIText>().text = "点击下面的金箭，";
				}
				if (connected)
				{
					line2.GetComponent<GUIText>().text = "再按B使用";
				}
				else
				{
					line2.GetComponent<GUIText>().text = "选择槽来放物品/力量。";
				}
			}
			if (type.x == 11)
			{
				line1.GetComponent<GUIText>().text = "已找到第一个圣髑";
				line2.GetComponent<GUIText>().text = "可放入祭坛";
			}
			if (type.x == 12)
			{
				line1.GetComponent<GUIText>().text = "可重生一次，";
				line2.GetComponent<GUIText>().text = "与母鹿交配后。";
			}
			// Numbers above 12 also reach here and fade in the lines with their text unchanged.
			fadeIn = true;
		}
	}

	public virtual IEnumerator setFadeOut()
	{
		yield return new WaitForSeconds(5f);
		fadeOut = true;
	}

	public virtual void forceOff()
	{
		// Hides the box at once, but a setFadeOut or prepPostTutorial already waiting still runs
		// later: the first only causes a one-frame fade-out from zero, the second can still show
		// its follow-up.
		fadeIn = false;
		fadeOut = false;
		canFade = true;
		float alpha = 0;
		Color boxColor = GetComponent<GUITexture>().color;
		boxColor.a = alpha;
		GetComponent<GUITexture>().color = boxColor;
		alpha = 0;
		Color line1Color = line1.GetComponent<GUIText>().color;
		line1Color.a = alpha;
		line1.GetComponent<GUIText>().color = line1Color;
		alpha = 0;
		Color line2Color = line2.GetComponent<GUIText>().color;
		line2Color.a = alpha;
		line2.GetComponent<GUIText>().color = line2Color;
	}

	public virtual void prePrepTutorial(int type)
	{
		StartCoroutine_Auto(prepPostTutorial(type));
	}

	public virtual IEnumerator prepPostTutorial(int type)
	{
		yield return new WaitForSeconds(6f);
		// A zero delay means the follow-up is filled right away if canFade is open at that moment.
		StartCoroutine_Auto(setTutorial(new Vector2((float)type, (float)0)));
	}

	public virtual void Main()
	{
	}
}
