// Stands in for the login hub SDK's client state (DRATADEXHub2Plugin.HubManager): who is signed
// in, the profile fields, and the guest uid saved on this device (PlayerPrefs).
using UnityEngine;

namespace DRATADEXHub2Plugin
{
	public class HubManager
	{
		private const string c_GuestUid = "HubManager.guest_uid";

		private static HubManager s_Instance;
		public static HubManager Instance
		{
			get
			{
				if (s_Instance == null)
					s_Instance = new HubManager();
				return s_Instance;
			}
		}

		public bool loggedin;
		public string uid = string.Empty;
		public string country = string.Empty;
		public string pictureUrl = string.Empty;

		/// <summary>
		/// Empty when no guest was saved.
		/// </summary>
		public string GetGuestuid()
		{
			return PlayerPrefs.GetString(c_GuestUid, string.Empty);
		}

		public void SaveGuestuid(string guestuid)
		{
			PlayerPrefs.SetString(c_GuestUid, guestuid);
		}

		/// <summary>
		/// The guest is bound to an account now, so it is no longer kept.
		/// </summary>
		public void SetStateBinded()
		{
			PlayerPrefs.DeleteKey(c_GuestUid);
		}

		public string GetCurrentInformation()
		{
			return string.Format("LOGGEDIN : {0}\nUID : {1}\nGUEST_UID : {2}\nCOUNTRY : {3}\nPICTURE : {4}\n",
				loggedin, uid, GetGuestuid(), country, pictureUrl);
		}
	}
}
