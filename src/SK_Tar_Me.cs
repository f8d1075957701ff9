using System.Collections.Generic;

/// <summary>
/// The card that owns the skill.
/// </summary>
public class SK_Tar_Me : SK_Tar_Base
{
	public override void GetTargetList(CardSkill _CardSkill, ref List<Card> TargetList)
	{
		TargetList.Add(_CardSkill.CardInfo);
	}
}
