/*
 * Adds a rate-based attack increase effect to each target card. Targets come from SkillTarget or
 * the passed list; the User overload is empty. The value is turned from a percent into a fraction,
 * adjusted per target for passive type, and gated by AddIncCardSkillEffect before
 * AddCardSkillEffect records it.
 */
using UnityEngine;
using System.Collections.Generic;

public class SK_Eff_IncATKByRatePASS : SK_Eff_Base
{
    public SK_Eff_IncATKByRatePASS()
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
        ExeEffIncATKByRateATK(_CardSkill, TargetList, index, SkillLv);
    }

    //탐체기 비례 공격력증가
    void ExeEffIncATKByRateATK(CardSkill _CardSkill, List<Card> TargetList, int index, int SkillLv)
    {
        Skill skillInfo = SingletonBehaviour<DBManager>.Instance.GetSkill(_CardSkill.SkillId);

        float value = NumValCalculator.CalcSkillEffectValue(skillInfo, index, _CardSkill.CardLevel, SkillLv);
        // Percent to fraction: a calculated 25 becomes 0.25.
        value /= 100.0f;

        eSKEFFECT skeffect = eSKEFFECT.SK_Eff_IncATKByRatePASS;

        foreach (Card target in TargetList)
        {
            float ResultValue = value;
            // Each target starts from the same base fraction, so one target's adjustment does not
            // carry to the next.
            ResultValue = GetEffectValueByPassiveTypeSkill(target, skillInfo.ePassiveType, ResultValue);

            bool executeSkill = true;
            SKCardEffect appliedSkill = null;

            appliedSkill = AddIncCardSkillEffect(ref executeSkill, _CardSkill, target, skillInfo, skeffect, ResultValue, SkillLv);
            // When the gate clears executeSkill, AddCardSkillEffect is skipped for that target.
            if (!executeSkill) continue;

            AddCardSkillEffect(appliedSkill, target, skeffect, ResultValue);
        }
    }

}
