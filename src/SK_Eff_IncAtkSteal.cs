/*
 * Applies a positive skill value as an IncAtkSteal effect to each target card. Targets come from
 * SkillTarget or the passed list; the User overload is empty. Each target's value is adjusted by
 * passive type, gated by AddIncCardSkillEffect, and recorded with AddCardSkillEffect only when
 * executeSkill stays true.
 */
using UnityEngine;
using System.Collections.Generic;

public class SK_Eff_IncAtkSteal : SK_Eff_Base
{
    public SK_Eff_IncAtkSteal()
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
        ExeEffIncreaseAtkSteal(_CardSkill, TargetList, index, SkillLv);
    }

    //전투력증가
    void ExeEffIncreaseAtkSteal(CardSkill _CardSkill, List<Card> TargetList, int index, int SkillLv)
    {
        Skill skillInfo = SingletonBehaviour<DBManager>.Instance.GetSkill(_CardSkill.SkillId);

        // Not negated or divided, so a calculated 20 is recorded as 20 before the passive
        // adjustment.
        float value = NumValCalculator.CalcSkillEffectValue(skillInfo, index, _CardSkill.CardLevel, SkillLv);

        eSKEFFECT skeffect = eSKEFFECT.SK_Eff_IncAtkSteal;

        foreach (Card target in TargetList)
        {
            float ResultValue = value;
            ResultValue = GetEffectValueByPassiveTypeSkill(target, skillInfo.ePassiveType, ResultValue);

            bool executeSkill = true;
            SKCardEffect appliedSkill = null;
            appliedSkill = AddIncCardSkillEffect(ref executeSkill, _CardSkill, target, skillInfo, skeffect, ResultValue, SkillLv);
            // Skipped targets get no AddCardSkillEffect call.
            if (!executeSkill) continue;

            AddCardSkillEffect(appliedSkill, target, skeffect, ResultValue);
        }
    }

}
