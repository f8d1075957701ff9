// Stands in for the Game Center plug-in (sign-in, leaderboard, achievements): there is no Game
// Center here, so it is never signed in and reports nothing.
public class GameCenterManager : SingletonBehaviour<GameCenterManager>
{
	public const string LEADERBOARD_ID = "leaderboard";

	public void InitGameCenter()
	{
	}

	public bool IsGameCenterSigned()
	{
		return false;
	}

	public void SetLeaderBoard(string boardId, long score)
	{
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
