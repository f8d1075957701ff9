/*
 * Applies a percentage action-speed effect to each card the skill targets. The target-free
 * overload pulls targets from SkillTarget and delegates to the list overload. That overload turns
 * the value into a fraction, adjusts it per card for passive type, and registers it, recording it
 * on the card only when applied.
 */
using System.Collections.Generic;
using UnityEngine;

public class SK_Eff_IncRateActionSpeed : SK_Eff_Base
{
    public SK_Eff_IncRateActionSpeed()
    {
    }

    public override void ExecuteSkillEffect(CardSkill _CardSkill, int index, int SkillLv)
    {
        List<Card> targetList = new List<Card>();
        _CardSkill.SkillTarget.GetTargetList(_CardSkill, ref targetList);
        ExecuteSkillEffect(_CardSkill, targetList, index, SkillLv);
    }

    public override void ExecuteSkillEffect(CardSkill _CardSkill, User player, int index, int SkillLv)
    {
    }

    public override void ExecuteSkillEffect(CardSkill _CardSkill, List<Card> TargetList, int index, int SkillLv)
    {
        ExeEffIncreaseRateActionSpeed(_CardSkill, TargetList, index, SkillLv);
    }

    private void ExeEffIncreaseRateActionSpeed(CardSkill _CardSkill, List<Card> TargetList, int index, int SkillLv)
    {
        Skill skill = SingletonBehaviour<DBManager>.Instance.GetSkill(_CardSkill.SkillId);
        float efVal = NumValCalculator.CalcSkillEffectValue(skill, index, _CardSkill.CardLevel, SkillLv);
        // A calculated 20 becomes 0.2; both AddIncCardSkillEffect and AddCardSkillEffect receive
        // this fraction, not the percent.
        efVal /= 100f;
        eSKEFFECT efName = eSKEFFECT.SK_Eff_IncRateActionSpeed;
        foreach (Card card in TargetList)
        {
            float maxDamage = efVal;
            // The passive-type adjustment works per card on a fresh copy of the fraction.
            maxDamage = GetEffectValueByPassiveTypeSkill(card, skill.ePassiveType, maxDamage);
            bool isApplied = true;
            SKCardEffect sKCardEffect = null;
            sKCardEffect = AddIncCardSkillEffect(ref isApplied, _CardSkill, card, skill, efName, maxDamage, SkillLv);
            if (!isApplied)
            {
                continue;
            }
            AddCardSkillEffect(sKCardEffect, card, efName, maxDamage);
        }
    }
}
