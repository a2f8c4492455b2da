/*
 * Shows one screen panel at a time and fills it: the world list from the world folders, the chosen
 * world's name, its inventory slots, slot editing or block search. An index of -1 keeps the one
 * already stored in globs, and each world list cell calls show again with its own index.
 */
using UnityEngine;
using System.IO;
using UnityEngine.UI;

public static class screens {
	public static GameObject prefabWorldListCell = null;

	/// <summary>
	/// The dialog is always hidden first. "dialogOff" stops there and leaves the panels as they
	/// were, while any other name activates only the matching panel, so an unknown name hides every
	/// panel.
	/// </summary>
	public static void show (string name, int dirIndex, int slotIndex, string blockId) {
		if (dirIndex != -1) {
			globs.directoryIndexCurrent = dirIndex;
		}
		if (slotIndex != -1) {
			globs.slotIndex = slotIndex;
		}
		globs.screenDialog.SetActive (false);
		if (name == "dialogOff") {
			return;
		}
		foreach (string tempName in globs.screenPanels.Keys) {
			globs.screenPanels [tempName].SetActive (tempName == name);
		}

		switch (name) {
		case "worldList":
			worldListShow ();
			break;
		case "world":
			GameObject.Find ("03_01_textWorldName").GetComponentInChildren<Text> ().text = worldName (globs.directoryIndexCurrent);
			break;
		case "inventory":
			InventoryController.inventoryDeleteSlots ();
			globs.inventorySlots = nbtQuickDirty.inventoryRead ();
			if (globs.inventorySlots != null) {
				InventoryController.inventoryList ();
			}
			break;
		case "slotEdit":
			InventoryController.inventoryEdit (globs.slotIndex);
			if (blockId != string.Empty) {
				// An id such as "35-14" fills ID 35 and damage 14; one without a dash, such as
				// "46", sets the damage to "0".
				string[] tempId = blockId.Split ('-');
				GameObject.Find ("06_01_01_02_02_inputItemID").GetComponentInChildren<InputField> ().text = tempId [0];
				GameObject.Find ("06_01_01_02_05_inputItemDamage").GetComponentInChildren<InputField> ().text = tempId.Length > 1 ? tempId [1] : "0";
			}
			break;
		case "blockSearch":
			InventoryController.blockSearchList ();
			break;
		}
	}

	/// <summary>
	/// Each entry in globs.directoriesWorlds is joined to the file name directly, so it must end
	/// with a path separator.
	/// </summary>
	static string worldName (int dirIndex) {
		return File.ReadAllText (globs.directoriesWorlds [dirIndex] + "levelname.txt").Trim ();
	}

	static void worldListShow () {
		foreach (GameObject tempCell in GameObject.FindGameObjectsWithTag ("worldListCell")) {
			GameObject.Destroy (tempCell);
		}
		if (globs.directoriesWorlds.Length < 1) {
			globs.dialogsTodo = "buyMCPE";
			dialogs.show ("No MCPE worlds found!", "No MCPE worlds were found on this device. Please install MCPE and create a world first.", "Cancel", "Get MCPE");
			return;
		}
		GameObject tempList = GameObject.Find ("02_01_content");
		for (int i = 0; i < globs.directoriesWorlds.Length; i++) {
			GameObject tempCell = GameObject.Instantiate (prefabWorldListCell);
			tempCell.transform.SetParent (tempList.transform);
			tempCell.name = "worldListCell_" + i;
			tempCell.tag = "worldListCell";
			tempCell.GetComponentInChildren<Text> ().text = worldName (i);
			// This copy is made on each pass so that each lambda keeps its own index instead of
			// the shared loop variable's final value.
			int tempIndex = i;
			tempCell.GetComponentInChildren<Button> ().onClick.AddListener (() => {
				show ("world", tempIndex, -1, string.Empty);
			});
		}
	}
}
