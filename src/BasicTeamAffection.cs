/// <summary>
/// A character's team affection (love) points, kept by PlayerAssetManager under card_tid.
/// </summary>
public class BasicTeamAffection
{
	public int card_tid;
	public int love;

	public BasicTeamAffection(BasicLove info)
	{
		card_tid = info.card_tid;
		love = info.love;
	}

	public BasicTeamAffection(int cardTid, int nLove)
	{
		card_tid = cardTid;
		love = nLove;
	}
}
