/*
 * Applies the SK_Eff_IncRateSteal effect to the skill's target cards. Without a list, targets are
 * filled from CardSkill.SkillTarget. The skill's computed value is divided by 100 and adjusted per
 * card by passive type. It goes first to AddIncCardSkillEffect and, if immExe survives that call
 * as true, then to AddCardSkillEffect.
 */
using System.Collections.Generic;

public class SK_Eff_IncRateSteal : SK_Eff_Base
{
    public SK_Eff_IncRateSteal() { }

    public override void ExecuteSkillEffect(CardSkill _CardSkill, int index, int SkillLv)
    {
        List<Card> targetCardList = new List<Card>();
        _CardSkill.SkillTarget.GetTargetList(_CardSkill, ref targetCardList);
        ExecuteSkillEffect(_CardSkill, targetCardList, index, SkillLv);
    }

    /// <summary>
    /// Empty: User targets are ignored by this effect.
    /// </summary>
    public override void ExecuteSkillEffect(CardSkill _CardSkill, User player, int index, int SkillLv)
    {
    }

    public override void ExecuteSkillEffect(CardSkill _CardSkill, List<Card> TargetList, int index, int SkillLv)
    {
        ExeEffIncreaseRateSteal(_CardSkill, TargetList, index, SkillLv);
    }

    private void ExeEffIncreaseRateSteal(CardSkill _CardSkill, List<Card> TargetList, int index, int SkillLv)
    {
        Skill skill = SingletonBehaviour<DBManager>.Instance.GetSkill(_CardSkill.SkillId);
        float skillValue = NumValCalculator.CalcSkillEffectValue(skill, index, _CardSkill.CardLevel, SkillLv);
        // Percentage to fraction, for example 35 becomes 0.35.
        skillValue /= 100;

        eSKEFFECT effectType = eSKEFFECT.SK_Eff_IncRateSteal;

        foreach (Card card in TargetList)
        {
            // Reset for each card so one card's passive adjustment cannot change another card's
            // value.
            float value = skillValue;

            value = GetEffectValueByPassiveTypeSkill(card, skill.ePassiveType, value);

            bool immExe = true;
            SKCardEffect se = AddIncCardSkillEffect(ref immExe, _CardSkill, card, skill, effectType, value, SkillLv);
            // immExe is set to true first and may come back false from AddIncCardSkillEffect; in
            // that case this card is not passed to AddCardSkillEffect.
            if (!immExe)
                continue;

            AddCardSkillEffect(se, card, effectType, value);
        }
    }
}
