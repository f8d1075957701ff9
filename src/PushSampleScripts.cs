/*
 * Test screen for the push plugin. Start creates the plugin, sets logging, an app id, sender ids
 * and the test server, logs the version and starts it, and OnGUI draws buttons that each exercise
 * plugin calls. Push arrivals reach the logging PushCallback only after its register button is
 * pressed, because the plugin keeps that handler in its own field and forwards each parsed message
 * to it.
 */
using UnityEngine;


public class PushSampleScripts : MonoBehaviour {
	private DRATADEXPushPlugin pushPlugin;

	private class PushCallback : DRATADEXPushCallback {

		#region DRATADEXPushCallback implementation

		public void onReceivedGCMPush (int pushID, int remainPushCallback)
		{
			Debug.Log("onReceivedGCMPush pushID : " + pushID + ", remainPushCallback : " + remainPushCallback);
		}
		
		public void onReceivedLocalPush (int pushID, int remainPushCallback)  
		{
			Debug.Log("onReceivedLocalPush pushID : " + pushID + ", remainPushCallback : " + remainPushCallback);
		}
		#endregion
	}

	private PushCallback pushCallback;

	private static int screenW = (Screen.width > Screen.height) ? Screen.width : Screen.height;
	private static int screenH = (Screen.height > Screen.width) ? Screen.height : Screen.width;
	
	private static int 	btnWidth 		= 150;
	private static int 	btnHeight 		= 50;
	
	/// <summary>
	/// The buttons are centred horizontally: with a 1920-pixel longer side, btnX = 960 - 75 = 885.
	/// </summary>
	private int 		btnX 			= screenW/2 - btnWidth/2;
	private int 		btnY 			= screenH/6 - btnHeight;

	private const int btnNum = 6;

	/// <summary>
	/// This is the value sent by the next press of the local-push-on-running button; it flips after
	/// each send.
	/// </summary>
	private bool testOperationOnRunningFlag = true;

	private int computePosY(int i)
	{
		return btnY + (btnHeight) * i;    
	}
	
	void Start ()
	{
		pushCallback = new PushCallback();

		pushPlugin = gameObject.AddComponent<DRATADEXPushPlugin> ();
		pushPlugin.createPlugin ();

		pushPlugin.setLogged(true);
		pushPlugin.setAppIdForIdentity("YOUR_APP_ID");
		pushPlugin.setUseThirdPartyPush(false);
		
		string[] ids = {"YOUR_SENDER_ID_1", "YOUR_SENDER_ID_2"};
		pushPlugin.setExtendsSenderIDs( ids );
		pushPlugin.setUseTestServer(true);

		Debug.Log (pushPlugin.getVersion ());

		pushPlugin.start ();

	}

	void OnGUI() {
		// Eleven buttons share this counter, so the last one, Exit, lands at btnY + 500.
		int i = 0;

		if(GUI.Button(new Rect(btnX, computePosY(i++), btnWidth, btnHeight), "registerLocalpush")) { 
			Debug.Log("registerLocalpush");
			// Uses the nine-argument overload: push id 1, empty icon and sound, firing after 5
			// seconds; the unregister button below cancels it by the same id 1.
			pushPlugin.registerLocalpush(1, "I'mTitle", "thisis MSG", "that's Ticker", "bar,popup", "", "", "app", 5 );
		}
		if(GUI.Button(new Rect(btnX, computePosY(i++), btnWidth, btnHeight), "unRegisterLocalpush")) { 
			Debug.Log("unRegisterLocalpush");
			pushPlugin.unRegisterLocalpush(1);
		}
		if(GUI.Button(new Rect(btnX, computePosY(i++), btnWidth, btnHeight), "registerUnityCallbackHandler")) { 
			Debug.Log("registerUnityCallbackHandler");
			// Stores pushCallback in the plugin, which then forwards parsed GCM and local push
			// messages to it.
			pushPlugin.registerUnityCallbackHandler (pushCallback);
		}
		if(GUI.Button(new Rect(btnX, computePosY(i++), btnWidth, btnHeight), "unRegisterUnityCallbackHandler")) { 
			Debug.Log("unRegisterUnityCallbackHandler");
			pushPlugin.unRegisterUnityCallbackHandler ();
		}

		if(GUI.Button(new Rect(btnX, computePosY(i++), btnWidth, btnHeight), "setOperationLocalPushOnRunning")) { 
			Debug.Log("setOperationLocalPushOnRunning");
			Debug.Log("testOperationOnRunningFlag : " + testOperationOnRunningFlag);
			// The current flag is sent before it is flipped, so the first press sends true and the
			// second false; the getters then log what the library reports.
			pushPlugin.setOperationLocalPushOnRunning(testOperationOnRunningFlag);
			testOperationOnRunningFlag = !testOperationOnRunningFlag;

			Debug.Log("getOperationLocalPushOnRunning : " + pushPlugin.getOperationLocalPushOnRunning());
			Debug.Log("getOperationGCMPushOnRunning : " + pushPlugin.getOperationGCMPushOnRunning() );
		}

		if(GUI.Button(new Rect(btnX, computePosY(i++), btnWidth, btnHeight), "Notice ON")) {
			// setAgree always takes both values, so each of these four buttons reads the other one
			// back from the plugin to keep it unchanged.
			pushPlugin.setAgree(DRATADEXPushPlugin.Push_TRUE, pushPlugin.getAgreeNight () );
		}
		if(GUI.Button(new Rect(btnX, computePosY(i++), btnWidth, btnHeight), "Notice OFF")) {
			pushPlugin.setAgree(DRATADEXPushPlugin.Push_FALSE, pushPlugin.getAgreeNight () );
		}
		if(GUI.Button(new Rect(btnX, computePosY(i++), btnWidth, btnHeight), "Night ON")) {
			pushPlugin.setAgree(pushPlugin.getAgreeNotice (), DRATADEXPushPlugin.Push_TRUE);
		}
		if(GUI.Button(new Rect(btnX, computePosY(i++), btnWidth, btnHeight), "Night OFF")) {
			pushPlugin.setAgree(pushPlugin.getAgreeNotice (), DRATADEXPushPlugin.Push_FALSE);
		}
		if(GUI.Button(new Rect(btnX, computePosY(i++), btnWidth, btnHeight), "GetAgree")) {
			Debug.Log ("GET AGREE NIGHT: " + pushPlugin.getAgreeNight ());
			Debug.Log ("GET AGREE NOTICE: " + pushPlugin.getAgreeNotice ());
		}


		if(GUI.Button(new Rect(btnX, computePosY(i++), btnWidth, btnHeight), "Exit"))
		{
			Debug.Log("Exit");
			pushPlugin.destroy ();
			Application.Quit ();
		}
       }
}
