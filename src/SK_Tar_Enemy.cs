using System.Collections.Generic;

/// <summary>
/// Every card of the enemy's team.
/// </summary>
public class SK_Tar_Enemy : SK_Tar_Base
{
	public override void GetTargetList(CardSkill _CardSkill, ref List<Card> TargetList)
	{
		AddAllCards(GetEnemyUser(_CardSkill), ref TargetList, false);
	}
}
