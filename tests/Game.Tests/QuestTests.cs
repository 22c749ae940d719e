/*
 * Tests quest progress and the story set-pieces. Each test lays out its piece with the Scene
 * helpers, moves a player carrying a Heard into triggers, talks through the dialogue helpers and
 * runs simulated time. Progress is read from PlayerPrefs keys that end in the save slot, as in
 * "questNum1" when saveNum is 1; tests that set no saveNum read keys ending in 0. The helpers at
 * the top are shared: Walker gives a character its own wide sensing trigger, Talk presses the talk
 * key and reads the dialogue to its end, and Elder builds an elder with its learning spirit.
 */
using UnityEngine;
using Xunit;

/// Quests and the story set-pieces, laid out as a quest block of mainLevel holds them.
public class QuestTests
{
	// ---- layout ----

	static Heard Player(Vector3 at) { return DialogueTests.Player(at); }

	static GameObject Trigger(string name, Vector3 at, float size, params System.Type[] scripts)
	{
		// Shared with the dialogue tests, so quest triggers are built the same way as dialogue
		// ones.
		return DialogueTests.Trigger(name, at, size, scripts);
	}

	static GameObject Camera()
	{
		GameObject cam = Scene.GameplayCamera(typeof(Camera), typeof(camerashake));
		// Placed 20 units back on z from the plane where the level lies.
		cam.transform.position = new Vector3(0f, 0f, -20f);
		return cam;
	}

	static void Ground(float y = 0f)
	{
		// A slab 1 unit thick, centred half a unit below y, so its top face sits at y.
		Scene.Box("ground", new Vector3(0f, y - 0.5f, 0f), new Vector3(400f, 1f, 10f));
	}

	/// A walker: a character controller with a wide trigger of its own that senses the player.
	static GameObject Walker(string name, Vector3 at, params System.Type[] scripts)
	{
		GameObject go = Scene.Make(name, typeof(CharacterController), typeof(Renderer), typeof(AudioSource));
		go.transform.position = at;
		// A 6-unit trigger cube reaching 3 units to each side; the player must come this close to
		// be sensed.
		Collider sense = go.AddComponent<Collider>();
		sense.isTrigger = true;
		sense.size = new Vector3(6f, 6f, 6f);
		foreach (System.Type t in scripts) go.AddComponent(t);
		return go;
	}

	static void Talk(Heard player)
	{
		// The talk press comes first, and ReadThrough then advances the dialogue to its end.
		Scene.Press("key1down");
		DialogueTests.ReadThrough(player);
	}

	// ---- quest items and places ----

	[Fact]
	public void PickingUpTheFirstRelicAdvancesTheQuestAndShowsItsHint()
	{
		Host.Reset();
		// Slot 1, so every key checked below ends in 1.
		PlayerPrefs.SetInt("saveNum", 1);
		Camera();
		tutorialManager hints = DialogueTests.HintBox();
		Heard player = Player(new Vector3(20f, 0f, 0f));
		GameObject relic = Scene.Make("relic", typeof(Collider), typeof(Rigidbody), typeof(questItem));
		// Kinematic so the relic stays put; the second collider added below is the trigger the
		// player walks into.
		relic.GetComponent<Rigidbody>().isKinematic = true;
		relic.AddComponent<Collider>().isTrigger = true;
		questItem q = relic.GetComponent<questItem>();
		q.itemName = "relicOne";
		q.questId = 4;
		q.isRelic = true;
		q.relicNumber = 1;
		q.guiAnimation = Scene.Prefab("flyingIcon", typeof(GUITexture));
		q.guiTxtr = new Texture2D();
		q.takeParticle = Scene.Prefab("sparkle");
		// The player waits 20 units away while the relic starts up, then is moved onto it.
		Host.Run(0.6f);
		player.transform.position = Vector3.zero;
		Host.Run(1.6f);
		// Taking the relic sets relicOne1, moves quest 4 to stage 2 with relicStage 1, and
		// destroys the relic. It also sends a flying icon that shows guiTxtr, a take particle and
		// the hint text.
		Assert.Equal(1, PlayerPrefs.GetInt("relicOne1"));
		Assert.Equal(4, PlayerPrefs.GetInt("questNum1"));
		Assert.Equal(2, PlayerPrefs.GetInt("questStage1"));
		Assert.Equal(1, PlayerPrefs.GetInt("relicStage1"));
		Assert.True(relic == null);
		Assert.Same(q.guiTxtr, GameObject.Find("flyingIcon(Clone)").GetComponent<GUITexture>().texture);
		Assert.NotNull(GameObject.Find("sparkle(Clone)"));
		Assert.Equal("已找到第一个圣髑", hints.line1.text);
		Scene.NoErrors();
	}

