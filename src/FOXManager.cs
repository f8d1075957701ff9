/*
 * Forwards app events to FoxPlugin: a conversion on Init, a payment with currency and price, and a
 * tutorial clear event.
 */
using UnityEngine;

public class FOXManager : Singleton<FOXManager> 
{
	private const int EVENT_CLEAR_TUTORIAL = 7874;
	private const int EVENT_PAYMENT = 7875;

	public void Init()
	{
		FoxPlugin.sendConversion( DRATADEXHub2Plugin.DRATADEXHub.APP_ID + "://" );
	}

	public void SendPayment(string itemName, string currencyCode, double price)
	{
		FoxPlugin.addParameter("_currency", currencyCode);
		FoxPlugin.addParameter("_price", price.ToString());
		// The payment LTV event carries the DID from DRATADEXHubManager, and the purchase event
		// sends quantity 1.
		FoxPlugin.sendLtv(EVENT_PAYMENT, GetUID());
		FoxPlugin.sendEventPurchase("purchase", null, null, null, null, itemName, price, 1, currencyCode);
	}

	public void SendEventClearTutorial()
	{
		FoxPlugin.sendLtv(EVENT_CLEAR_TUTORIAL);
	}

	private string GetUID()
	{
		return DRATADEXHubManager.Instance.DID;
	}
}
