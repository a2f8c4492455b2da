// The start: does the host's part and no more. Builds the scene the scripts expect, runs frames, reads one
// command a line from standard input and prints the visible screen after each.
using System;
using System.Text;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public static class Player {
	static MainScreenController controller;

	/// <summary>
	/// Creates the object under parent, or at the scene root when parent is null. Any non-null
	/// label, even an empty one, adds a Text, and that Text is what makes screen() print the
	/// object.
	/// </summary>
	static GameObject add (GameObject parent, string name, string label = null) {
		GameObject tempObject = new GameObject (name);
		if (parent != null) {
			tempObject.transform.SetParent (parent.transform);
		}
		if (label != null) {
			tempObject.AddComponent<Text> ().text = label;
		}
		return tempObject;
	}

	/// <summary>
	/// The button's click runs action, and command's "click NAME" invokes that listener.
	/// </summary>
	static GameObject button (GameObject parent, string name, string label, UnityAction action) {
		GameObject tempObject = add (parent, name, label);
		tempObject.AddComponent<Button> ().onClick.AddListener (action);
		return tempObject;
	}

	/// <summary>
	/// Panels are roots. A back action adds a header button named from the panel name's first two
	/// characters: "03_panel_world" gives "03_00_button_back".
	/// </summary>
	static GameObject panel (string name, UnityAction back) {
		GameObject tempPanel = add (null, name);
		if (back != null) {
			button (tempPanel, name.Substring (0, 2) + "_00_button_back", "Back", back).tag = "rdButtonHeader";
		}
		return tempPanel;
	}

	/// <summary>
	/// No Text child is added, so screen() prints the field's own text value.
	/// </summary>
	static InputField input (GameObject parent, string name) {
		return add (parent, name).AddComponent<InputField> ();
	}

	static GameObject image (GameObject parent, string name, string label = null) {
		GameObject tempObject = add (parent, name, label);
		tempObject.AddComponent<Image> ();
		return tempObject;
	}

	// A new scene, as the app has it at its start; returns the first screen.
	public static string start () {
		EngineHost.reset ();
		// The prefab holder is kept inactive so that screen() and GameObject.Find, which both skip
		// inactive objects, never see the prefabs.
		GameObject tempPrefabs = add (null, "01_prefabs");
		tempPrefabs.SetActive (false);
		GameObject tempWorldCell = button (tempPrefabs, "worldListCell", string.Empty, () => { });
		GameObject tempRow = add (tempPrefabs, "inventoryRow");
		tempRow.tag = "inventoryRow";
		GameObject tempCell = image (tempPrefabs, "inventoryCell");
		tempCell.AddComponent<Button> ();
		image (tempCell, "count", string.Empty);
		image (tempCell, "icon");
		image (tempCell, "label", string.Empty);
		GameObject tempSearchCell = image (tempPrefabs, "blockSearchCell", string.Empty);
		tempSearchCell.AddComponent<Button> ();
		image (tempSearchCell, "frame");
		image (tempSearchCell, "icon");
		GameObject tempMenuButton = button (tempPrefabs, "buttonMenuMain", string.Empty, () => { });

		// Components start and update in the order they were added, so InventoryController's Start
		// runs before MainScreenController's on the first frame.
		GameObject tempControllerObject = add (null, "00_controller");
		tempControllerObject.AddComponent<InventoryController> ();
		MainScreenController c = tempControllerObject.AddComponent<MainScreenController> ();
		controller = c;
		// The prefabs are assigned before the first frame, which is where Start runs.
		c.prefabWorldListCell = tempWorldCell;
		c.prefabInventoryRow = tempRow;
		c.prefabInventoryCell = tempCell;
		c.prefabBlockSearchListItem_07 = tempSearchCell;
		c.prefabButtonMenuMain = tempMenuButton;

		// These names must match those globs.init looks up with GameObject.Find. Every panel is
		// built active, because Find only sees active objects.
		GameObject p = panel ("02_panel_world_list", null);
		button (p, "02_01_button_menu", "Menu", c.buttonMenuMainf);
		add (p, "02_01_content");
		p = panel ("03_panel_world", () => c.screenShow ("worldList"));
		add (p, "03_01_textWorldName", string.Empty);
		button (p, "03_01_button_inventory", "Inventory", c.buttonInventory);
		p = panel ("04_panel_inventory", c.buttonWorld);
		button (p, "04_01_button_add_slot", "Add slot", c.buttonAddSlot);
		add (p, "04_01_01_02_01_01_01_content");
		panel ("05_panel_menu_main", () => c.screenShow ("worldList"));
		p = panel ("06_01_panel_edit_slot", c.buttonInventory);
		input (p, "06_01_01_02_02_inputItemID");
		input (p, "06_01_01_02_05_inputItemDamage");
		input (p, "06_01_01_02_07_inputAmount");
		button (p, "06_01_button_search", "Search blocks", () => c.screenShow ("blockSearch"));
		button (p, "06_01_button_save", "Save", c.buttonInventoryUpdate);
		p = panel ("07_panel_block_search", () => c.screenShow ("slotEdit"));
		InputField tempSearch = input (p, "07_01_01_02_02_inputSearch");
		// print skips a Text whose parent has an InputField, so the search text is printed once,
		// on the field's line.
		tempSearch.textComponent = add (tempSearch.gameObject, "07_01_01_02_02_01_textItemID", string.Empty).GetComponent<Text> ();
		tempSearch.onValueChanged.AddListener (text => c.inputBlockSearchedChanged ());
		add (p, "07_01_01_02_02_imageRow_02_block_list");
		p = panel ("08_panel_inapp_msg", c.buttonMenuMainf);
		input (p, "08_01_01_02_02_inputItemID");
		Toggle tempToggle = add (p, "08_01_01_02_02_toggle_email").AddComponent<Toggle> ();
		// The toggle starts on, and inappmsg.sendEmail takes the reply address from the email
		// field only while it is on.
		tempToggle.isOn = true;
		tempToggle.onValueChanged.AddListener (on => c.toogleInappMessageEmail ());
		input (p, "08_01_01_02_03_inputEmail");
		button (p, "08_01_button_send", "Send", c.buttonInappMsgSend);
		// dialogs.show reads this panel's Texts in child order, so the title, message, cancel and
		// OK objects must stay in this order. With no back action, no header Text comes before
		// them.
		p = panel ("09_panel_dialog", null);
		add (p, "09_01_textTitle", string.Empty);
		add (p, "09_01_textMessage", string.Empty);
		button (p, "09_01_button_cancel", string.Empty, c.buttonDialogsOff);
		button (p, "09_01_button_ok", string.Empty, c.buttonDialogsToDo);

		// The first frame runs every Start, and more frames follow while any coroutine is still
		// waiting.
		EngineHost.runUntilIdle ();
		return screen ();
	}

	// click NAME, type NAME TEXT, toggle NAME, key escape, width N; returns the screen after it.
	public static string command (string line) {
		// Splitting into at most three parts keeps the spaces inside TEXT: "type X hello world"
		// gives "type", "X", "hello world".
		string[] tempWords = line.Trim ().Split (' ', 3);
		// Find only returns active objects whose parents are all active, so controls on a hidden
		// panel count as not visible.
		GameObject tempTarget = tempWords.Length > 1 ? GameObject.Find (tempWords [1]) : null;
		if (tempWords [0] == "click" && tempTarget && tempTarget.GetComponent<Button> ()) {
			tempTarget.GetComponent<Button> ().onClick.Invoke ();
		} else if (tempWords [0] == "type" && tempTarget && tempTarget.GetComponent<InputField> ()) {
			// "type NAME" with no text clears the field.
			tempTarget.GetComponent<InputField> ().text = tempWords.Length > 2 ? tempWords [2] : string.Empty;
		} else if (tempWords [0] == "toggle" && tempTarget && tempTarget.GetComponent<Toggle> ()) {
			tempTarget.GetComponent<Toggle> ().isOn = !tempTarget.GetComponent<Toggle> ().isOn;
		} else if (line.Trim () == "key escape") {
			EngineHost.pressKey (KeyCode.Escape);
		} else if (tempWords [0] == "width" && tempWords.Length > 1 && int.TryParse (tempWords [1], out int tempWidth)) {
			// Only the width is used, and ResolutionHelper.adjust turns it into Screen.width / 200
			// columns, at least 1: a width of 450 gives 2.
			Screen.SetResolution (tempWidth, 1920, true);
		} else {
			// An unknown command runs no frame, so the scene is unchanged.
			return "not understood (click NAME, type NAME TEXT, toggle NAME, key escape, width N), or NAME not visible: " + line + "\n";
		}
		EngineHost.runUntilIdle ();
		return screen ();
	}

	// Each visible object that shows a Text, InputField or Toggle: its path below its screen, then the text.
	public static string screen () {
		StringBuilder tempOut = new StringBuilder ();
		// Only active roots are printed, and only their children, so each path starts just below
		// the panel.
		foreach (GameObject tempRoot in EngineHost.rootObjects) {
			if (tempRoot.activeSelf) {
				for (int i = 0; i < tempRoot.transform.childCount; i++) {
					print (tempRoot.transform.GetChild (i).gameObject, string.Empty, tempOut);
				}
			}
		}
		// The blank line at the end separates one screen from the next.
		return tempOut.Append ('\n').ToString ();
	}

	/// <summary>
	/// An inactive object hides its whole subtree. Paths join names with "/", as in
	/// "03_01_button_inventory: Inventory".
	/// </summary>
	static void print (GameObject o, string path, StringBuilder output) {
		if (!o.activeSelf) {
			return;
		}
		path += o.name;
		// The parent is never null here, because print is only ever called on children.
		Transform tempParent = o.transform.parent;
		if (o.GetComponent<InputField> ()) {
			output.Append (path + ": " + o.GetComponent<InputField> ().text + "\n");
		} else if (o.GetComponent<Toggle> ()) {
			output.Append (path + ": " + (o.GetComponent<Toggle> ().isOn ? "on" : "off") + "\n");
		} else if (o.GetComponent<Text> () && !tempParent.GetComponent<InputField> ()) {
			output.Append (path + ": " + o.GetComponent<Text> ().text + "\n");
		}
		for (int i = 0; i < o.transform.childCount; i++) {
			print (o.transform.GetChild (i).gameObject, path + "/", output);
		}
	}

	/// <summary>
	/// Prints the first screen, then runs each non-blank line until end of input.
	/// </summary>
	static void Main () {
		Console.Write (start ());
		string tempLine;
		while ((tempLine = Console.ReadLine ()) != null) {
			if (tempLine.Trim () != string.Empty) {
				Console.Write (command (tempLine));
			}
		}
	}
}