	[Fact]
	public void ReachingAQuestPlaceAdvancesTheQuest()
	{
		Host.Reset();
		PlayerPrefs.SetInt("saveNum", 3);
		// Slot 3, with a 4-unit trigger named leap for quest 3.
		questTrigger t = Trigger("cliff", Vector3.zero, 4f, typeof(questTrigger)).GetComponent<questTrigger>();
		t.triggerName = "leap";
		t.questId = 3;
		Heard player = Player(new Vector3(20f, 0f, 0f));
		Host.Run(0.5f);
		player.transform.position = Vector3.zero;
		Host.Run(0.1f);
		// Entering it sets leap3, puts quest 3 at stage 2 and removes the cliff object.
		Assert.Equal(1, PlayerPrefs.GetInt("leap3"));
		Assert.Equal(3, PlayerPrefs.GetInt("questNum3"));
		Assert.Equal(2, PlayerPrefs.GetInt("questStage3"));
		Assert.Null(GameObject.Find("cliff"));
		Scene.NoErrors();
	}

	[Fact]
	public void ObjectsOfFinishedStagesRemoveThemselves()
	{
		Host.Reset();
		// No saveNum, so this is slot 0: quest 5 at stage 3.
		PlayerPrefs.SetInt("questNum0", 5);
		PlayerPrefs.SetInt("questStage0", 3);
		Player(new Vector3(20f, 0f, 0f));
		Camera();
		// An item of quest 4, which is behind the saved quest 5, removes itself.
		GameObject oldItem = Trigger("oldItem", Vector3.zero, 1f, typeof(Rigidbody), typeof(questItem));
		oldItem.GetComponent<questItem>().questId = 4;
		// The player stands in the past place as the level loads; it does not set the quest back.
		GameObject pastPlace = Trigger("pastPlace", new Vector3(20f, 0f, 0f), 1f, typeof(questTrigger));
		pastPlace.GetComponent<questTrigger>().questId = 5;
		GameObject nextPlace = Trigger("nextPlace", Vector3.zero, 1f, typeof(questTrigger));
		nextPlace.GetComponent<questTrigger>().questId = 5;
		// Places of quest 5 with the default stage are past and remove themselves; this one is set
		// to stage 3 and stays.
		nextPlace.GetComponent<questTrigger>().questStage = 3;
		Host.Run(0.5f);
		Assert.True(oldItem == null);
		Assert.True(pastPlace == null);
		Assert.True(nextPlace != null);
		// The player standing in pastPlace as it starts leaves the stage at 3.
		Assert.Equal(3, PlayerPrefs.GetInt("questStage0"));
		Scene.NoErrors();
	}

	[Fact]
	public void TalkingAgainToAnEarlierQuestsNpcLeavesTheSavedQuest()
	{
		Host.Reset();
		PlayerPrefs.SetInt("saveNum", 1);
		PlayerPrefs.SetInt("questNum1", 4);
		PlayerPrefs.SetInt("questStage1", 2);
		// Quest 4 at stage 2 with the monocle already found: the NPC gives its after-dialogue and
		// the saved quest does not move.
		PlayerPrefs.SetInt("monocle1", 1);
		DialogueTests.Box();
		Heard player = Player(Vector3.zero);
		DialogueTests.FetchNpc(null, null).postDialogue = new[] { "hello again" };
		Host.Run(0.1f);
		Talk(player);
		// Exactly one stoppedTalking, so the talk ran once and ended.
		Assert.Equal(1, player.Count("stoppedTalking"));
		Assert.Equal(4, PlayerPrefs.GetInt("questNum1"));
		Assert.Equal(2, PlayerPrefs.GetInt("questStage1"));
		Scene.NoErrors();
	}

	// ---- the elders ----

	static GameObject Elder(out learnElder learn)
	{
		Ground();
		GameObject elder = Walker("elder01", new Vector3(0f, 1f, 0f), typeof(elderDeer), typeof(elderAnimator));
		elder.GetComponent<elderDeer>().dialogue = new[] { "jump" };
		// Two stand frames and one idle frame; the idle frame shows once the elder has stood up.
		elder.GetComponent<elderAnimator>().stand = new Texture[] { new Texture2D(), new Texture2D() };
		elder.GetComponent<elderAnimator>().idle = new Texture[] { new Texture2D() };
		GameObject spirit = Scene.Child(elder, "learn", typeof(Renderer), typeof(ParticleSystem), typeof(AudioSource), typeof(learnElder));
		learn = spirit.GetComponent<learnElder>();
		// The first elder, tied to quest 1 at stage 2.
		learn.firstElder = true;
		learn.questId = 1;
		learn.questStage = 2;
		// Six texture slots, all left empty.
		learn.textures = new Texture[6];
		learn.lightRay = Scene.Prefab("lightRay");
		learn.learnText = Scene.Prefab("learnText", typeof(GUIText)).GetComponent<GUIText>();
		learn.learnGUI = Scene.Prefab("learnIcon", typeof(GUITexture)).GetComponent<GUITexture>();
		// The elder holds the spirit so it can hand the skill over after its dialogue.
		elder.GetComponent<elderDeer>().learnObj = spirit;
		return elder;
	}

