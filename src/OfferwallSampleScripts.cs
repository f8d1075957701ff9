/*
 * Test screen for the offerwall plugin. Start creates the plugin with logging on and logs its
 * version, and OnGUI draws a column of buttons that mostly call one plugin method each and log the
 * button's name. Nothing initialises the plugin until one of the four initialize buttons is
 * pressed. Both callback classes only write what they receive to the log, and application pause
 * and resume go straight to the plugin.
 */
using UnityEngine;

public class OfferwallSampleScripts : MonoBehaviour {

	private DRATADEXOfferwallPlugin offerwallPlugin;
	
	private class OfferwallCallback : DRATADEXOfferwallCallback {
		#region DRATADEXOfferwallCallback implementation
		public void onOfferwallCallback (int result)
		{
			// Each recognised code is logged with its label; any other value is logged as an
			// error.
			switch(result)
			{
				case -11 :
					Debug.Log("onOfferwallCallback result : OFFERWALL_OPEN " + result);
					break;
				case -12 :
					Debug.Log("onOfferwallCallback result : OFFERWALL_CLOSE " + result);
					break;
				case -14 :
					Debug.Log("onOfferwallCallback result : OFFERWALL_ACTIVATION" + result);
					break;
				case -15 :
					Debug.Log("onOfferwallCallback result : OFFERWALL_DEACTIVATION" + result);
					break;
				default :
					Debug.Log("onOfferwallCallback result : error " + result);
					break;
			}
		}
		#endregion
	}
	
	private class OfferwallRewardCallback : DRATADEXOfferwallRewardCallback {
		#region DRATADEXOfferwallRewardCallback implementation
		public void onOfferwallRewardCallback (int error, string errorMessage, int result, string eventID, string assetCode, int assetAmount)
		{
			// Only result is switched on; codes 1 to 4 get a label and anything else is logged as
			// not defined.
			switch(result)
			{
				case 4 :
					Debug.Log("onOfferwallRewardCallback result : OFFERWALL_REWARD_SUCCESS");
					break;
				case 2 :
					Debug.Log("onOfferwallRewardCallback result : OFFERWALL_REWARD_FINISH");
					break;
				case 3 :
					Debug.Log("onOfferwallRewardCallback result : OFFERWALL_REWARD_IN_PROGRESS");
					break;
				case 1 :
					Debug.Log("onOfferwallRewardCallback result : OFFERWALL_REWARD_CANCEL");
					break;
				default :
					Debug.Log("onOfferwallRewardCallback result : Not defined state");
					break;
			}
			
			// All six arguments are logged whatever result was, so error details show even for
			// labelled codes.
			Debug.Log("\n error: " + error + "\n errorMessage: " + errorMessage + "\n result: " + result + "\n eventID: " + eventID + "\n assetCode: " + assetCode + "\n assetAmount: " + assetAmount);
			
		}

		#endregion
	}
	
	private OfferwallCallback offerwallCallback;
	private OfferwallRewardCallback offerwallRewardCallback;
	
	/// <summary>
	/// Static initialisers run once, so the layout uses the screen size read when the class is
	/// first used and does not follow later rotation or resizing.
	/// </summary>
	private static int screenW = (Screen.width > Screen.height) ? Screen.width : Screen.height;
	private static int screenH = (Screen.height > Screen.width) ? Screen.height : Screen.width;

	private static int btnWidth = 200;
	private static int btnHeight = 50;
	/// <summary>
	/// The left edge sits one button width left of centre; with a 1920-pixel longer side that is
	/// 960 - 200 = 760.
	/// </summary>
	private int btnX = screenW/2 - btnWidth;
	private int btnY = screenH/5 - btnHeight;

	private const int btnNum = 5;
	
	/// <summary>
	/// Buttons stack downward without gaps: i = 5 gives btnY + 250.
	/// </summary>
	private int computePosY(int i)
	{
		return btnY + (btnHeight) * i;    
	}
	
	void Start () 
	{
		offerwallCallback = new OfferwallCallback();
		offerwallRewardCallback = new OfferwallRewardCallback();
		offerwallPlugin = gameObject.AddComponent<DRATADEXOfferwallPlugin>();
		offerwallPlugin.createPlugin();
		offerwallPlugin.setLogged(true);
		Debug.Log( offerwallPlugin.getVersion() );
	}
	
	void OnApplicationPause(bool isPause)
	{
		if(isPause) 
		{
			offerwallPlugin.onActivityPaused();
		} else 
		{
			offerwallPlugin.onActivityResumed();
		}
	}
	
	void OnGUI()
	{
		int i = 0;
		// i++ hands out 0, 1, 2 and so on in button order, so adding or removing a button shifts
		// every one below it.
		if(GUI.Button(new Rect(btnX, computePosY(i++), btnWidth, btnHeight), "initialize_Live_Server"))
		{
			Debug.Log("initialize_Live_Server");
			offerwallPlugin.initialize("uid", false, offerwallCallback);
		}
		if(GUI.Button(new Rect(btnX, computePosY(i++), btnWidth, btnHeight), "initialize_Test_Server"))
		{
			Debug.Log("initialize_Test_Server");
			offerwallPlugin.initialize("uid", true, offerwallCallback);
		}
		if(GUI.Button(new Rect(btnX, computePosY(i++), btnWidth, btnHeight), "initializeEx_Live_Server"))
		{
			Debug.Log("initializeEx_Live_Server");
			offerwallPlugin.initializeEx("uid", false, offerwallCallback, offerwallRewardCallback);
		}
		if(GUI.Button(new Rect(btnX, computePosY(i++), btnWidth, btnHeight), "initializeEx_Test_Server"))
		{
			Debug.Log("initializeEx_Test_Server");
			offerwallPlugin.initializeEx("uid", true, offerwallCallback, offerwallRewardCallback);
		}
		if(GUI.Button(new Rect(btnX, computePosY(i++), btnWidth, btnHeight), "rewardFinish"))
		{
			Debug.Log("rewardFinish");
			offerwallPlugin.rewardFinish();
		}
		if(GUI.Button(new Rect(btnX, computePosY(i++), btnWidth, btnHeight), "show"))
		{
			Debug.Log("show");
			offerwallPlugin.show();
		}
		if(GUI.Button(new Rect(btnX, computePosY(i++), btnWidth, btnHeight), "showEx"))
		{
			Debug.Log("showEx");
			offerwallPlugin.showEx("server:kr");
		}
		if(GUI.Button(new Rect(btnX, computePosY(i++), btnWidth, btnHeight), "getOfferwallState"))
		{
			Debug.Log("getOfferwallState, result : " + offerwallPlugin.getOfferwallState());
		}
		if(GUI.Button(new Rect(btnX, computePosY(i++), btnWidth, btnHeight), "destroy"))
		{
			Debug.Log("destroy");
			offerwallPlugin.destroy();
		}
		if(GUI.Button(new Rect(btnX, computePosY(i++), btnWidth, btnHeight), "Exit"))
		{
			Debug.Log("Exit");
			offerwallPlugin.destroy();
			Application.Quit();
		}
	}
}
