/*
 * Applies the SK_Eff_IncRateNeedSpirits skill effect to the cards picked by the skill's target
 * selector. The overload without a list fills one from CardSkill.SkillTarget and forwards it. The
 * list overload looks up the Skill in DBManager, turns its computed value into a fraction, adjusts
 * it per card by passive type, and hands it to AddIncCardSkillEffect.
 */
using System.Collections.Generic;

public class SK_Eff_IncRateNeedSpirits : SK_Eff_Base
{
    public SK_Eff_IncRateNeedSpirits() { }

    public override void ExecuteSkillEffect(CardSkill _CardSkill, int index, int SkillLv)
    {
        List<Card> targetCardList = new List<Card>();
        _CardSkill.SkillTarget.GetTargetList(_CardSkill, ref targetCardList);
        ExecuteSkillEffect(_CardSkill, targetCardList, index, SkillLv);
    }

    /// <summary>
    /// Left empty, so this effect does nothing when aimed at a User rather than at cards.
    /// </summary>
    public override void ExecuteSkillEffect(CardSkill _CardSkill, User player, int index, int SkillLv)
    {
    }

    public override void ExecuteSkillEffect(CardSkill _CardSkill, List<Card> TargetList, int index, int SkillLv)
    {
        ExeEffIncRateNeedSpirits(_CardSkill, TargetList, index, SkillLv);
    }

    private void ExeEffIncRateNeedSpirits(CardSkill _CardSkill, List<Card> TargetList, int index, int SkillLv)
    {
        Skill skill = SingletonBehaviour<DBManager>.Instance.GetSkill(_CardSkill.SkillId);
        float skillValue = NumValCalculator.CalcSkillEffectValue(skill, index, _CardSkill.CardLevel, SkillLv);
        // The computed value is read as a percentage: 25 becomes 0.25.
        skillValue /= 100;

        eSKEFFECT effectType = eSKEFFECT.SK_Eff_IncRateNeedSpirits;

        foreach (Card card in TargetList)
        {
            // Each card starts again from skillValue, so one card's passive adjustment never
            // carries into the next card's value.
            float value = skillValue;

            value = GetEffectValueByPassiveTypeSkill(card, skill.ePassiveType, value);

            bool immExe = true;
            // For this effect the loop body ends with this call; no AddCardSkillEffect step
            // follows it.
            SKCardEffect se = AddIncCardSkillEffect(ref immExe, _CardSkill, card, skill, effectType, value, SkillLv);
            if (!immExe)
                continue;
        }
    }
}
