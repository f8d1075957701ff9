using System.Collections.Generic;

/// <summary>
/// The enemy's cards in the current line.
/// </summary>
public class SK_Tar_YourTeam : SK_Tar_Base
{
	public override void GetTargetList(CardSkill _CardSkill, ref List<Card> TargetList)
	{
		AddLineCards(GetEnemyUser(_CardSkill), ref TargetList, false);
	}
}
