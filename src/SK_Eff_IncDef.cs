/*
 * Applies the SK_Eff_IncDef effect to each card the skill targets. The target-free overload
 * collects targets through the skill's SkillTarget and hands them to the list overload. That
 * overload computes the effect value once, then for each card adjusts it for passive type,
 * registers it with AddIncCardSkillEffect, and records it with AddCardSkillEffect when
 * registration succeeds.
 */
using System.Collections.Generic;
using UnityEngine;

public class SK_Eff_IncDef : SK_Eff_Base
{
    public SK_Eff_IncDef()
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
        ExeEffIncreaseDef(_CardSkill, TargetList, index, SkillLv);
    }

    private void ExeEffIncreaseDef(CardSkill _CardSkill, List<Card> TargetList, int index, int SkillLv)
    {
        Skill skill = SingletonBehaviour<DBManager>.Instance.GetSkill(_CardSkill.SkillId);
        // Computed once from the skill, index, card level and skill level; each target starts from
        // this same value.
        float efVal = NumValCalculator.CalcSkillEffectValue(skill, index, _CardSkill.CardLevel, SkillLv);
        eSKEFFECT efName = eSKEFFECT.SK_Eff_IncDef;
        foreach (Card card in TargetList)
        {
            float maxDamage = efVal;
            maxDamage = GetEffectValueByPassiveTypeSkill(card, skill.ePassiveType, maxDamage);
            bool isApplied = true;
            SKCardEffect sKCardEffect = null;
            sKCardEffect = AddIncCardSkillEffect(ref isApplied, _CardSkill, card, skill, efName, maxDamage, SkillLv);
            // AddIncCardSkillEffect reports through isApplied; when false the card gets no
            // AddCardSkillEffect record and the loop moves on to the next target.
            if (!isApplied)
            {
                continue;
            }
            AddCardSkillEffect(sKCardEffect, card, efName, maxDamage);
        }
    }
}
