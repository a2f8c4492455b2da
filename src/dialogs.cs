/*
 * Fills and shows the dialog panel found by globs.init, over whatever screen is up, and error is
 * show with only an "Okay" button. The four Texts are matched by child order: title, message,
 * cancel label, then OK label.
 */
using UnityEngine;
using UnityEngine.UI;

public static class dialogs {
	// over the current screen; a button whose label is empty is hidden
	public static void show (string title, string message, string cancelLabel, string okLabel) {
		globs.screenDialog.SetActive (true);
		Text[] tempTexts = globs.screenDialog.GetComponentsInChildren<Text> (true);
		tempTexts [0].text = title;
		tempTexts [1].text = message;
		tempTexts [2].text = cancelLabel;
		tempTexts [2].gameObject.SetActive (cancelLabel != string.Empty);
		tempTexts [3].text = okLabel;
		tempTexts [3].gameObject.SetActive (okLabel != string.Empty);
	}

	public static void error (string message) {
		show ("Error", message, string.Empty, "Okay");
	}
}
