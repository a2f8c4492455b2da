using UnityEngine;
using UnityEngine.UI;
using System;

public static class inappmsg {
	public static Toggle toogleEmail = null;
	public static GameObject inputEmailObj = null;

	// hands the message to the mail app; the reply address goes with it while the toggle is on
	public static void sendEmail (string message, string email) {
		if (toogleEmail != null && toogleEmail.isOn && inputEmailObj != null) {
			email = inputEmailObj.GetComponentInChildren<InputField> ().text;
		}
		string tempBody = message;
		if (email != string.Empty) {
			tempBody += "\n\nReply to: " + email;
		}
		Application.OpenURL ("mailto:?subject=" + Uri.EscapeDataString ("In-app message") + "&body=" + Uri.EscapeDataString (tempBody));
	}
}
