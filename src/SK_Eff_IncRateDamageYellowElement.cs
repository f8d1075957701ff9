/*
 * Raises yellow-element damage rate on the cards a skill targets. Targets are resolved by
 * SkillTarget unless given. The list path turns the calculated value into a fraction, e.g. 15 into
 * 0.15, adjusts it per card by passive type, and stores it with AddCardSkillEffect only after
 * AddIncCardSkillEffect marks it applied.
 */
using System.Collections.Generic;
using UnityEngine;

public class SK_Eff_IncRateDamageYellowElement : SK_Eff_Base
{
	public SK_Eff_IncRateDamageYellowElement()
	{
	}

	public override void ExecuteSkillEffect(CardSkill _CardSkill, int index, int SkillLv)
	{
		List<Card> li = new List<Card>();
		_CardSkill.SkillTarget.GetTargetList(_CardSkill, ref li);
		ExecuteSkillEffect(_CardSkill, li, index, SkillLv);
	}

	/// <summary>
	/// Does nothing for a player target.
	/// </summary>
	public override void ExecuteSkillEffect(CardSkill _CardSkill, User player, int index, int SkillLv)
	{
	}

	public override void ExecuteSkillEffect(CardSkill _CardSkill, List<Card> TargetList, int index, int SkillLv)
	{
		ExeEffIncRateDamageYellowElement(_CardSkill, TargetList, index, SkillLv);
	}

	private void ExeEffIncRateDamageYellowElement(CardSkill _CardSkill, List<Card> TargetList, int index, int SkillLv)
	{
		Skill skillByID = SingletonBehaviour<DBManager>.Instance.GetSkill(_CardSkill.SkillId);
		float rate = NumValCalculator.CalcSkillEffectValue(skillByID, index, _CardSkill.CardLevel, SkillLv);
		rate /= 100f;
		eSKEFFECT eSKEFFECT = eSKEFFECT.SK_Eff_IncRateDamageYellowElement;
		for (int i = 0; i < TargetList.Count; i++)
		{
			Card target = TargetList[i];
			float effectValue = rate;
			// The skill's passive type and the card itself both feed this per-target adjustment.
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
