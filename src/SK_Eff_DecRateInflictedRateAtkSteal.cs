/*
 * Registers a change to the steal ATK rate on each card in the target list. The no-target overload
 * fetches targets through SkillTarget and forwards them; the User overload is empty. Each card's
 * value is the negated table percent over 100, passed through the passive-type adjustment. The
 * value goes as is to AddDecCardSkillEffect and negated to AddCardSkillEffect.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 도둑 ATK 배율이 정해진 시간동안 증감
/// </summary>
public class SK_Eff_DecRateInflictedRateAtkSteal : SK_Eff_Base
{
    public SK_Eff_DecRateInflictedRateAtkSteal() : base()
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
        ExeEffDecRateInflictedRateATK(_CardSkill, TargetList, index, SkillLv);
    }

    private void ExeEffDecRateInflictedRateATK(CardSkill _CardSkill, List<Card> TargetList, int index, int SkillLv)
    {
        Skill skill = SingletonBehaviour<DBManager>.Instance.GetSkill(_CardSkill.SkillId);
        // A table value of 30 becomes -0.3.
        float Value = -(NumValCalculator.CalcSkillEffectValue(skill, index, _CardSkill.CardLevel, SkillLv));
        Value /= 100;

        //------------------------------------------------------
        // 스킬 이펙트
        //------------------------------------------------------
        eSKEFFECT SKType = eSKEFFECT.SK_Eff_DecRateInflictedRateAtkSteal;
        foreach (Card NowCard in TargetList)
        {
            float NewValue = Value;

            //색출재판!(패시브)
            // 디버프 받은 총합 이펙트는 감소시킨다.
            NewValue = GetEffectValueByPassiveTypeSkill(NowCard, skill.ePassiveType, NewValue);

            bool IsAddCardEffect = true;
            SKCardEffect SkCardEffect = AddDecCardSkillEffect(ref IsAddCardEffect, _CardSkill, NowCard, skill, SKType, NewValue, SkillLv);

            // When the effect is not added, nothing more happens for this card. Otherwise
            // AddCardSkillEffect records the value with its sign flipped, so -0.3 becomes 0.3.
            if (IsAddCardEffect == false)
                continue;

            // 스킬 이펙트
            AddCardSkillEffect(SkCardEffect, NowCard, SKType, -NewValue);
        }
    }
}
