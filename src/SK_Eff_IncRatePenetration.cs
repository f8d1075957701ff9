/*
 * Applies the SK_Eff_IncRatePenetration effect to the skill's target cards. Targets come from
 * CardSkill.SkillTarget when no list is given. The skill's computed value is divided by 100,
 * adjusted per card by passive type, and sent first to AddIncCardSkillEffect. It is then sent to
 * AddCardSkillEffect, but only when immExe is still true after the first call.
 */
using System.Collections.Generic;

public class SK_Eff_IncRatePenetration : SK_Eff_Base
{
    public SK_Eff_IncRatePenetration() { }

    public override void ExecuteSkillEffect(CardSkill _CardSkill, int index, int SkillLv)
    {
        List<Card> targetCardList = new List<Card>();
        _CardSkill.SkillTarget.GetTargetList(_CardSkill, ref targetCardList);
        ExecuteSkillEffect(_CardSkill, targetCardList, index, SkillLv);
    }

    /// <summary>
    /// No behaviour for User targets; only the card-list path does anything.
    /// </summary>
    public override void ExecuteSkillEffect(CardSkill _CardSkill, User player, int index, int SkillLv)
    {
    }

    public override void ExecuteSkillEffect(CardSkill _CardSkill, List<Card> TargetList, int index, int SkillLv)
    {
        ExeEffIncRatePenetration(_CardSkill, TargetList, index, SkillLv);
    }

    private void ExeEffIncRatePenetration(CardSkill _CardSkill, List<Card> TargetList, int index, int SkillLv)
    {
        Skill skill = SingletonBehaviour<DBManager>.Instance.GetSkill(_CardSkill.SkillId);
        float skillValue = NumValCalculator.CalcSkillEffectValue(skill, index, _CardSkill.CardLevel, SkillLv);
        // A computed 40 is carried on as 0.4.
        skillValue /= 100;

        eSKEFFECT effectType = eSKEFFECT.SK_Eff_IncRatePenetration;

        foreach (Card card in TargetList)
        {
            // Starting from the shared skillValue each time keeps one card's passive adjustment
            // separate from the others.
            float value = skillValue;

            value = GetEffectValueByPassiveTypeSkill(card, skill.ePassiveType, value);

            bool immExe = true;
            SKCardEffect se = AddIncCardSkillEffect(ref immExe, _CardSkill, card, skill, effectType, value, SkillLv);
            // A false immExe, set by reference in the previous call, skips AddCardSkillEffect for
            // this card only; the loop then continues with the next target.
            if (!immExe)
                continue;

            AddCardSkillEffect(se, card, effectType, value);
        }
    }
}
