/*
 * Applies the SK_Eff_IncRateDamageToMe rate effect to the cards a skill targets. The target-free
 * call collects cards through the skill's SkillTarget and delegates to the list call. That call
 * computes a fractional rate once, adjusts it per card by passive type, and records it on each
 * card for which AddIncCardSkillEffect reports the effect applied.
 */
using System.Collections.Generic;
using UnityEngine;

public class SK_Eff_IncRateDamageToMe : SK_Eff_Base
{
	public SK_Eff_IncRateDamageToMe()
	{
	}

	public override void ExecuteSkillEffect(CardSkill _CardSkill, int index, int SkillLv)
	{
		List<Card> li = new List<Card>();
		_CardSkill.SkillTarget.GetTargetList(_CardSkill, ref li);
		ExecuteSkillEffect(_CardSkill, li, index, SkillLv);
	}

	/// <summary>
	/// Empty: targeting a player has no effect here.
	/// </summary>
	public override void ExecuteSkillEffect(CardSkill _CardSkill, User player, int index, int SkillLv)
	{
	}

	public override void ExecuteSkillEffect(CardSkill _CardSkill, List<Card> TargetList, int index, int SkillLv)
	{
		ExeEffIncreaseRateDamageToMe(_CardSkill, TargetList, index, SkillLv);
	}

	private void ExeEffIncreaseRateDamageToMe(CardSkill _CardSkill, List<Card> TargetList, int index, int SkillLv)
	{
		Skill skillByID = SingletonBehaviour<DBManager>.Instance.GetSkill(_CardSkill.SkillId);
		float rate = NumValCalculator.CalcSkillEffectValue(skillByID, index, _CardSkill.CardLevel, SkillLv);
		// Percentage to fraction, so 10 becomes 0.1.
		rate /= 100f;
		eSKEFFECT eSKEFFECT = eSKEFFECT.SK_Eff_IncRateDamageToMe;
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
