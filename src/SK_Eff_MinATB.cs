/*
 * Applies the SK_Eff_MinATB effect to the cards picked by the skill's target selector. The
 * overload without a list fills one from CardSkill.SkillTarget. The skill's computed value is made
 * a fraction and adjusted per card by passive type. It is registered through AddIncCardSkillEffect
 * only.
 */
using System.Collections.Generic;

public class SK_Eff_MinATB : SK_Eff_Base
{
    public SK_Eff_MinATB() { }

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
        ExeEffMinATB(_CardSkill, TargetList, index, SkillLv);
    }

    private void ExeEffMinATB(CardSkill _CardSkill, List<Card> TargetList, int index, int SkillLv)
    {
        Skill skill = SingletonBehaviour<DBManager>.Instance.GetSkill(_CardSkill.SkillId);
        float skillValue = NumValCalculator.CalcSkillEffectValue(skill, index, _CardSkill.CardLevel, SkillLv);
        // A computed 20 becomes 0.2.
        skillValue /= 100;

        eSKEFFECT effectType = eSKEFFECT.SK_Eff_MinATB;
        
        foreach (Card card in TargetList)
        {
            // Each card starts from skillValue, so one card's passive adjustment does not reach
            // another card.
            float value = skillValue;

            value = GetEffectValueByPassiveTypeSkill(card, skill.ePassiveType, value);

            bool immExe = true;
            // The loop ends with this call for this effect; there is no AddCardSkillEffect step.
            SKCardEffect se = AddIncCardSkillEffect(ref immExe, _CardSkill, card, skill, effectType, value, SkillLv);
            if (!immExe)
                continue;
        }
    }
}