	[Fact]
	public void AnElderWakesTalksAndTeachesItsSkill()
	{
		Host.Reset();
		PlayerPrefs.SetInt("saveNum", 1);
		Camera();
		DialogueTests.Box();
		// The Heard on GUI records updateSkills when a skill is learned.
		Heard gui = Scene.Make("GUI", typeof(Heard)).GetComponent<Heard>();
		Heard player = Player(new Vector3(30f, 0.5f, 0f));
		learnElder learn;
		GameObject elder = Elder(out learn);
		Host.Run(0.5f);
		// Half a second in, the elder still stands at y 1 on the ground.
		Assert.Equal(0f, elder.transform.position.y - 1f, 1);
		// 2 units away, inside the elder's 3-unit reach; half a second later it shows its idle
		// frame.
		player.transform.position = new Vector3(2f, 0.5f, 0f);
		Host.Run(0.5f);
		Assert.Same(elder.GetComponent<elderAnimator>().idle[0], elder.GetComponent<Renderer>().material.mainTexture);
		Talk(player);
		// Talking teaches the skill: jumpPower1 becomes 1, quest 1 stays at stage 2, the player
		// gets addPower once and the GUI gets updateSkills once, and a learn text and a light ray
		// appear.
		Assert.Equal(1, PlayerPrefs.GetInt("jumpPower1"));
		Assert.Equal(1, PlayerPrefs.GetInt("questNum1"));
		Assert.Equal(2, PlayerPrefs.GetInt("questStage1"));
		Assert.Equal(1, player.Count("addPower"));
		Assert.Equal(1, gui.Count("updateSkills"));
		Assert.Equal("已学习二段跳", GameObject.Find("learnText(Clone)").GetComponent<GUIText>().text);
		Assert.NotNull(GameObject.Find("lightRay(Clone)"));
		// The elder has taught; pressing up again starts no more talk.
		Talk(player);
		// The second Talk leaves startedTalking at 1.
		Assert.Equal(1, player.Count("startedTalking"));
		Scene.NoErrors();
	}

	[Fact]
	public void RefillingTheShrineOfAKnownSkillLeavesTheQuestWhereItIs()
	{
		Host.Reset();
		PlayerPrefs.SetInt("saveNum", 1);
		// The jump is already known and quest 3 is saved.
		PlayerPrefs.SetInt("jumpPower1", 1);
		PlayerPrefs.SetInt("questNum1", 3);
		Camera();
		Scene.Make("GUI");
		Heard player = Player(new Vector3(30f, 0.5f, 0f));
		learnElder learn;
		Elder(out learn);
		Host.Frame();
		// The spirit is aimed at the player and filled by direct calls, without any talk.
		learn.playerTarget(player.gameObject);
		learn.increase();
		Host.Run(2.5f);
		// Quest 3 stays and no addPower is sent, since the skill was already known.
		Assert.Equal(3, PlayerPrefs.GetInt("questNum1"));
		Assert.Equal(0, player.Count("addPower"));
		Scene.NoErrors();
	}

	[Fact]
	public void TheElderIsGoneOnceAllFourSkillsAreKnown()
	{
		Host.Reset();
		// Slot 0 keys for all four skills; within one frame the elder object is destroyed.
		foreach (string skill in new[] { "jumpPower", "dashPower", "razorPower", "antlerPower" }) PlayerPrefs.SetInt(skill + "0", 1);
		Player(new Vector3(30f, 0.5f, 0f));
		learnElder learn;
		GameObject elder = Elder(out learn);
		Host.Frame();
		Assert.True(elder == null);
	}

	[Fact]
	public void AFallenElderLandsStandsUpOnContactAndLetsThePlayerThrough()
	{
		Host.Reset();
		Ground();
		// Starts 6 units up; after 1.5 s it rests at y 1 on the ground.
		GameObject elder = Walker("elder02", new Vector3(0f, 6f, 0f), typeof(elderGravity), typeof(elderAnimator));
		elder.GetComponent<elderAnimator>().stand = new Texture[] { new Texture2D(), new Texture2D() };
		elder.GetComponent<elderAnimator>().idle = new Texture[] { new Texture2D() };
		GameObject p = new GameObject("Player");
		p.tag = "Player";
		// 2.5 units to the left, inside the elder's 3-unit trigger.
		p.transform.position = new Vector3(-2.5f, 1f, 0f);
		CharacterController player = p.AddComponent<CharacterController>();
		Host.Run(1.5f);
		Assert.Equal(1f, elder.transform.position.y, 1);
		// Moves of 1 and 3 take the player from -2.5 to 1.5, straight through the elder at 0,
		// which by then shows its idle frame.
		player.Move(new Vector3(1f, 0f, 0f));
		Host.Run(0.5f);
		player.Move(new Vector3(3f, 0f, 0f));
		Assert.Equal(1.5f, p.transform.position.x, 3);
		Assert.Same(elder.GetComponent<elderAnimator>().idle[0], elder.GetComponent<Renderer>().material.mainTexture);
		Scene.NoErrors();
	}

