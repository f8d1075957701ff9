using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;
using UnityEngine;

/// <summary>
/// Helpers with no UI of their own: byte and string conversion for the protocol, dates of the
/// tables and the server, chances, files, the device (through the Android activity) and the
/// Xigncode and store plug-ins.
/// </summary>
public static class Util
{
	public enum eExceptionType
	{
		NET,
	}

	private static List<string> s_ExceptionLogs = new List<string>();

	#region Tables

	// The shipped tables are plain: the game's own table encryption is not reproduced.
	public static bool IsEncAsset(byte[] bytes)
	{
		return false;
	}

	// Lower-case hex MD5, the form of the patch list's HashValue.
	public static string GetMD5Value(byte[] bytes)
	{
		return System.Convert.ToHexStringLower(System.Security.Cryptography.MD5.HashData(bytes));
	}

	public static byte[] LoadFromPath(string path)
	{
		return System.IO.File.ReadAllBytes(path);
	}

	#endregion

	#region Bytes and strings

	/// <summary>
	/// A protocol string: the UTF-8 text in bytes from offset, nLength bytes long (0 from offset 0: the
	/// whole field; 0 further in: none), cut at the first NUL.
	/// </summary>
	public static string GetStringTrimNull(byte[] bytes, int offset = 0, int nLength = 0)
	{
		if (nLength <= 0 && offset == 0)
			nLength = bytes.Length - offset;

		int end = Array.IndexOf(bytes, (byte)0, offset, nLength);
		if (end < 0)
			end = offset + nLength;

		return Encoding.UTF8.GetString(bytes, offset, end - offset);
	}

	/// <summary>
	/// The UTF-8 bytes of text, as the protocol's string fields take them.
	/// </summary>
	public static byte[] GetBytes(string text)
	{
		return Encoding.UTF8.GetBytes(text);
	}

	public static string GetAppendString(params string[] strs)
	{
		return string.Concat(strs);
	}

	public static string StringTrim(string text, char trimChar)
	{
		return text.Trim(trimChar);
	}

	public static bool IsStrNullOrEmptyOrSpace(string text)
	{
		return string.IsNullOrEmpty(text) || text.Trim().Length == 0;
	}

	/// <summary>
	/// "1,2,3"; StrToIntAry reads it back. An empty string gives an empty array.
	/// </summary>
	public static string AryToStr(int[] values)
	{
		return string.Join(",", values);
	}

	public static int[] StrToIntAry(string text)
	{
		if (string.IsNullOrEmpty(text))
			return new int[0];

		return Array.ConvertAll(text.Split(','), int.Parse);
	}

	/// <summary>
	/// Bit i of bits goes to flags[i], for as many flags as there are.
	/// </summary>
	public static void BitToArray(byte bits, ref bool[] flags)
	{
		for (int i = 0; i < flags.Length; i++)
			flags[i] = ((bits >> i) & 1) != 0;
	}

	#endregion

	#region Dates

	/// <summary>
	/// A table date (yyyyMMdd) at the hour nHour.
	/// </summary>
	public static DateTime GetDateTime(string strDate, int nHour)
	{
		return GetDateTime(strDate).AddHours(nHour);
	}

	/// <summary>
	/// The day of date at the hour nHour.
	/// </summary>
	public static DateTime GetDateTime(DateTime date, int nHour)
	{
		return date.Date.AddHours(nHour);
	}

	/// <summary>
	/// A table date: yyyyMMdd, optionally followed by the hour, minutes and seconds.
	/// </summary>
	public static DateTime GetDateTime(string strDate)
	{
		return DateTime.ParseExact(strDate, new string[] { "yyyyMMdd", "yyyyMMddHH", "yyyyMMddHHmm", "yyyyMMddHHmmss" }, CultureInfo.InvariantCulture, DateTimeStyles.None);
	}

	/// <summary>
	/// A date string sent by the server ("yyyy-MM-dd HH:mm:ss"). MinValue when it has none.
	/// </summary>
	public static DateTime GetDateTimeByServer(string strDate)
	{
		DateTime dateTime;
		if (DateTime.TryParse(strDate, CultureInfo.InvariantCulture, DateTimeStyles.None, out dateTime))
			return dateTime;

		return DateTime.MinValue;
	}

	/// <summary>
	/// 20170315 with "/" gives "2017/03/15".
	/// </summary>
	public static string GetDateByInt(int nDate, string separator)
	{
		return string.Format("{0}{3}{1:d2}{3}{2:d2}", nDate / 10000, nDate / 100 % 100, nDate % 100, separator);
	}

