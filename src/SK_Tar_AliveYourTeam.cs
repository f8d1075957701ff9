using System.Collections.Generic;

/// <summary>
/// The living cards of the enemy's current line.
/// </summary>
public class SK_Tar_AliveYourTeam : SK_Tar_Base
{
	public override void GetTargetList(CardSkill _CardSkill, ref List<Card> TargetList)
	{
		AddLineCards(GetEnemyUser(_CardSkill), ref TargetList, true);
	}
}
