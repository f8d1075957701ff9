/*
 * Applies a negated skill value as a decrease effect to each target card. The no-target overload
 * builds the list from the skill's SkillTarget and forwards it to the list overload, which runs
 * the private routine; the User overload does nothing. Each target's value goes through
 * GetEffectValueByPassiveTypeSkill, then AddDecCardSkillEffect decides through executeSkill
 * whether AddCardSkillEffect records it.
 */
using UnityEngine;
using System.Collections.Generic;

public class SK_Eff_DecSteal : SK_Eff_Base
{
    public SK_Eff_DecSteal()
        : base()
    {

    }

    public override void ExecuteSkillEffect(CardSkill _CardSkill, int index, int SkillLv)
    {
        List<Card> TargetList = new List<Card>();
        _CardSkill.SkillTarget.GetTargetList(_CardSkill, ref TargetList);

        ExecuteSkillEffect(_CardSkill, TargetList, index, SkillLv);
    }

    public override void ExecuteSkillEffect(CardSkill _CardSkill, User player, int index, int SkillLv)
    {

    }

    public override void ExecuteSkillEffect(CardSkill _CardSkill, List<Card> TargetList, int index, int SkillLv)
    {
        ExeEffDecreaseSteal(_CardSkill, TargetList, index, SkillLv);
    }

    //전투력감소
    void ExeEffDecreaseSteal(CardSkill _CardSkill, List<Card> TargetList, int index, int SkillLv)
    {
        Skill skillInfo = SingletonBehaviour<DBManager>.Instance.GetSkill(_CardSkill.SkillId);

        // Negated so the recorded value is negative: a calculated 20 becomes -20 before the
        // per-target passive adjustment.
        float value = -NumValCalculator.CalcSkillEffectValue(skillInfo, index, _CardSkill.CardLevel, SkillLv);

        eSKEFFECT skeffect = eSKEFFECT.SK_Eff_DecSteal;

        foreach (Card target in TargetList)
        {
            float ResultValue = value;
            ResultValue = GetEffectValueByPassiveTypeSkill(target, skillInfo.ePassiveType, ResultValue);

            bool executeSkill = true;
            SKCardEffect appliedSkill;
            appliedSkill = AddDecCardSkillEffect(ref executeSkill, _CardSkill, target, skillInfo, skeffect, ResultValue, SkillLv);
            if (!executeSkill) continue;

            AddCardSkillEffect(appliedSkill, target, skeffect, ResultValue);
        }
    }
}
