using System.Collections.Generic;

/// <summary>
/// One living card of the owner's current line.
/// </summary>
public class SK_Tar_OurOne : SK_Tar_Base
{
	public override void GetTargetList(CardSkill _CardSkill, ref List<Card> TargetList)
	{
		AddOneLineCard(_CardSkill.Owner, ref TargetList);
	}
}
