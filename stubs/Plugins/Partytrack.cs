// Stands in for the Partytrack ad-tracking plug-in (start, payment and event reports): nothing is
// sent anywhere; each report is written to the log.
using UnityEngine;

public static class Partytrack
{
	public static void start(int appId, string appKey)
	{
		Debug.Log("Partytrack start " + appId);
	}

	public static void disableAdvertisementOptimize()
	{
	}

	public static void sendPayment(string itemName, int quantity, string currency, double price)
	{
		Debug.Log("Partytrack payment " + itemName + " " + quantity + " x " + price + " " + currency);
	}

	public static void sendEvent(int eventId)
	{
		Debug.Log("Partytrack event " + eventId);
	}
}
