/*
 * Passes an IncAtkStealEveryDef effect to AddIncCardSkillEffect for each target card and makes no
 * further change. Targets come from SkillTarget or the passed list; the User overload is empty.
 * The value is computed once from the skill data and adjusted per target by passive type.
 */
using UnityEngine;
using System.Collections.Generic;

public class SK_Eff_IncAtkStealEveryDef : SK_Eff_Base
{
    public SK_Eff_IncAtkStealEveryDef()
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
        ExeEffIncAtkStealEveryDef(_CardSkill, TargetList, index, SkillLv);
    }

    //전투력증가
    void ExeEffIncAtkStealEveryDef(CardSkill _CardSkill, List<Card> TargetList, int index, int SkillLv)
    {
        Skill skillInfo = SingletonBehaviour<DBManager>.Instance.GetSkill(_CardSkill.SkillId);

        // The flat value is used as is, with no percent division or negation: a calculated 12
        // stays 12.
        float value = NumValCalculator.CalcSkillEffectValue(skillInfo, index, _CardSkill.CardLevel, SkillLv);

        eSKEFFECT skeffect = eSKEFFECT.SK_Eff_IncAtkStealEveryDef;

        foreach (Card target in TargetList)
        {
            float ResultValue = value;
            // The passive-type adjustment starts fresh from the base value for every target.
            ResultValue = GetEffectValueByPassiveTypeSkill(target, skillInfo.ePassiveType, ResultValue);

            bool executeSkill = true;
            SKCardEffect appliedSkill = null;
            appliedSkill = AddIncCardSkillEffect(ref executeSkill, _CardSkill, target, skillInfo, skeffect, ResultValue, SkillLv);
            if (!executeSkill) continue;

        }
    }
}
