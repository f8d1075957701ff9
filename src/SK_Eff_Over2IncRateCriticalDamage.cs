/*
 * Applies the SK_Eff_Over2IncRateCriticalDamage effect to target cards, with the recorded amount
 * scaled by CardSkill.CardInfo.TargetCount when that count is positive. Targets come from
 * CardSkill.SkillTarget when no list is given. Per card, the value is divided by 100, adjusted by
 * passive type, and passed unscaled to AddIncCardSkillEffect. It then goes to AddCardSkillEffect
 * if immExe stays true.
 */
using System.Collections.Generic;

public class SK_Eff_Over2IncRateCriticalDamage : SK_Eff_Base
{
    public SK_Eff_Over2IncRateCriticalDamage() { }

    public override void ExecuteSkillEffect(CardSkill _CardSkill, int index, int SkillLv)
    {
        List<Card> targetCardList = new List<Card>();
        _CardSkill.SkillTarget.GetTargetList(_CardSkill, ref targetCardList);
        ExecuteSkillEffect(_CardSkill, targetCardList, index, SkillLv);
    }

    /// <summary>
    /// Empty: a User target is not affected.
    /// </summary>
    public override void ExecuteSkillEffect(CardSkill _CardSkill, User player, int index, int SkillLv)
    {
    }

    public override void ExecuteSkillEffect(CardSkill _CardSkill, List<Card> TargetList, int index, int SkillLv)
    {
        ExeEffOver2IncRateCriticalDamage(_CardSkill, TargetList, index, SkillLv);
    }

    private void ExeEffOver2IncRateCriticalDamage(CardSkill _CardSkill, List<Card> TargetList, int index, int SkillLv)
    {
        Skill skill = SingletonBehaviour<DBManager>.Instance.GetSkill(_CardSkill.SkillId);
        float skillValue = NumValCalculator.CalcSkillEffectValue(skill, index, _CardSkill.CardLevel, SkillLv);
        // Percentage to fraction, for example 25 becomes 0.25.
        skillValue /= 100;

        eSKEFFECT effectType = eSKEFFECT.SK_Eff_Over2IncRateCriticalDamage;

        foreach (Card card in TargetList)
        {
            float value = skillValue;

            value = GetEffectValueByPassiveTypeSkill(card, skill.ePassiveType, value);

            bool immExe = true;
            SKCardEffect se = AddIncCardSkillEffect(ref immExe, _CardSkill, card, skill, effectType, value, SkillLv);
            // A card whose immExe comes back false is left out of AddCardSkillEffect.
            if (!immExe)
                continue;

            // Example: 0.25 with a TargetCount of 2 records 0.5. A count of 0 or below records the
            // plain 0.25, so a missing count never zeroes the effect.
            if (_CardSkill.CardInfo.TargetCount > 0)
                AddCardSkillEffect(se, card, effectType, value * _CardSkill.CardInfo.TargetCount);
            else
                AddCardSkillEffect(se, card, effectType, value);
        }
    }
}
