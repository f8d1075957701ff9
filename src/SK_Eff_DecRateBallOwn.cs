/*
 * Builds the target list from the skill's SkillTarget and hands it to the list overload, whose
 * body is empty, so no card effect is added here.
 */
using UnityEngine;
using System.Collections.Generic;

public class SK_Eff_DecRateBallOwn : SK_Eff_Base
{
	
	public SK_Eff_DecRateBallOwn () : base()
	{
		
	}

	public override void ExecuteSkillEffect(CardSkill _CardSkill, int index, int SkillLv)
	{
		List<Card> TargetList = new List<Card>();
		_CardSkill.SkillTarget.GetTargetList(_CardSkill, ref TargetList);
		ExecuteSkillEffect(_CardSkill, TargetList, index, SkillLv);
	}
	
	public override void ExecuteSkillEffect(CardSkill _CardSkill, User player, int index, int SkillLv)
	{
	}
	
	public override void ExecuteSkillEffect(CardSkill _CardSkill, List<Card> TargetList, int index, int SkillLv)
	{
	}

}
