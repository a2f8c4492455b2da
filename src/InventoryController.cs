/*
 * Builds and edits an inventory screen over a shared two-dimensional slot array in globs, where
 * each row is one slot and columns 0 to 4 hold amount, damage, slot number, item ID and an extra
 * value. inventoryList and inventoryAdd spawn row and cell objects under a content panel, and each
 * cell's button opens the slot edit screen. inventoryEdit fills that screen from the array, and
 * inventoryUpdate reads it back into the array. inventorySave then splices a newly encoded
 * inventory list into the player record bytes and writes them to the world database. A coroutine
 * on the single component instance fills the block search list, and IAPcheck gates some IDs behind
 * a flag that the two PlayerPrefs methods compute and store.
 */
using UnityEngine;
using System.Collections;
using System;
using UnityEngine.UI;
using System.Collections.Generic;

public class InventoryController : MonoBehaviour
{

	/// <summary>
	/// Static prefabs are null until assigned; the list and add methods instantiate them directly,
	/// so they must be set before those methods run.
	/// </summary>
	public static GameObject prefabInventoryRow = null;
	
		public static GameObject prefabInventoryCell = null;
		public static GameObject prefabBlockSearchCell = null;
		
		static int worldListCellCounter = 0;
		
		/// <summary>
		/// Set in Awake; the static search methods need it to start and stop coroutines, so the
		/// component must be awake in the scene before blockSearchList is called.
		/// </summary>
		public static InventoryController instanceOps;
		void Awake(){ instanceOps=this;}

