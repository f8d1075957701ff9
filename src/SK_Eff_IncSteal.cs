/*
 * Applies the SK_Eff_IncSteal effect to target cards, using the skill's computed value as a flat
 * amount rather than a percentage. Targets come from CardSkill.SkillTarget when no list is given.
 * Each card's amount is adjusted by passive type and given to AddIncCardSkillEffect. It is then
 * given to AddCardSkillEffect if immExe stays true.
 */
using System.Collections.Generic;

public class SK_Eff_IncSteal : SK_Eff_Base
{
    public SK_Eff_IncSteal() { }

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
        ExeEffIncreaseSteal(_CardSkill, TargetList, index, SkillLv);
    }

    private void ExeEffIncreaseSteal(CardSkill _CardSkill, List<Card> TargetList, int index, int SkillLv)
    {
        Skill skill = SingletonBehaviour<DBManager>.Instance.GetSkill(_CardSkill.SkillId);
        // No division by 100 here, so a computed 8 stays 8.
        float skillValue = NumValCalculator.CalcSkillEffectValue(skill, index, _CardSkill.CardLevel, SkillLv);

        eSKEFFECT effectType = eSKEFFECT.SK_Eff_IncSteal;

        foreach (Card card in TargetList)
        {
            // Reset for each target so passive adjustments do not accumulate.
            float value = skillValue;

            value = GetEffectValueByPassiveTypeSkill(card, skill.ePassiveType, value);

            bool immExe = true;
            SKCardEffect se = AddIncCardSkillEffect(ref immExe, _CardSkill, card, skill, effectType, value, SkillLv);
            // Cards whose immExe comes back false skip AddCardSkillEffect; the loop moves on to
            // the next card.
            if (!immExe)
                continue;

            AddCardSkillEffect(se, card, effectType, value);
        }
    }
}
