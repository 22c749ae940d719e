using UnityEngine;
using System.Collections;

/// <summary>
/// The inventory on "GUI/Inventory". Its hotspots are named after their keys: the fifteen item
/// slots "slot1".."slot15" and the six bar slots "assign1".."assign6", so a slot's id is kept in
/// name + "Id" + saveNum and its count in name + "Amount" + saveNum. Item ids run from 1, learned
/// powers from 101.
/// </summary>
[System.Serializable]
public class inventoryManager : MonoBehaviour {

	public GUITexture[] slots = new GUITexture[0];
	public GUITexture[] assignSlots = new GUITexture[0];
	public GUITexture[] skills = new GUITexture[0];
	public Texture[] itemTextures = new Texture[0];
	public Texture[] powerTextures = new Texture[0];
	public string[] itemNames = new string[0];
	public string[] itemInfo = new string[0];
	public string[] powerInfo = new string[0];
	public string[] skillInfo = new string[0];
	public GUIText infoText;
	public GUITexture menuButton;

	private int saveNum;
	private bool inventoryOn;
	private bool wasOn;
	private bool locked;
	private string held = "";
	private int heldPower;

	// The bar is filled a frame later, once its own Start has made its slot lists.
	public virtual IEnumerator Start() {
		saveNum = PlayerPrefs.GetInt("saveNum");
		showInventory(false);
		yield return null;
		updateSlots();
	}

	// The pad's menu button, or a click or tap on the mark in the top-left corner, opens the
	// inventory and stops time; the same again closes it. While locked (paused) neither works.
	public virtual void Update() {
		if (!locked && (Input.GetButtonDown("p1menu") || Input.GetMouseButtonDown(0) && menuButton.HitTest(Input.mousePosition))) {
			showInventory(!inventoryOn);
			Time.timeScale = inventoryOn ? 0 : 1;
		}
	}

	// The distance is the player's saved x in this slot, which playerLocation keeps while over terrain.
	public virtual float getDistanceTraveled() {
		return PlayerPrefs.GetFloat("playerX" + saveNum);
	}

	// A picked-up item stacks on the slot holding its id, else takes the first free slot; with all
	// fifteen slots full it is lost.
	public virtual void checkForExisting(int itemId) {
		int free = 0;
		for (int i = 15; i >= 1; i--) {
			int id = PlayerPrefs.GetInt("slot" + i + "Id" + saveNum);
			if (id == itemId) {
				PlayerPrefs.SetInt("slot" + i + "Amount" + saveNum, PlayerPrefs.GetInt("slot" + i + "Amount" + saveNum) + 1);
				updateSlots();
				return;
			}
			if (id == 0) {
				free = i;
			}
		}
		if (free > 0) {
			PlayerPrefs.SetInt("slot" + free + "Id" + saveNum, itemId);
			PlayerPrefs.SetInt("slot" + free + "Amount" + saveNum, 1);
			updateSlots();
		}
	}

	// A quest item held in a slot or on the bar marks the quest's key for this save.
	public virtual void checkForCommon(string itemName) {
		for (int i = 0; i < itemNames.Length; i++) {
			if (itemNames[i] == itemName && (findItem("slot", 15, i + 1) || findItem("assign", 6, i + 1))) {
				PlayerPrefs.SetInt(itemName + saveNum, 1);
			}
		}
	}

	// info.x is the 1-based bar slot, info.y the item used from it.
	public virtual void subtractItem(Vector2 info) {
		takeOne("assign" + (int)info.x);
	}

	// An item dragged onto the drop zone leaves its slot one fewer and the player drops it into the world.
	public virtual void mouseDrop() {
		int id = PlayerPrefs.GetInt(held + "Id" + saveNum);
		if (id > 0 && id <= 100) {
			takeOne(held);
			GameObject.Find("Player").SendMessage("dropItem", id, SendMessageOptions.DontRequireReceiver);
		}
		held = "";
	}

	private void takeOne(string slot) {
		int amount = PlayerPrefs.GetInt(slot + "Amount" + saveNum) - 1;
		if (amount <= 0) {
			amount = 0;
			PlayerPrefs.SetInt(slot + "Id" + saveNum, 0);
		}
		PlayerPrefs.SetInt(slot + "Amount" + saveNum, amount);
		updateSlots();
	}

	public virtual void takeAssign(string slot) {
		held = slot;
	}

	public virtual void setAssign(string slot) {
		moveItem(held, slot);
	}

	public virtual void selectedItem(string slot) {
		held = slot;
	}

	public virtual void droppedItem(string slot) {
		moveItem(held, slot);
	}

	public virtual void checkForInfo(string name) {
		int id = PlayerPrefs.GetInt(name + "Id" + saveNum);
		if (id > 100) {
			checkPowerInfo(id);
			return;
		}
		infoText.text = string.Empty;
		if (id > 0) {
			infoText.text = itemInfo[id - 1];
		}
		for (int i = 0; i < skills.Length; i++) {
			if (skills[i].name == name && PlayerPrefs.GetInt(name + saveNum) > 0) {
				infoText.text = skillInfo[i];
			}
		}
	}