	/// <summary>
	/// Seconds from the start date and hour to the end date and hour of a table row.
	/// </summary>
	public static uint GetTermSec(int nStartDay, int nStartHour, int nEndDay, int nEndHour)
	{
		return (uint)(GetDateTime(nEndDay.ToString(), nEndHour) - GetDateTime(nStartDay.ToString(), nStartHour)).TotalSeconds;
	}

	/// <summary>
	/// True from startTime up to, not including, endTime.
	/// </summary>
	public static bool IsValidDateTime(DateTime checkTime, DateTime startTime, DateTime endTime)
	{
		return startTime <= checkTime && checkTime < endTime;
	}

	/// <summary>
	/// The eDAY bit of a day of the week.
	/// </summary>
	public static eDAY GetDayOfWeek(DayOfWeek day)
	{
		return (eDAY)(1 << (int)day);
	}

	#endregion

	#region Chances

	/// <summary>
	/// True with the chance nSuccess out of nMax.
	/// </summary>
	public static bool IsSuccessProbability(int nMax, int nSuccess)
	{
		return UnityEngine.Random.Range(0, nMax) < nSuccess;
	}

	/// <summary>
	/// True with the chance nPercent in 100.
	/// </summary>
	public static bool CheckPercent(int nPercent)
	{
		return IsSuccessProbability(100, nPercent);
	}

	#endregion

	#region Rewards

	/// <summary>
	/// The reward types name the same rewards; crystals are CRY for missions and CASH for rewards,
	/// PVPGLOBE has no reward type.
	/// </summary>
	public static eRewardType GetRewardType(eMissionRewardType type)
	{
		if (type == eMissionRewardType.CRY)
			return eRewardType.CASH;

		return GetRewardTypeByName(type.ToString());
	}

	/// <summary>
	/// STONE is the crystal (CASH) reward.
	/// </summary>
	public static eRewardType GetRewardType(eRankupRewardType type)
	{
		if (type == eRankupRewardType.STONE)
			return eRewardType.CASH;

		return GetRewardTypeByName(type.ToString());
	}

	public static eMissionRewardType GetMissionRewardType(eRewardType type)
	{
		if (type == eRewardType.CASH)
			return eMissionRewardType.CRY;

		eMissionRewardType missionType;
		return Enum.TryParse(type.ToString(), out missionType) ? missionType : eMissionRewardType.NONE;
	}

	private static eRewardType GetRewardTypeByName(string name)
	{
		eRewardType rewardType;
		return Enum.TryParse(name, out rewardType) ? rewardType : eRewardType.NONE;
	}

	#endregion

	#region Objects

	public static void AllActiveChildObject(Transform parent, bool bActive)
	{
		for (int i = 0; i < parent.childCount; i++)
			parent.GetChild(i).gameObject.SetActive(bActive);
	}

	public static int GetActiveChildCount(Transform parent)
	{
		int count = 0;
		for (int i = 0; i < parent.childCount; i++)
		{
			if (parent.GetChild(i).gameObject.activeSelf)
				++count;
		}
		return count;
	}

	/// <summary>
	/// The children of parent sorted by name.
	/// </summary>
	public static List<Transform> GetAlphaOrderChilds(this Transform parent)
	{
		List<Transform> childs = new List<Transform>();
		for (int i = 0; i < parent.childCount; i++)
			childs.Add(parent.GetChild(i));

		childs.Sort((a, b) => string.CompareOrdinal(a.name, b.name));
		return childs;
	}

	#endregion

	#region Files and device

	/// <summary>
	/// Where downloaded patch files are unpacked: the folder the game reads them from.
	/// </summary>
	public static string GetCachesPath()
	{
		return Application.persistentDataPath;
	}

	/// <summary>
	/// The external storage root: the part of the data path before "/Android/".
	/// </summary>
	public static string GetAndroidPath()
	{
		string path = Application.persistentDataPath;
		int idx = path.IndexOf("/Android/");
		return idx >= 0 ? path.Substring(0, idx) : path;
	}

	/// <summary>
	/// The expansion file folder, Android/obb/package beside Android/data/package/files.
	/// </summary>
	public static string GetOBBPath()
	{
		string path = Application.persistentDataPath;
		int idx = path.IndexOf("/Android/data/");
		if (idx < 0)
			return Path.Combine(path, "obb");

		string package = path.Substring(idx + "/Android/data/".Length).Split('/')[0];
		return string.Format("{0}/Android/obb/{1}", path.Substring(0, idx), package);
	}

