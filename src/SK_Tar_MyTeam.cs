using System.Collections.Generic;

/// <summary>
/// The owner's cards in the current line.
/// </summary>
public class SK_Tar_MyTeam : SK_Tar_Base
{
	public override void GetTargetList(CardSkill _CardSkill, ref List<Card> TargetList)
	{
		AddLineCards(_CardSkill.Owner, ref TargetList, false);
	}
}