	public virtual void checkPowerInfo(int id) {
		infoText.text = powerInfo[id - 101];
	}

	// A power can be put on the bar once its statue is reached: fire to lightning (101-105) by
	// "darkPowerRank", light to tame (106-110) by "lightPowerRank".
	public virtual void takePower(int id) {
		if (id <= 105 && id - 100 <= PlayerPrefs.GetInt("darkPowerRank" + saveNum) || id > 105 && id - 105 <= PlayerPrefs.GetInt("lightPowerRank" + saveNum)) {
			heldPower = id;
		}
		held = "";
	}

	// A held power goes onto the named bar slot unless an item is there; with none held, a power
	// on that slot comes off the bar.
	public virtual void removePower(string slot) {
		if (slot.StartsWith("assign")) {
			int id = PlayerPrefs.GetInt(slot + "Id" + saveNum);
			if (heldPower > 0 && (id == 0 || id > 100)) {
				PlayerPrefs.SetInt(slot + "Id" + saveNum, heldPower);
				PlayerPrefs.SetInt(slot + "Amount" + saveNum, 1);
				updateSlots();
			}
			else if (heldPower == 0 && id > 100) {
				PlayerPrefs.SetInt(slot + "Id" + saveNum, 0);
				PlayerPrefs.SetInt(slot + "Amount" + saveNum, 0);
				updateSlots();
			}
		}
		heldPower = 0;
	}

	// state is what the inventory shows while the journal is open; checkInventoryState restores it.
	public virtual void turnOffInventory(bool state) {
		wasOn = inventoryOn;
		showInventory(state);
	}

	public virtual void turnOnInventory() {
		if (!locked) {
			showInventory(true);
		}
	}

	public virtual void checkInventoryState() {
		showInventory(wasOn);
	}

	public virtual void lockInventory() {
		locked = true;
	}

	public virtual void unlockInventory() {
		locked = false;
	}

	// Sent before it is known whether a life essence revives the deer, so the inventory stays unlocked.
	public virtual void playerDied() {
		showInventory(false);
	}

	// A skill shows on the skills page once its key for this save is set.
	public virtual void updateSkills() {
		for (int i = 0; i < skills.Length; i++) {
			skills[i].enabled = inventoryOn && PlayerPrefs.GetInt(skills[i].name + saveNum) > 0;
		}
	}

	private void showInventory(bool on) {
		inventoryOn = on;
		Component[] elements = gameObject.GetComponentsInChildren(typeof(GUIElement));
		for (int i = 0; i < elements.Length; i++) {
			((GUIElement)elements[i]).enabled = on;
		}
		updateSkills();
		GameObject player = GameObject.Find("Player");
		if (player != null) {
			player.SendMessage(on ? "inInventory" : "leftInventory", SendMessageOptions.DontRequireReceiver);
		}
	}

	private bool findItem(string slot, int count, int itemId) {
		for (int i = 1; i <= count; i++) {
			if (PlayerPrefs.GetInt(slot + i + "Id" + saveNum) == itemId) {
				return true;
			}
		}
		return false;
	}

	// Swaps what two slots hold; a power never goes into an item slot.
	private void moveItem(string from, string to) {
		held = "";
		if (from == "" || from == to) {
			return;
		}
		int fromId = PlayerPrefs.GetInt(from + "Id" + saveNum);
		int fromAmount = PlayerPrefs.GetInt(from + "Amount" + saveNum);
		int toId = PlayerPrefs.GetInt(to + "Id" + saveNum);
		int toAmount = PlayerPrefs.GetInt(to + "Amount" + saveNum);
		if (fromId == 0 || fromId > 100 && to.StartsWith("slot") || toId > 100 && from.StartsWith("slot")) {
			return;
		}
		PlayerPrefs.SetInt(to + "Id" + saveNum, fromId);
		PlayerPrefs.SetInt(to + "Amount" + saveNum, fromAmount);
		PlayerPrefs.SetInt(from + "Id" + saveNum, toId);
		PlayerPrefs.SetInt(from + "Amount" + saveNum, toAmount);
		updateSlots();
	}

	// Shows each slot's icon and hands the bar, beside the inventory under "GUI", its six slots.
	private void updateSlots() {
		for (int i = 0; i < slots.Length; i++) {
			slots[i].texture = icon(PlayerPrefs.GetInt("slot" + (i + 1) + "Id" + saveNum));
		}
		for (int i = 0; i < 6; i++) {
			int id = PlayerPrefs.GetInt("assign" + (i + 1) + "Id" + saveNum);
			if (i < assignSlots.Length) {
				assignSlots[i].texture = icon(id);
			}
			transform.parent.BroadcastMessage("updateSlotId", new Vector3(i, id, PlayerPrefs.GetInt("assign" + (i + 1) + "Amount" + saveNum)), SendMessageOptions.DontRequireReceiver);
		}
	}

	private Texture icon(int id) {
		if (id > 100) {
			return powerTextures[id - 101];
		}
		if (id > 0) {
			return itemTextures[id - 1];
		}
		return null;
	}
}
