using System.Collections.Generic;

/// <summary>
/// The living cards of the owner's current line.
/// </summary>
public class SK_Tar_AliveMyTeam : SK_Tar_Base
{
	public override void GetTargetList(CardSkill _CardSkill, ref List<Card> TargetList)
	{
		AddLineCards(_CardSkill.Owner, ref TargetList, true);
	}
}
