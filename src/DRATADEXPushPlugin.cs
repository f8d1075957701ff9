using UnityEngine;

/// <summary>
/// Thin bridge to the Java Push singleton. Every call forwards by method name, so a name or
/// signature mismatch only shows at run time on the device. createPlugin must run before any other
/// member, because pushLibrary is null until then.
/// </summary>
public class DRATADEXPushPlugin : MonoBehaviour {
	#region Android Push Feature

	public	const int	GCMPush							=	1;
	public	const int	LocalPush						=	2;

	/// <summary>
	/// Push state codes: the odd values (1, 3) mean on and the even ones (0, 2) mean off. The
	/// manager writes only USER_* codes and reads DEFAULT_TRUE or USER_TRUE as on.
	/// </summary>
	public	const int	DEFAULT_FALSE				=	0;
	public	const int	DEFAULT_TRUE				=	1;
	public	const int	USER_FALSE					=	2;
	public	const int	USER_TRUE					=	3;
	/// <summary>
	/// Values that setAgree takes for notice and night.
	/// </summary>
	public	const int	Push_FALSE					=	0;
	public	const int	Push_TRUE                    =	1;

	private	DRATADEXPushCallback pushCB;
	
	private	AndroidJavaObject	currentActivity;
	private AndroidJavaObject	pushLibrary;
	
	public void createPlugin() {
		// UnityPlayer.currentActivity is the running Android activity; the Java library is bound
		// to it through getInstance.
		AndroidJavaClass android = new AndroidJavaClass ("com.unity3d.player.UnityPlayer");
		currentActivity = android.GetStatic<AndroidJavaObject> ("currentActivity");

		AndroidJavaClass push = new AndroidJavaClass ("com.galrarex.module.push.Push");
		pushLibrary = push.CallStatic<AndroidJavaObject> ("getInstance", currentActivity);
	}
	
	public void start(){
		pushLibrary.Call("start");
	}
	
	public void setUseThirdPartyPush(bool isUseThirdPartyPush){
		pushLibrary.Call("setUseThirdPartyPush", isUseThirdPartyPush);
	}
	/**
	 * Because of google new policy(2012/07/31), the sender ID need to be changed.
	 * Therefore, when using the new sender ID, it should be extended to use GCM legacy.
	 */
	public bool setExtendsSenderIDs(params string[] senderIDs)
	{
		// Null or empty input returns false without reaching Java.
		if(senderIDs != null && senderIDs.Length > 0)
		{
			// The array is wrapped in an object[] so that Call's params treat it as a single
			// String[] argument instead of spreading it into separate arguments.
			object[] args = new object[]{senderIDs};
			return pushLibrary.Call<bool> ("setExtendsSenderIDs", args);
		}
		return false;
	}
	public void setUseTestServer(bool useTestServer){
		pushLibrary.Call("setUseTestServer", useTestServer);
	}
	
	public string getVersion()
	{
		return pushLibrary.Call<string> ("getVersion");
	}
	
	// Setter
	public void setPush(int push){
		pushLibrary.Call("setPush", push);
	}
	
	public void setSound(int sound){
		pushLibrary.Call("setSound", sound);
	}
	public void setVib(int vib) {
		pushLibrary.Call("setVib", vib);
	}
	
	
	// Getter
	public int getPush(){
		return pushLibrary.Call<int> ("getPush");
	}
	public int getSound(){
		return pushLibrary.Call<int> ("getSound");
	}
	public int getVib(){
		return pushLibrary.Call<int> ("getVib");
	}

	
	
	// User Notice
	public void setAgree(int notice, int night){
		pushLibrary.Call("setAgree", notice, night);
	}
	public int getAgreeNotice(){
		return pushLibrary.Call<int> ("getAgreeNotice");
	}
	public int getAgreeNight(){
		return pushLibrary.Call<int> ("getAgreeNight");
	}
	
