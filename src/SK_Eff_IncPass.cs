/*
 * Applies the SK_Eff_IncPass effect to every card the skill targets. The target-free overload
 * fetches targets through SkillTarget and delegates to the list overload. There the value is
 * computed once, adjusted per card for passive type, and registered with AddIncCardSkillEffect;
 * when applied, it is recorded with AddCardSkillEffect.
 */
using System.Collections.Generic;
using UnityEngine;

public class SK_Eff_IncPass : SK_Eff_Base
{
    public SK_Eff_IncPass()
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
        ExeEffIncreasePass(_CardSkill, TargetList, index, SkillLv);
    }

    private void ExeEffIncreasePass(CardSkill _CardSkill, List<Card> TargetList, int index, int SkillLv)
    {
        Skill skill = SingletonBehaviour<DBManager>.Instance.GetSkill(_CardSkill.SkillId);
        float efVal = NumValCalculator.CalcSkillEffectValue(skill, index, _CardSkill.CardLevel, SkillLv);
        eSKEFFECT efName = eSKEFFECT.SK_Eff_IncPass;
        foreach (Card card in TargetList)
        {
            float maxDamage = efVal;
            // Each card gets its own copy of the base value, so one target's passive-type
            // adjustment never carries to the next.
            maxDamage = GetEffectValueByPassiveTypeSkill(card, skill.ePassiveType, maxDamage);
            bool isApplied = true;
            SKCardEffect sKCardEffect = null;
            sKCardEffect = AddIncCardSkillEffect(ref isApplied, _CardSkill, card, skill, efName, maxDamage, SkillLv);
            if (!isApplied)
            {
                // Skipping here leaves the card without an AddCardSkillEffect record when
                // registration is rejected.
                continue;
            }
            AddCardSkillEffect(sKCardEffect, card, efName, maxDamage);
        }
    }
}