		// ///////////////////////////////////////////////////////////////////////
		// ////////////////////////////  INVENTORY  //////////////////////////////////
		// //////////////////////////////////////////////////////////////////////
		public static void inventoryEdit(int slotIndex) {
				// The edit panel is looked up once and cached; if it is not in the scene yet, the
				// method leaves without touching slotIndex or the inputs.
				if (globs.screenEditSlot == null) {
						globs.screenEditSlot = GameObject.Find ("06_01_panel_edit_slot");
						if (globs.screenEditSlot == null) {
								return;
						}
				}

				globs.slotIndex = slotIndex;
				// Column 2 of the chosen row is overwritten with the row index, so the slot number
				// saved later matches the row's position in the array.
				globs.inventorySlots [slotIndex, 2] = slotIndex;
				InputField i1 = GameObject.Find ("06_01_01_02_02_inputItemID").GetComponentInChildren<InputField> ();
				if (i1) {
						i1.text = globs.inventorySlots [slotIndex, 3].ToString ();
				}
				InputField i2 = GameObject.Find ("06_01_01_02_05_inputItemDamage").GetComponentInChildren<InputField> ();
				if (i2) {
						i2.text = globs.inventorySlots [slotIndex, 1].ToString ();
				}
				InputField i3 = GameObject.Find ("06_01_01_02_07_inputAmount").GetComponentInChildren<InputField> ();
				if (i3) {
						i3.text = globs.inventorySlots [slotIndex, 0].ToString ();
						// An empty slot with amount 0 is shown as 64, so saving the form unchanged
						// turns it into a stack of 64.
						if (i3.text == "0") {
								i3.text = "64";
						}
				}
		}
		//-----------------------------------------------------------
		public static void inventoryList() {
				string tempLoc = globs.directoriesWorlds [globs.directoryIndexCurrent] + "db/";
				string tempKey = "~local_player";
				byte[] tempRData;
				tempRData = wrapperC.leveldbRead (tempLoc, tempKey, 0);
				
				// Length counts every element of the 2D array, so this branch only runs when the
				// array has no rows at all.
				if (globs.inventorySlots.Length < 1) {
						dialogs.show ("No inventory records found!", "It seems like your inventory is empty, please add an inventory item!", "Cancel", "Okay");
				} else {
						GameObject tempInventoryList = GameObject.Find ("04_01_01_02_01_01_01_content");
						if (tempInventoryList) {
										int tempColumnCounter = 0;
										int tempInventorySlotsLen = globs.inventorySlots.GetLength (0);
										// One row is created up front so the first cell has a
										// parent; further rows are added only when the current row
										// is full.
										GameObject tempInventoryRow = GameObject.Instantiate (prefabInventoryRow);
										tempInventoryRow.transform.SetParent (tempInventoryList.transform);
										int tempMaxI;
										// Only rows 9 through 44 are shown. With 50 rows the loop
										// stops before 45, and with 20 rows it stops before 20.
										if (globs.inventorySlots.GetLength (0) < 46) {
												tempMaxI = globs.inventorySlots.GetLength (0);
										} else {
												tempMaxI = 45;
										}
										for (int i = 9; i < tempMaxI; i++) {
												// A row with damage 65535 and item ID 255 is skipped
												// and takes no grid column.
												if (globs.inventorySlots [i, 1] == 65535 && globs.inventorySlots [i, 3] == 255) {
														continue;
												}
												//row spawn
												if (tempColumnCounter > globs.inventoryListColumnNumber - 1) {
														tempColumnCounter = 0;
														tempInventoryRow = GameObject.Instantiate (prefabInventoryRow);
														tempInventoryRow.transform.SetParent (tempInventoryList.transform);
														tempInventoryRow.name = "inventoryRow_" + globs.inventoryRowCounter;
														globs.inventoryRowCounter++;
												}
												tempColumnCounter++;//row spawn
												
												//cell spawn
												GameObject tempInventoryCell = null;
												tempInventoryCell = GameObject.Instantiate (prefabInventoryCell);
												tempInventoryCell.transform.SetParent (tempInventoryRow.transform);
												tempInventoryCell.name = "inventorySlot_" + globs.inventorySlots [i, 2];
												tempInventoryCell.tag = "inventorySlot";
												//===== events
												Button tempButton = tempInventoryCell.GetComponentInChildren<Button> ();
												if (tempButton) {
														// The loop variable is copied so each listener
														// captures its own row index rather than the last
														// value of i.
														int tempCounter = i;
														tempButton.onClick.AddListener (() => {
																screens.show ("slotEdit", globs.directoryIndexCurrent, tempCounter, string.Empty);
														});
												}
												Image[] tempImages = tempInventoryCell.GetComponentsInChildren<Image> ();
												// The cell prefab's Image children are used by
												// position: index 1 holds the amount text, 2 the
												// item sprite and 3 the label text, so the prefab's
												// child order must stay the same.
												if (tempImages.Length > 3) {
														Text t1 = tempImages [1].GetComponentInChildren<Text> ();
														if (t1) {
																t1.text = globs.inventorySlots [i, 0].ToString ();
														}
														//item block ID
														if (globs.inventorySlots [i, 4] < 1) {
																globs.inventorySlots [i, 4] = 0;
														}
														// The sprite is looked up as "id-damage" first, then
														// falls back to "id-0". For example, ID 35 with
														// damage 3 tries textures/35-3 and then
														// textures/35-0.
														Sprite tempSprite = Resources.Load<Sprite> ("textures/" + globs.inventorySlots [i, 3] + "-" + globs.inventorySlots [i, 1]);
														if (tempSprite) {
																tempImages [2].sprite = tempSprite;
														} else {
																tempSprite = Resources.Load<Sprite> ("textures/" + globs.inventorySlots [i, 3] + "-0");
																tempImages [2].sprite = tempSprite;
														}
														Text t3 = tempImages [3].GetComponentInChildren<Text> ();
														if (t3) {
																t3.text = "Block ID: " + globs.inventorySlots [i, 3].ToString () + "-" + globs.inventorySlots [i, 1].ToString () + "\nSlot: " + globs.inventorySlots [i, 2].ToString ();
														}
												}
										}
						}
				}
		}



		
		