	// ---- the catfish and the sub ----

	[Fact]
	public void FeedingTheCatfishRaisesTheSub()
	{
		Host.Reset();
		// A fixed seed makes every random choice in the run come out the same each time.
		Random.InitState(3);
		PlayerPrefs.SetInt("saveNum", 2);
		subQuestManager quest = Scene.Make("-sub", typeof(subQuestManager)).GetComponent<subQuestManager>();
		quest.questId = 11;
		quest.requiredItem = "diverSub";
		// One piece of food is enough to finish the feeding.
		quest.foodTotal = 1;
		quest.breakable = new GameObject("breakable");
		quest.breakable.SetActive(false);
		quest.placeholder = new GameObject("placeholder");
		quest.sub = Scene.Make("sub", typeof(Animation), typeof(activateAnimation));
		quest.bubbles = new GameObject("bubbles");
		quest.bubbles.SetActive(false);
		GameObject food = Trigger("fishFood", Vector3.zero, 0.5f, typeof(catfishFood));
		food.transform.parent = quest.transform;
		food.GetComponent<catfishFood>().particleObject = Scene.Prefab("crumbs");
		// Rocks at x -4 and 4 on either side of the catfish at -2.5, with the food between them.
		foreach (float x in new[] { -4f, 4f }) Scene.Make("rock", typeof(Collider)).transform.position = new Vector3(x, 0f, 0f);
		Scene.Make("catfish", typeof(CharacterController), typeof(catfishBehavior)).transform.position = new Vector3(-2.5f, 0f, 0f);
		Host.Run(0.4f);
		// Still there at 0.4 s; by 6.4 s it has been eaten, the breakable is shown and the
		// placeholder is hidden.
		Assert.True(food != null);
		Host.Run(6f);
		Assert.True(food == null);
		Assert.True(quest.breakable.activeSelf);
		Assert.False(quest.placeholder.activeSelf);
		// With the breakable destroyed, the quest moves on within 0.5 s: quest 11 at stage 2,
		// diverSub2 set and the bubbles on.
		Object.Destroy(quest.breakable);
		Host.Run(0.5f);
		Assert.Equal(11, PlayerPrefs.GetInt("questNum2"));
		Assert.Equal(2, PlayerPrefs.GetInt("questStage2"));
		Assert.Equal(1, PlayerPrefs.GetInt("diverSub2"));
		Assert.True(quest.bubbles.activeSelf);
		// The sub's animation has not begun yet; it starts within the next 1.2 s.
		Assert.False(quest.sub.GetComponent<Animation>().isPlaying);
		Host.Run(1.2f);
		Assert.True(quest.sub.GetComponent<Animation>().isPlaying);
		Scene.NoErrors();
	}

	// ---- the church couple ----

