/*
 * Adds a stat-boost effect to each target card, then has the card recompute its stats. Targets
 * come from SkillTarget or the passed list; the User overload is empty. The value is adjusted for
 * passive type and passed to AddIncCardSkillEffect, the only effect call made here, since no
 * AddCardSkillEffect call follows.
 */
using UnityEngine;
using System.Collections.Generic;

public class SK_Eff_IncALLAbility : SK_Eff_Base
{
    public SK_Eff_IncALLAbility()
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
        ExeEffIncALLAbility(_CardSkill, TargetList, index, SkillLv);
    }

    void ExeEffIncALLAbility(CardSkill _CardSkill, List<Card> TargetList, int index, int SkillLv)
    {
        Skill skillInfo = SingletonBehaviour<DBManager>.Instance.GetSkill(_CardSkill.SkillId);

        float value = NumValCalculator.CalcSkillEffectValue(skillInfo, index, _CardSkill.CardLevel, SkillLv);

        eSKEFFECT skeffect = eSKEFFECT.SK_Eff_IncALLAbility;

        foreach (Card target in TargetList)
        {
            float ResultValue = value;
            ResultValue = GetEffectValueByPassiveTypeSkill(target, skillInfo.ePassiveType, ResultValue);

            bool executeSkill = true;
            SKCardEffect appliedSkill = null;
            appliedSkill = AddIncCardSkillEffect(ref executeSkill, _CardSkill, target, skillInfo, skeffect, ResultValue, SkillLv);
            if (!executeSkill) continue;

            // CalcGameStats runs only for targets the gate let through, after their effect was
            // added.
            target.CalcGameStats();
        }
    }
}
