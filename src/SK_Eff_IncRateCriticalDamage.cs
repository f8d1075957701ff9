/*
 * Raises the critical damage rate of the cards a skill targets. The target-free entry asks the
 * skill's SkillTarget to fill a list and forwards it to the list entry. That entry looks up the
 * skill, scales its value to a fraction, adjusts it per card by passive type, and records the
 * effect only where the base class reports it applied.
 */
using System.Collections.Generic;
using UnityEngine;

public class SK_Eff_IncRateCriticalDamage : SK_Eff_Base
{
	public SK_Eff_IncRateCriticalDamage()
	{
	}

	public override void ExecuteSkillEffect(CardSkill _CardSkill, int index, int SkillLv)
	{
		List<Card> li = new List<Card>();
		_CardSkill.SkillTarget.GetTargetList(_CardSkill, ref li);
		ExecuteSkillEffect(_CardSkill, li, index, SkillLv);
	}

	/// <summary>
	/// A player-level call has no effect for this skill effect.
	/// </summary>
	public override void ExecuteSkillEffect(CardSkill _CardSkill, User player, int index, int SkillLv)
	{
	}

	public override void ExecuteSkillEffect(CardSkill _CardSkill, List<Card> TargetList, int index, int SkillLv)
	{
		ExeEffIncRateCriticalDamage(_CardSkill, TargetList, index, SkillLv);
	}

	private void ExeEffIncRateCriticalDamage(CardSkill _CardSkill, List<Card> TargetList, int index, int SkillLv)
	{
		Skill skillByID = SingletonBehaviour<DBManager>.Instance.GetSkill(_CardSkill.SkillId);
		float rate = NumValCalculator.CalcSkillEffectValue(skillByID, index, _CardSkill.CardLevel, SkillLv);
		// The calculator yields a percentage, so 20 becomes 0.2.
		rate /= 100f;
		eSKEFFECT eSKEFFECT = eSKEFFECT.SK_Eff_IncRateCriticalDamage;
		for (int i = 0; i < TargetList.Count; i++)
		{
			Card target = TargetList[i];
			float effectValue = rate;
			effectValue = GetEffectValueByPassiveTypeSkill(target, skillByID.ePassiveType, effectValue);
			bool isApplied = true;
            SKCardEffect sKCardEffect = null;
			sKCardEffect = AddIncCardSkillEffect(ref isApplied, _CardSkill, target, skillByID, eSKEFFECT, effectValue, SkillLv);
			if (!isApplied)
			{
				continue;
			}
			AddCardSkillEffect(sKCardEffect, target, eSKEFFECT, effectValue);
		}
	}
}