	[Fact]
	public void TheChurchCoupleGetsTheFlowerLosesItAndRunsIntoChurch()
	{
		Host.Reset();
		PlayerPrefs.SetInt("saveNum", 1);
		Ground();
		GameObject man = Walker("fancyMan", new Vector3(10f, 1f, 0f), typeof(fancyPeople), typeof(fancyAnimator));
		GameObject woman = Walker("fancyWoman", new Vector3(12f, 1f, 0f), typeof(fancyPeople));
		fancyPeople he = man.GetComponent<fancyPeople>(), she = woman.GetComponent<fancyPeople>();
		man.GetComponent<fancyAnimator>().runTextures = new Texture[] { new Texture2D() };
		man.GetComponent<fancyAnimator>().idleTextures = new Texture[] { new Texture2D() };
		man.GetComponent<fancyAnimator>().holdTexture = new Texture2D();
		he.holdingFlower = true;
		he.heartHolder = woman;
		// The flower is a disabled trigger child of the man; it turns on once he holds it.
		he.flowerItem = Trigger("flower", new Vector3(10f, 1f, 0f), 1f, typeof(stealFlower));
		he.flowerItem.transform.parent = man.transform;
		he.flowerItem.SetActive(false);
		she.hasHeart = true;
		she.heartObject = Scene.Child(woman, "heart", typeof(Renderer), typeof(heartBroken));
		she.heartObject.GetComponent<heartBroken>().heartTextures = new Texture[] { new Texture2D(), new Texture2D() };
		// The church trigger starts off; once it is reached it sends the couple to the door at x
		// -30.
		he.churchTrigger = Trigger("church", new Vector3(-20f, 1f, 0f), 4f, typeof(moveFancyPeople));
		he.churchTrigger.SetActive(false);
		moveFancyPeople church = he.churchTrigger.GetComponent<moveFancyPeople>();
		church.fancyMan = man;
		church.fancyWoman = woman;
		church.spawnPoint = Scene.Make("door");
		church.spawnPoint.transform.position = new Vector3(-30f, 1f, 0f);
		church.questId = 5;
		church.questStage = 2;
		church.requiredTask = "congregation";
		GameObject pick = Trigger("flowerPatch", new Vector3(-5f, 1f, 0f), 2f, typeof(flowerTrigger));
		pick.GetComponent<flowerTrigger>().triggerObject = man;
		pick.GetComponent<flowerTrigger>().takeParticle = Scene.Prefab("petals");
		// The player starts on the flower patch at -5; after 1.2 s the man holds the flower and
		// shows the hold frame, and the woman's heart is visible.
		Heard player = Player(new Vector3(-5f, 1f, 0f));
		Host.Run(1.2f);
		Assert.True(he.flowerItem.activeSelf);
		Assert.Same(man.GetComponent<fancyAnimator>().holdTexture, man.GetComponent<Renderer>().material.mainTexture);
		Assert.True(she.heartObject.GetComponent<Renderer>().enabled);
		// Touching the man at x 10 and then going to -15 destroys the heart, turns the church
		// trigger on and starts the man heading left.
		player.transform.position = new Vector3(10f, 1f, 0f);
		Host.Run(0.2f);
		player.transform.position = new Vector3(-15f, 1f, 0f);
		Host.Run(1f);
		Assert.True(she.heartObject == null);
		Assert.True(he.churchTrigger.activeSelf);
		Assert.True(man.transform.position.x < 10f);
		// At the church, questNum1 becomes 5 and congregation1 is set; the man is between -30 and
		// -25, the woman follows 0.5 s later, and the church script is then gone.
		player.transform.position = new Vector3(-20f, 1f, 0f);
		Host.Run(0.6f);
		Assert.Equal(5, PlayerPrefs.GetInt("questNum1"));
		Assert.Equal(1, PlayerPrefs.GetInt("congregation1"));
		Assert.True(man.transform.position.x > -30f && man.transform.position.x < -25f);
		Host.Run(0.5f);
		Assert.True(woman.transform.position.x < -25f);
		Assert.True(church == null);
		Scene.NoErrors();
	}

	// ---- the robber ----

	[Fact]
	public void TheRobberFollowsAfterTalkingFallsWhenThePlayerLeavesAndFreesThePassenger()
	{
		Host.Reset();
		PlayerPrefs.SetInt("saveNum", 1);
		// Quest 7 is saved, so the robber's stage-1 dialogue runs.
		PlayerPrefs.SetInt("questNum1", 7);
		Ground();
		DialogueTests.Box();
		GameObject robber = Walker("robber", new Vector3(0f, 1f, 0f), typeof(dialogueOnly), typeof(robberFollow), typeof(robberAnimator));
		dialogueOnly talk = robber.GetComponent<dialogueOnly>();
		talk.questId = 7;
		talk.questStage = 1;
		talk.itemString = "robber";
		talk.dialogue = new[] { "follow" };
		talk.postDialogue = new string[0];
		// After the talk, startFollow is sent to the robber.
		talk.messageAfterTalking = "startFollow";
		robberAnimator look = robber.GetComponent<robberAnimator>();
		look.standTextures = look.idleTextures = new Texture[] { new Texture2D() };
		look.runTextures = new Texture[6];
		look.deathAnim = Scene.Child(robber, "death");
		look.deathAnim.SetActive(false);
		robberFollow follow = robber.GetComponent<robberFollow>();
		follow.movePoint = Scene.Make("edge");
		// The edge point sits at (40, 6).
		follow.movePoint.transform.position = new Vector3(40f, 6f, 0f);
		follow.leaveTrigger = Trigger("leave", new Vector3(25f, 1f, 0f), 2f, typeof(messageTrigger));
		follow.leaveTrigger.GetComponent<messageTrigger>().message = "playerLeft";
		follow.leaveTrigger.GetComponent<messageTrigger>().targetObject = robber;
		// The leave trigger at x 25 starts off; the talk turns it on, and entering it sends
		// playerLeft to the robber.
		follow.leaveTrigger.SetActive(false);
		follow.savedWoman = Scene.Make("passenger", typeof(dialogueOnly), typeof(savedPassenger));
		// The passenger can't be talked to until the robber falls.
		follow.savedWoman.GetComponent<dialogueOnly>().enabled = false;
		Heard player = Player(new Vector3(1f, 0.5f, 0f));
		Host.Run(0.5f);
		Talk(player);
		Assert.True(follow.leaveTrigger.activeSelf);
		Assert.False(talk.enabled);
		// With the player at 12, after 3 s the robber is at about x 10.
		player.transform.position = new Vector3(12f, 0.5f, 0f);
		Host.Run(3f);
		Assert.Equal(10f, robber.transform.position.x, 0);
		// At the leave trigger, the passenger's dialogue turns on, the death animation plays, the
		// robber's renderer goes off and its controller is removed.
		player.transform.position = new Vector3(25f, 0.5f, 0f);
		Host.Run(2f);
		Assert.True(follow.savedWoman.GetComponent<dialogueOnly>().enabled);
		Assert.True(look.deathAnim.activeSelf);
		Assert.False(robber.GetComponent<Renderer>().enabled);
		Assert.Null(robber.GetComponent<CharacterController>());
		Scene.NoErrors();
	}

