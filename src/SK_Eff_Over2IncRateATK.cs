/*
 * Applies the SK_Eff_Over2IncRateATK effect to target cards and scales the recorded amount by
 * CardSkill.CardInfo.TargetCount. If no list is given, targets come from CardSkill.SkillTarget.
 * Each card's fractional value is adjusted by passive type and passed unscaled to
 * AddIncCardSkillEffect. When immExe stays true, it then goes to AddCardSkillEffect, multiplied if
 * the count is positive.
 */
using System.Collections.Generic;

public class SK_Eff_Over2IncRateATK : SK_Eff_Base
{
    public SK_Eff_Over2IncRateATK() { }

    public override void ExecuteSkillEffect(CardSkill _CardSkill, int index, int SkillLv)
    {
        List<Card> targetCardList = new List<Card>();
        _CardSkill.SkillTarget.GetTargetList(_CardSkill, ref targetCardList);
        ExecuteSkillEffect(_CardSkill, targetCardList, index, SkillLv);
    }

    /// <summary>
    /// No behaviour for User targets.
    /// </summary>
    public override void ExecuteSkillEffect(CardSkill _CardSkill, User player, int index, int SkillLv)
    {
    }

    public override void ExecuteSkillEffect(CardSkill _CardSkill, List<Card> TargetList, int index, int SkillLv)
    {
        ExeEffOver2IncRateATK(_CardSkill, TargetList, index, SkillLv);
    }

    private void ExeEffOver2IncRateATK(CardSkill _CardSkill, List<Card> TargetList, int index, int SkillLv)
    {
        Skill skill = SingletonBehaviour<DBManager>.Instance.GetSkill(_CardSkill.SkillId);
        float skillValue = NumValCalculator.CalcSkillEffectValue(skill, index, _CardSkill.CardLevel, SkillLv);
        // A computed 15 becomes 0.15.
        skillValue /= 100;

        eSKEFFECT effectType = eSKEFFECT.SK_Eff_Over2IncRateATK;

        foreach (Card card in TargetList)
        {
            float value = skillValue;

            value = GetEffectValueByPassiveTypeSkill(card, skill.ePassiveType, value);

            bool immExe = true;
            SKCardEffect se = AddIncCardSkillEffect(ref immExe, _CardSkill, card, skill, effectType, value, SkillLv);
            // When immExe is false, this card skips AddCardSkillEffect entirely.
            if (!immExe)
                continue;

            // Example: 0.15 with a TargetCount of 2 records 0.3. A count of 0 or below falls back
            // to the unmultiplied 0.15, never to zero.
            if (_CardSkill.CardInfo.TargetCount > 0)
                AddCardSkillEffect(se, card, effectType, value * _CardSkill.CardInfo.TargetCount);
            else
                AddCardSkillEffect(se, card, effectType, value);
        }
    }
}