	// Local Push
	/**
	 * @param pushID				PUSH_ID can't be over 32bit.
	 * @param title					Notification Title
	 * @param msg					Notification Message
	 * @param ticker				Call when notification fire up. can be empty or null
	 * @param type					PUSH_TYPE : "push" / "bar" / "popup" 
	 * @param icon					Notification Icon
	 * @param sound					Notification Sound
	 * @param after					After n seconds, Notification will fire.
	 */
	public void registerLocalpush(int pushID, string title, string msg, string ticker, string type, string icon, string sound, string active, long after){
		// The Java overload is picked by argument count and types. after must therefore stay a
		// long, and the order must match the Java signature.
		pushLibrary.Call("registerLocalpush", pushID, title, msg, ticker, type, icon, sound, active, after);
	}
	/**
	 * @param pushID				PUSH_ID can't be over 32bit.
	 * @param title					Notification Title
	 * @param msg					Notification Message
	 * @param ticker				Call when notification fire up. can be empty or null
	 * @param type					PUSH_TYPE : "push" / "bar" / "popup" 
	 * @param icon					Notification Icon
	 * @param sound					Notification Sound
	 * @param after					After n seconds, Notification will fire.
	 * @param broadcastAction		On Android, Notification will fire by firing broadcast.
	 * 								You must register broadcast receiver.
	 * 								if you don't want to use broadcast receiver, just empty String.
	 */
	public void registerLocalpush(int pushID, string title, string msg, string ticker, string type, string icon, string sound, string active, long after, string broadcastAction){
		pushLibrary.Call("registerLocalpush", pushID, title, msg, ticker, type, icon, sound, active, after, broadcastAction);
	}

	/**
	 * @param pushID					PUSH_ID can't be over 32bit.
	 * @param title					Notification Title
	 * @param msg					Notification Message
	 * @param bigmsg					Big Text Message
	 * @param ticker					Call when notification fire up. can be empty or null
	 * @param type					PUSH_TYPE : "push" / "bar" / "popup" 
	 * @param icon					Notification Icon
	 * @param sound					Notification Sound
	 * @param after					After n seconds, Notification will fire.
	 * @param broadcastAction			On Android, Notification will fire by firing broadcast.
	 * 								You must register broadcast receiver.
	 * 								if you don't want to use broadcast receiver, just empty String.
	 */
	public void registerLocalpush(int pushID, string title, string msg, string bigmsg, string ticker, string type, string icon, string sound, string active, long after, string broadcastAction) 
	{
		pushLibrary.Call("registerLocalpush", pushID, title, msg, bigmsg, ticker, type, icon, sound, active, after, broadcastAction);
	}
	
	/**
	 * @param pushID					PUSH_ID can't be over 32bit.
	 * @param title					Notification Title
	 * @param msg					Notification Message
	 * @param bigmsg					Big Text Message
	 * @param ticker					Call when notification fire up. can be empty or null
	 * @param type					PUSH_TYPE : "push" / "bar" / "popup" 
	 * @param icon					Notification Icon
	 * @param sound					Notification Sound
	 * @param after					After n seconds, Notification will fire.
	 * @param broadcastAction			On Android, Notification will fire by firing broadcast.
	 * 								You must register broadcast receiver.
	 * 								if you don't want to use broadcast receiver, just empty String.
	 * @param buckettype				Visible Control "0" or "1"
	 * @param bucketsize				Visible Control "0" or n
	 */
	public void registerLocalpush(int pushID, string title, string msg, string bigmsg, string ticker, string type, string icon, string sound, string active, long after, string broadcastAction, int buckettype, int bucketsize) {
		pushLibrary.Call("registerLocalpush", pushID, title, msg, bigmsg, ticker, type, icon, sound, active, after, broadcastAction, buckettype, bucketsize);
	}
	/// <summary>
	/// Overload taking all fields as one JSON string instead of separate arguments.
	/// </summary>
	public void registerLocalpush(string jsonPushData){
		pushLibrary.Call("registerLocalpush", jsonPushData);
	}
	
