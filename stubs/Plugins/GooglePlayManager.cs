// Stands in for the Google Play game services plug-in (sign-in, leaderboard, achievements): this
// device has no Play Games account, so it never gets signed in and submits nothing.
public class GooglePlayManager : SingletonBehaviour<GooglePlayManager>
{
	public const int BOARD_TYPE_LEADERBOARD = 0;
	public const string LEADERBOARD_ID = "leaderboard";

	public void InitGooglePlayServiceActivity()
	{
	}

	public void setGoolPlayServiceLogged(bool isLogged)
	{
	}

	public bool getGooglePlayServiceSigned()
	{
		return false;
	}

	/// <summary>
	/// There is no Play Games service to connect to, so it stays signed out.
	/// </summary>
	public void setGooglePlayServiceConnect()
	{
	}

	public void setGooglePlayServiceSubmit(int boardType, string boardId, long value)
	{
	}

	public void OnEvent(int type, int value)
	{
		UnityEngine.Debug.Log(string.Format("GooglePlayManager: not signed in, achievement {0} at {1} not submitted", type, value));
	}

	public void CheckColosseumAchievement(int highMatch)
	{
	}

	public void CheckRankAchievement(int level, bool isLogin = false)
	{
	}

	public void CheckFriendAchievement(int friendCount)
	{
	}
}
