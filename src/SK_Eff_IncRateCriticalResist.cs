/*
 * Increases critical resistance on targeted cards by a skill-driven rate. Without a list, targets
 * are gathered from the skill's SkillTarget first. The list entry converts the skill value to a
 * fraction once, then for each card applies the passive-type adjustment and records the effect
 * when the base class accepts it.
 */
using System.Collections.Generic;
using UnityEngine;

public class SK_Eff_IncRateCriticalResist : SK_Eff_Base
{
	public SK_Eff_IncRateCriticalResist()
	{
	}

	public override void ExecuteSkillEffect(CardSkill _CardSkill, int index, int SkillLv)
	{
		List<Card> li = new List<Card>();
		_CardSkill.SkillTarget.GetTargetList(_CardSkill, ref li);
		ExecuteSkillEffect(_CardSkill, li, index, SkillLv);
	}

	public override void ExecuteSkillEffect(CardSkill _CardSkill, User player, int index, int SkillLv)
	{
	}

	public override void ExecuteSkillEffect(CardSkill _CardSkill, List<Card> TargetList, int index, int SkillLv)
	{
		ExeEffIncRateCriticalResist(_CardSkill, TargetList, index, SkillLv);
	}

	private void ExeEffIncRateCriticalResist(CardSkill _CardSkill, List<Card> TargetList, int index, int SkillLv)
	{
		Skill skillByID = SingletonBehaviour<DBManager>.Instance.GetSkill(_CardSkill.SkillId);
		float rate = NumValCalculator.CalcSkillEffectValue(skillByID, index, _CardSkill.CardLevel, SkillLv);
		// Percent to fraction: a computed 12 gives 0.12 for every target.
		rate /= 100f;
		eSKEFFECT eSKEFFECT = eSKEFFECT.SK_Eff_IncRateCriticalResist;
		for (int i = 0; i < TargetList.Count; i++)
		{
			Card target = TargetList[i];
			float effectValue = rate;
			effectValue = GetEffectValueByPassiveTypeSkill(target, skillByID.ePassiveType, effectValue);
			bool isApplied = true;
            SKCardEffect sKCardEffect = null;
            sKCardEffect = AddIncCardSkillEffect(ref isApplied, _CardSkill, target, skillByID, eSKEFFECT, effectValue, SkillLv);
			// A card that rejects the effect is skipped, so AddCardSkillEffect never sees it.
			if (!isApplied)
			{
				continue;
			}
			AddCardSkillEffect(sKCardEffect, target, eSKEFFECT, effectValue);
		}
	}
}
