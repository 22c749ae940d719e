/// <summary>
/// Shows a pause-style quest journal on the legacy Unity GUI and tracks which quest entry the
/// player is reading. Progress lives in PlayerPrefs under keys suffixed with the save slot:
/// questNum is how many quests are unlocked and questStage is the step reached in the newest one.
/// turnOnJournal stops time, fills the title list with updateJournalTitles and shows the selected
/// quest through updateJournalInfo, which maps a title string to a quest number for updateInfo.
/// While the journal is open, Update moves a selector through the titles. The close paths hide
/// everything and broadcast a message to the inventory side.
/// </summary>
[System.Serializable]
public class journalManager : UnityEngine.MonoBehaviour {
	/// <summary>
	/// Title slots, filled newest-first: titles[0] holds the highest unlocked quest. selectorPos
	/// indexes into this array, so it needs at least as many slots as questNum can reach, up to the
	/// clamp of 14.
	/// </summary>
	public UnityEngine.GUIText[] titles;
	/// <summary>
	/// Entry text slots for the selected quest. updateInfo writes info[0], info[1] and info[2], and
	/// updateJournalInfo repositions info[1] and info[2] vertically, so at least three are needed.
	/// </summary>
	public UnityEngine.GUIText[] info;
	public UnityEngine.GUITexture darken;
	public UnityEngine.GUITexture closeButton;
	/// <summary>
	/// Icon and caption for the item tied to the selected quest, set per quest in updateInfo and
	/// cleared when the journal opens.
	/// </summary>
	public UnityEngine.GUITexture itemIcon;
	public UnityEngine.GUIText itemInfo;
	/// <summary>
	/// Indexed directly by updateInfo with indices 0 through 10, so it needs at least eleven
	/// textures.
	/// </summary>
	public UnityEngine.Texture[] itemTextures;
	/// <summary>
	/// Hidden by turnOffJournal and shown again only on the first navigation input after the
	/// journal opens.
	/// </summary>
	public UnityEngine.GUITexture selector;
	/// <summary>
	/// Gates all input handling in Update. It is set only by turnOnJournal and cleared only by
	/// turnOffJournal.
	/// </summary>
	private bool journalOn ;
	/// <summary>
	/// Quest titles in quest order: titleArray[k] is the title of quest k+1. updateJournalInfo
	/// matches these exact strings, so a title must be renamed in both places.
	/// </summary>
	private UnityScript.Lang.Array titleArray ;
	/// <summary>
	/// Each numbered array holds the journal entries of one quest in the order they unlock.
	/// updateInfo shows a prefix of it for the current quest and the whole array for a finished
	/// one.
	/// </summary>
	private UnityScript.Lang.Array oneArray ;
	private UnityScript.Lang.Array twoArray ;
	private UnityScript.Lang.Array threeArray ;
	private UnityScript.Lang.Array fourArray ;
	private UnityScript.Lang.Array fiveArray ;
	private UnityScript.Lang.Array sixArray ;
	private UnityScript.Lang.Array sevenArray ;
	private UnityScript.Lang.Array eightArray ;
	private UnityScript.Lang.Array nineArray ;
	private UnityScript.Lang.Array tenArray ;
	private UnityScript.Lang.Array elevenArray ;
	private UnityScript.Lang.Array twelveArray ;
	private UnityScript.Lang.Array thirteenArray ;
	private UnityScript.Lang.Array fourteenArray ;
	/// <summary>
	/// One-based position in titles, kept between openings. It is bounded below by 1 and above by
	/// questNum in Update.
	/// </summary>
	private int selectorPos = 1;
	/// <summary>
	/// Edge latches for the vertical axis, so holding the stick moves the selector only one slot
	/// per push.
	/// </summary>
	private bool canMoveUp = true;
	private bool canMoveDown = true;
	/// <summary>
	/// Save slot number appended to every PlayerPrefs key. With saveNum 2, for example, the keys
	/// become "questNum2" and "questStage2".
	/// </summary>
	private int saveNum ;
	public virtual void Start (){
		// Read first because the key built on the last line of Start depends on it.
		saveNum = UnityEngine.PlayerPrefs.GetInt ( "saveNum" );
		// Hides every element and nulls their texts before the arrays exist, so the journal starts
		// closed.
		turnOffJournal ();
		compileText ();
		// Seeds a missing or zero stage to 1. A fresh save then shows the first entry of its
		// current quest instead of none.
		if (UnityEngine.PlayerPrefs.GetInt ( Boo.Lang.Runtime.RuntimeServices.op_Addition ( "questStage" , (object)saveNum ) )== 0) {
			UnityEngine.PlayerPrefs.SetInt ( Boo.Lang.Runtime.RuntimeServices.op_Addition ( "questStage" , (object)saveNum ) , 1);
		}
	}
	public virtual void Update (){
		// All navigation runs only while the journal is open. Time.timeScale is 0 then, but Update
		// and Input still run each frame.
		if (journalOn) {
			int a;
			float b;
			UnityEngine.Vector3 g;
			float i;
			UnityEngine.Vector3 u;
			float v;
			UnityEngine.Vector3 x;
			float y;
			UnityEngine.Vector3 z;
			// A negative vertical axis moves toward slot 1, and canMoveUp blocks repeats until the
			// axis returns to zero or above.
			if (!( (UnityEngine.Input.GetAxis ( "p1vertical" ) >= 0) ) && canMoveUp) {
				canMoveUp = false;
				((UnityEngine.Behaviour)((UnityEngine.Component)this.selector).GetComponent<UnityEngine.GUITexture>()).enabled = true;
				// Slot 1 is the floor. At the floor the text is still refreshed on the last line
				// of this block, but the selector does not move.
				if (selectorPos > 1) {
					selectorPos --;
					// The selector is placed at the chosen title's local y minus a fixed 0.008.
					// Only y changes; x and z keep their current values.
					b = ((UnityEngine.Component)this.titles[(selectorPos - 1)]).transform.localPosition.y - 0.008f;
					g = ((UnityEngine.Component)this.selector).transform.localPosition;
					g.y = b;
					((UnityEngine.Component)this.selector).transform.localPosition = g;
				}
				// Refreshes the entry panel from the title text now under the selector, whether or
				// not the position changed.
				this.updateJournalInfo (this.titles[(selectorPos - 1)].text);
			}
			// Re-arms the upward latch once the stick is no longer pushed negative.
			if (!( (UnityEngine.Input.GetAxis ( "p1vertical" ) < 0) )) {
				canMoveUp = true;
			}
			// The mirror of the upward branch for a positive axis, with the ceiling read live from
			// questNum.
			if (!( (UnityEngine.Input.GetAxis ( "p1vertical" ) <= 0) ) && canMoveDown) {
				canMoveDown = false;
				// The upper bound is the number of unlocked quests. With questNum 3, selectorPos
				// can reach 3, which points at titles[2], the oldest quest.
				a = UnityEngine.PlayerPrefs.GetInt ( Boo.Lang.Runtime.RuntimeServices.op_Addition ( "questNum" , (object)saveNum ) );
				((UnityEngine.Behaviour)((UnityEngine.Component)this.selector).GetComponent<UnityEngine.GUITexture>()).enabled = true;
				// Stops at questNum. If questNum is 0 or smaller than selectorPos, no move
				// happens.
				if (selectorPos < a) {
					selectorPos ++;
					i = ((UnityEngine.Component)this.titles[(selectorPos - 1)]).transform.localPosition.y - 0.008f;
					u = ((UnityEngine.Component)this.selector).transform.localPosition;
					u.y = i;
					((UnityEngine.Component)this.selector).transform.localPosition = u;
				}
				this.updateJournalInfo (this.titles[(selectorPos - 1)].text);
			}
			if (!( (UnityEngine.Input.GetAxis ( "p1vertical" ) > 0) )) {
				canMoveDown = true;
			}
			// The key1jump button performs the same one-step move toward slot 1 as the negative
			// stick, with no latch because GetButtonDown fires once per press.
			if (UnityEngine.Input.GetButtonDown ( "key1jump" )) {
				((UnityEngine.Behaviour)((UnityEngine.Component)this.selector).GetComponent<UnityEngine.GUITexture>()).enabled = true;
				if (selectorPos > 1) {
					selectorPos --;
					v = ((UnityEngine.Component)this.titles[(selectorPos - 1)]).transform.localPosition.y - 0.008f;
					x = ((UnityEngine.Component)this.selector).transform.localPosition;
					x.y = v;
					((UnityEngine.Component)this.selector).transform.localPosition = x;
				}
				this.updateJournalInfo (this.titles[(selectorPos - 1)].text);
			}
			// The key1down button performs the same one-step move away from slot 1, bounded by
			// questNum.
			if (UnityEngine.Input.GetButtonDown ( "key1down" )) {
				((UnityEngine.Behaviour)((UnityEngine.Component)this.selector).GetComponent<UnityEngine.GUITexture>()).enabled = true;
				a = UnityEngine.PlayerPrefs.GetInt ( Boo.Lang.Runtime.RuntimeServices.op_Addition ( "questNum" , (object)saveNum ) );
				if (selectorPos < a) {
					selectorPos ++;
					y = ((UnityEngine.Component)this.titles[(selectorPos - 1)]).transform.localPosition.y - 0.008f;
					z = ((UnityEngine.Component)this.selector).transform.localPosition;
					z.y = y;
					((UnityEngine.Component)this.selector).transform.localPosition = z;
				}
				this.updateJournalInfo (this.titles[(selectorPos - 1)].text);
			}
			// Either the skill or power button closes the journal through the controller path.
			if (UnityEngine.Input.GetButtonDown ( "key1skill" ) || UnityEngine.Input.GetButtonDown ( "p1power" )) {
				this.controllerClose ();
			}
		}
	}
	/// <summary>
	/// The close used by the on-screen button. It hides the journal, then broadcasts
	/// turnOnInventory to this object and its children, and a missing receiver raises no error.
	/// </summary>
	public virtual void closedJournal (){
		this.turnOffJournal ();
		((UnityEngine.Component)this).BroadcastMessage ( "turnOnInventory" , UnityEngine.SendMessageOptions. DontRequireReceiver);
	}
	/// <summary>
	/// The close used by controller buttons. It broadcasts checkInventoryState from the parent
	/// down, so siblings of this object can also receive it.
	/// </summary>
	public virtual void controllerClose (){
		this.turnOffJournal ();
		((UnityEngine.Component)this.transform.parent).BroadcastMessage ( "checkInventoryState" , UnityEngine.SendMessageOptions. DontRequireReceiver);
	}
	/// <summary>
	/// Opens the journal. It shows every element, fills the titles, then shows the entry for the
	/// remembered selectorPos.
	/// </summary>
	public virtual void turnOnJournal (){
		journalOn = true;
		// Freezes game time while reading. turnOffJournal does not touch timeScale.
		UnityEngine.Time.timeScale = 0;
		int i;
		for (i = 0;i < ((System.Array)this.titles).Length;i++) {
			((UnityEngine.Behaviour)this.titles[i]).enabled = true;
		}
		int z;
		for (z = 0;z < ((System.Array)this.info).Length;z++) {
			((UnityEngine.Behaviour)this.info[z]).enabled = true;
		}
		((UnityEngine.Behaviour)this.closeButton).enabled = true;
		((UnityEngine.Behaviour)((UnityEngine.Component)this).GetComponent<UnityEngine.GUITexture>()).enabled = true;
		((UnityEngine.Behaviour)this.darken).enabled = true;
		((UnityEngine.Behaviour)this.itemIcon).enabled = true;
		((UnityEngine.Behaviour)this.itemInfo).enabled = true;
		// Clears the item display so a quest without an item shows none. updateInfo then sets it
		// again for quests that have one.
		this.itemInfo.text = string.Empty;
		this.itemIcon.texture = null;
		// Must run before the next line, because updateJournalInfo reads the title text this call
		// writes.
		this.updateJournalTitles ();
		this.updateJournalInfo (this.titles[(selectorPos - 1)].text);
	}
	/// <summary>
	/// Hides the journal and the selector and empties all title and entry texts, so the next
	/// opening rebuilds them from PlayerPrefs.
	/// </summary>
	public virtual void turnOffJournal (){
		journalOn = false;
		int i;
		for (i = 0;i < ((System.Array)this.titles).Length;i++) {
			((UnityEngine.Behaviour)this.titles[i]).enabled = false;
			// Clearing here means slots above the unlocked count stay empty after
			// updateJournalTitles runs.
			this.titles[i].text = null;
		}
		int z;
		for (z = 0;z < ((System.Array)this.info).Length;z++) {
			((UnityEngine.Behaviour)this.info[z]).enabled = false;
			this.info[z].text = null;
		}
		((UnityEngine.Behaviour)this.darken).enabled = false;
		((UnityEngine.Behaviour)this.closeButton).enabled = false;
		((UnityEngine.Behaviour)this.itemIcon).enabled = false;
		((UnityEngine.Behaviour)this.itemInfo).enabled = false;
		((UnityEngine.Behaviour)((UnityEngine.Component)this).GetComponent<UnityEngine.GUITexture>()).enabled = false;
		((UnityEngine.Behaviour)((UnityEngine.Component)this.selector).GetComponent<UnityEngine.GUITexture>()).enabled = false;
	}
	/// <summary>
	/// Writes unlocked quest titles into the title slots in reverse order, so the newest quest sits
	/// in titles[0].
	/// </summary>
	public virtual void updateJournalTitles (){
		int amount = UnityEngine.PlayerPrefs.GetInt ( Boo.Lang.Runtime.RuntimeServices.op_Addition ( "questNum" , (object)saveNum ) );
		// Caps the count at 14, the number of entries in titleArray.
		if (amount > 14) {
			amount = 14;
		}
		if (amount != 0) {
			int i;
			for (i = 0;i < amount;i++) {
				// With amount 3, for example, titles[2] gets quest 1, titles[1] gets quest 2 and
				// titles[0] gets quest 3.
				this.titles[(amount - i - 1)].text = ((object)this.titleArray[i]).ToString ();
			}
		}
		// With no quests unlocked, titles[0] gets a heading that matches no case in
		// updateJournalInfo. The intro text written to info[0] therefore stays after turnOnJournal
		// refreshes the panel.
		if (amount == 0) {
			this.titles[0].text = "我在哪啊?";
			this.info[0].text = "昨晚做了一个非常诡异的梦， \n然后今早我在震惊中醒来。 \n我只能告诉你们， \n我变成了一只鹿。 一只生活在 \n丛林里的四腿动物。 我确实记得 \n是昨天，我射杀了那只鹿 - \n即使现在会有一种恍若隔世的感觉。 \n\n我不知道这样该如何 \n生活，但是我会尽我所能 \n得活下去。 我很思念我的 \n家人， 我不知道这辈子是否还有机会 \n再见到他们。";
		}
	}
	/// <summary>
	/// Maps a title string to its quest number by exact comparison. An unmatched or null name
	/// changes nothing.
	/// </summary>
	public virtual void updateJournalInfo (string slotName){
		// Each case first sets the y of info[1] and info[2] to per-quest values that fit that
		// quest's text lengths, then calls updateInfo.
		if (slotName == "敏捷长老") {
			UnityEngine.Vector3 firstPos = ((UnityEngine.Component)this.info[1]).transform.localPosition;
			firstPos.y = 0.15f;
			((UnityEngine.Component)this.info[1]).transform.localPosition = firstPos;
			UnityEngine.Vector3 secondPos = ((UnityEngine.Component)this.info[2]).transform.localPosition;
			secondPos.y = -0.125f;
			((UnityEngine.Component)this.info[2]).transform.localPosition = secondPos;
			this.updateInfo (1);
		}
		if (slotName == "隐居老人") {
			UnityEngine.Vector3 firstPos = ((UnityEngine.Component)this.info[1]).transform.localPosition;
			firstPos.y = 0.25f;
			((UnityEngine.Component)this.info[1]).transform.localPosition = firstPos;
			UnityEngine.Vector3 secondPos = ((UnityEngine.Component)this.info[2]).transform.localPosition;
			secondPos.y = 0.125f;
			((UnityEngine.Component)this.info[2]).transform.localPosition = secondPos;
			this.updateInfo (2);
		}
		if (slotName == "风之长老") {
			UnityEngine.Vector3 firstPos = ((UnityEngine.Component)this.info[1]).transform.localPosition;
			firstPos.y = 0.25f;
			((UnityEngine.Component)this.info[1]).transform.localPosition = firstPos;
			UnityEngine.Vector3 secondPos = ((UnityEngine.Component)this.info[2]).transform.localPosition;
			secondPos.y = 0.125f;
			((UnityEngine.Component)this.info[2]).transform.localPosition = secondPos;
			this.updateInfo (3);
		}
		if (slotName == "悲伤的女人") {
			UnityEngine.Vector3 firstPos = ((UnityEngine.Component)this.info[1]).transform.localPosition;
			firstPos.y = 0.2f;
			((UnityEngine.Component)this.info[1]).transform.localPosition = firstPos;
			UnityEngine.Vector3 secondPos = ((UnityEngine.Component)this.info[2]).transform.localPosition;
			secondPos.y = 0.125f;
			((UnityEngine.Component)this.info[2]).transform.localPosition = secondPos;
			this.updateInfo (4);
		}
		if (slotName == "牧师") {
			UnityEngine.Vector3 firstPos = ((UnityEngine.Component)this.info[1]).transform.localPosition;
			firstPos.y = 0.2f;
			((UnityEngine.Component)this.info[1]).transform.localPosition = firstPos;
			UnityEngine.Vector3 secondPos = ((UnityEngine.Component)this.info[2]).transform.localPosition;
			secondPos.y = 0.125f;
			((UnityEngine.Component)this.info[2]).transform.localPosition = secondPos;
			this.updateInfo (5);
		}
		// For this quest, both info[1] and info[2] are set to the same y.
		if (slotName == "汽船幽灵") {
			UnityEngine.Vector3 firstPos = ((UnityEngine.Component)this.info[1]).transform.localPosition;
			firstPos.y = 0.425f;
			((UnityEngine.Component)this.info[1]).transform.localPosition = firstPos;
			UnityEngine.Vector3 secondPos = ((UnityEngine.Component)this.info[2]).transform.localPosition;
			secondPos.y = 0.425f;
			((UnityEngine.Component)this.info[2]).transform.localPosition = secondPos;
			this.updateInfo (6);
		}
		if (slotName == "雷之长老") {
			UnityEngine.Vector3 firstPos = ((UnityEngine.Component)this.info[1]).transform.localPosition;
			firstPos.y = 0.2f;
			((UnityEngine.Component)this.info[1]).transform.localPosition = firstPos;
			UnityEngine.Vector3 secondPos = ((UnityEngine.Component)this.info[2]).transform.localPosition;
			secondPos.y = 0.125f;
			((UnityEngine.Component)this.info[2]).transform.localPosition = secondPos;
			this.updateInfo (7);
		}
		if (slotName == "啮龟Boss") {
			UnityEngine.Vector3 firstPos = ((UnityEngine.Component)this.info[1]).transform.localPosition;
			firstPos.y = 0.15f;
			((UnityEngine.Component)this.info[1]).transform.localPosition = firstPos;
			UnityEngine.Vector3 secondPos = ((UnityEngine.Component)this.info[2]).transform.localPosition;
			secondPos.y = 0.125f;
			((UnityEngine.Component)this.info[2]).transform.localPosition = secondPos;
			this.updateInfo (8);
		}
		if (slotName == "女巫") {
			UnityEngine.Vector3 firstPos = ((UnityEngine.Component)this.info[1]).transform.localPosition;
			firstPos.y = 0.1f;
			((UnityEngine.Component)this.info[1]).transform.localPosition = firstPos;
			UnityEngine.Vector3 secondPos = ((UnityEngine.Component)this.info[2]).transform.localPosition;
			secondPos.y = 0.125f;
			((UnityEngine.Component)this.info[2]).transform.localPosition = secondPos;
			this.updateInfo (9);
		}
		if (slotName == "女巫姐妹") {
			UnityEngine.Vector3 firstPos = ((UnityEngine.Component)this.info[1]).transform.localPosition;
			firstPos.y = 0.15f;
			((UnityEngine.Component)this.info[1]).transform.localPosition = firstPos;
			UnityEngine.Vector3 secondPos = ((UnityEngine.Component)this.info[2]).transform.localPosition;
			secondPos.y = 0.125f;
			((UnityEngine.Component)this.info[2]).transform.localPosition = secondPos;
			this.updateInfo (10);
		}
		if (slotName == "潜水员") {
			UnityEngine.Vector3 firstPos = ((UnityEngine.Component)this.info[1]).transform.localPosition;
			firstPos.y = 0.2f;
			((UnityEngine.Component)this.info[1]).transform.localPosition = firstPos;
			UnityEngine.Vector3 secondPos = ((UnityEngine.Component)this.info[2]).transform.localPosition;
			secondPos.y = 0.125f;
			((UnityEngine.Component)this.info[2]).transform.localPosition = secondPos;
			this.updateInfo (11);
		}
		if (slotName == "力量长老") {
			UnityEngine.Vector3 firstPos = ((UnityEngine.Component)this.info[1]).transform.localPosition;
			firstPos.y = -0.05f;
			((UnityEngine.Component)this.info[1]).transform.localPosition = firstPos;
			UnityEngine.Vector3 secondPos = ((UnityEngine.Component)this.info[2]).transform.localPosition;
			secondPos.y = 0.125f;
			((UnityEngine.Component)this.info[2]).transform.localPosition = secondPos;
			this.updateInfo (12);
		}
		if (slotName == "鹰") {
			UnityEngine.Vector3 firstPos = ((UnityEngine.Component)this.info[1]).transform.localPosition;
			firstPos.y = 0.425f;
			((UnityEngine.Component)this.info[1]).transform.localPosition = firstPos;
			UnityEngine.Vector3 secondPos = ((UnityEngine.Component)this.info[2]).transform.localPosition;
			secondPos.y = 0.125f;
			((UnityEngine.Component)this.info[2]).transform.localPosition = secondPos;
			this.updateInfo (13);
		}
		// This case calls updateInfo without repositioning, so info[1] and info[2] keep the
		// positions from the previous selection.
		if (slotName == "猎人朋友") {
			this.updateInfo (14);
		}
	}
	/// <summary>
	/// Fills the entry slots and the item display for quest num. A finished quest (questNum greater
	/// than num) shows all its entries with info[0] greyed. The current quest (questNum equal to
	/// num) shows only its first questStage entries, with info[0] white. A quest beyond questNum
	/// shows nothing.
	/// </summary>
	public virtual void updateInfo (int num){
		// Only the first three slots are cleared, matching the most entries any array here has.
		this.info[0].text = null;
		this.info[1].text = null;
		this.info[2].text = null;
		// Stage count for the current quest. It must stay within both that quest's array length
		// and the info length, because the loops index both with it.
		int amount = UnityEngine.PlayerPrefs.GetInt ( Boo.Lang.Runtime.RuntimeServices.op_Addition ( "questStage" , (object)saveNum ) );
		int arrayTotal = UnityEngine.PlayerPrefs.GetInt ( Boo.Lang.Runtime.RuntimeServices.op_Addition ( "questNum" , (object)saveNum ) );
		int i = 0;
		// For quest 1 the item display is always emptied.
		if (num == 1) {
			this.itemIcon.texture = null;
			this.itemInfo.text = string.Empty;
			// Finished quest: the whole array is written in reverse, so the latest entry lands in
			// info[0], the only slot whose color is set.
			if (arrayTotal > num) {
				this.info[0].color = new UnityEngine.Color( 0.5f , 0.5f , 0.5f , 1 );
				i = 0;
				for (; i < this.oneArray.length; i++) {
					// With two entries, info[1] gets oneArray[0] and info[0] gets oneArray[1].
					this.info[(this.oneArray.length - i - 1)].text = ((object)this.oneArray[i]).ToString ();
				}
			}
			// Current quest: only a prefix of questStage entries is shown. With questStage 1, for
			// example, only info[0] is written, with the first entry.
			if (arrayTotal == num) {
				this.info[0].color = new UnityEngine.Color( 1 , 1 , 1 , 1 );
				i = 0;
				for (; i < amount; i++) {
					this.info[(amount - i - 1)].text = ((object)this.oneArray[i]).ToString ();
				}
			}
		}
		if (num == 2) {
			if (arrayTotal > num) {
				this.info[0].color = new UnityEngine.Color( 0.5f , 0.5f , 0.5f , 1 );
				i = 0;
				for (; i < this.twoArray.length; i++) {
					// The item is cleared inside the loop, so it repeats once per entry with the
					// same result.
					this.itemIcon.texture = null;
					this.itemInfo.text = string.Empty;
					this.info[(this.twoArray.length - i - 1)].text = ((object)this.twoArray[i]).ToString ();
				}
			}
			if (arrayTotal == num) {
				this.info[0].color = new UnityEngine.Color( 1 , 1 , 1 , 1 );
				i = 0;
				for (; i < amount; i++) {
					// The monocle item appears only at stage 2 of the current quest. At stage 1 or
					// stage 3 it is cleared, and a finished quest 2 also shows no item.
					if (amount == 2) {
						this.itemIcon.texture = this.itemTextures[0];
						this.itemInfo.text = "老人的单片镜";
					}
					else {
						this.itemIcon.texture = null;
						this.itemInfo.text = string.Empty;
					}
					this.info[(amount - i - 1)].text = ((object)this.twoArray[i]).ToString ();
				}
			}
		}
		if (num == 3) {
			this.itemIcon.texture = null;
			this.itemInfo.text = string.Empty;
			if (arrayTotal > num) {
				this.info[0].color = new UnityEngine.Color( 0.5f , 0.5f , 0.5f , 1 );
				i = 0;
				for (; i < this.threeArray.length; i++) {
					this.info[(this.threeArray.length - i - 1)].text = ((object)this.threeArray[i]).ToString ();
				}
			}
			if (arrayTotal == num) {
				this.info[0].color = new UnityEngine.Color( 1 , 1 , 1 , 1 );
				i = 0;
				for (; i < amount; i++) {
					this.info[(amount - i - 1)].text = ((object)this.threeArray[i]).ToString ();
				}
			}
		}
		if (num == 4) {
			if (arrayTotal > num) {
				// Quests 4, 5, 10, 11 and 13 share one pattern: a finished quest always shows its
				// item, and the current quest shows it only after stage 1.
				this.itemIcon.texture = this.itemTextures[1];
				this.itemInfo.text = "圣髑1";
				this.info[0].color = new UnityEngine.Color( 0.5f , 0.5f , 0.5f , 1 );
				i = 0;
				for (; i < this.fourArray.length; i++) {
					this.info[(this.fourArray.length - i - 1)].text = ((object)this.fourArray[i]).ToString ();
				}
			}
			if (arrayTotal == num) {
				// At stage 1 the current quest has not yet produced its item, so the display is
				// cleared.
				if (amount > 1) {
					this.itemIcon.texture = this.itemTextures[1];
					this.itemInfo.text = "圣髑1";
				}
				else {
					this.itemIcon.texture = null;
					this.itemInfo.text = string.Empty;
				}
				this.info[0].color = new UnityEngine.Color( 1 , 1 , 1 , 1 );
				i = 0;
				for (; i < amount; i++) {
					this.info[(amount - i - 1)].text = ((object)this.fourArray[i]).ToString ();
				}
			}
		}
		if (num == 5) {
			if (arrayTotal > num) {
				this.itemIcon.texture = this.itemTextures[2];
				this.itemInfo.text = "牧师的十字架";
				this.info[0].color = new UnityEngine.Color( 0.5f , 0.5f , 0.5f , 1 );
				i = 0;
				for (; i < this.fiveArray.length; i++) {
					this.info[(this.fiveArray.length - i - 1)].text = ((object)this.fiveArray[i]).ToString ();
				}
			}
			if (arrayTotal == num) {
				if (amount > 1) {
					this.itemIcon.texture = this.itemTextures[2];
					this.itemInfo.text = "牧师的十字架";
				}
				else {
					this.itemIcon.texture = null;
					this.itemInfo.text = string.Empty;
				}
				this.info[0].color = new UnityEngine.Color( 1 , 1 , 1 , 1 );
				i = 0;
				for (; i < amount; i++) {
					this.info[(amount - i - 1)].text = ((object)this.fiveArray[i]).ToString ();
				}
			}
		}
		if (num == 6) {
			if (arrayTotal > num) {
				// When finished, this quest shows itemTextures[4]. That is not the texture it
				// shows at stage 2, which is chosen below.
				this.itemIcon.texture = this.itemTextures[4];
				this.itemInfo.text = "圣髑2";
				this.info[0].color = new UnityEngine.Color( 0.5f , 0.5f , 0.5f , 1 );
				i = 0;
				for (; i < this.sixArray.length; i++) {
					this.info[(this.sixArray.length - i - 1)].text = ((object)this.sixArray[i]).ToString ();
				}
			}
			// The item changes with the stage: none at 1, itemTextures[3] at 2 and itemTextures[4]
			// above 2. A stage of 0 or below sets nothing, so the display keeps what an earlier
			// call left.
			if (arrayTotal == num) {
				if (amount == 1) {
					this.itemInfo.text = string.Empty;
					this.itemIcon.texture = null;
				}
				if (amount == 2) {
					this.itemInfo.text = "全家福";
					this.itemIcon.texture = this.itemTextures[3];
				}
				if (amount > 2) {
					this.itemInfo.text = "圣髑2";
					this.itemIcon.texture = this.itemTextures[4];
				}
				this.info[0].color = new UnityEngine.Color( 1 , 1 , 1 , 1 );
				i = 0;
				for (; i < amount; i++) {
					this.info[(amount - i - 1)].text = ((object)this.sixArray[i]).ToString ();
				}
			}
		}
		if (num == 7) {
			this.itemIcon.texture = null;
			this.itemInfo.text = string.Empty;
			if (arrayTotal > num) {
				this.info[0].color = new UnityEngine.Color( 0.5f , 0.5f , 0.5f , 1 );
				i = 0;
				for (; i < this.sevenArray.length; i++) {
					this.info[(this.sevenArray.length - i - 1)].text = ((object)this.sevenArray[i]).ToString ();
				}
			}
			if (arrayTotal == num) {
				this.info[0].color = new UnityEngine.Color( 1 , 1 , 1 , 1 );
				i = 0;
				for (; i < amount; i++) {
					this.info[(amount - i - 1)].text = ((object)this.sevenArray[i]).ToString ();
				}
			}
		}
		if (num == 8) {
			// Quest 8 sets its item before the branches, so it shows even when neither branch
			// runs.
			this.itemIcon.texture = this.itemTextures[5];
			this.itemInfo.text = "圣髑3";
			if (arrayTotal > num) {
				this.info[0].color = new UnityEngine.Color( 0.5f , 0.5f , 0.5f , 1 );
				i = 0;
				for (; i < this.eightArray.length; i++) {
					this.info[(this.eightArray.length - i - 1)].text = ((object)this.eightArray[i]).ToString ();
				}
			}
			if (arrayTotal == num) {
				this.info[0].color = new UnityEngine.Color( 1 , 1 , 1 , 1 );
				i = 0;
				for (; i < amount; i++) {
					this.info[(amount - i - 1)].text = ((object)this.eightArray[i]).ToString ();
				}
			}
		}
		if (num == 9) {
			if (arrayTotal > num) {
				this.itemIcon.texture = null;
				this.itemInfo.text = string.Empty;
				this.info[0].color = new UnityEngine.Color( 0.5f , 0.5f , 0.5f , 1 );
				i = 0;
				for (; i < this.nineArray.length; i++) {
					this.info[(this.nineArray.length - i - 1)].text = ((object)this.nineArray[i]).ToString ();
				}
			}
			if (arrayTotal == num) {
				// Stage 1 shows itemTextures[6], and any other stage shows itemTextures[7]. A
				// finished quest 9 clears the item instead.
				if (amount == 1) {
					this.itemIcon.texture = this.itemTextures[6];
					this.itemInfo.text = "铁杉树皮";
				}
				else {
					this.itemIcon.texture = this.itemTextures[7];
					this.itemInfo.text = "女巫小屋钥匙";
				}
				this.info[0].color = new UnityEngine.Color( 1 , 1 , 1 , 1 );
				i = 0;
				for (; i < amount; i++) {
					this.info[(amount - i - 1)].text = ((object)this.nineArray[i]).ToString ();
				}
			}
		}
		if (num == 10) {
			if (arrayTotal > num) {
				this.itemIcon.texture = this.itemTextures[8];
				this.itemInfo.text = "圣髑4";
				this.info[0].color = new UnityEngine.Color( 0.5f , 0.5f , 0.5f , 1 );
				i = 0;
				for (; i < this.tenArray.length; i++) {
					this.info[(this.tenArray.length - i - 1)].text = ((object)this.tenArray[i]).ToString ();
				}
			}
			if (arrayTotal == num) {
				if (amount > 1) {
					this.itemIcon.texture = this.itemTextures[8];
					this.itemInfo.text = "圣髑4";
				}
				else {
					this.itemIcon.texture = null;
					this.itemInfo.text = string.Empty;
				}
				this.info[0].color = new UnityEngine.Color( 1 , 1 , 1 , 1 );
				i = 0;
				for (; i < amount; i++) {
					this.info[(amount - i - 1)].text = ((object)this.tenArray[i]).ToString ();
				}
			}
		}
		if (num == 11) {
			if (arrayTotal > num) {
				this.itemIcon.texture = this.itemTextures[9];
				this.itemInfo.text = "圣髑5";
				this.info[0].color = new UnityEngine.Color( 0.5f , 0.5f , 0.5f , 1 );
				i = 0;
				for (; i < this.elevenArray.length; i++) {
					this.info[(this.elevenArray.length - i - 1)].text = ((object)this.elevenArray[i]).ToString ();
				}
			}
			if (arrayTotal == num) {
				if (amount > 1) {
					this.itemIcon.texture = this.itemTextures[9];
					this.itemInfo.text = "圣髑5";
				}
				else {
					this.itemIcon.texture = null;
					this.itemInfo.text = string.Empty;
				}
				this.info[0].color = new UnityEngine.Color( 1 , 1 , 1 , 1 );
				i = 0;
				for (; i < amount; i++) {
					this.info[(amount - i - 1)].text = ((object)this.elevenArray[i]).ToString ();
				}
			}
		}
		if (num == 12) {
			this.itemIcon.texture = null;
			this.itemInfo.text = string.Empty;
			if (arrayTotal > num) {
				this.info[0].color = new UnityEngine.Color( 0.5f , 0.5f , 0.5f , 1 );
				i = 0;
				for (; i < this.twelveArray.length; i++) {
					this.info[(this.twelveArray.length - i - 1)].text = ((object)this.twelveArray[i]).ToString ();
				}
			}
			if (arrayTotal == num) {
				this.info[0].color = new UnityEngine.Color( 1 , 1 , 1 , 1 );
				i = 0;
				for (; i < amount; i++) {
					this.info[(amount - i - 1)].text = ((object)this.twelveArray[i]).ToString ();
				}
			}
		}
		if (num == 13) {
			if (arrayTotal > num) {
				this.itemIcon.texture = this.itemTextures[10];
				this.itemInfo.text = "圣髑6";
				this.info[0].color = new UnityEngine.Color( 0.5f , 0.5f , 0.5f , 1 );
				i = 0;
				for (; i < this.thirteenArray.length; i++) {
					this.info[(this.thirteenArray.length - i - 1)].text = ((object)this.thirteenArray[i]).ToString ();
				}
			}
			if (arrayTotal == num) {
				if (amount > 1) {
					this.itemIcon.texture = this.itemTextures[10];
					this.itemInfo.text = "圣髑6";
				}
				else {
					this.itemIcon.texture = null;
					this.itemInfo.text = string.Empty;
				}
				this.info[0].color = new UnityEngine.Color( 1 , 1 , 1 , 1 );
				i = 0;
				for (; i < amount; i++) {
					this.info[(amount - i - 1)].text = ((object)this.thirteenArray[i]).ToString ();
				}
			}
		}
		// Quest 14 never shows an item. Its array holds only single-space strings, so a finished
		// quest 14 writes spaces into info[0] and info[1].
		if (num == 14) {
			this.itemIcon.texture = null;
			this.itemInfo.text = string.Empty;
			if (arrayTotal > num) {
				this.info[0].color = new UnityEngine.Color( 0.5f , 0.5f , 0.5f , 1 );
				i = 0;
				for (; i < this.fourteenArray.length; i++) {
					this.info[(this.fourteenArray.length - i - 1)].text = ((object)this.fourteenArray[i]).ToString ();
				}
			}
			if (arrayTotal == num) {
				this.info[0].color = new UnityEngine.Color( 1 , 1 , 1 , 1 );
				i = 0;
				for (; i < amount; i++) {
					this.info[(amount - i - 1)].text = ((object)this.fourteenArray[i]).ToString ();
				}
			}
		}
	}
	/// <summary>
	/// Builds every journal string once at startup. Start calls this before updateJournalTitles or
	/// updateInfo can index the arrays. Embedded newlines set the line breaks shown in the text
	/// slots.
	/// </summary>
	public virtual void compileText (){
		// The order here fixes quest numbers 1 to 14, which must match the cases in
		// updateJournalInfo and updateInfo.
		this.titleArray = new UnityScript.Lang.Array( "敏捷长老" , "隐居老人" , "风之长老" , "悲伤的女人" , "牧师" , "汽船幽灵" , "雷之长老" , "啮龟Boss" , "女巫" , "女巫姐妹" , "潜水员" , "力量长老" , "鹰" , "猎人朋友" );
		this.oneArray = new UnityScript.Lang.Array( "发生什么事了? 我怎么变成鹿了?" , "敏捷长老教给我二段跳的 \n的技能并告诉我关于10尊 \n雕像的事。 为了可以利用 \n雕像的力量，我必须解决t \n那些谜题。 " );
		this.twoArray = new UnityScript.Lang.Array( "我在丛林里遇到了一位老人， \n他叫我帮他找到他的单片眼镜。" , "我找到了那个老人的单片眼镜。\n我得交给他。" , "他告诉我，我应该去找住在悬崖上的 \n鹿长老，他还给了我 \n一颗毒菌。" );
		this.threeArray = new UnityScript.Lang.Array( "我见过了风之长老，他要让我进行 \n一次不可能的跳跃。 \n他说等我成功之后再去找他。 \n当然，是在我还活着的情况下。" , "风之老者教会了我冲撞技能。 \n我可以利用冲撞击碎岩石， \n伤害敌人，或者进行长距离跳跃。" );
		this.fourArray = new UnityScript.Lang.Array( "一个悲伤的女人给我讲述了关于她丈夫 \n如何在蒸汽船上出事故 \n的故事。 她没钱买药， \n所以她的孩子越病越重。 \n我告诉她，我会帮她 \n找些金缕梅的。" , "作为给她金缕梅的回报，\n她给了我一个她丈夫的 \n的圣髑。虽然我不知道 \n这有啥用。" );
		this.fiveArray = new UnityScript.Lang.Array( "我在沼泽边遇见一位牧师。 \n他看起来很难过，因为 \n没人愿意再来教堂了\n尤其是周日，他希望 \n我可以带些新伙伴来\n教堂看看。" , "我带回了一些看样子 \n有兴趣入会的家伙。 \n牧师送了一个十字架给我。 \n那可以帮我对抗黑暗生物。" );
		// The two single-space entries still count toward length. For a finished quest 6, the long
		// entry goes to info[2], and info[0] and info[1] receive a space.
		this.sixArray = new UnityScript.Lang.Array( "我告诉那个女人之前我遇到过一个 \n很可能是她丈夫的人。 \n她告诉我 \n她孩子的病已经好了。这让我 \n也很欣慰。\n她给了我一张照片，说如果我\n再回汽船那里去的话，就给她丈夫 \n看一看。" , " " , " " );
		this.sevenArray = new UnityScript.Lang.Array( "我遇见了雷之长老， \n他跟我说了一个躲藏在 \n洞穴深处的巨型啮龟的故事。\n这只巨龟拥有另一个圣髑。\n但听长老说， \n那只巨龟脾气相当暴躁。 \n长老让我击败巨龟之后再回去找他。\n他会给我一样非常有用的东西。 \n在我离开前， 他教会了我\n用蹄子以雷击之力重击地面的\n技能。" );
		this.eightArray = new UnityScript.Lang.Array( "我击败了那只巨型啮龟，\n它可真吓人啊。\n天哪怎么会有乌龟能长到 \n那么大啊。 我从来没见过\n那么大的生物! 我须要 \n再去找雷之长老。 \n把这个圣髑拿给他看。" , "我把击败巨型啮龟后得到的圣髑 \n拿给雷之长老看。 \n作为回报，他给了我一块\n铁杉树皮，并告诉我去寻找一名叫\n玛蒂尔达的黑暗女巫。" );
		this.nineArray = new UnityScript.Lang.Array( "玛蒂尔达不断地攻击我。\n也许要是我一直烦她，\n她迟早会放弃的吧。" , "黑暗女巫玛蒂尔达，给了我\n一把能开启她姐妹小屋的钥匙。\n她说她的姐妹厄休拉手里可能有\n对我有用的东西。\n她喜欢小鹿。\n所以我还蛮期待的。" );
		this.tenArray = new UnityScript.Lang.Array( "厄休拉是一位非常好的女巫。\n不过她老受她的树屋周围的臭鼬\n打扰。\n所以我要在帮她驱逐臭鼬之后，\n再回去找她。" , "我把她屋旁的臭鼬都\n赶走了。厄休拉超级开心。\n她给了我另一个圣髑！我现在已经有4个了。\n不过我还是不知道这些能\n有什么用。" );
		this.elevenArray = new UnityScript.Lang.Array( "我在湖底遇见了一名潜水员。\n他发明的装置似乎出了\n什么问题。\n我要帮他把装置弄回地面。" , "我帮潜水员把装置弄回了\n地面。作为回报，他给了我\n另一个圣髑。但愿我很快就能\n弄清这些东西的作用。" );
		this.twelveArray = new UnityScript.Lang.Array( "力量长老通知我有一群鹿\n被困在了雪山之上。\n我必须去救它们，\n或死在去救它们的路上。" , "我找到了一条可以令它们\n脱离困境的路。不幸的是还是有几只\n没能活下来。我回去找了力量长老。\n 他教会了我穿刺之角的技能。\n这会令我比以前更加\n强大。他说我以后会\n用得上这项技能的。 在我离\n预言越来越近的时候， 他告诉我\n要注意天空...." );
		this.thirteenArray = new UnityScript.Lang.Array( "我击败了鹰，\n然后拿到了貌似是最后一个的圣髑\n不知道将它放到祭坛上\n会发生什么事。" , " " );
		// This array holds two single-space strings, so every display of quest 14 is blank text.
		this.fourteenArray = new UnityScript.Lang.Array( " " , " " );
	}
}