	// ---- rescue, skunks ----

	[Fact]
	public void AFriendlyDeerReachingTheZoneIsRescued()
	{
		Host.Reset();
		PlayerPrefs.SetInt("saveNum", 2);
		// Slot 2, with a 4-unit safe zone at the origin.
		Trigger("safeZone", Vector3.zero, 4f, typeof(rescueManager));
		GameObject deer = (GameObject)Object.Instantiate(Scene.Prefab("DeerFriendly", typeof(Collider)), new Vector3(20f, 0f, 0f), Quaternion.identity);
		// A friendly deer at x 20 is not counted; once moved into the zone, rescueDeer2 becomes 1.
		Host.Run(0.1f);
		Assert.Equal(0, PlayerPrefs.GetInt("rescueDeer2"));
		deer.transform.position = Vector3.zero;
		Host.Run(0.1f);
		Assert.Equal(1, PlayerPrefs.GetInt("rescueDeer2"));
		Scene.NoErrors();
	}

	[Fact]
	public void ClearingTheQuestSkunksFinishesTheTask()
	{
		Host.Reset();
		PlayerPrefs.SetInt("saveNum", 1);
		skunkManager m = Scene.Make("witch2", typeof(skunkManager)).GetComponent<skunkManager>();
		m.finishString = "skunksGone";
		m.objects = new GameObject[2];
		for (int i = 0; i < 2; i++)
		{
			// Each skunk can be hurt and counts toward the quest.
			m.objects[i] = Scene.Child(m.gameObject, "skunk", typeof(Renderer), typeof(enemyHealth));
			enemyHealth e = m.objects[i].GetComponent<enemyHealth>();
			e.canHurt = true;
			e.useForQuest = true;
			e.deathAnimation = Scene.Prefab("puff");
		}
		Host.Frame();
		// One hit of 1 ends a skunk; with one skunk left the task is not done, and after the
		// second skunksGone1 is 1 and the manager is destroyed.
		m.objects[0].SendMessage("gotHit", 1);
		Host.Frame();
		Assert.Equal(0, PlayerPrefs.GetInt("skunksGone1"));
		m.objects[1].SendMessage("gotHit", 1);
		Host.Frame();
		Assert.Equal(1, PlayerPrefs.GetInt("skunksGone1"));
		Assert.True(m == null);
		Scene.NoErrors();
	}

	// ---- the witch ----

	[Fact]
	public void TheWitchTrialHitsTheDeerUntilItDodgesForThirtySecondsThenRewards()
	{
		Host.Reset();
		DialogueTests.Box();
		// A 30-unit trigger around the witch, so the player 6 units away is inside it.
		GameObject witch = Trigger("witch1", Vector3.zero, 30f, typeof(AudioSource), typeof(witchOneBehavior), typeof(witchOneAnimator));
		witchOneBehavior w = witch.GetComponent<witchOneBehavior>();
		w.firstDialogue = new[] { "dodge" };
		w.completedDialogue = new[] { "well done" };
		w.rewardObject = Scene.Prefab("witchKey");
		w.projPos = Scene.Child(witch, "hand");
		w.projPos.transform.localPosition = new Vector3(0f, 3f, 0f);
		w.projectile = Scene.Prefab("spell", typeof(CharacterController), typeof(AudioSource), typeof(witchFireball));
		// The spell's 2.5-unit trigger is its burst.
		Collider burst = w.projectile.AddComponent<Collider>();
		burst.isTrigger = true;
		burst.size = new Vector3(2.5f, 2.5f, 2.5f);
		witchOneAnimator look = witch.GetComponent<witchOneAnimator>();
		look.idleTextures = look.attackTextures = look.tiredTextures = new Texture[] { new Texture2D() };
		Heard player = Player(new Vector3(6f, 0f, 0f));
		Host.Run(0.1f);
		// Within 2 s of the first talk the player has been turned into a toad once.
		Talk(player);
		Host.Run(2f);
		Assert.Equal(1, player.Count("turnToToad"));
		// Raised to y 3, the player is not turned again for the rest of the trial.
		player.transform.position = new Vector3(6f, 3f, 0f);
		Host.Run(25f);
		// Talking 27 s after the trial starts gives no key; at 33 s, past thirty, the key appears.
		Talk(player);
		Assert.Null(GameObject.Find("witchKey(Clone)"));
		Host.Run(6f);
		Talk(player);
		Assert.NotNull(GameObject.Find("witchKey(Clone)"));
		Assert.Equal(1, player.Count("turnToToad"));
		Scene.NoErrors();
	}

