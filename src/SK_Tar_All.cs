using System.Collections.Generic;

/// <summary>
/// Every card of both teams. Weather skills have no owner, so both sides come from BattleInfo.
/// </summary>
public class SK_Tar_All : SK_Tar_Base
{
	public override void GetTargetList(CardSkill _CardSkill, ref List<Card> TargetList)
	{
		AddAllCards(Singleton<BattleInfo>.Instance.UserPlayer, ref TargetList, false);
		AddAllCards(Singleton<BattleInfo>.Instance.RivalPlayer, ref TargetList, false);
	}
}
