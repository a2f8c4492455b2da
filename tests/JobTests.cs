/*
 * Drives the app end to end through Player commands against LevelDB worlds written into a fresh
 * temporary storage folder, then checks the rendered screen text, the captured console output and
 * the bytes left in the database. The constructor points EXTERNAL_STORAGE at that folder and
 * redirects the console, and Dispose restores the console and deletes the folder. Because those
 * settings and the app's globs are process-wide, parallel test runs are disabled. Helpers build
 * player records byte by byte, create world folders and run command sequences from a fresh start.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text;
using Xunit;

[assembly: CollectionBehavior (DisableTestParallelization = true)]

// Each job through the player's scene, on worlds the tests make with LevelDB.
public class JobTests : IDisposable {
	/// <summary>
	/// A new GUID for each test instance keeps each test's worlds apart, since xUnit creates a
	/// fresh instance for every test.
	/// </summary>
	string storage = Path.Combine (Path.GetTempPath (), "inventory-tests-" + Guid.NewGuid ());
	/// <summary>
	/// Collects console output, where tests look for OpenURL lines.
	/// </summary>
	StringWriter output = new StringWriter ();
	TextWriter standardOutput = Console.Out;

	public JobTests () {
		Environment.SetEnvironmentVariable ("EXTERNAL_STORAGE", storage);
		Console.SetOut (output);
		// These static switches are reset because a test may change them and they would otherwise
		// carry into the next test.
		IapService.answerPaidForTest = false;
		globs.dialogsTodo = string.Empty;
	}

	public void Dispose () {
		Console.SetOut (standardOutput);
		// Clears the stored "location" preference so the next test starts without it.
		UnityEngine.PlayerPrefs.SetString ("location", string.Empty);
		if (Directory.Exists (storage)) {
			Directory.Delete (storage, true);
		}
	}

	/// <summary>
	/// Writes the type byte, then the name length as one byte followed by a zero byte, then the
	/// ASCII name; a name longer than 255 characters would wrap in the byte cast.
	/// </summary>
	static void tag (List<byte> bytes, byte type, string name) {
		bytes.Add (type);
		bytes.Add ((byte)name.Length);
		bytes.Add (0);
		bytes.AddRange (Encoding.ASCII.GetBytes (name));
	}

	// A player record: slot i holds id i+1, damage i%4, count i (slot 12: 0); every third slot from 2 is empty.
	static byte[] record (int slots, int editedSlot = -1, int id = 0, int damage = 0, int count = 0) {
		List<byte> tempBytes = new List<byte> { 10, 0, 0 };
		tag (tempBytes, 2, "Air");
		tempBytes.AddRange (new byte[] { 44, 1 });
		// With slots 0 the list tag is left out entirely, which the corrupted-records test relies
		// on.
		if (slots > 0) {
			tag (tempBytes, 9, "Inventory");
			tempBytes.Add (10);
			tempBytes.AddRange (BitConverter.GetBytes (slots));
		}
		// Slot 9, for example, gets count 9, damage 1 and id 10, which the inventory test expects
		// as label 10-1 and count 9. An editedSlot replaces that slot's three values, giving the
		// bytes a save should leave.
		for (int i = 0; i < slots; i++) {
			bool tempEmpty = i % 3 == 2;
			// The values are stored in the order count, damage, id; empty slots hold count 0 and
			// 65535 in both other fields.
			int[] tempSlot = tempEmpty ? new[] { 0, 65535, 65535 } : new[] { i == 12 ? 0 : i, i % 4, i + 1 };
			if (i == editedSlot) {
				tempSlot = new[] { count, damage, id };
			}
			tag (tempBytes, 1, "Count");
			tempBytes.Add ((byte)tempSlot [0]);
			tag (tempBytes, 2, "Damage");
			tempBytes.AddRange (BitConverter.GetBytes ((ushort)tempSlot [1]));
			tag (tempBytes, 1, "Slot");
			tempBytes.Add ((byte)i);
			tag (tempBytes, 2, "id");
			tempBytes.AddRange (BitConverter.GetBytes ((ushort)tempSlot [2]));
			tempBytes.Add (0);
		}
		tag (tempBytes, 1, "Invulnerable");
		tempBytes.AddRange (new byte[] { 0, 0 });
		return tempBytes.ToArray ();
	}

	string world (string folder, string name, byte[] playerRecord) {
		// This is the folder under storage where the app looks for worlds.
		string tempDir = storage + "/games/com.mojang/minecraftWorlds/" + folder + "/";
		Directory.CreateDirectory (tempDir);
		File.WriteAllText (tempDir + "levelname.txt", name);
		// A null record stores a one-byte value under another key, so the database exists but has
		// no player record. The db folder is returned for reading back.
		Assert.True (wrapperC.leveldbWrite (tempDir + "db/", playerRecord == null ? "other" : "~local_player", playerRecord ?? new byte[] { 1 }));
		return tempDir + "db/";
	}

	static string run (params string[] commands) {
		// Each run restarts the player from the start screen; later Player.command calls continue
		// the same session.
		string tempScreen = Player.start ();
		foreach (string tempCommand in commands) {
			tempScreen = Player.command (tempCommand);
		}
		return tempScreen;
	}

	static int count (string screen, string part) {
		// Counts the lines that contain part, so a part must be specific enough not to match other
		// lines.
		return screen.Split ('\n').Count (line => line.Contains (part));
	}

	const string openSlot9 = "click inventorySlot_9";

	[Fact]
	public void start_lists_each_world_by_name () {
		// Folder b is made before folder a; cell 0 still being Alpha shows that the list is not in
		// creation order.
		world ("b", "Beta", record (14));
		world ("a", "Alpha", record (14));
		string tempScreen = run ();
		Assert.Contains ("02_01_content/worldListCell_0: Alpha\n02_01_content/worldListCell_1: Beta\n", tempScreen);
	}

	[Fact]
	public void no_worlds_dialog_over_the_list_and_its_ok_opens_the_store () {
		string tempScreen = run ();
		Assert.Contains ("02_01_button_menu: Menu\n09_01_textTitle: No MCPE worlds found!", tempScreen);
		// Each run starts fresh, so the cancel and OK checks each see the dialog shown at start.
		Assert.DoesNotContain ("09_01_textTitle", run ("click 09_01_button_cancel"));
		run ("click 09_01_button_ok");
		Assert.Contains ("OpenURL: https://play.google.com/store/apps/details?id=com.mojang.minecraftpe\n", output.ToString ());
	}

	[Fact]
	public void a_world_cell_opens_that_world_and_back_returns_to_it () {
		world ("a", "Alpha", record (14));
		world ("b", "Beta", record (14));
		Assert.Contains ("03_01_textWorldName: Beta\n", run ("click worldListCell_1"));
		// The second run checks that the chosen world survives a trip into the inventory and back.
		Assert.Contains ("03_01_textWorldName: Beta\n", run ("click worldListCell_1", "click 03_01_button_inventory", "click 04_00_button_back"));
	}

	[Fact]
	public void inventory_lists_the_slots_9_to_44_that_are_not_empty () {
		world ("a", "Alpha", record (50));
		string tempScreen = run ("click worldListCell_0", "click 03_01_button_inventory");
		Assert.Contains ("inventorySlot_9/count: 9\n", tempScreen);
		Assert.Contains ("inventorySlot_9/label: Block ID: 10-1\nSlot: 9\n", tempScreen);
		// Of the 36 slots 9 to 44 in a 50-slot record, the 12 at 11, 14, … 44 are empty, leaving
		// 24 listed.
		Assert.Equal (24, count (tempScreen, "/count: "));
		Assert.Equal (0, count (tempScreen, "inventorySlot_11/") + count (tempScreen, "inventorySlot_45/") + count (tempScreen, "inventorySlot_8/"));
	}

	[Fact]
	public void a_world_without_the_record_or_the_list_shows_its_error_and_cancel_closes_it () {
		world ("a", "Alpha", null);
		world ("b", "Beta", record (0));
		// World a has no player record and world b has a record with no Inventory list; each shows
		// its own dialog.
		Assert.Contains ("09_01_textTitle: Error in reading MCPE world!", run ("click worldListCell_0", "click 03_01_button_inventory"));
		string tempScreen = run ("click worldListCell_1", "click 03_01_button_inventory");
		Assert.Contains ("04_01_button_add_slot: Add slot\n09_01_textTitle: Error\n09_01_textMessage: Your player's records are corrupted!\n", tempScreen);
		// After OK the inventory screen stays open with no slots listed.
		Assert.Equal ("04_00_button_back: Back\n04_01_button_add_slot: Add slot\n\n", Player.command ("click 09_01_button_ok"));
		// Reading a database that does not exist returns an empty result rather than throwing.
		Assert.Empty (wrapperC.leveldbRead (storage + "/nowhere/db/", "~local_player", 0));
	}

	[Fact]
	public void editing_a_slot_fills_its_fields_and_a_count_of_0_shows_64 () {
		world ("a", "Alpha", record (14));
		// Slot 10 holds id 11, damage 2 and count 10; slot 12 was built with count 0.
		Assert.Contains ("06_01_01_02_02_inputItemID: 11\n06_01_01_02_05_inputItemDamage: 2\n06_01_01_02_07_inputAmount: 10\n", run ("click worldListCell_0", "click 03_01_button_inventory", "click inventorySlot_10"));
		Assert.Contains ("06_01_01_02_07_inputAmount: 64\n", run ("click worldListCell_0", "click 03_01_button_inventory", "click inventorySlot_12"));
	}

	[Fact]
	public void save_writes_the_record_back_and_lists_it_again () {
		string tempDb = world ("a", "Alpha", record (14));
		// A damage that is not a number is saved as 0, so the whole record must equal one built
		// with slot 9 set to id 57, damage 0 and count 12.
		string tempScreen = run ("click worldListCell_0", "click 03_01_button_inventory", openSlot9,
			"type 06_01_01_02_02_inputItemID 57", "type 06_01_01_02_05_inputItemDamage not a number", "type 06_01_01_02_07_inputAmount 12", "click 06_01_button_save");
		Assert.Contains ("inventorySlot_9/label: Block ID: 57-0\nSlot: 9\n", tempScreen);
		Assert.Contains ("09_01_textTitle: Inventory saved\n", tempScreen);
		Assert.Equal (record (14, 9, 57, 0, 12), wrapperC.leveldbRead (tempDb, "~local_player", 0));
	}

	[DllImport ("libleveldb.so.1d")] static extern IntPtr leveldb_options_create ();
	[DllImport ("libleveldb.so.1d")] static extern IntPtr leveldb_open (IntPtr options, string name, out IntPtr errptr);
	[DllImport ("libleveldb.so.1d")] static extern void leveldb_close (IntPtr db);

	[Fact]
	public void a_world_open_elsewhere_is_not_saved () {
		string tempDb = world ("a", "Alpha", record (14));
		string tempScreen = run ("click worldListCell_0", "click 03_01_button_inventory", openSlot9);
		// An open handle holds the database's lock, so the save must fail with an error dialog and
		// leave the record unchanged; the handle is closed only after the save.
		IntPtr tempOpen = leveldb_open (leveldb_options_create (), tempDb, out IntPtr tempError);
		tempScreen = Player.command ("type 06_01_01_02_02_inputItemID 57") + Player.command ("click 06_01_button_save");
		leveldb_close (tempOpen);
		Assert.Contains ("06_01_button_save: Save\n09_01_textTitle: ERROR: Inventory Not Saved:", tempScreen);
		Assert.Equal (record (14), wrapperC.leveldbRead (tempDb, "~local_player", 0));
	}

	[Fact]
	public void an_added_slot_opens_in_slot_edit_and_is_saved () {
		string tempDb = world ("a", "Alpha", record (14));
		// With slots 0 to 13 taken, the new slot gets index 14, prefilled with 46-0 and amount 64.
		string tempScreen = run ("click worldListCell_0", "click 03_01_button_inventory", "click 04_01_button_add_slot");
		Assert.Contains ("06_01_01_02_02_inputItemID: 46\n06_01_01_02_05_inputItemDamage: 0\n06_01_01_02_07_inputAmount: 64\n", tempScreen);
		Assert.Contains ("inventorySlot_14/label: Block ID: 46-0\nSlot: 14\n", Player.command ("click 06_01_button_save"));
		// Rereading from the database shows 15 slot rows.
		globs.inventorySlots = nbtQuickDirty.inventoryRead ();
		Assert.Equal (15, globs.inventorySlots.GetLength (0));
	}

	[Fact]
	public void block_search_lists_filters_and_fills_slot_edit () {
		world ("a", "Alpha", record (14));
		string tempScreen = run ("click worldListCell_0", "click 03_01_button_inventory", openSlot9, "click 06_01_button_search");
		// An empty search lists every row of BlockIds.blocks.
		Assert.Equal (BlockIds.blocks.GetLength (0), count (tempScreen, "/blockSearchItem_"));
		// The filter ignores case: "red WOOL" matches only Red Wool, 35-14.
		string tempLine = Player.command ("type 07_01_01_02_02_inputSearch red WOOL").Split ('\n').Single (line => line.Contains ("blockSearchItem_"));
		Assert.EndsWith ("Red Wool  (35-14)", tempLine);
		// Splitting on '/' and ':' takes the cell name between the parent path and the label;
		// clicking it returns to slot edit with both fields set.
		Assert.Contains ("06_01_01_02_02_inputItemID: 35\n06_01_01_02_05_inputItemDamage: 14\n", Player.command ("click " + tempLine.Split ('/', ':') [1]));
		Player.command ("click 06_01_button_search");
		Assert.Equal (0, count (Player.command ("type 07_01_01_02_02_inputSearch no such block"), "blockSearchItem_"));
		tempLine = Player.command ("type 07_01_01_02_02_inputSearch tnt").Split ('\n').Single (line => line.Contains ("blockSearchItem_"));
		Assert.Contains ("06_01_01_02_02_inputItemID: 46\n06_01_01_02_05_inputItemDamage: 0\n", Player.command ("click " + tempLine.Split ('/', ':') [1]));
	}

	[Fact]
	public void a_PRO_block_of_either_table_is_refused_and_nothing_is_written () {
		string tempDb = world ("a", "Alpha", record (14));
		run ("click worldListCell_0", "click 03_01_button_inventory", openSlot9);
		// Each id-damage pair is refused with nothing written, and OK closes the dialog before the
		// next pair.
		foreach (string tempId in new[] { "237-7", "251-0", "201-2" }) {
			Player.command ("type 06_01_01_02_02_inputItemID " + tempId.Split ('-') [0]);
			Player.command ("type 06_01_01_02_05_inputItemDamage " + tempId.Split ('-') [1]);
			Assert.Contains ("09_01_textTitle: In order to use latest block IDs please upgrade to PRO version!", Player.command ("click 06_01_button_save"));
			Assert.Equal (record (14), wrapperC.leveldbRead (tempDb, "~local_player", 0));
			Assert.DoesNotContain ("09_01", Player.command ("click 09_01_button_ok"));
		}
		// Only the damage changes, so 201-1 is saved, which shows that the refusal depends on the
		// damage as well as the ID.
		Player.command ("type 06_01_01_02_05_inputItemDamage 1");
		Assert.Contains ("09_01_textTitle: Inventory saved", Player.command ("click 06_01_button_save"));
	}

	[Fact]
	public void the_unlock_answers_unpaid_and_only_a_test_can_make_it_succeed () {
		string tempScreen = run ("click 02_01_button_menu");
		Assert.Contains ("05_01_button_worlds: My worlds\n05_01_button_message: Send us a message\n05_01_button_pro: Unlock all block IDs (PRO)\n", tempScreen);
		// With answerPaidForTest false the purchase fails and globs.isIAP stays false.
		Assert.Contains ("09_01_textTitle: IAP failed!", Player.command ("click 05_01_button_pro"));
		Assert.False (globs.isIAP);
		IapService.answerPaidForTest = true;
		// A paid answer removes the PRO button at once and in a fresh run, since menuMain.init
		// adds it only while globs.isIAP is false.
		tempScreen = Player.command ("click 05_01_button_pro");
		Assert.Contains ("09_01_textTitle: IAP Successful", tempScreen);
		Assert.DoesNotContain ("05_01_button_pro", tempScreen);
		Assert.DoesNotContain ("05_01_button_pro", run ("click 02_01_button_menu"));
		Assert.True (globs.isIAP);
		// The other two menu entries still lead to the message screen and to the world list.
		Assert.Contains ("08_01_button_send: Send", Player.command ("click 05_01_button_message"));
		Player.command ("click 08_00_button_back");
		Assert.Contains ("02_01_button_menu: Menu", Player.command ("click 05_01_button_worlds"));
	}

	[Fact]
	public void the_toggle_shows_the_reply_field_and_send_hands_on_a_mailto_link () {
		// The first send has the email field visible. The toggle then hides it, so the second send
		// leaves out the reply line, and toggling again shows that the field kept its text.
		run ("click 02_01_button_menu", "click 05_01_button_message", "type 08_01_01_02_02_inputItemID Hi & bye", "type 08_01_01_02_03_inputEmail me@example.org", "click 08_01_button_send");
		Assert.DoesNotContain ("08_01_01_02_03_inputEmail", Player.command ("toggle 08_01_01_02_02_toggle_email"));
		Player.command ("click 08_01_button_send");
		Assert.Contains ("08_01_01_02_03_inputEmail: me@example.org", Player.command ("toggle 08_01_01_02_02_toggle_email"));
		// The text is percent-encoded: "Hi & bye" becomes Hi%20%26%20bye, and the reply address
		// follows two encoded newlines.
		Assert.Equal (new[] { "OpenURL: mailto:?subject=In-app%20message&body=Hi%20%26%20bye%0A%0AReply%20to%3A%20me%40example.org", "OpenURL: mailto:?subject=In-app%20message&body=Hi%20%26%20bye" },
			output.ToString ().Split ('\n').Where (line => line.StartsWith ("OpenURL")));
	}

	[Fact]
	public void escape_presses_the_visible_back_button () {
		world ("a", "Alpha", record (14));
		// Escape goes back one screen at a time: from the inventory to the world, then from the
		// world to the list.
		Assert.Contains ("03_01_button_inventory", run ("click worldListCell_0", "click 03_01_button_inventory", "key escape"));
		Assert.Contains ("02_01_content/worldListCell_0", Player.command ("key escape"));
	}

	[Fact]
	public void the_inventory_rows_follow_the_screen_width () {
		world ("a", "Alpha", record (50));
		string tempScreen = run ("width 480", "click worldListCell_0", "click 03_01_button_inventory");
		// For the same 24 slots, the halved count of row lines must grow from 2 at width 480 to 5
		// at width 1080.
		Assert.Equal (2, count (tempScreen, "inventoryRow(Clone)/") / 2);
		tempScreen = run ("width 1080", "click worldListCell_0", "click 03_01_button_inventory");
		Assert.Equal (5, count (tempScreen, "inventoryRow(Clone)/") / 2);
	}

	[Fact]
	public void NbtReader_reads_the_leading_tags_of_a_record_that_begins_with_Air () {
		// Load returns true for a record that starts with the Air tag, and Count from the first
		// slot appears among the tags.
		Assert.True (NbtReader.Load (record (14)));
		Assert.Equal (300, NbtReader.Tags ["Air"]);
		Assert.True (NbtReader.Tags.ContainsKey ("Count"));
		List<byte> tempBytes = new List<byte> ();
		// Prefixing an Abilities compound header keeps the same leading tags: only Air, Inventory,
		// Count and Damage are collected, and Inventory holds the list length 14.
		tag (tempBytes, 10, "Abilities");
		tempBytes.AddRange (record (14));
		NbtReader.Load (tempBytes.ToArray ());
		Assert.Equal (new[] { "Air", "Inventory", "Count", "Damage" }, NbtReader.Tags.Keys);
		Assert.Equal (14, NbtReader.Tags ["Inventory"]);
	}

	[Fact]
	public void inventoryDeleteArrItem_keeps_the_other_rows_in_order () {
		int[,] tempSlots = { { 1, 2 }, { 3, 4 }, { 5, 6 } };
		// Removing row 1 of three leaves rows 0 and 2 in their original order.
		Assert.Equal (new int[,] { { 1, 2 }, { 5, 6 } }, InventoryController.inventoryDeleteArrItem (tempSlots, 1));
	}
}
