/*
 * Forwards purchase and tutorial-complete events to same-named methods on the current Android
 * activity through Unity's Java bridge. Each call is led by the hub manager's device id.
 */
using UnityEngine;

public class MATEventManager : SingletonBehaviour<MATEventManager> 
{
	private string MAT_ADVERTISER_ID;
	private string MAT_CONVERSION_KEY;
	private string MAT_PACKAGE_NAME;
	
	void Awake() 
	{
    }
	
	/// <summary>
	/// The device id from DRATADEXHubManager identifies the user in every event.
	/// </summary>
	private string GetUID()
	{
		return DRATADEXHubManager.Instance.DID;
	}

	public void MATSendPurchaseEvent(string itemName, string pid, double price, string currencyCode, string orderId = null, string receipt = null)
	{
        // Each call looks up UnityPlayer.currentActivity afresh, which needs an Android build
        // where that class exists.
        AndroidJavaClass unityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer");

        AndroidJavaObject activity = unityPlayer.GetStatic<AndroidJavaObject>("currentActivity");

        // Arguments reach the Java method in this order: id, item name, product id, price,
        // currency code and order id. Its signature has to match.
        activity.Call("MATSendPurchaseEvent", GetUID(), itemName, pid, price, currencyCode, orderId);
    }

    public void MATSendTutorialCompleteEvent()
    {
        AndroidJavaClass unityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer");

        AndroidJavaObject activity = unityPlayer.GetStatic<AndroidJavaObject>("currentActivity");

        activity.Call("MATSendTutorialCompleteEvent", GetUID());
    }
}
