/*
 * Registers a speed reduction on every card in the target list. The no-target overload gets the
 * list from SkillTarget and forwards it; the User overload is empty. Each card's value goes
 * through the passive-type adjustment. It is passed to AddDecCardSkillEffect and, if accepted, to
 * AddCardSkillEffect with the same sign.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 스피드 감소.
/// </summary>
public class SK_Eff_DecSpd : SK_Eff_Base
{
    public SK_Eff_DecSpd() : base()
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
        ExeEffDecreaseSpd(_CardSkill, TargetList, index, SkillLv);
    }

    private void ExeEffDecreaseSpd(CardSkill _CardSkill, List<Card> TargetList, int index, int SkillLv)
    {
        Skill skill = SingletonBehaviour<DBManager>.Instance.GetSkill(_CardSkill.SkillId);
        // Unlike the rate effects, the value is only negated and not divided by 100, so a table
        // value of 20 stays as -20.
        float Value = -(NumValCalculator.CalcSkillEffectValue(skill, index, _CardSkill.CardLevel, SkillLv));

        //------------------------------------------------------
        // 스킬 이펙트
        //------------------------------------------------------
        eSKEFFECT SKType = eSKEFFECT.SK_Eff_DecSpd;
        foreach (Card NowCard in TargetList)
        {
            float NewValue = Value;

            //색출재판!(패시브)
            // 디버프 받은 총합 이펙트는 감소시킨다.
            NewValue = GetEffectValueByPassiveTypeSkill(NowCard, skill.ePassiveType, NewValue);

            bool IsAddCardEffect = true;
            SKCardEffect SkCardEffect = AddDecCardSkillEffect(ref IsAddCardEffect, _CardSkill, NowCard, skill, SKType, NewValue, SkillLv);

            // Cards whose effect is rejected are skipped without being recorded through
            // AddCardSkillEffect.
            if (IsAddCardEffect == false)
                continue;

            // 스킬 이펙트
            AddCardSkillEffect(SkCardEffect, NowCard, SKType, NewValue);
        }
    }
}
