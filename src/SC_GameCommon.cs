/// <summary>
/// Holds the error codes the game server's replies share (nickname and club name changes).
/// </summary>
public class SC_GameCommon
{
	public enum E_ERROR_GAME
	{
		NONE = 0,
		NOT_ENOUGH_MONEY,
		OVERLAP_NICKNAME,
		IMPROPER_NICKNAME,
		OVERLAP_CLUBNAME,
		NOT_CLUB_OWNER,
		IMPROPER_CLUBNAME,
	}
}
