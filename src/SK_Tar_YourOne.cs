using System.Collections.Generic;

/// <summary>
/// One living card of the enemy's current line.
/// </summary>
public class SK_Tar_YourOne : SK_Tar_Base
{
	public override void GetTargetList(CardSkill _CardSkill, ref List<Card> TargetList)
	{
		AddOneLineCard(GetEnemyUser(_CardSkill), ref TargetList);
	}
}
