/*
 * Applies the SK_Eff_IncRateReceiveHP effect to the cards chosen by the skill's target selector.
 * If no list is passed, targets are gathered from CardSkill.SkillTarget. The skill's computed
 * value is turned into a fraction and adjusted per card by passive type. It is then registered
 * through AddIncCardSkillEffect.
 */
using System.Collections.Generic;

public class SK_Eff_IncRateReceiveHP : SK_Eff_Base
{
    public SK_Eff_IncRateReceiveHP() { }

    public override void ExecuteSkillEffect(CardSkill _CardSkill, int index, int SkillLv)
    {
        List<Card> targetCardList = new List<Card>();
        _CardSkill.SkillTarget.GetTargetList(_CardSkill, ref targetCardList);
        ExecuteSkillEffect(_CardSkill, targetCardList, index, SkillLv);
    }

    /// <summary>
    /// Empty body: a User target leaves the battle unchanged for this effect.
    /// </summary>
    public override void ExecuteSkillEffect(CardSkill _CardSkill, User player, int index, int SkillLv)
    {
    }

    public override void ExecuteSkillEffect(CardSkill _CardSkill, List<Card> TargetList, int index, int SkillLv)
    {
        ExeEffIncreaseRateReceiveHP(_CardSkill, TargetList, index, SkillLv);
    }

    private void ExeEffIncreaseRateReceiveHP(CardSkill _CardSkill, List<Card> TargetList, int index, int SkillLv)
    {
        Skill skill = SingletonBehaviour<DBManager>.Instance.GetSkill(_CardSkill.SkillId);
        float skillValue = NumValCalculator.CalcSkillEffectValue(skill, index, _CardSkill.CardLevel, SkillLv);
        // Percentage to fraction: 20 becomes 0.2.
        skillValue /= 100;

        eSKEFFECT effectType = eSKEFFECT.SK_Eff_IncRateReceiveHP;

        foreach (Card card in TargetList)
        {
            // Each card starts from the unadjusted skillValue, so passive adjustments stay per
            // card.
            float value = skillValue;

            value = GetEffectValueByPassiveTypeSkill(card, skill.ePassiveType, value);

            bool immExe = true;
            // The loop body ends here; for this effect there is no AddCardSkillEffect step after
            // this call.
            SKCardEffect se = AddIncCardSkillEffect(ref immExe, _CardSkill, card, skill, effectType, value, SkillLv);
            if (!immExe)
                continue;
        }
    }
}
