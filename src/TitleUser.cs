/*
 * Runs the signed-in user screen: Login when the shared HubManager is logged out, Logout and Play
 * Game when logged in. Login and Logout call DRATADEXHub.plugin with a callback on this GameObject
 * and block the interface only when the call returns 0. Each callback parses the JSON reply,
 * updates HubManager and unblocks. A successful login also chains user/me to store the picture URL
 * and country.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using DRATADEXHub2Plugin;
using MiniJSON;

public class TitleUser : FrizzleMonoBehaviour
{
	public Rect firstButtonRect;
	public Rect secondButtonRect;

	private HubManager hubManager;
	
	// Use this for initialization
	void Start ()
	{
		CalculateRect(ref firstButtonRect);
		CalculateRect(ref secondButtonRect);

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
				hubManager.pictureUrl = dic["picture"].ToString();
				hubManager.country = dic["country"].ToString();
			}
		}
		BlockInterface(false);
	}

	private void AuthCallback(string strJSON)
	{
		debugWindow.PushDebugMessage("AuthCallback Json : " + strJSON + "\n");
		
		IDictionary dic = (Json.Deserialize(strJSON) as IDictionary);
		if (dic["error_code"] != null) {
			int ec  = int.Parse(dic["error_code"].ToString());
			if(ec == 0) {
				hubManager.loggedin = true;
				hubManager.uid = dic["uid"].ToString();

				DRATADEXHub.plugin.AsyncRequest("user/me", string.Empty, gameObject, "UserMeCallback");
			}
		}

		// Unblocks right after sending user/me, so the picture and country may not be updated yet
		// while the logged-in buttons show.
		BlockInterface(false);

		debugWindow.PushDebugMessage(hubManager.GetCurrentInformation());
	}

	private void LogoutCallback(string strJSON) 
	{
		debugWindow.PushDebugMessage("Logout Callback Json : " + strJSON + "\n");

		IDictionary dic = (Json.Deserialize(strJSON) as IDictionary);
		// Only an error_code of 0 logs out; any other reply leaves loggedin true.
		if (dic["error_code"] != null) {
			int ec  = int.Parse(dic["error_code"].ToString());
			if(ec == 0) {
				hubManager.loggedin = false;
			}
		}

		BlockInterface(false);

		debugWindow.PushDebugMessage(hubManager.GetCurrentInformation());
	}

	/////////////////////////////////////////////////////////////
	public override void OnMyGUI() 
	{
		if (!hubManager.loggedin) {
			// A nonzero return from Auth leaves the buttons usable.
			if (GUI.Button(firstButtonRect, "Login")) 
				if (DRATADEXHub.plugin.Auth(gameObject, "AuthCallback") == 0) 
						BlockInterface(true);

		} 
		else {

			if (GUI.Button(firstButtonRect, "Logout")) 
				if (DRATADEXHub.plugin.Logout(gameObject, "LogoutCallback") == 0) 
					BlockInterface(true);

			if (GUI.Button(secondButtonRect, "Play Game")) {
				Application.LoadLevel("GameScene");
			}
		}
	}
}
