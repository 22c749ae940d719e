/*
 * Scrolls a block of prophecy text upward. Start assigns the GUIText one string built by chaining
 * Boo string additions. Update then moves the object up every frame, with no end point.
 */
using UnityEngine;
using System;
using Boo.Lang.Runtime;

[Serializable]
public class prophecyText : MonoBehaviour
{
	public prophecyText()
	{
	}

	public virtual void Start()
	{
		// The pieces are joined in order with their own blank lines; one English sentence sits
		// among the Chinese ones, and one piece ends without a line break.
		GetComponent<GUIText>().text = RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition("在被云遮蔽的星空下， 一场悲剧即将上演。\n\n一名人类被变成了我们种族的一员。\n\n", "A human is transformed into one of our own race.\n\n"), "他将要去寻找一名长老， 长老能令他掌握技能。\n\n"), "一位带着生病孩子的母亲。\n\n"), "幽灵般的亲人将能治愈她的伤痛。\n\n"), "他将穿越黑暗的沼泽。\n\n"), "为人们带去救赎。"), "长老们警告他会有一只坚硬的怪物。\n\n"), "他须为那残暴之日做好准备。\n\n"), "在洞中独自生活的魔法姐妹。\n\n"), "将为他打开藏在阴影里的入口。\n\n"), "最恶臭的气味将被驱散，\n"), "谢礼也会被送到他的手中。\n\n"), "昏暗水域中的装置将会被升起。\n\n"), "被赋予力量后，\n"), "雪中无助的生灵也将走向安全之地。\n\n"), "在星空下，带翅膀的家伙\n"), "会将超能力者送向他的命运。\n\n"), "旧世界将会更新，\n"), "太阳之光将会挥洒在长老们的身上，\n"), "赋予他们新生的灵魂。\n\n"), "被选中的人将会崛起。\n\n");
	}

	public virtual void Update()
	{
		// GUIText positions use normalized viewport coordinates, so a rise of deltaTime/14 per
		// frame carries the text one full screen height in about 14 seconds.
		float num = transform.position.y + Time.deltaTime / 14f;
		Vector3 position = transform.position;
		position.y = num;
		transform.position = position;
	}
}
