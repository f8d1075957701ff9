/*
 * Registers a change to the defense-reduction multiplier added to damage on each card in the
 * target list. The no-target overload fetches the list through SkillTarget and forwards it; the
 * User overload does nothing. Each card's value is the negated table percent over 100 after the
 * passive-type adjustment. Unlike the inflicted variant, the same signed value goes to both
 * AddDecCardSkillEffect and AddCardSkillEffect.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 실제 대미지에 더해지는 방어감소 배율(100%가 기본으로 1.0배)이 변경
/// </summary>
public class SK_Eff_DecRatePenetration : SK_Eff_Base
{
    public SK_Eff_DecRatePenetration() : base()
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
        ExeEffDecRatePenetration(_CardSkill, TargetList, index, SkillLv);
    }

    private void ExeEffDecRatePenetration(CardSkill _CardSkill, List<Card> TargetList, int index, int SkillLv)
    {
        Skill skill = SingletonBehaviour<DBManager>.Instance.GetSkill(_CardSkill.SkillId);
        // A table value of 10 becomes -0.1.
        float Value = -(NumValCalculator.CalcSkillEffectValue(skill, index, _CardSkill.CardLevel, SkillLv));
        Value /= 100;

        //------------------------------------------------------
        // 스킬 이펙트
        //------------------------------------------------------
        eSKEFFECT SKType = eSKEFFECT.SK_Eff_DecRatePenetration;
        foreach (Card NowCard in TargetList)
        {
            float NewValue = Value;

            //색출재판!(패시브)
            // 디버프 받은 총합 이펙트는 감소시킨다.
            NewValue = GetEffectValueByPassiveTypeSkill(NowCard, skill.ePassiveType, NewValue);

            bool IsAddCardEffect = true;
            SKCardEffect SkCardEffect = AddDecCardSkillEffect(ref IsAddCardEffect, _CardSkill, NowCard, skill, SKType, NewValue, SkillLv);

            // Rejected effects skip only this card; accepted ones are recorded with the value
            // unchanged.
            if (IsAddCardEffect == false)
                continue;

            // 스킬 이펙트
            AddCardSkillEffect(SkCardEffect, NowCard, SKType, NewValue);
        }
    }
}
