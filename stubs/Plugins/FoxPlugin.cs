// Stands in for the F.O.X ad-tracking plug-in (conversion, LTV and purchase events): nothing is
// sent anywhere; each event is written to the log with the parameters added for it.
using System.Collections.Generic;
using UnityEngine;

public static class FoxPlugin
{
	private static readonly List<string> s_Parameters = new List<string>();

	public static void sendConversion(string url)
	{
		Debug.Log("FOX conversion " + url);
	}

	/// <summary>
	/// The parameter goes with the next sendLtv.
	/// </summary>
	public static void addParameter(string name, string value)
	{
		s_Parameters.Add(name + "=" + value);
	}

	public static void sendLtv(int eventId, string uid = null)
	{
		Debug.Log("FOX ltv " + eventId + " " + uid + " " + string.Join("&", s_Parameters));
		s_Parameters.Clear();
	}

	public static void sendEventPurchase(string eventName, string action, string label, string orderId, string sku, string itemName, double price, int quantity, string currency)
	{
		Debug.Log("FOX " + eventName + " " + itemName + " " + quantity + " x " + price + " " + currency);
	}
}
