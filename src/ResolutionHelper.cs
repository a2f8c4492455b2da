using UnityEngine;
using System;

public static class ResolutionHelper {
	// one inventory column for each 200 pixels of screen width
	public static void adjust () {
		globs.inventoryListColumnNumber = Math.Max (1, Screen.width / 200);
	}
}
