using System.Collections.Generic;

/// <summary>
/// The living cards of the owner's whole team.
/// </summary>
public class SK_Tar_AliveAllMyTeam : SK_Tar_Base
{
	public override void GetTargetList(CardSkill _CardSkill, ref List<Card> TargetList)
	{
		AddAllCards(_CardSkill.Owner, ref TargetList, true);
	}
}
