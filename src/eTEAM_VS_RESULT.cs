/// <summary>
/// match_result of a club match player: 1 can still play, 2 is beaten (ClubMatchContents skips 2).
/// </summary>
public enum eTEAM_VS_RESULT
{
	LOSE = 2
}
