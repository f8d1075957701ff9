/*
 * Applies a percentage-based all-ability effect to each targeted card and then recomputes that
 * card's stats. Targets come from SkillTarget through the target-free overload. An applied card
 * finishes with CalcGameStats rather than an AddCardSkillEffect record.
 */
using System.Collections.Generic;
using UnityEngine;

public class SK_Eff_IncRateALLAbility : SK_Eff_Base
{
    public SK_Eff_IncRateALLAbility()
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
        ExeEffIncRateALLAbility(_CardSkill, TargetList, index, SkillLv);
    }

    private void ExeEffIncRateALLAbility(CardSkill _CardSkill, List<Card> TargetList, int index, int SkillLv)
    {
        Skill skill = SingletonBehaviour<DBManager>.Instance.GetSkill(_CardSkill.SkillId);
        float efVal = NumValCalculator.CalcSkillEffectValue(skill, index, _CardSkill.CardLevel, SkillLv);
        // The calculated value is treated as a percent: 15 becomes 0.15 before per-card
        // adjustment.
        efVal /= 100f;
        eSKEFFECT efName = eSKEFFECT.SK_Eff_IncRateALLAbility;
        foreach (Card card in TargetList)
        {
            float maxDamage = efVal;
            // Passive-type adjustment acts on the fraction, not the raw percent.
            maxDamage = GetEffectValueByPassiveTypeSkill(card, skill.ePassiveType, maxDamage);
            bool isApplied = true;
            SKCardEffect sKCardEffect = null;
            sKCardEffect = AddIncCardSkillEffect(ref isApplied, _CardSkill, card, skill, efName, maxDamage, SkillLv);
            if (!isApplied)
            {
                continue;
            }
            // Recalculation runs only for cards where registration succeeded, so rejected targets
            // keep their current stats.
            card.CalcGameStats();
        }
    }
}
