/*
 * Applies the SK_Eff_Over2IncRateCounterChance effect to target cards, with the recorded amount
 * multiplied by CardSkill.CardInfo.TargetCount when that count is positive. Targets come from
 * CardSkill.SkillTarget when no list is given. Each card's value is divided by 100 and adjusted by
 * passive type. It then goes unscaled to AddIncCardSkillEffect, and to AddCardSkillEffect if
 * immExe stays true.
 */
using System.Collections.Generic;

public class SK_Eff_Over2IncRateCounterChance : SK_Eff_Base
{
    public SK_Eff_Over2IncRateCounterChance() { }

    public override void ExecuteSkillEffect(CardSkill _CardSkill, int index, int SkillLv)
    {
        List<Card> targetCardList = new List<Card>();
        _CardSkill.SkillTarget.GetTargetList(_CardSkill, ref targetCardList);
        ExecuteSkillEffect(_CardSkill, targetCardList, index, SkillLv);
    }

    /// <summary>
    /// Empty: User targets receive nothing from this effect.
    /// </summary>
    public override void ExecuteSkillEffect(CardSkill _CardSkill, User player, int index, int SkillLv)
    {
    }

    public override void ExecuteSkillEffect(CardSkill _CardSkill, List<Card> TargetList, int index, int SkillLv)
    {
        ExeEffOver2IncRateCounterChance(_CardSkill, TargetList, index, SkillLv);
    }

    private void ExeEffOver2IncRateCounterChance(CardSkill _CardSkill, List<Card> TargetList, int index, int SkillLv)
    {
        Skill skill = SingletonBehaviour<DBManager>.Instance.GetSkill(_CardSkill.SkillId);
        float skillValue = NumValCalculator.CalcSkillEffectValue(skill, index, _CardSkill.CardLevel, SkillLv);
        // Percentage to fraction, for example 5 becomes 0.05.
        skillValue /= 100;

        eSKEFFECT effectType = eSKEFFECT.SK_Eff_Over2IncRateCounterChance;

        foreach (Card card in TargetList)
        {
            float value = skillValue;

            value = GetEffectValueByPassiveTypeSkill(card, skill.ePassiveType, value);

            bool immExe = true;
            SKCardEffect se = AddIncCardSkillEffect(ref immExe, _CardSkill, card, skill, effectType, value, SkillLv);
            // A false immExe, returned by reference, skips AddCardSkillEffect for this card.
            if (!immExe)
                continue;

            // Example: 0.05 with a TargetCount of 4 records 0.2. A count of 0 or less records the
            // plain 0.05, so the effect is never wiped out by a zero multiplier.
            if (_CardSkill.CardInfo.TargetCount > 0)
                AddCardSkillEffect(se, card, effectType, value * _CardSkill.CardInfo.TargetCount);
            else
                AddCardSkillEffect(se, card, effectType, value);
        }
    }
}
