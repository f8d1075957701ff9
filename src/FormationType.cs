/// <summary>
/// Which row holds four cards. The value is packed into team_ace_index as a multiple of the team
/// size (PopupPanelManager adds 0, 1 or 2 times it), so f433 is 0, f343 is 1 and f334 is 2.
/// </summary>
public enum FormationType
{
	f433 = 0,
	f343 = 1,
	f334 = 2,
	NONE
}