	/// <summary>
	/// Writes the expansion file as main.versioncode.appid.obb. On a write error onSaveException
	/// runs and false is returned.
	/// </summary>
	public static bool SaveOBB(byte[] bytes, Action onSaveException)
	{
		try
		{
			string obbPath = GetOBBPath();
			Directory.CreateDirectory(obbPath);
			File.WriteAllBytes(string.Format("{0}/main.{1}.{2}.obb", obbPath, GetAppVersionCode(), DRATADEXHub2Plugin.DRATADEXHub.APP_ID), bytes);
			return true;
		}
		catch (IOException)
		{
			if (onSaveException != null)
				onSaveException();
			return false;
		}
	}

	public static void DeleteFile(string path)
	{
		File.Delete(path);
	}

	public static bool IsWifiConnect()
	{
		return Application.internetReachability == NetworkReachability.ReachableViaLocalAreaNetwork;
	}

	public static string GetAppVersion()
	{
		return GetCurrentActivity().Call<string>("GetAppVersion");
	}

	public static int GetAppVersionCode()
	{
		return GetCurrentActivity().Call<int>("GetAppVersionCode");
	}

	/// <summary>
	/// Whether the game's previous app is still installed; RemoveOldApp asks to uninstall it.
	/// </summary>
	public static bool IsOldAppInstalled()
	{
		return GetCurrentActivity().Call<bool>("IsOldAppInstalled");
	}

	public static void RemoveOldApp()
	{
		GetCurrentActivity().Call("RemoveOldApp");
	}

	/// <summary>
	/// Sends the invitation app link through KakaoTalk. False when it could not be sent.
	/// </summary>
	public static bool SendKakaoAppLink()
	{
		return GetCurrentActivity().Call<bool>("SendKakaoAppLink");
	}

	/// <summary>
	/// Streams the trailer from the patch server when it has not been downloaded.
	/// </summary>
	public static void PlayPromoMovie()
	{
		Handheld.PlayFullScreenMovie(string.Format("{0}{1}{2}/SC_Trailer_JP_90.mp4", UpdatePatchManager.UpdateURL, UpdatePatchManager.DeviceURL, UpdatePatchManager.ServicePath),
			Color.black, FullScreenMovieControlMode.CancelOnInput, FullScreenMovieScalingMode.AspectFit);
	}

	/// <summary>
	/// The ISO 639-2 code of a device language ("jpn", "kor", "eng"...); "und" when it has none.
	/// </summary>
	public static string GetISO639_2LangCode(SystemLanguage lang)
	{
		foreach (CultureInfo culture in CultureInfo.GetCultures(CultureTypes.NeutralCultures))
		{
			if (culture.EnglishName == lang.ToString())
				return culture.ThreeLetterISOLanguageName;
		}
		return "und";
	}

	private static AndroidJavaObject GetCurrentActivity()
	{
		using (AndroidJavaClass unityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
		{
			return unityPlayer.GetStatic<AndroidJavaObject>("currentActivity");
		}
	}

	#endregion

	#region Logs

	public static void Call_Log(string log)
	{
		Debug.Log(log);
	}

	/// <summary>
	/// Logs the exception and keeps it for the next SendException.
	/// </summary>
	public static void HandleException(Exception e, eExceptionType type)
	{
		string log = string.Format("[{0}] {1}", type, e);
		Debug.LogError(log);
		s_ExceptionLogs.Add(log);
	}

	/// <summary>
	/// Reports the exceptions kept since the last call, then forgets them.
	/// </summary>
	public static void SendException()
	{
		foreach (string log in s_ExceptionLogs)
			Debug.LogError("Exception report: " + log);
		s_ExceptionLogs.Clear();
	}

	#endregion

	#region Plug-ins

	public static void XigncodeSetUserInfo(string uid)
	{
		XigncodeClient.SetUserInfo(uid);
	}

	public static string XigncodeGetCookie2(string seed)
	{
		return XigncodeClient.GetCookie2(seed);
	}

	/// <summary>
	/// Buys the crystal item id through the store.
	/// </summary>
	public static void BuyItem(int crystalId)
	{
		SingletonBehaviour<C2SInAppPurchaseManager>.Instance.BuyItem(SingletonBehaviour<DBManager>.Instance.GetPurchaseCash(crystalId).product_id);
	}

	#endregion
}