		//--------------------------------------------------------------------
		public static void inventoryAdd() {
				GameObject tempInventoryList = GameObject.Find ("04_01_01_02_01_01_01_content");
				if (tempInventoryList) {
						// The newest row is found by name using the counter minus one; if no row
						// with that name exists, a fresh row is created and the counter advances.
						GameObject tempInventoryRow = GameObject.Find ("inventoryRow_" + (globs.inventoryRowCounter - 1));
						if (!tempInventoryRow) {
								tempInventoryRow = GameObject.Instantiate (prefabInventoryRow);
								tempInventoryRow.transform.SetParent (tempInventoryList.transform);
								tempInventoryRow.name = "inventoryRow_" + globs.inventoryRowCounter;
								globs.inventoryRowCounter++;
						}
						
						Button[] tempHolder = tempInventoryRow.GetComponentsInChildren<Button> ();
						Debug.Log ("------------------------------------------------------------------------------------------------==>tempHolder.Length==>" + tempHolder.Length);
						// The row counts as full when its Buttons number at least the column
						// count; the new cell then goes into a new row.
						if (tempHolder.Length >= globs.inventoryListColumnNumber) {
								tempInventoryRow = GameObject.Instantiate (prefabInventoryRow);
								tempInventoryRow.transform.SetParent (tempInventoryList.transform);
								tempInventoryRow.name = "inventoryRow_" + globs.inventoryRowCounter;
								globs.inventoryRowCounter++;
						}
						
						GameObject tempInventoryCell = null;
						tempInventoryCell = GameObject.Instantiate (prefabInventoryCell);
						tempInventoryCell.transform.SetParent (tempInventoryRow.transform);
						tempInventoryCell.name = "inventorySlot_" + (globs.inventorySlots.GetLength (0));
						globs.inventoryCounter = globs.inventorySlots.GetLength (0);

						tempInventoryCell.tag = "inventorySlot";
						Button tempButton = tempInventoryCell.GetComponentInChildren<Button> ();
						if (tempButton) {
								// The captured index is the array length before growth, which is
								// the index the new row will have after the copy below.
								int tempCounter = globs.inventoryCounter;
								tempButton.onClick.AddListener (() => {
										screens.show ("slotEdit", globs.directoryIndexCurrent, tempCounter, string.Empty);
								});
						}
						
						//--- add inventory item to array list ----
						int[,] tempArr = new int[globs.inventorySlots.GetLength (0) + 1, globs.inventorySlots.GetLength (1)];


						for (int i = 0; i < globs.inventorySlots.GetLength (0); i++) {//count
								for (int j = 0; j < globs.inventorySlots.GetLength (1); j++) {//type
										tempArr [i, j] = globs.inventorySlots [i, j];
								}
						}
						// The new row starts with amount 64, damage 0, item ID 46 and extra 0. Its
						// slot column holds the new row count, so with 10 existing rows it gets
						// 11.
						tempArr [tempArr.GetLength (0) - 1, 0] = 64;
						tempArr [tempArr.GetLength (0) - 1, 1] = 0;
						tempArr [tempArr.GetLength (0) - 1, 2] = tempArr.GetLength (0);
						globs.slotIndex = tempArr.GetLength (0);
						globs.inventoryCounter = tempArr.GetLength (0);
						tempArr [tempArr.GetLength (0) - 1, 3] = 46;
						tempArr [tempArr.GetLength (0) - 1, 4] = 0;//additional info 

						// The grown array is copied a second time into a freshly allocated globs
						// array rather than assigning tempArr directly; the result has the same
						// contents.
						globs.inventorySlots = new int[tempArr.GetLength (0), tempArr.GetLength (1)];
						for (int i = 0; i < tempArr.GetLength (0); i++) {//count
								for (int j = 0; j < tempArr.GetLength (1); j++) {//type
										globs.inventorySlots [i, j] = tempArr [i, j];
								}
						}

						//---show edit new slot ---
						screens.show ("slotEdit", globs.directoryIndexCurrent, globs.inventorySlots.GetLength (0) - 1, string.Empty);
				}
		}

