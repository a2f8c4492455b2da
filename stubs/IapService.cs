// The billing stand-in, not a store: no purchase can be made here, so a purchase always answers unpaid.
// answerPaidForTest is set only by a test's own call; nothing in the app or the player sets it.
public static class IapService {
	public static bool answerPaidForTest = false;

	public static void _buyNonConsumable () {
		if (answerPaidForTest) {
			MainScreenController.iapSuccess ();
		} else {
			MainScreenController.iapFailed ();
		}
	}
}
