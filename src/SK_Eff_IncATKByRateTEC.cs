/*
 * Applies a rate-based attack increase to each target card through AddIncCardSkillEffect alone.
 * Targets come from SkillTarget or the passed list; the User overload is empty. No
 * AddCardSkillEffect call follows, so what AddIncCardSkillEffect does is the whole effect for each
 * target.
 */
using UnityEngine;
using System.Collections.Generic;

public class SK_Eff_IncATKByRateTEC : SK_Eff_Base
{
    public SK_Eff_IncATKByRateTEC()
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
        ExeEffIncATKByRateTEC(_CardSkill, TargetList, index, SkillLv);
    }

    //탐체기 비례 공격력증가
    void ExeEffIncATKByRateTEC(CardSkill _CardSkill, List<Card> TargetList, int index, int SkillLv)
    {
        Skill skillInfo = SingletonBehaviour<DBManager>.Instance.GetSkill(_CardSkill.SkillId);

        float value = NumValCalculator.CalcSkillEffectValue(skillInfo, index, _CardSkill.CardLevel, SkillLv);
        // Percent to fraction: a calculated 30 becomes 0.3.
        value /= 100.0f;

        eSKEFFECT skeffect = eSKEFFECT.SK_Eff_IncATKByRateTEC;

        foreach (Card target in TargetList)
        {

            float ResultValue = value;
            // Each target starts from the same fraction before its passive-type adjustment, so
            // adjustments do not accumulate across targets.
            ResultValue = GetEffectValueByPassiveTypeSkill(target, skillInfo.ePassiveType, ResultValue);

            bool executeSkill = true;
            SKCardEffect appliedSkill = null;
            appliedSkill = AddIncCardSkillEffect(ref executeSkill, _CardSkill, target, skillInfo, skeffect, ResultValue, SkillLv);
            if (!executeSkill) continue;
        }
    }

}
