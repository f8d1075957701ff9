// Stands in for the Xigncode anti-cheat client library (the calls Util makes): it takes the user
// info and answers the login cookie for the seed the game server sent. No cheat scan is done; the
// cookie is Base64(UTF-8 of seed + "\t" + user info), so the server can see its seed come back.
using System;
using System.Text;

public static class XigncodeClient
{
	private static string s_UserInfo = string.Empty;

	public static void SetUserInfo(string userInfo)
	{
		s_UserInfo = userInfo;
	}

	public static string GetCookie2(string seed)
	{
		return Convert.ToBase64String(Encoding.UTF8.GetBytes(seed + "\t" + s_UserInfo));
	}
}
