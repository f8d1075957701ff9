/*
 * Applies the SK_Eff_IncRateStrengthenType effect to the cards chosen by the skill's target
 * selector. Targets are gathered from CardSkill.SkillTarget when no list is passed. The skill's
 * computed value is turned into a fraction and adjusted per card by passive type. It is then
 * registered only through AddIncCardSkillEffect.
 */
using System.Collections.Generic;

public class SK_Eff_IncRateStrengthenType : SK_Eff_Base
{
    public SK_Eff_IncRateStrengthenType() { }

    public override void ExecuteSkillEffect(CardSkill _CardSkill, int index, int SkillLv)
    {
        List<Card> targetCardList = new List<Card>();
        _CardSkill.SkillTarget.GetTargetList(_CardSkill, ref targetCardList);
        ExecuteSkillEffect(_CardSkill, targetCardList, index, SkillLv);
    }

    /// <summary>
    /// Does nothing for a User target; only cards are affected.
    /// </summary>
    public override void ExecuteSkillEffect(CardSkill _CardSkill, User player, int index, int SkillLv)
    {
    }

    public override void ExecuteSkillEffect(CardSkill _CardSkill, List<Card> TargetList, int index, int SkillLv)
    {
        ExeEffIncreaseRateStrengthenType(_CardSkill, TargetList, index, SkillLv);
    }

    private void ExeEffIncreaseRateStrengthenType(CardSkill _CardSkill, List<Card> TargetList, int index, int SkillLv)
    {
        Skill skill = SingletonBehaviour<DBManager>.Instance.GetSkill(_CardSkill.SkillId);
        float skillValue = NumValCalculator.CalcSkillEffectValue(skill, index, _CardSkill.CardLevel, SkillLv);
        // A computed 10 becomes 0.1.
        skillValue /= 100;

        eSKEFFECT effectType = eSKEFFECT.SK_Eff_IncRateStrengthenType;

        foreach (Card card in TargetList)
        {
            // Each card starts from the shared skillValue, so passive adjustments never stack
            // across targets.
            float value = skillValue;

            value = GetEffectValueByPassiveTypeSkill(card, skill.ePassiveType, value);

            bool immExe = true;
            // The loop body ends with this call; this effect has no AddCardSkillEffect step.
            SKCardEffect se = AddIncCardSkillEffect(ref immExe, _CardSkill, card, skill, effectType, value, SkillLv);
            if (!immExe)
                continue;
        }
    }
}
