/*
 * Builds the main menu from a prefab: each button gets a name, a label and a click action, is
 * parented to the menuMain panel, and is kept in a list so that init can tear the menu down and
 * build it again.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using System.Collections.Generic;

public static class menuMain {
	public static GameObject prefabButtonMenuMain = null;
	static List<GameObject> buttons = new List<GameObject> ();

	/// <summary>
	/// Old buttons are destroyed first so that a repeat call does not duplicate them. The PRO entry
	/// is added only while globs.isIAP is false.
	/// </summary>
	public static void init () {
		foreach (GameObject tempButton in buttons) {
			GameObject.Destroy (tempButton);
		}
		buttons.Clear ();
		MainScreenController tempController = InventoryController.instanceOps.GetComponent<MainScreenController> ();
		buttonAdd ("05_01_button_worlds", "My worlds", () => {
			tempController.screenShow ("worldList");
		});
		buttonAdd ("05_01_button_message", "Send us a message", () => {
			tempController.screenShow ("inappMsg");
		});
		if (!globs.isIAP) {
			buttonAdd ("05_01_button_pro", "Unlock all block IDs (PRO)", tempController.buyIAP);
		}
	}

	static void buttonAdd (string name, string label, UnityAction action) {
		GameObject tempButton = GameObject.Instantiate (prefabButtonMenuMain);
		tempButton.transform.SetParent (globs.screenPanels ["menuMain"].transform);
		tempButton.name = name;
		tempButton.GetComponentInChildren<Text> ().text = label;
		tempButton.GetComponentInChildren<Button> ().onClick.AddListener (action);
		buttons.Add (tempButton);
	}
}
