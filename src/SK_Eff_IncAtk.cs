/*
 * Grants a flat attack increase effect to each target card. Targets come from SkillTarget or the
 * passed list; the User overload is empty. The value is computed once from the skill, card level
 * and skill level, adjusted per target by passive type, and gated by AddIncCardSkillEffect; only
 * targets it leaves with executeSkill true get AddCardSkillEffect.
 */
using UnityEngine;
using System.Collections.Generic;

public class SK_Eff_IncAtk : SK_Eff_Base
{
    public SK_Eff_IncAtk()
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
        ExeEffIncreaseAtk(_CardSkill, TargetList, index, SkillLv);
    }

    //공격력증가
    void ExeEffIncreaseAtk(CardSkill _CardSkill, List<Card> TargetList, int index, int SkillLv)
    {
        Skill skillInfo = SingletonBehaviour<DBManager>.Instance.GetSkill(_CardSkill.SkillId);

        // Computed once for all targets and not turned into a fraction, so a calculated 50 is
        // passed on as 50 before passive adjustment.
        float value = NumValCalculator.CalcSkillEffectValue(skillInfo, index, _CardSkill.CardLevel, SkillLv);

        eSKEFFECT skeffect = eSKEFFECT.SK_Eff_IncAtk;

        foreach (Card target in TargetList)
        {
            float ResultValue = value;
            ResultValue = GetEffectValueByPassiveTypeSkill(target, skillInfo.ePassiveType, ResultValue);

            bool executeSkill = true;
            SKCardEffect appliedSkill = null;
            appliedSkill = AddIncCardSkillEffect(ref executeSkill, _CardSkill, target, skillInfo, skeffect, ResultValue, SkillLv);
            if (!executeSkill) continue;

            AddCardSkillEffect(appliedSkill, target, skeffect, ResultValue);
        }
    }
}
