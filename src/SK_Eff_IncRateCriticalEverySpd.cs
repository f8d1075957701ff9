/*
 * Applies the SK_Eff_IncRateCriticalEverySpd effect to the cards a skill targets. When no list is
 * given, targets come from the skill's SkillTarget. The list entry looks up the skill, turns its
 * value into a fraction and hands each card's passive-adjusted value to AddIncCardSkillEffect.
 */
using System.Collections.Generic;
using UnityEngine;

public class SK_Eff_IncRateCriticalEverySpd : SK_Eff_Base
{
	public SK_Eff_IncRateCriticalEverySpd()
	{
	}

	public override void ExecuteSkillEffect(CardSkill _CardSkill, int index, int SkillLv)
	{
		List<Card> li = new List<Card>();
		_CardSkill.SkillTarget.GetTargetList(_CardSkill, ref li);
		ExecuteSkillEffect(_CardSkill, li, index, SkillLv);
	}

	/// <summary>
	/// Left empty, so calls aimed at a player change nothing.
	/// </summary>
	public override void ExecuteSkillEffect(CardSkill _CardSkill, User player, int index, int SkillLv)
	{
	}

	public override void ExecuteSkillEffect(CardSkill _CardSkill, List<Card> TargetList, int index, int SkillLv)
	{
		ExeEffIncRateCriticalEverySpd(_CardSkill, TargetList, index, SkillLv);
	}

	private void ExeEffIncRateCriticalEverySpd(CardSkill _CardSkill, List<Card> TargetList, int index, int SkillLv)
	{
		Skill skillByID = SingletonBehaviour<DBManager>.Instance.GetSkill(_CardSkill.SkillId);
		float rate = NumValCalculator.CalcSkillEffectValue(skillByID, index, _CardSkill.CardLevel, SkillLv);
		rate /= 100f;
		eSKEFFECT eSKEFFECT = eSKEFFECT.SK_Eff_IncRateCriticalEverySpd;
		for (int i = 0; i < TargetList.Count; i++)
		{
			Card target = TargetList[i];
			float effectValue = rate;
			// Each card starts from the same shared rate, then its passive type may change its own
			// copy.
			effectValue = GetEffectValueByPassiveTypeSkill(target, skillByID.ePassiveType, effectValue);
			bool isApplied = true;
            SKCardEffect sKCardEffect = null;
            sKCardEffect = AddIncCardSkillEffect(ref isApplied, _CardSkill, target, skillByID, eSKEFFECT, effectValue, SkillLv);
		}
	}
}
