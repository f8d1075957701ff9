/*
 * Applies the SK_Eff_IncRateSupportType effect to target cards. When no list is given, targets
 * come from CardSkill.SkillTarget. The skill's computed value is divided by 100 and adjusted per
 * card by passive type. Each card's value is then handed to AddIncCardSkillEffect, and nothing
 * further is done with it.
 */
using System.Collections.Generic;

public class SK_Eff_IncRateSupportType : SK_Eff_Base
{
    public SK_Eff_IncRateSupportType() { }

    public override void ExecuteSkillEffect(CardSkill _CardSkill, int index, int SkillLv)
    {
        List<Card> targetCardList = new List<Card>();
        _CardSkill.SkillTarget.GetTargetList(_CardSkill, ref targetCardList);
        ExecuteSkillEffect(_CardSkill, targetCardList, index, SkillLv);
    }

    /// <summary>
    /// Empty body: a User target does not receive this effect.
    /// </summary>
    public override void ExecuteSkillEffect(CardSkill _CardSkill, User player, int index, int SkillLv)
    {
    }

    public override void ExecuteSkillEffect(CardSkill _CardSkill, List<Card> TargetList, int index, int SkillLv)
    {
        ExeEffIncreaseRateSupportType(_CardSkill, TargetList, index, SkillLv);
    }

    private void ExeEffIncreaseRateSupportType(CardSkill _CardSkill, List<Card> TargetList, int index, int SkillLv)
    {
        Skill skill = SingletonBehaviour<DBManager>.Instance.GetSkill(_CardSkill.SkillId);
        float skillValue = NumValCalculator.CalcSkillEffectValue(skill, index, _CardSkill.CardLevel, SkillLv);
        // Percentage to fraction, for example 50 becomes 0.5.
        skillValue /= 100;

        eSKEFFECT effectType = eSKEFFECT.SK_Eff_IncRateSupportType;

        foreach (Card card in TargetList)
        {
            // Reset per card so passive adjustments stay separate between targets.
            float value = skillValue;

            value = GetEffectValueByPassiveTypeSkill(card, skill.ePassiveType, value);

            bool immExe = true;
            // Registration happens only in this call; no AddCardSkillEffect step follows for this
            // effect.
            SKCardEffect se = AddIncCardSkillEffect(ref immExe, _CardSkill, card, skill, effectType, value, SkillLv);
            if (!immExe)
                continue;
        }
    }
}