		//---------------------------------------------
		public static int[,] inventoryDeleteArrItem(int[,] inventorySlots, int index) {
				int[,] tempSlots = null;
				int tempITerator;
				int tempJIterator;

				int tempMax = inventorySlots.GetLength (0) - 1;
				int tempMaxC = inventorySlots.GetLength (1);

				for (tempITerator = index; tempITerator < tempMax; tempITerator++) {//count
						for (tempJIterator = 0; tempJIterator < tempMaxC; tempJIterator++) {//type
								inventorySlots [tempITerator, tempJIterator] = inventorySlots [tempITerator + 1, tempJIterator];
						}
				}
				tempSlots = new int[tempMax, tempMaxC];
				for (tempITerator = 0; tempITerator < tempMax; tempITerator++) {//count
						for (tempJIterator = 0; tempJIterator < tempMaxC; tempJIterator++) {//type
								tempSlots [tempITerator, tempJIterator] = inventorySlots [tempITerator, tempJIterator];
						}
				}
				return tempSlots;

		}

			
		//-----------------------------------------
		public static void inventoryDeleteSlots() {
				// Unity's Destroy takes effect at the end of the frame, so these objects can still
				// be found by tag until then.
				GameObject[] tags = GameObject.FindGameObjectsWithTag ("inventorySlot");
				foreach (GameObject del in tags) {
						Destroy (del);
				}

				tags = GameObject.FindGameObjectsWithTag ("inventoryRow");
				foreach (GameObject del in tags) {
						Destroy (del);
				}
		}
			//=========================================================================
		public static void inventoryUpdate() {
				// A slotIndex of -1 means no slot is being edited, so nothing is read or saved.
				if (globs.slotIndex == -1) {
						return;
				}
				InputField i1 = GameObject.Find ("06_01_01_02_02_inputItemID").GetComponentInChildren<InputField> ();
				if (i1) {
						// TryParse writes straight into the array cell, and a parse failure leaves
						// 0 there.
						if (!Int32.TryParse (i1.text, out globs.inventorySlots [globs.slotIndex, 3])) {
								globs.inventorySlots [globs.slotIndex, 3] = 0;
						}
				}
				InputField i2 = GameObject.Find ("06_01_01_02_05_inputItemDamage").GetComponentInChildren<InputField> ();
				if (i2) {
						if (!Int32.TryParse (i2.text, out globs.inventorySlots [globs.slotIndex, 1])) {
								globs.inventorySlots [globs.slotIndex, 1] = 0;
						}
				}
				//===iap===
				if (!IAPcheck (globs.inventorySlots [globs.slotIndex, 3].ToString (), globs.inventorySlots [globs.slotIndex, 1].ToString ())) {
						globs.dialogsTodo = "iap";
						dialogs.show ("In order to use latest block IDs please upgrade to PRO version!", "In order to use latest block IDs please upgrade to PRO version!", "       Cancel       ", " Unlock all block IDs ");

						return;
				}
				
				InputField i3 = GameObject.Find ("06_01_01_02_07_inputAmount").GetComponentInChildren<InputField> ();
				if (i3) {
						if (!Int32.TryParse (i3.text, out globs.inventorySlots [globs.slotIndex, 0])) {
								globs.inventorySlots [globs.slotIndex, 0] = 0;
						}
				}
				// The inventory screen and the closing dialog are shown only after the database
				// write succeeds.
				if (!inventorySave ()) {
						return;
				}
				screens.show ("inventory", -1, -1, string.Empty);
				dialogs.show ("Inventory saved", "Inventory saved", string.Empty, "Okay");
		}


		/// <summary>
		/// Returns false only when the flag is off and the pair is listed. blocksIAP_01 entries are
		/// matched against "id-damage", and an entry without a dash gets "-0" added, so entry "5"
		/// matches only ID 5 with damage 0. blocksIAP_tekler entries are matched against the ID
		/// alone, which blocks every damage value of that ID.
		/// </summary>
		public static bool IAPcheck(String blockID, String blockID_02){
				if (globs.isIAP) { return true; }
				int tempMax;
				int i;
				tempMax = BlockIds.blocksIAP_01.GetLength (0);
				string temp01 = string.Empty;
				for (i = 0; i < tempMax; i++) {
						temp01 = BlockIds.blocksIAP_01 [i, 0];
						if (!temp01.Contains ("-")) {
								temp01 += "-0";
						}
						if (temp01 == blockID+"-"+blockID_02) {
								return false;
						}
				}

				tempMax = BlockIds.blocksIAP_tekler.GetLength (0);
				for (i = 0; i < tempMax; i++) {
						temp01 = BlockIds.blocksIAP_tekler [i, 0];
						if (temp01 == blockID) {
								return false;
						}
					}
				return true;
		}

