/*
 * Registers a skill ATB delay effect on every card in the target list. The no-target overload gets
 * the list from SkillTarget and forwards it; the User overload is empty. The value for each card
 * is the negated table percent over 100, adjusted for passive type. It is handed only to
 * AddDecCardSkillEffect; no AddCardSkillEffect call or other change follows for the card.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 스킬 ATB 이펙트 처리가 초기 상태로 해서 델레이 시간으로 설정.
/// </summary>
public class SK_Eff_DecRateMaxSkillATB : SK_Eff_Base
{
    public SK_Eff_DecRateMaxSkillATB() : base()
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
        ExeEffDecRateMaxSkillATB(_CardSkill, TargetList, index, SkillLv);
    }

    private void ExeEffDecRateMaxSkillATB(CardSkill _CardSkill, List<Card> TargetList, int index, int SkillLv)
    {
        Skill skill = SingletonBehaviour<DBManager>.Instance.GetSkill(_CardSkill.SkillId);
        // The table percent becomes a negative fraction: 20 becomes -0.2.
        float Value = -(NumValCalculator.CalcSkillEffectValue(skill, index, _CardSkill.CardLevel, SkillLv));
        Value /= 100;

        //------------------------------------------------------
        // 스킬 이펙트
        //------------------------------------------------------
        eSKEFFECT SKType = eSKEFFECT.SK_Eff_DecRateMaxSkillATB;
        // Cards are not filtered with IsDie, so each listed card reaches AddDecCardSkillEffect.
        foreach (Card NowCard in TargetList)
        {
            float NewValue = Value;

            //색출재판!(패시브)
            // 디버프 받은 총합 이펙트는 감소시킨다.
            NewValue = GetEffectValueByPassiveTypeSkill(NowCard, skill.ePassiveType, NewValue);

            bool IsAddCardEffect = true;
            SKCardEffect SkCardEffect = AddDecCardSkillEffect(ref IsAddCardEffect, _CardSkill, NowCard, skill, SKType, NewValue, SkillLv);

            // This check is the last step for each card; AddDecCardSkillEffect is the only place
            // the effect is applied.
            if (IsAddCardEffect == false)
                continue;
        }
    }
}
