/*
 * Runs the guest sign-in screen with immediate-mode buttons tied to the shared HubManager. When
 * logged out, it offers Guest Create or, once a guest uid is stored, Guest Auth. When logged in,
 * it offers Acquire Uid, Guest Bind and Play Game. Each button sends a DRATADEXHub.plugin request
 * that names a callback on this GameObject, and blocks the interface only when the call returns 0.
 * Each callback parses the MiniJSON reply, updates HubManager and unblocks, except that a
 * successful bind chains user/me, whose callback loads TitleUserScene.
 */
using UnityEngine;

using System.Collections;
using System.Collections.Generic;

using DRATADEXHub2Plugin;
using MiniJSON;

public class TitleGuest : FrizzleMonoBehaviour
{

	public Rect firstButtonRect;

	public Rect secondButtonRect;

	public Rect thirdButtonRect;

	/// <summary>
	/// Set only by a reply that carries a uid; it gates the Guest Bind button.
	/// </summary>
	bool acquireUid;

	string candidateuid;

	private HubManager hubManager;

	// Use this for initialization
	void Start ()
	{
		CalculateRect(ref firstButtonRect);
		CalculateRect(ref secondButtonRect);
		CalculateRect(ref thirdButtonRect);

		acquireUid = false;
		hubManager = HubManager.Instance;
	}

	/////////////////////////////////////////////////////////////
	/// C2SHUB CALLBACK

	private void UserMeCallback(string strJSON) 
	{
		IDictionary dic = (Json.Deserialize(strJSON) as IDictionary);
		if (dic["error_code"] != null) {
			int ec  = int.Parse(dic["error_code"].ToString());
			if(ec == 0) {
				hubManager.country = dic["country"].ToString();
			}
		}
		// Loads TitleUserScene whatever the reply said; the country is recorded only when
		// error_code is 0.
		Application.LoadLevel("TitleUserScene");
	}
	private void GuestBindCallback(string strJSON)
	{
		debugWindow.PushDebugMessage("GuestBind Callback Json : " + strJSON + "\n");

		IDictionary dic = (Json.Deserialize(strJSON) as IDictionary);
		if (dic["error_code"] != null) {
			int ec  = int.Parse(dic["error_code"].ToString());
			if(ec == 0) {
				hubManager.SetStateBinded();
				hubManager.loggedin = true;
				hubManager.uid = dic["uid"].ToString();

				// The interface stays blocked on this path, and the user/me reply changes the
				// scene instead.
				DRATADEXHub.plugin.AsyncRequest("user/me", string.Empty, gameObject, "UserMeCallback");
			}
			else {
				BlockInterface(false);
			}
		}
		else {
			BlockInterface(false);
		}

		debugWindow.PushDebugMessage(hubManager.GetCurrentInformation());
	}

	private void AcquireUidCallback(string strJSON)
	{
		debugWindow.PushDebugMessage("AcquireUid Callback Json : " + strJSON + "\n");

		IDictionary dic = (Json.Deserialize(strJSON) as IDictionary);
		// A reply without a uid keeps the previous candidateuid and acquireUid.
		if (dic["uid"] != null) {
			candidateuid = dic["uid"].ToString();
			acquireUid = true;
		}

		BlockInterface(false);

		debugWindow.PushDebugMessage(hubManager.GetCurrentInformation() + "\nCANDIDATE_UID : " + candidateuid + "\n");
	}

	private void GuestCallback(string strJSON) 
	{
		debugWindow.PushDebugMessage("Guest Callback Json : " + strJSON + "\n");

		IDictionary dic = (Json.Deserialize(strJSON) as IDictionary);

		// type names the request being answered. Only guest/create returns a guest_uid to save.
		// Failed replies (which may carry no type) and other types leave loggedin unchanged.
		string type = 	(dic["type"] ?? string.Empty).ToString();
		// A missing error_code counts as success, and a present one must parse to 0.
		bool ok = dic["error_code"] == null || int.Parse(dic["error_code"].ToString()) == 0;
		if (ok && type.CompareTo("guest/create") == 0) {
			hubManager.SaveGuestuid(dic["guest_uid"].ToString());
			hubManager.loggedin = true;

		} else if (ok && type.CompareTo("guest/auth") == 0) {
			hubManager.loggedin = true;
		}

		BlockInterface(false);

		debugWindow.PushDebugMessage(hubManager.GetCurrentInformation());
	}


	/////////////////////////////////////////////////////////////
	public override void OnMyGUI() 
	{
		if (!hubManager.loggedin) {
		
			string guestuid = hubManager.GetGuestuid();
			// An empty stored guest uid offers Create; any other value offers Auth.
			if (guestuid == string.Empty) {
				if (GUI.Button(firstButtonRect, "Guest Create")) {
					if (DRATADEXHub.plugin.AsyncRequest("guest/create", string.Empty, gameObject, "GuestCallback") == 0) 
						BlockInterface(true);
				}
			} else {
				if (GUI.Button(firstButtonRect, "Guest Auth")) {
					debugWindow.PushDebugMessage("guestuid = " + guestuid);
					if (DRATADEXHub.plugin.AsyncRequest("guest/auth", 
					                               "{\"guest_uid\":" + guestuid.ToString() + "}", 
					                               gameObject, "GuestCallback") == 0)
						BlockInterface(true);
				}
			}
			
		} else {
			
			if (GUI.Button(firstButtonRect, "Acquire Uid"))
				if (DRATADEXHub.plugin.GuestAcquireUid(gameObject, "AcquireUidCallback") == 0)
					BlockInterface(true);


			// Short-circuit evaluation keeps the Bind button hidden until a uid has been acquired.
			if (acquireUid && GUI.Button(secondButtonRect, "Guest Bind")) 
				if (DRATADEXHub.plugin.GuestBind(hubManager.GetGuestuid(), 
				                            candidateuid, 
				                            gameObject, 
				                            "GuestBindCallback") == 0)
					BlockInterface(true);

			if (GUI.Button(thirdButtonRect, "Play Game")) {
				Application.LoadLevel("GameScene");
			}
		}
	}
}