		public static bool inventorySave(){
				// The output keeps the record's bytes before posInventoryStart and from
				// posInventoryEnds to the end, replacing the bytes between with a rebuilt list.
				int inventoryBytesLen = globs.posInventoryStart + (globs.local_player.Length - globs.posInventoryEnds);
				
				byte[] inventoryListTag = new byte[] { 9, 9, 0, 73, 110, 118, 101, 110, 116, 111, 114, 121 };
				
				inventoryBytesLen += inventoryListTag.Length;
				int len = globs.inventorySlots.GetLength (0);
				// The row count is split into base-256 digits: r1 is the top byte, then r3, r4 and
				// r5 the lowest. They are written lowest first after the byte 10, so 300 rows give
				// 10, 44, 1, 0, 0.
				int r1 = len / (int)Mathf.Pow (256, 3);
				int r2 = len - (r1 * (int)Mathf.Pow (256, 3));
				int r3 = r2 / (int)Mathf.Pow (256, 2);
				r2 = r2 - (r3 * (int)Mathf.Pow (256, 2));
				int r4 = r2 / 256;
				r2 = r2 - (r4 * 256);
				int r5 = r2;
				byte[] inventoryListCount = new byte[] { 10, (byte)r5, (byte)r4, (byte)r3, (byte)r1 };
				inventoryBytesLen += inventoryListCount.Length;

				int qty = globs.inventorySlots.GetLength (0);
				// Each slot takes 36 bytes. The amount field takes 9 (type, two-byte name length,
				// five name bytes, one value byte), damage 11 (two value bytes) and slot 8. The id
				// field takes 7, plus 1 end byte.
				inventoryBytesLen += (qty * 9);
				inventoryBytesLen += (qty * 11);
				inventoryBytesLen += (qty * 8);
				inventoryBytesLen += (qty * 7);
				inventoryBytesLen += (qty * 1);
				byte[] inventoryBytes = new byte[inventoryBytesLen];
				int position, g2, g3;
				position = 0;
				for (g2 = 0; g2 < globs.posInventoryStart; g2++) {
					inventoryBytes [position] = globs.local_player [g2];
					position++;
				}
				
				for (g2 = 0; g2 < inventoryListTag.Length; g2++) {
					inventoryBytes [position] = inventoryListTag [g2];
					position++;
				}
				for (g2 = 0; g2 < inventoryListCount.Length; g2++) {
					inventoryBytes [position] = inventoryListCount [g2];
					position++;
				}
				for (g2 = 0; g2 < globs.inventorySlots.GetLength (0); g2++) {
					inventoryBytes [position] = 1; position++;	//type

					// Name lengths are written as two bytes with the low byte first, so 5 becomes
					// 5, 0.
					inventoryBytes [position] = 5; position++;	//name_len
					inventoryBytes [position] = 0; position++;
					inventoryBytes [position] = (byte)'C'; position++;
					inventoryBytes [position] = (byte)'o'; position++;
					inventoryBytes [position] = (byte)'u'; position++;
					inventoryBytes [position] = (byte)'n'; position++;
					inventoryBytes [position] = (byte)'t'; position++;
					// Values are cast to a single byte, so only the low 8 bits of the amount, the
					// slot and the item ID are kept.
					inventoryBytes [position] = (byte)globs.inventorySlots [g2, 0]; position++;
					inventoryBytes [position] = 2; position++;	//type
					inventoryBytes [position] = 6; position++;	//name_len
					inventoryBytes [position] = 0; position++;
					inventoryBytes [position] = (byte)'D'; position++;
					inventoryBytes [position] = (byte)'a'; position++;
					inventoryBytes [position] = (byte)'m'; position++;
					inventoryBytes [position] = (byte)'a'; position++;
					inventoryBytes [position] = (byte)'g'; position++;
					inventoryBytes [position] = (byte)'e'; position++;
					// Damage is written as two bytes, low then high, so damage 300 is stored as
					// 44, 1.
					inventoryBytes [position] = (byte)(globs.inventorySlots [g2, 1] % 256); position++;
					inventoryBytes [position] = (byte)(globs.inventorySlots [g2, 1] / 256); position++;
					inventoryBytes [position] = 1; position++;	//type
					inventoryBytes [position] = 4; position++;	//name_len
					inventoryBytes [position] = 0; position++;
					inventoryBytes [position] = (byte)'S'; position++;
					inventoryBytes [position] = (byte)'l'; position++;
					inventoryBytes [position] = (byte)'o'; position++;
					inventoryBytes [position] = (byte)'t'; position++;
					inventoryBytes [position] = (byte)(globs.inventorySlots [g2, 2]); position++;
					inventoryBytes [position] = 2; position++;	//type
					inventoryBytes [position] = 2; position++;	//name_len
					inventoryBytes [position] = 0; position++;
					inventoryBytes [position] = (byte)'i'; position++;
					inventoryBytes [position] = (byte)'d'; position++;
					// The id field stores column 3 and then column 4 as its two value bytes.
					inventoryBytes [position] = (byte)(globs.inventorySlots [g2, 3]); position++;
					inventoryBytes [position] = (byte)(globs.inventorySlots [g2, 4]); position++;

					inventoryBytes [position] = 0; position++;
				}
				// The bytes copied after the new list come from the original record; the array was
				// sized from this same tail length, so the writes end exactly at the array's end.
				for (g3 = globs.posInventoryEnds; g3 < globs.local_player.Length; g3++) {
					inventoryBytes [position] = globs.local_player [g3];
					position++;
				}
				if (wrapperC.leveldbWrite (globs.directoriesWorlds [globs.directoryIndexCurrent] + "db/", "~local_player", inventoryBytes)) {
						dialogs.show ("Inventory Saved:", "Inventory saved successfully.", "Cancel", "Okay");
						return true;
				} else {
						dialogs.show ("ERROR: Inventory Not Saved:", "Inventory can't be saved. Please double check that your world is not open in MCPE currently!", "Cancel", "Okay");
				}
				return false;
		}
				

