/*
 * Applies the SK_Eff_Over2IncRateCriticalChance effect to target cards, with the recorded amount
 * multiplied by CardSkill.CardInfo.TargetCount when that count is positive. Targets are gathered
 * from CardSkill.SkillTarget if no list is passed. Each card's fractional value is adjusted by
 * passive type and sent unscaled to AddIncCardSkillEffect. It then goes to AddCardSkillEffect if
 * immExe remains true.
 */
using System.Collections.Generic;

public class SK_Eff_Over2IncRateCriticalChance : SK_Eff_Base
{
    public SK_Eff_Over2IncRateCriticalChance() { }

    public override void ExecuteSkillEffect(CardSkill _CardSkill, int index, int SkillLv)
    {
        List<Card> targetCardList = new List<Card>();
        _CardSkill.SkillTarget.GetTargetList(_CardSkill, ref targetCardList);
        ExecuteSkillEffect(_CardSkill, targetCardList, index, SkillLv);
    }

    /// <summary>
    /// No effect on User targets; the body is empty.
    /// </summary>
    public override void ExecuteSkillEffect(CardSkill _CardSkill, User player, int index, int SkillLv)
    {
    }

    public override void ExecuteSkillEffect(CardSkill _CardSkill, List<Card> TargetList, int index, int SkillLv)
    {
        ExeEffOver2IncRateCriticalChance(_CardSkill, TargetList, index, SkillLv);
    }

    private void ExeEffOver2IncRateCriticalChance(CardSkill _CardSkill, List<Card> TargetList, int index, int SkillLv)
    {
        Skill skill = SingletonBehaviour<DBManager>.Instance.GetSkill(_CardSkill.SkillId);
        float skillValue = NumValCalculator.CalcSkillEffectValue(skill, index, _CardSkill.CardLevel, SkillLv);
        // A computed 8 becomes 0.08.
        skillValue /= 100;

        eSKEFFECT effectType = eSKEFFECT.SK_Eff_Over2IncRateCriticalChance;

        foreach (Card card in TargetList)
        {
            float value = skillValue;

            value = GetEffectValueByPassiveTypeSkill(card, skill.ePassiveType, value);

            bool immExe = true;
            SKCardEffect se = AddIncCardSkillEffect(ref immExe, _CardSkill, card, skill, effectType, value, SkillLv);
            // If AddIncCardSkillEffect leaves immExe false, the card gets no AddCardSkillEffect
            // call.
            if (!immExe)
                continue;

            // Example: 0.08 with a TargetCount of 5 records 0.4. With a TargetCount of 0 or less,
            // the unmultiplied 0.08 is recorded instead of a zero or negative amount.
            if (_CardSkill.CardInfo.TargetCount > 0)
                AddCardSkillEffect(se, card, effectType, value * _CardSkill.CardInfo.TargetCount);
            else
                AddCardSkillEffect(se, card, effectType, value);
        }
    }
}
