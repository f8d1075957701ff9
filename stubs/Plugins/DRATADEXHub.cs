// Stands in for the login hub SDK (DRATADEXHub2Plugin.DRATADEXHub): a sign-in service of its own
// on this device, with one guest and one account kept in PlayerPrefs. Each request is answered
// with the hub's JSON reply on the next frame, through GameObject.SendMessage(callback, json).
// Error codes: 1402 = the guest is not known to the hub, 400 = a request the hub cannot answer
// (nobody signed in, or a request it does not serve).
using System.Collections.Generic;
using System.Security.Cryptography;
using System.Text.Json;
using UnityEngine;

namespace DRATADEXHub2Plugin
{
	public class DRATADEXHub : MonoBehaviour
	{
		public const string APP_ID = "com.example.soccer";
		public const string BUNDLE_VERSION = "1.0.0";
		public const string GAME_INDEX = "1";

		private const string c_Did = "DRATADEXHub.did";
		private const string c_GuestUid = "DRATADEXHub.guest_uid";
		private const string c_Uid = "DRATADEXHub.uid";
		private const int c_ErrGuest = 1402;
		private const int c_ErrRequest = 400;

		private static DRATADEXHub s_Plugin;
		public static DRATADEXHub plugin
		{
			get
			{
				if (s_Plugin == null)
				{
					GameObject go = new GameObject("DRATADEXHub");
					DontDestroyOnLoad(go);
					s_Plugin = go.AddComponent<DRATADEXHub>();
				}
				return s_Plugin;
			}
		}

		private readonly Queue<System.Action> m_Replies = new Queue<System.Action>();
		private string m_SignedUid;
		private bool m_SignedGuest;
		private string m_CandidateUid;

		/// <summary>
		/// The device id the hub gave this device, made once and kept.
		/// </summary>
		public string DID
		{
			get
			{
				if (!PlayerPrefs.HasKey(c_Did))
					PlayerPrefs.SetString(c_Did, NewId());
				return PlayerPrefs.GetString(c_Did);
			}
		}

		void Update()
		{
			while (m_Replies.Count > 0)
				m_Replies.Dequeue()();
		}

		public int AsyncRequest(string url, string body, GameObject target, string callback)
		{
			if (url == "user/me")
			{
				if (m_SignedUid == null)
					return Reply(target, callback, Error(c_ErrRequest));
				return Reply(target, callback, new Dictionary<string, object> {
					{ "error_code", 0 }, { "id", m_SignedUid }, { "uid", m_SignedUid },
					{ "email", string.Empty }, { "picture", string.Empty }, { "country", string.Empty } });
			}
			if (url == "guest/create")
			{
				PlayerPrefs.SetString(c_GuestUid, NewId());
				return SignIn(target, callback, PlayerPrefs.GetString(c_GuestUid), true, url);
			}
			if (url == "guest/auth")
			{
				JSONObject guestUid = new JSONObject(body).GetField("guest_uid");
				if (guestUid == null || guestUid.ToString() != PlayerPrefs.GetString(c_GuestUid, null))
					return Reply(target, callback, Error(c_ErrGuest));
				return SignIn(target, callback, guestUid.ToString(), true, url);
			}
			return Reply(target, callback, Error(c_ErrRequest));
		}

		/// <summary>
		/// Signs in to the device's account, which is made on the first sign-in.
		/// </summary>
		public int Auth(GameObject target, string callback)
		{
			if (!PlayerPrefs.HasKey(c_Uid))
				PlayerPrefs.SetString(c_Uid, NewId());
			return SignIn(target, callback, PlayerPrefs.GetString(c_Uid), false, "auth");
		}

		public int Logout(GameObject target, string callback)
		{
			m_SignedUid = null;
			m_SignedGuest = false;
			return Reply(target, callback, Error(0));
		}

		/// <summary>
		/// Gives the account uid that the signed-in guest may be bound to: the device's account if it has
		/// one (signed in to or bound before), else a new one.
		/// </summary>
		public int GuestAcquireUid(GameObject target, string callback)
		{
			if (!m_SignedGuest)
				return Reply(target, callback, Error(c_ErrGuest));
			m_CandidateUid = PlayerPrefs.HasKey(c_Uid) ? PlayerPrefs.GetString(c_Uid) : NewId();
			return Reply(target, callback, new Dictionary<string, object> { { "error_code", 0 }, { "uid", m_CandidateUid } });
		}

		/// <summary>
		/// Makes the candidate uid the device's account in place of the guest, and signs in to it.
		/// </summary>
		public int GuestBind(string guestuid, string candidateuid, GameObject target, string callback)
		{
			if (!m_SignedGuest || guestuid != PlayerPrefs.GetString(c_GuestUid, null))
				return Reply(target, callback, Error(c_ErrGuest));
			if (candidateuid == null || candidateuid != m_CandidateUid)
				return Reply(target, callback, Error(c_ErrRequest));
			PlayerPrefs.DeleteKey(c_GuestUid);
			PlayerPrefs.SetString(c_Uid, candidateuid);
			m_CandidateUid = null;
			return SignIn(target, callback, candidateuid, false, "guest/bind");
		}

		private int SignIn(GameObject target, string callback, string uid, bool isGuest, string type)
		{
			m_SignedUid = uid;
			m_SignedGuest = isGuest;
			Dictionary<string, object> reply = new Dictionary<string, object> {
				{ "type", type }, { "error_code", 0 }, { "uid", uid },
				{ "session_key", System.Convert.ToHexString(RandomNumberGenerator.GetBytes(12)) } };
			if (isGuest)
				reply["guest_uid"] = long.Parse(uid);
			return Reply(target, callback, reply);
		}

		private static Dictionary<string, object> Error(int code)
		{
			return new Dictionary<string, object> { { "error_code", code } };
		}

		private int Reply(GameObject target, string callback, Dictionary<string, object> reply)
		{
			string json = JsonSerializer.Serialize(reply);
			m_Replies.Enqueue(() => target.SendMessage(callback, json));
			return 0;
		}

		private static string NewId()
		{
			return RandomNumberGenerator.GetInt32(1, int.MaxValue).ToString();
		}
	}
}