	public static string blockSearchList(string blockSearch=""){
		// Stopping all coroutines halts any search fill still running, so two fills never add
		// cells to the list together.
		instanceOps.StopAllCoroutines ();
		GameObject tempBockSeachList = GameObject.Find ("07_01_01_02_02_imageRow_02_block_list");
		if (tempBockSeachList) {
			int i;
			GameObject[] tags;
			tags = GameObject.FindGameObjectsWithTag ("blockSearchItem");
			int tempMax = tags.Length;
			
			if (tags.Length > 0) {
				for (i = 0; i < tempMax; i++) {
					// The old items are removed only at the end of the frame, so they may still
					// show briefly beside the first new cells.
					Destroy (tags [i]);
				}
			}
		}
		instanceOps.StartCoroutine (instanceOps.coroutineBlockSearchList (blockSearch));				
		// The return value is always an empty string; the list itself fills later over several
		// frames.
		return string.Empty;
	}

	/// <summary>
	/// Lists every block whose name in column 1 contains the search text, ignoring case; an empty
	/// search lists all blocks. Each matching block adds one cell, then the loop waits a short
	/// time, so cells appear over several frames rather than in one long frame.
	/// </summary>
	IEnumerator coroutineBlockSearchList(string blockSearch = ""){
		int tempMaxI;
		int tempI;
		string blockSelected = string.Empty;
		
		GameObject tempBockSeachList = GameObject.Find ("07_01_01_02_02_imageRow_02_block_list");
		if (tempBockSeachList) {
					tempMaxI = BlockIds.blocks.GetLength (0);
					
					for (tempI = 0; tempI < tempMaxI; tempI++) {
						if (blockSearch != string.Empty) {
							bool tempFound = (BlockIds.blocks [tempI, 1].IndexOf (blockSearch, StringComparison.OrdinalIgnoreCase) >= 0);
							if (!tempFound) {
								continue;
							}
						}
						GameObject tempBlockSearch = null;
						tempBlockSearch = GameObject.Instantiate (prefabBlockSearchCell);
						tempBlockSearch.transform.SetParent (tempBockSeachList.transform);
						tempBlockSearch.name = "blockSearchItem_" + tempI;
						tempBlockSearch.tag = "blockSearchItem";
						//--- events
						Button tempButtonInventoryCell = tempBlockSearch.GetComponentInChildren<Button> ();
						if (tempButtonInventoryCell) {
							// The block ID string is copied per cell, so each button opens the
							// edit screen with the current slotIndex and its own block ID.
							string tempBlockID = BlockIds.blocks [tempI, 0];
							tempButtonInventoryCell.onClick.AddListener (() => {
								screens.show ("slotEdit", globs.directoryIndexCurrent, globs.slotIndex, tempBlockID);
							});
						}
						Image[] tempImages = tempBlockSearch.GetComponentsInChildren<Image> ();
						if (tempImages.Length > 2) {
							//item block ID
							Sprite tempSprite = Resources.Load<Sprite> ("textures/" + BlockIds.blocks [tempI, 0]);
							if (tempSprite) {
								tempImages [2].sprite = tempSprite;
							} else {
								tempSprite = Resources.Load<Sprite> ("textures/" + BlockIds.blocks [tempI, 0] + "-0");
								tempImages [2].sprite = tempSprite;
							}
							
							
							// Text is read from the first Image child here, while this prefab's
							// sprite goes to the third.
							Text tempText = tempImages [0].GetComponentInChildren<Text> ();
							if (tempText) {
								tempText.text = BlockIds.blocks [tempI, 1] + "  (" + BlockIds.blocks [tempI, 0] + ")";
							}
						}
						yield return new WaitForSeconds (0.001f);
					}
		}
		yield return null;
	}
			

