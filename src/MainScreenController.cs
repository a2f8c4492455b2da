/*
 * Unity behaviour for the main screen. On Start it hands its inspector-assigned prefabs to static
 * holders, initialises globals and opens the world list. Update reapplies resolution settings when
 * the screen width changes and maps Escape to the header button. The public methods are UI
 * handlers that forward to screens.show, InventoryController, inappmsg or IapService. Block search
 * input is debounced through a coroutine, and static IAP callbacks update globs.isIAP and show a
 * result dialog.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;



public class MainScreenController : MonoBehaviour
{

		/// <summary>
		/// Starts at 0, so the first Update runs ResolutionHelper.adjust unless the screen width is
		/// 0. It is static and shared by every instance.
		/// </summary>
		public static int widthScreen = 0;
		public GameObject prefabWorldListCell;
		public GameObject prefabInventoryRow;
		public GameObject prefabInventoryCell;
		public GameObject prefabBlockSearchListItem_07;
		public GameObject prefabButtonMenuMain;
		/// <summary>
		/// Prefab handoff runs before globs.init and the first screens.show, so those calls already
		/// see the static prefab references.
		/// </summary>
		void Start()
		{
				screens.prefabWorldListCell = prefabWorldListCell;
				InventoryController.prefabInventoryRow = prefabInventoryRow;
				InventoryController.prefabInventoryCell = prefabInventoryCell;
				InventoryController.prefabBlockSearchCell = prefabBlockSearchListItem_07;

				menuMain.prefabButtonMenuMain = prefabButtonMenuMain;				
				
				globs.init();
				
				screens.show("worldList", -1, -1, string.Empty);
		}
		
		
		//-------------------------
		void Update()
		{
				// Comparing against the cached width calls adjust once per change; for example,
				// going from 1080 to 1920 wide triggers one call.
				if (widthScreen != Screen.width) {
						ResolutionHelper.adjust ();
						widthScreen = Screen.width;
				}
				// Escape acts as a click on the first rdButtonHeader object's Button. If no such
				// object or no Button exists, nothing happens.
				if (Input.GetKeyDown (KeyCode.Escape)) {
						GameObject[] tags;
						tags = GameObject.FindGameObjectsWithTag ("rdButtonHeader");
						if (tags.Length>0) {
							Button b = tags[0].GetComponentInChildren<Button>();
							if(b){
								b.onClick.Invoke ();
							}
						}
				}
		}
		
		//screens
		public void screenShow(string screenName){
				screens.show(screenName, -1, -1, string.Empty);
		}
		public void buttonInventory(){
				screens.show("inventory", -1, -1, string.Empty);
		}
		public void buttonWorld(){
				screens.show("world", -1, -1, string.Empty);
		}
		
		
		
		public void buttonAddSlot(){
				InventoryController.inventoryAdd();
		}
		public void buttonDialogsOff() {
				screens.show("dialogOff", -1, -1, string.Empty);
		}
		public void buttonMenuMainf() {
				screens.show("menuMain", -1, -1, string.Empty);
		}
		
		//--- in-app msg ---
		public void toogleInappMessageEmail() {
				// The toggle is found by name once and cached in inappmsg.toogleEmail. The email
				// input is then shown only while the toggle is on.
				if (inappmsg.toogleEmail == null) {
						inappmsg.toogleEmail = GameObject.Find ("08_01_01_02_02_toggle_email").GetComponentInChildren<Toggle> ();
						if (inappmsg.toogleEmail == null) {
								return;
						}
				}
						if (inappmsg.inputEmailObj != null) {
								if (inappmsg.toogleEmail.isOn) {
								inappmsg.inputEmailObj.SetActive (true);
								} else {
										inappmsg.inputEmailObj.SetActive (false);
								}
						}
		}


		public void buttonInventoryUpdate(){
			InventoryController.inventoryUpdate();
		}


		/// <summary>
		/// "buyMCPE" clears the pending action and opens an external store page. Every other value,
		/// including "iap", closes dialogs via "dialogOff".
		/// </summary>
		public void buttonDialogsToDo(){
			switch (globs.dialogsTodo){
			case "buyMCPE":
				globs.dialogsTodo=string.Empty;
						Application.OpenURL("https://play.google.com/store/apps/details?id=com.mojang.minecraftpe");
				break;
			case "iap":
				screens.show("dialogOff", -1, -1, string.Empty);
			break;
			default:
				screens.show("dialogOff", -1, -1, string.Empty);
				break;}
		}

		//------>>> IAP START  ------
		public static void iapSuccess(){
				// The rest runs only while globs.isIAP is false, so after a success, repeat calls
				// show no second dialog.
				InventoryController.iapCheckPlayerPrefs ();
				if (!globs.isIAP) {
						InventoryController.iapSetPlayerPrefs ();
								globs.dialogsTodo = string.Empty;
								globs.isIAP = true;
								menuMain.init ();
								dialogs.show ("IAP Successful", "All block IDs are unlocked.", "Cancel", "Okay");
					}
		}
		public static void iapFailed(){
			globs.dialogsTodo = string.Empty;
			globs.isIAP = false;
			dialogs.show ("IAP failed!", "IAP failed, please try again!", "Cancel", "Okay");
		}
		//----->>> IAP END ------
		public void inputBlockSearchedChanged(){
			// Restarting cancels the pending search, and every other coroutine on this behaviour.
			// Only the last edit within 0.07 s rebuilds the list.
			StopAllCoroutines ();
			StartCoroutine (CoroutineInputBlockSearchedChanged());
		}

		IEnumerator CoroutineInputBlockSearchedChanged(){
			yield return new WaitForSeconds(0.07f);
			GameObject[] tags; 
			tags= GameObject.FindGameObjectsWithTag ("blockSearchItem");
			int tempMax = tags.Length;
			
			// Old results are removed first; with empty search text the list stays empty.
			if (tags.Length > 0) {
				for (int i = 0; i < tempMax; i++) { 
					Destroy(tags[i]);				
				}
			}
			Text tempText = GameObject.Find("07_01_01_02_02_01_textItemID").GetComponentInChildren<Text>();
			if (tempText && tempText.text!=string.Empty) {					
				InventoryController.blockSearchList(tempText.text);
			}
			yield return 0;
		}

		public void buttonInappMsgSend(){
				InputField i1 = GameObject.Find ("08_01_01_02_02_inputItemID").GetComponentInChildren<InputField> ();
				if (i1) {
						inappmsg.sendEmail (i1.text, string.Empty); 
				}
		}

		public void buyIAP(){
			IapService._buyNonConsumable ();
		}
}
