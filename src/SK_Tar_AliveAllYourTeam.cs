using System.Collections.Generic;

/// <summary>
/// The living cards of the enemy's whole team.
/// </summary>
public class SK_Tar_AliveAllYourTeam : SK_Tar_Base
{
	public override void GetTargetList(CardSkill _CardSkill, ref List<Card> TargetList)
	{
		AddAllCards(GetEnemyUser(_CardSkill), ref TargetList, true);
	}
}