	// ---- the whale ----

	static whaleBehavior Whale(Vector3 at)
	{
		GameObject whale = Scene.Make("whale", typeof(CharacterController), typeof(Renderer), typeof(AudioSource), typeof(whaleBehavior), typeof(whaleAnimator));
		whale.transform.position = at;
		whaleBehavior w = whale.GetComponent<whaleBehavior>();
		w.sprayParticle = Scene.Child(whale, "spout", typeof(ParticleSystem));
		// The spout sits 4 units above the whale.
		w.sprayParticle.transform.localPosition = new Vector3(0f, 4f, 0f);
		w.platform = Scene.Child(whale, "platform");
		w.platformPoint = Scene.Child(whale, "platformPoint");
		w.outsideDoor = new GameObject("outsideDoor");
		// The door out starts off and opens at the end.
		w.outsideDoor.SetActive(false);
		whaleAnimator look = whale.GetComponent<whaleAnimator>();
		look.idleTextures = look.swimTextures = new Texture[] { new Texture2D() };
		look.mouthTextures = new Texture[] { new Texture2D(), new Texture2D() };
		return w;
	}

	[Fact]
	public void TheWhaleRisesUnderThePlayerCarriesItAndOpensItsMouth()
	{
		Host.Reset();
		// The whale starts at y -10 below the player at (78, -3); within 4 s it rises to between
		// -6.5 and -6, sprays, and its platform sits on platformPoint.
		whaleBehavior w = Whale(new Vector3(75f, -10f, 0f));
		GameObject belly = Trigger("belly", Vector3.zero, 10f, typeof(bellyTrigger));
		// The belly trigger rides 3 units above the whale's centre.
		belly.transform.parent = w.transform;
		belly.transform.localPosition = new Vector3(0f, 3f, 0f);
		Player(new Vector3(78f, -3f, 0f));
		Host.Run(4f);
		Assert.True(w.transform.position.y > -6.5f && w.transform.position.y < -6f);
		Assert.True(w.sprayParticle.GetComponent<ParticleSystem>().isPlaying);
		Assert.Equal(w.platformPoint.transform.position, w.platform.transform.position);
		// onWhale opens the mouth: 3.5 s later the outside door is on and the second mouth frame
		// shows.
		w.SendMessage("onWhale");
		Host.Run(3.5f);
		Assert.True(w.outsideDoor.activeSelf);
		Assert.Same(w.GetComponent<whaleAnimator>().mouthTextures[1], w.GetComponent<Renderer>().material.mainTexture);
		Scene.NoErrors();
	}

	[Fact]
	public void TheHermitLightsTheWhaleFireAndThePlayerIsThrownOutThroughTheSpout()
	{
		Host.Reset();
		PlayerPrefs.SetInt("saveNum", 1);
		Ground();
		GameObject cam = Camera();
		GameObject gui = new GameObject("GUI");
		// An essenceFader under GUI, and Generators with a Heard, are laid out for the throw-out.
		Scene.Child(gui, "essenceFader");
		Heard gens = Scene.Make("Generators", typeof(Heard)).GetComponent<Heard>();
		GameObject spout = Scene.Make("spout", typeof(ParticleSystem));
		// The spout at (50, 10) is where the player comes out.
		spout.transform.position = new Vector3(50f, 10f, 0f);
		GameObject fire = Trigger("whaleFire", Vector3.zero, 6f, typeof(Renderer), typeof(whaleFire));
		whaleFire f = fire.GetComponent<whaleFire>();
		f.fireTextures = new Texture[] { new Texture2D() };
		f.fireLight = Scene.Make("fireLight", typeof(Light));
		f.fireLight.GetComponent<Light>().enabled = false;
		f.smokeParticle = Scene.Make("smoke", typeof(ParticleSystem));
		f.whaleSmoke = Scene.Make("whaleSmoke", typeof(ParticleSystem));
		f.sprayParticle = spout;
		f.thrownHermit = Scene.Prefab("hermitFlying", typeof(thrownHermit));
		GameObject hermit = Scene.Make("hermit", typeof(CharacterController), typeof(Renderer), typeof(whaleHermit));
		hermit.transform.position = new Vector3(8f, 1f, 0f);
		hermit.GetComponent<whaleHermit>().idleTextures = hermit.GetComponent<whaleHermit>().walkTextures = new Texture[] { new Texture2D() };
		hermit.GetComponent<whaleHermit>().fireTarget = fire;
		Heard player = Player(new Vector3(1f, 0.5f, 0f));
		Host.Run(0.2f);
		// lightFire sends the hermit walking left: after 1.2 s it is at about 8 - 3.3 = 4.7, and
		// 2.1 s later the fire light and the smoke are on.
		hermit.SendMessage("lightFire");
		Host.Run(1.2f);
		Assert.Equal(8f - 3.3f, hermit.transform.position.x, 0);
		Host.Run(2.1f);
		Assert.True(f.fireLight.GetComponent<Light>().enabled);
		Assert.True(f.smokeParticle.GetComponent<ParticleSystem>().isPlaying);
		Host.Run(7.2f);
		// 7.2 s later the player is 2 units above the spout, at (50, 12). The camera has moved to
		// x 50, knockbackUp was sent twice, Generators heard wentOutdoors, and matchesPickup1 is
		// 2.
		Assert.Equal(new Vector3(50f, 12f, 0f), player.transform.position);
		Assert.Equal(50f, cam.transform.position.x);
		Assert.Equal(2, player.Count("knockbackUp"));
		Assert.Equal(new[] { "wentOutdoors" }, gens.got);
		Assert.Equal(2, PlayerPrefs.GetInt("matchesPickup1"));
		// Then the thrown hermit rises above y 12 and the spout plays.
		Host.Run(3.5f);
		GameObject thrown = GameObject.Find("hermitFlying(Clone)");
		Assert.True(thrown.transform.position.y > 12f);
		Assert.True(spout.GetComponent<ParticleSystem>().isPlaying);
		Scene.NoErrors();
	}