	public void unRegisterLocalpush(int pushID){
		pushLibrary.Call("unRegisterLocalpush", pushID);
	}
	
	public void unRegisterAllLocalpush(){
		pushLibrary.Call("unRegisterAllLocalpush");
	}
	

	/**
	 * @param pushCallback			When push is fired, pushCallback's on***Push function will be called.
	 */
	public void registerUnityCallbackHandler(DRATADEXPushCallback pushCallback){
		// Only the GameObject name crosses to Java, so Java can reach this object only by that
		// name. The C# callback is kept here and invoked from the setOnReceived handlers below.
		// Renaming the object after registering leaves Java holding the old name.
		pushCB = pushCallback;
		pushLibrary.Call("registerUnityCallbackHandler", gameObject.name);
	}
	/**
	 * UNITY NOTICE : When Unity memory reset occured, you must unRegister Unity CallbackHandler
	 * When unRegisterUnityCallbackHandler is called, you lose listener of pushLibrary. so you must register again.
	 * If you don't do this process, you will call Unity C# method twice.
	 */
	public void unRegisterUnityCallbackHandler(){
		pushLibrary.Call("unRegisterUnityCallbackHandler");
	}
	
	
	/**
	 * If setOperationOnRunning is false, Library don't show local push.
	 * If setOperationOnRunning is true, even if app is running, Library show local push.
	 */
	public void setOperationLocalPushOnRunning(bool b){
		pushLibrary.Call("setOperationLocalPushOnRunning", b);
	}
	/**
	 * If setOperationOnRunning is false, Library don't show gcm push.
	 * If setOperationOnRunning is true, even if app is running, Library show gcm push.
	 */
	public void setOperationGCMPushOnRunning(bool b){
		pushLibrary.Call("setOperationGCMPushOnRunning", b);
	}
	/**
	 * Using pushLibrary.getOperationLocalPushOnRunning, you can check state of OperationLocalPushOnRunning
	 */
	public bool getOperationLocalPushOnRunning(){
		return pushLibrary.Call<bool> ("getOperationLocalPushOnRunning");
	}
	/**
	 * Using pushLibrary.getOperationGCMPushOnRunning, you can check state of OperationGCMPushOnRunning
	 */
	public bool getOperationGCMPushOnRunning(){
		return pushLibrary.Call<bool> ("getOperationGCMPushOnRunning");
	}

	public void setLogged(bool b){
		pushLibrary.Call("setLogged", b);
	}
	public void setAppIdForIdentity(string _appid){
		pushLibrary.Call("setAppIdForIdentity", _appid);
	}
	
	public void destroy(){
		pushLibrary.Call("destroy");
	}
	

	public void setOnReceivedGCMPush(string pushGCMCallbackMsg){
		// Expects two tab-separated integers, pushid then remain; for example "7\t2" gives pushid
		// 7 and remain 2. A missing field or non-numeric text throws before the callback runs.
		// registerUnityCallbackHandler must have been called first, because pushCB is unset until
		// then.
		string[] token = pushGCMCallbackMsg.Split ('\t');
		
		int 	pushid = int.Parse (token [0]);
		int 	remain = int.Parse (token [1]);

		// callback
		pushCB.onReceivedGCMPush (pushid, remain);
		
	}
	
	public void setOnReceivedLocalPush(string pushLocalCallbackMsg){
		// Same "pushid\tremain" format and the same preconditions as the GCM handler above.
		string[] token = pushLocalCallbackMsg.Split ('\t');
		
		int 	pushid = int.Parse (token [0]);
		int 	remain = int.Parse (token [1]);
		
		// callback
		pushCB.onReceivedLocalPush (pushid, remain);
	}
	
	public string getRegistrationId() {
		return pushLibrary.Call<string> ("getRegistrationId");
		
	}

	public void setOperationOnRunning(bool b) {
		pushLibrary.Call("setOperationOnRunning", b);
	}
	#endregion
}
