/*
 * Raises the mental rate of the cards a skill targets. Targets are gathered via SkillTarget when
 * not supplied. The list path converts the calculated value to a fraction, adjusts it per card by
 * passive type, and records it through AddCardSkillEffect for each card where
 * AddIncCardSkillEffect reports it applied.
 */
using System.Collections.Generic;
using UnityEngine;

public class SK_Eff_IncRateMental : SK_Eff_Base
{
	public SK_Eff_IncRateMental()
	{
	}

	public override void ExecuteSkillEffect(CardSkill _CardSkill, int index, int SkillLv)
	{
		List<Card> li = new List<Card>();
		_CardSkill.SkillTarget.GetTargetList(_CardSkill, ref li);
		ExecuteSkillEffect(_CardSkill, li, index, SkillLv);
	}

	/// <summary>
	/// Empty, so player targets are unaffected.
	/// </summary>
	public override void ExecuteSkillEffect(CardSkill _CardSkill, User player, int index, int SkillLv)
	{
	}

	public override void ExecuteSkillEffect(CardSkill _CardSkill, List<Card> TargetList, int index, int SkillLv)
	{
		ExeEffIncreaseRateMental(_CardSkill, TargetList, index, SkillLv);
	}

	private void ExeEffIncreaseRateMental(CardSkill _CardSkill, List<Card> TargetList, int index, int SkillLv)
	{
		Skill skillByID = SingletonBehaviour<DBManager>.Instance.GetSkill(_CardSkill.SkillId);
		float rate = NumValCalculator.CalcSkillEffectValue(skillByID, index, _CardSkill.CardLevel, SkillLv);
		// A value of 35 becomes 0.35 here.
		rate /= 100f;
		eSKEFFECT eSKEFFECT = eSKEFFECT.SK_Eff_IncRateMental;
		for (int i = 0; i < TargetList.Count; i++)
		{
			Card target = TargetList[i];
			float effectValue = rate;
			effectValue = GetEffectValueByPassiveTypeSkill(target, skillByID.ePassiveType, effectValue);
			bool isApplied = true;
            SKCardEffect sKCardEffect = null;
            sKCardEffect = AddIncCardSkillEffect(ref isApplied, _CardSkill, target, skillByID, eSKEFFECT, effectValue, SkillLv);
			// Without this skip, a rejected card would still be recorded.
			if (!isApplied)
			{
				continue;
			}
			AddCardSkillEffect(sKCardEffect, target, eSKEFFECT, effectValue);
		}
	}
}