	// ---- puzzles ----

	[Fact]
	public void PushingObjectsOntoEveryNodeFinishesThePuzzleAndMeltsTheIce()
	{
		Host.Reset();
		Heard gui = Scene.Make("GUI", typeof(Heard)).GetComponent<Heard>();
		eventManager m = Scene.Make("puzzle", typeof(eventManager)).GetComponent<eventManager>();
		m.placeholderObject = new GameObject("closedGate");
		m.finishedObject = new GameObject("openGate");
		m.finishedObject.SetActive(false);
		m.objectsToDestroy = new[] { Trigger("node1", new Vector3(0f, 0f, 0f), 1f, typeof(eventNode)), Trigger("node2", new Vector3(10f, 0f, 0f), 1f, typeof(eventNode)) };
		GameObject ice = Scene.Make("ice", typeof(Renderer), typeof(meltIce));
		// The ice watches node1.
		ice.GetComponent<meltIce>().node = m.objectsToDestroy[0];
		GameObject block = Scene.Make("block", typeof(Collider));
		// The block is tagged triggerobject and is pushed onto each node in turn.
		block.tag = "triggerobject";
		block.transform.position = new Vector3(5f, 0f, 0f);
		Host.Run(0.1f);
		// On node1 the ice fades below 0.6 alpha but the puzzle is not finished. On node2 the ice
		// is gone, the gates swap, the GUI gets addLightKarma 4 and the manager is destroyed.
		block.transform.position = Vector3.zero;
		Host.Run(1f);
		Assert.True(ice != null && ice.GetComponent<Renderer>().material.color.a < 0.6f);
		Assert.False(m.finishedObject.activeSelf);
		block.transform.position = new Vector3(10f, 0f, 0f);
		Host.Run(1.1f);
		Assert.True(ice == null);
		Assert.True(m.finishedObject.activeSelf);
		Assert.False(m.placeholderObject.activeSelf);
		Assert.Equal(new[] { "addLightKarma 4" }, gui.got);
		Assert.True(m == null);
		Scene.NoErrors();
	}

	[Fact]
	public void AnUrnLightsByFireAndSlidesWithoutBouncing()
	{
		Host.Reset();
		GameObject urn = Scene.Make("urn", typeof(CapsuleCollider), typeof(Rigidbody), typeof(urnFire));
		urnFire u = urn.GetComponent<urnFire>();
		u.fire = new GameObject("flame");
		u.fire.SetActive(false);
		// No gravity, so only the set velocity (5, 2, 0) moves the urn.
		urn.GetComponent<Rigidbody>().useGravity = false;
		urn.GetComponent<Rigidbody>().velocity = new Vector3(5f, 2f, 0f);
		Host.Frame();
		// Lighting the urn turns on the flame and sets the capsule height to 11; the velocity is
		// left at (3, 0, 0), with its upward part gone.
		urn.SendMessage("lightFire");
		Host.Frame();
		Assert.True(u.fire.activeSelf);
		Assert.Equal(11f, urn.GetComponent<CapsuleCollider>().height);
		Assert.Equal(new Vector3(3f, 0f, 0f), urn.GetComponent<Rigidbody>().velocity);
		Scene.NoErrors();
	}
}
