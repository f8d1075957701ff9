/*
 * Defines an effect whose list overload has an empty body, so neither the target-free nor the list
 * entry point changes any card.
 */
using System.Collections.Generic;
using UnityEngine;

public class SK_Eff_IncRateBallOwn : SK_Eff_Base
{
    public SK_Eff_IncRateBallOwn()
    {
    }

    public override void ExecuteSkillEffect(CardSkill _CardSkill, int index, int SkillLv)
    {
        // Targets are still collected from SkillTarget before the empty list overload is called.
        List<Card> targetList = new List<Card>();
        _CardSkill.SkillTarget.GetTargetList(_CardSkill, ref targetList);
        ExecuteSkillEffect(_CardSkill, targetList, index, SkillLv);
    }

    public override void ExecuteSkillEffect(CardSkill _CardSkill, User player, int index, int SkillLv)
    {
    }

    public override void ExecuteSkillEffect(CardSkill _CardSkill, List<Card> TargetList, int index, int SkillLv)
    {
    }
}
