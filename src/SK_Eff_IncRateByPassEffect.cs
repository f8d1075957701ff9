/*
 * Applies a percentage SK_Eff_IncRateByPassEffect to each targeted card. The target-free overload
 * builds the target list from SkillTarget and delegates to the list overload. That overload
 * computes the value once and converts it from percent to fraction. For each card it adjusts and
 * registers the value, and records it with AddCardSkillEffect when isApplied stays true.
 */
using System.Collections.Generic;
using UnityEngine;

public class SK_Eff_IncRateByPassEffect : SK_Eff_Base
{
    public SK_Eff_IncRateByPassEffect()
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
        ExeEffIncreaseRateByPassEffect(_CardSkill, TargetList, index, SkillLv);
    }

    private void ExeEffIncreaseRateByPassEffect(CardSkill _CardSkill, List<Card> TargetList, int index, int SkillLv)
    {
        Skill skill = SingletonBehaviour<DBManager>.Instance.GetSkill(_CardSkill.SkillId);
        float efVal = NumValCalculator.CalcSkillEffectValue(skill, index, _CardSkill.CardLevel, SkillLv);
        // A value of 12 becomes 0.12 before any card sees it.
        efVal /= 100f;
        eSKEFFECT efName = eSKEFFECT.SK_Eff_IncRateByPassEffect;
        foreach (Card card in TargetList)
        {
            float maxDamage = efVal;
            maxDamage = GetEffectValueByPassiveTypeSkill(card, skill.ePassiveType, maxDamage);
            bool isApplied = true;
            SKCardEffect sKCardEffect = null;
            sKCardEffect = AddIncCardSkillEffect(ref isApplied, _CardSkill, card, skill, efName, maxDamage, SkillLv);
            // Cards whose registration is rejected are skipped; the loop continues with the next
            // target.
            if (!isApplied)
            {
                continue;
            }
            AddCardSkillEffect(sKCardEffect, card, efName, maxDamage);
        }
    }
}