		public static void iapCheckPlayerPrefs(){
				string temp = PlayerPrefs.GetString("location");
				double result = 0;
				if(string.Empty != temp){
						result = Convert.ToDouble(temp);
				}
				string udi = SystemInfo.deviceUniqueIdentifier;
				// Adds the character codes of the first seven characters of the device identifier,
				// then applies the fixed scale and offset. A device identifier shorter than seven
				// characters throws here.
				double location = (Convert.ToInt32(udi[0]) +
						Convert.ToInt32(udi[1]) +
						Convert.ToInt32(udi[2]) +
						Convert.ToInt32(udi[3]) +
						Convert.ToInt32(udi[4]) +
						Convert.ToInt32(udi[5]) +
						Convert.ToInt32(udi[6]))/983f+977f;
				// The flag is set only when the stored value equals the computed one within 1e-8;
				// any other value, including a missing key, clears it.
				if (Math.Abs(result - location) < 0.00000001) {
						globs.isIAP = true;   
				} else {
						globs.isIAP = false;   
				}
		}
		public static void iapSetPlayerPrefs(){
				
				globs.isIAP = true;   
				string udi = SystemInfo.deviceUniqueIdentifier;
				// This formula must stay identical to the one in iapCheckPlayerPrefs, because the
				// check compares the stored text against a fresh computation.
				double location = (Convert.ToInt32(udi[0]) +
						Convert.ToInt32(udi[1]) +
						Convert.ToInt32(udi[2]) +
						Convert.ToInt32(udi[3]) +
						Convert.ToInt32(udi[4]) +
						Convert.ToInt32(udi[5]) +
						Convert.ToInt32(udi[6]))/983f+977f;
				
				// The value is stored as text under the current culture's number format and parsed
				// back with the same conversion on the next check.
				string loc = System.Convert.ToString(location);
				PlayerPrefs.SetString("location", loc);
		}

}
