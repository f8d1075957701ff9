// Stands in for the game's manager over the login hub SDK (DRATADEXHub2Plugin): hub start-up,
// guest login, account auth, guest bind and logout with their callbacks, and the ids the game
// server login sends (UID, GuestUID, DID, SessionKey, MacAddress). It works through the
// stand-in hub's local account; the hub's web dialogs and Facebook are not there.
using System;
using System.Net.NetworkInformation;
using UnityEngine;
using DRATADEXHub2Plugin;

public class DRATADEXHubManager : SingletonBehaviour<DRATADEXHubManager>
{
	public int HubErrorCode { get; set; }
	public bool IsLoggedin { get { return HubManager.Instance.loggedin; } }
	public bool IsGuest { get; private set; }
	/// <summary>
	/// The account uid; empty while signed in as a guest.
	/// </summary>
	public string UID { get { return HubManager.Instance.uid; } }
	public string GuestUID { get { return HubManager.Instance.GetGuestuid(); } }
	public string CandidateUID { get; private set; }
	public string DID { get { return DRATADEXHub.plugin.DID; } }
	public string SessionKey { get; private set; }

	/// <summary>
	/// The hardware address of this machine's first network interface that has one.
	/// </summary>
	public string MacAddress
	{
		get
		{
			foreach (NetworkInterface nic in NetworkInterface.GetAllNetworkInterfaces())
			{
				byte[] mac = nic.GetPhysicalAddress().GetAddressBytes();
				if (mac.Length > 0)
					return BitConverter.ToString(mac).Replace('-', ':');
			}
			return string.Empty;
		}
	}

	private Action m_OnDone;
	private Action m_OnFail;
	private Action<JSONObject> m_OnFBInviteDialog;

	/// <summary>
	/// The hub is ready at once; the login scene waits for HubLoadDone.
	/// </summary>
	public override void Init()
	{
		HubErrorCode = 0;
		if (LoginManager.Instance != null)
			LoginManager.Instance.HubLoadDone = true;
	}

	/// <summary>
	/// Signs in the saved guest, or a new one when none is saved or when retrying after 1402.
	/// onDone runs either way; IsLoggedin and HubErrorCode tell how it went.
	/// </summary>
	public void GuestLogin(Action onDone, bool isRetry)
	{
		m_OnDone = onDone;
		if (isRetry || GuestUID == string.Empty)
			DRATADEXHub.plugin.AsyncRequest("guest/create", string.Empty, gameObject, "GuestLoginCallback");
		else
			DRATADEXHub.plugin.AsyncRequest("guest/auth", "{\"guest_uid\":" + GuestUID + "}", gameObject, "GuestLoginCallback");
	}

	private void GuestLoginCallback(string strJSON)
	{
		JSONObject json = new JSONObject(strJSON);
		if (SignedIn(json, true) && json.GetField("type").str == "guest/create")
			HubManager.Instance.SaveGuestuid(json.GetField("guest_uid").ToString());
		m_OnDone();
	}

	public void HubAuth(Action onSuccess, Action onFail)
	{
		m_OnDone = onSuccess;
		m_OnFail = onFail;
		DRATADEXHub.plugin.Auth(gameObject, "HubAuthCallback");
	}

	private void HubAuthCallback(string strJSON)
	{
		if (SignedIn(new JSONObject(strJSON), false))
			m_OnDone();
		else
			m_OnFail();
	}

	public void HubLogout(Action onDone)
	{
		m_OnDone = onDone;
		DRATADEXHub.plugin.Logout(gameObject, "HubLogoutCallback");
	}

	private void HubLogoutCallback(string strJSON)
	{
		HubManager.Instance.loggedin = false;
		HubManager.Instance.uid = string.Empty;
		IsGuest = false;
		m_OnDone();
	}

	/// <summary>
	/// Fetches CandidateUID, the account uid the guest may be bound to. onDone runs on success.
	/// </summary>
	public void GuestAcquireUid(Action onDone)
	{
		m_OnDone = onDone;
		DRATADEXHub.plugin.GuestAcquireUid(gameObject, "GuestAcquireUidCallback");
	}

	private void GuestAcquireUidCallback(string strJSON)
	{
		JSONObject json = new JSONObject(strJSON);
		if (!Succeeded(json))
			return;
		CandidateUID = json.GetField("uid").str;
		m_OnDone();
	}

	/// <summary>
	/// Binds the guest to CandidateUID, which becomes UID. onDone runs on success.
	/// </summary>
	public void GuestBind(Action onDone)
	{
		m_OnDone = onDone;
		DRATADEXHub.plugin.GuestBind(GuestUID, CandidateUID, gameObject, "GuestBindCallback");
	}

	private void GuestBindCallback(string strJSON)
	{
		if (!SignedIn(new JSONObject(strJSON), false))
			return;
		HubManager.Instance.SetStateBinded();
		m_OnDone();
	}

	private bool SignedIn(JSONObject json, bool isGuest)
	{
		if (!Succeeded(json))
			return false;
		HubManager.Instance.loggedin = true;
		HubManager.Instance.uid = isGuest ? string.Empty : json.GetField("uid").str;
		IsGuest = isGuest;
		SessionKey = json.GetField("session_key").str;
		return true;
	}

	private bool Succeeded(JSONObject json)
	{
		if (json.IsErrorCodeSuccess())
			return true;
		HubErrorCode = (int)json.GetField("error_code").n;
		return false;
	}

	public void OpenDialogHome()
	{
		Debug.Log("DRATADEXHubManager: the hub has no home dialog here.");
	}

	public void OpenDialogInquiry()
	{
		Debug.Log("DRATADEXHubManager: the hub has no inquiry dialog here.");
	}

	public void OpenDialogMoreGame()
	{
		Debug.Log("DRATADEXHubManager: the hub has no more-games dialog here.");
	}

	public void ShowUserAgreeTerms(string url = null)
	{
		Debug.Log("DRATADEXHubManager: the hub has no terms dialog here. " + url);
	}

	/// <summary>
	/// Facebook goes through the hub, which does not serve it: invitations are not sent.
	/// </summary>
	public void RequestFBAppInvitation(string uid)
	{
		DRATADEXHub.plugin.AsyncRequest("facebook/invite", uid, gameObject, "FBAppInvitationCallback");
	}

	private void FBAppInvitationCallback(string strJSON)
	{
		Debug.Log("RequestFBAppInvitation: " + strJSON);
	}

	public void RequestFBInviteDialog(Action<JSONObject> onResponse)
	{
		m_OnFBInviteDialog = onResponse;
		DRATADEXHub.plugin.AsyncRequest("facebook/invite_dialog", string.Empty, gameObject, "FBInviteDialogCallback");
	}

	private void FBInviteDialogCallback(string strJSON)
	{
		m_OnFBInviteDialog(new JSONObject(strJSON));
	}
}
