/*
 * Registers a percentage change to damage by support type on each card in the target list. The
 * no-target overload gets the list from the skill's SkillTarget and forwards it; the User overload
 * does nothing. Each card's value is the negated table percent over 100 after the passive-type
 * adjustment. It reaches only AddDecCardSkillEffect; no AddCardSkillEffect call follows.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// SupportType 대미지(데미지 종류에 따라 %로 증감)가 정해진 시간동안 증감
/// </summary>
public class SK_Eff_DecRateSupportType : SK_Eff_Base
{
    public SK_Eff_DecRateSupportType() : base()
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
        ExeEffDecreaseRateSupportType(_CardSkill, TargetList, index, SkillLv);
    }

    private void ExeEffDecreaseRateSupportType(CardSkill _CardSkill, List<Card> TargetList, int index, int SkillLv)
    {
        Skill skill = SingletonBehaviour<DBManager>.Instance.GetSkill(_CardSkill.SkillId);
        // The unary minus applies to the whole calculated value, so 20 becomes -20 and then -0.2
        // after the division.
        float Value = -NumValCalculator.CalcSkillEffectValue(skill, index, _CardSkill.CardLevel, SkillLv);
        Value /= 100;

        //------------------------------------------------------
        // 스킬 이펙트
        //------------------------------------------------------
        eSKEFFECT SKType = eSKEFFECT.SK_Eff_DecRateSupportType;
        foreach (Card NowCard in TargetList)
        {
            float NewValue = Value;

            //색출재판!(패시브)
            // 디버프 받은 총합 이펙트는 감소시킨다.
            NewValue = GetEffectValueByPassiveTypeSkill(NowCard, skill.ePassiveType, NewValue);

            bool IsAddCardEffect = true;
            SKCardEffect SkCardEffect = AddDecCardSkillEffect(ref IsAddCardEffect, _CardSkill, NowCard, skill, SKType, NewValue, SkillLv);

            // This check ends the loop body, so nothing more is done whether or not the effect was
            // added.
            if (IsAddCardEffect == false)
                continue;
        }
    }
}
