/*
 * Holds the app's shared state in static fields, and init fills the part that depends on the
 * scene. init lists the world folders and maps screen keys to panels found by name. It then hands
 * two in-app message objects to inappmsg, and finally runs the purchase check and menuMain.init.
 * It must run while those panels are active, because GameObject.Find skips inactive objects.
 */
using UnityEngine;
using System;
using System.IO;
using System.Collections.Generic;

public static class globs {
	public static string[] directoriesWorlds = new string[0];
	public static int directoryIndexCurrent = 0;
	public static byte[] local_player;
	public static int posInventoryStart;
	public static int posInventoryEnds;
	public static int posInventorySlotsCount;
	public static int[,] inventorySlots;
	public static int slotIndex = -1;
	public static int inventoryCounter = 0;
	public static int inventoryRowCounter = 0;
	public static int inventoryListColumnNumber = 1;
	public static string dialogsTodo = string.Empty;
	public static bool isIAP = false;
	public static Dictionary<string, GameObject> screenPanels = new Dictionary<string, GameObject> ();
	public static GameObject screenEditSlot;
	public static GameObject screenDialog;

	public static void init () {
		// If the variable is unset, null concatenates as nothing, and the root becomes
		// "/games/com.mojang/minecraftWorlds/"; if that folder is absent, the list stays empty.
		string tempRoot = Environment.GetEnvironmentVariable ("EXTERNAL_STORAGE") + "/games/com.mojang/minecraftWorlds/";
		List<string> tempWorlds = new List<string> ();
		if (Directory.Exists (tempRoot)) {
			foreach (string tempDir in Directory.GetDirectories (tempRoot)) {
				// Only folders holding a db subfolder count as worlds, and each is stored with a
				// trailing slash.
				if (Directory.Exists (tempDir + "/db")) {
					tempWorlds.Add (tempDir + "/");
				}
			}
		}
		// Ordinal sorting gives the same order on every culture.
		tempWorlds.Sort (StringComparer.Ordinal);
		directoriesWorlds = tempWorlds.ToArray ();

		string[,] tempPanels = {
			{ "worldList", "02_panel_world_list" }, { "world", "03_panel_world" }, { "inventory", "04_panel_inventory" },
			{ "menuMain", "05_panel_menu_main" }, { "slotEdit", "06_01_panel_edit_slot" }, { "blockSearch", "07_panel_block_search" },
			{ "inappMsg", "08_panel_inapp_msg" }
		};
		// Clearing first lets init run again on a new scene. A panel that isn't found is stored as
		// null, and assigning through the indexer never throws on a repeated key.
		screenPanels.Clear ();
		for (int i = 0; i < tempPanels.GetLength (0); i++) {
			screenPanels [tempPanels [i, 0]] = GameObject.Find (tempPanels [i, 1]);
		}
		screenEditSlot = screenPanels ["slotEdit"];
		screenDialog = GameObject.Find ("09_panel_dialog");
		inappmsg.toogleEmail = GameObject.Find ("08_01_01_02_02_toggle_email").GetComponentInChildren<UnityEngine.UI.Toggle> ();
		inappmsg.inputEmailObj = GameObject.Find ("08_01_01_02_03_inputEmail");

		InventoryController.iapCheckPlayerPrefs ();
		menuMain.init ();
	}
}
