using System.Collections.Generic;

/// <summary>
/// Every card of the owner's team.
/// </summary>
public class SK_Tar_Owner : SK_Tar_Base
{
	public override void GetTargetList(CardSkill _CardSkill, ref List<Card> TargetList)
	{
		AddAllCards(_CardSkill.Owner, ref TargetList, false);
	}
}
