/*
 * Applies the SK_Eff_IncSpd effect to the skill's target cards. The overload without a list
 * gathers targets from CardSkill.SkillTarget. The skill's computed value is used as a flat amount
 * and adjusted per card by passive type. It goes to AddIncCardSkillEffect and then, if immExe is
 * still true, to AddCardSkillEffect.
 */
using System.Collections.Generic;

public class SK_Eff_IncSpd : SK_Eff_Base
{
    public SK_Eff_IncSpd() { }

    public override void ExecuteSkillEffect(CardSkill _CardSkill, int index, int SkillLv)
    {
        List<Card> targetCardList = new List<Card>();
        _CardSkill.SkillTarget.GetTargetList(_CardSkill, ref targetCardList);
        ExecuteSkillEffect(_CardSkill, targetCardList, index, SkillLv);
    }

    /// <summary>
    /// User targets get no effect; the body is empty.
    /// </summary>
    public override void ExecuteSkillEffect(CardSkill _CardSkill, User player, int index, int SkillLv)
    {
    }

    public override void ExecuteSkillEffect(CardSkill _CardSkill, List<Card> TargetList, int index, int SkillLv)
    {
        ExeEffIncreaseSpd(_CardSkill, TargetList, index, SkillLv);
    }

    private void ExeEffIncreaseSpd(CardSkill _CardSkill, List<Card> TargetList, int index, int SkillLv)
    {
        Skill skill = SingletonBehaviour<DBManager>.Instance.GetSkill(_CardSkill.SkillId);
        // Unlike the rate effects, this value is not divided by 100: a computed 12 is passed on as
        // 12.
        float skillValue = NumValCalculator.CalcSkillEffectValue(skill, index, _CardSkill.CardLevel, SkillLv);

        eSKEFFECT effectType = eSKEFFECT.SK_Eff_IncSpd;

        foreach (Card card in TargetList)
        {
            // Each card starts again from the unadjusted amount.
            float value = skillValue;

            value = GetEffectValueByPassiveTypeSkill(card, skill.ePassiveType, value);

            bool immExe = true;
            SKCardEffect se = AddIncCardSkillEffect(ref immExe, _CardSkill, card, skill, effectType, value, SkillLv);
            // A false immExe, returned by reference, leaves this card out of AddCardSkillEffect.
            if (!immExe)
                continue;

            AddCardSkillEffect(se, card, effectType, value);
        }
    }
}
