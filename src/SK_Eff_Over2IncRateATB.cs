/*
 * Applies the SK_Eff_Over2IncRateATB effect to target cards, scaling the recorded amount by the
 * count in CardSkill.CardInfo.TargetCount. Targets come from CardSkill.SkillTarget when no list is
 * passed. Per card, the fractional value is adjusted by passive type and sent to
 * AddIncCardSkillEffect unscaled. If immExe stays true, it is then recorded through
 * AddCardSkillEffect, multiplied when the count is positive.
 */
using System.Collections.Generic;

public class SK_Eff_Over2IncRateATB : SK_Eff_Base
{
    public SK_Eff_Over2IncRateATB() { }

    public override void ExecuteSkillEffect(CardSkill _CardSkill, int index, int SkillLv)
    {
        List<Card> targetCardList = new List<Card>();
        _CardSkill.SkillTarget.GetTargetList(_CardSkill, ref targetCardList);
        ExecuteSkillEffect(_CardSkill, targetCardList, index, SkillLv);
    }

    /// <summary>
    /// Empty: this effect is not applied to a User.
    /// </summary>
    public override void ExecuteSkillEffect(CardSkill _CardSkill, User player, int index, int SkillLv)
    {
    }

    public override void ExecuteSkillEffect(CardSkill _CardSkill, List<Card> TargetList, int index, int SkillLv)
    {
        ExeEffOver2IncRateATB(_CardSkill, TargetList, index, SkillLv);
    }

    private void ExeEffOver2IncRateATB(CardSkill _CardSkill, List<Card> TargetList, int index, int SkillLv)
    {
        Skill skill = SingletonBehaviour<DBManager>.Instance.GetSkill(_CardSkill.SkillId);
        float skillValue = NumValCalculator.CalcSkillEffectValue(skill, index, _CardSkill.CardLevel, SkillLv);
        // Percentage to fraction, for example 10 becomes 0.1.
        skillValue /= 100;

        eSKEFFECT effectType = eSKEFFECT.SK_Eff_Over2IncRateATB;

        foreach (Card card in TargetList)
        {
            float value = skillValue;

            value = GetEffectValueByPassiveTypeSkill(card, skill.ePassiveType, value);

            bool immExe = true;
            SKCardEffect se = AddIncCardSkillEffect(ref immExe, _CardSkill, card, skill, effectType, value, SkillLv);
            // When immExe comes back false, the card gets neither the scaled nor the unscaled
            // AddCardSkillEffect call.
            if (!immExe)
                continue;

            // Example: with a value of 0.1 and a TargetCount of 3, the recorded amount is 0.3.
            // With a TargetCount of 0 or less, the plain 0.1 is used, so the amount is never
            // zeroed or made negative.
            if (_CardSkill.CardInfo.TargetCount > 0)
                AddCardSkillEffect(se, card, effectType, value * _CardSkill.CardInfo.TargetCount);
            else
                AddCardSkillEffect(se, card, effectType, value);
        }
    }
}
