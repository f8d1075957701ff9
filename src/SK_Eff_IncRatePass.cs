/*
 * Applies the SK_Eff_IncRatePass effect to the cards the skill targets. The entry point without a
 * list asks CardSkill.SkillTarget for targets and forwards them. For each card, the list path
 * takes the skill's computed value as a fraction and adjusts it by passive type. It then passes
 * the value to AddIncCardSkillEffect, and afterwards to AddCardSkillEffect if that call left
 * immExe true.
 */
using System.Collections.Generic;

public class SK_Eff_IncRatePass : SK_Eff_Base
{
    public SK_Eff_IncRatePass() { }

    public override void ExecuteSkillEffect(CardSkill _CardSkill, int index, int SkillLv)
    {
        List<Card> targetCardList = new List<Card>();
        _CardSkill.SkillTarget.GetTargetList(_CardSkill, ref targetCardList);
        ExecuteSkillEffect(_CardSkill, targetCardList, index, SkillLv);
    }

    /// <summary>
    /// Empty: targeting a User instead of cards has no effect here.
    /// </summary>
    public override void ExecuteSkillEffect(CardSkill _CardSkill, User player, int index, int SkillLv)
    {
    }

    public override void ExecuteSkillEffect(CardSkill _CardSkill, List<Card> TargetList, int index, int SkillLv)
    {
        ExeEffIncreaseRatePass(_CardSkill, TargetList, index, SkillLv);
    }

    private void ExeEffIncreaseRatePass(CardSkill _CardSkill, List<Card> TargetList, int index, int SkillLv)
    {
        Skill skill = SingletonBehaviour<DBManager>.Instance.GetSkill(_CardSkill.SkillId);
        float skillValue = NumValCalculator.CalcSkillEffectValue(skill, index, _CardSkill.CardLevel, SkillLv);
        // Percentage to fraction, for example 30 becomes 0.3.
        skillValue /= 100;

        eSKEFFECT effectType = eSKEFFECT.SK_Eff_IncRatePass;

        foreach (Card card in TargetList)
        {
            // Reset per card so that passive adjustments do not accumulate across targets.
            float value = skillValue;

            value = GetEffectValueByPassiveTypeSkill(card, skill.ePassiveType, value);

            bool immExe = true;
            SKCardEffect se = AddIncCardSkillEffect(ref immExe, _CardSkill, card, skill, effectType, value, SkillLv);
            // AddIncCardSkillEffect can clear immExe through its ref parameter; a card left with
            // immExe false gets no AddCardSkillEffect call.
            if (!immExe)
                continue;

            AddCardSkillEffect(se, card, effectType, value);
        }
    }

}
