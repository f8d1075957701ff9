/*
 * Applies a percentage HP loss to each living target card and records it as a skill effect. The
 * loss shrinks with the number of such hits the card has already taken. The no-target overload
 * gets the list from the skill's SkillTarget and forwards it to the list overload, which does the
 * work; the User overload is empty. For each card the value goes through the passive-type
 * adjustment and then the hit-count reduction. AddDecCardSkillEffect then decides whether the
 * effect lands before HP, the hit counter and the card panel are changed.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 회복 감소.
/// </summary>
public class SK_Eff_DecRateHP : SK_Eff_Base
{
    public SK_Eff_DecRateHP() : base()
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
        ExeEffDecreaseRateHP(_CardSkill, TargetList, index, SkillLv);
    }

    private void ExeEffDecreaseRateHP(CardSkill _CardSkill, List<Card> TargetList, int index, int SkillLv)
    {
        Skill skill = SingletonBehaviour<DBManager>.Instance.GetSkill(_CardSkill.SkillId);
        // The table value is a percent; negated and divided by 100 it becomes a signed fraction,
        // so 20 gives -0.2.
        float Value = -(NumValCalculator.CalcSkillEffectValue(skill, index, _CardSkill.CardLevel, SkillLv));
        Value /= 100;

        //------------------------------------------------------
        // 스킬 이펙트
        //------------------------------------------------------
        eSKEFFECT SKType = eSKEFFECT.SK_Eff_DecRateHP;
        foreach (Card NowCard in TargetList)
        {
            // Dead cards are skipped before any value is worked out, so their DecHPSkillCount
            // stays as it is.
            if (NowCard.IsDie())
                continue;

            float NewValue = Value;

            //색출재판!(패시브)
            // 디버프 받은 총합 이펙트는 감소시킨다.
            NewValue = GetEffectValueByPassiveTypeSkill(NowCard, skill.ePassiveType, NewValue);
            
            // Debuff count에 따른 데미지 감소량 Rate
            float SkillDecRate = BattlePlayManager.Instance.GetDecHPSkillCountDecRate(NowCard.DecHPSkillCount);
            // Shrinks the loss by the rate looked up for this card's DecHPSkillCount and rounds to
            // 3 places: -0.2 with a rate of 0.25 gives -0.2 - (-0.05) = -0.15.
            NewValue = (float)System.Math.Round((double)(NewValue - (NewValue * SkillDecRate)), 3);

            bool IsAddCardEffect = true;
            SKCardEffect SkCardEffect = AddDecCardSkillEffect(ref IsAddCardEffect, _CardSkill, NowCard, skill, SKType, NewValue, SkillLv);

            // If the effect is not added, the card keeps its HP and its counter, so only hits that
            // land raise the rate used next time.
            if (IsAddCardEffect == false)
                continue;

            // 디버프 이펙트를 갱신한다.
            NowCard.DecHPSkillCount++;

            // The cast truncates toward zero: with MaxHP 1000 and -0.15 the card loses 150 HP, and
            // a product of -1.5 would become -1.
            int HPValue = (int)(NowCard.MaxHP * NewValue);

            NowCard.HP += HPValue;
            // HP is floored at 1, so this effect on its own never kills a card.
            NowCard.HP = Mathf.Max(1, NowCard.HP);

            // 회복 이펙트
            User NowCardUser = (NowCard.IsUserPlayerCard()) ? Singleton<BattleInfo>.Instance.UserPlayer : Singleton<BattleInfo>.Instance.RivalPlayer;
            if (CardPanelManager.Instance != null)
            {
                BattleCard Card = CardPanelManager.Instance.GetBattleCard(NowCardUser, NowCard);
                if (Card != null)
                {
                    Card.InitUpdateHP();

                    // 발동스킬 이펙트가 다음(비동시) 순서 일때 발동스킬의 이펙트 효과를 없앤다. (예:0414)
                    SK_Con_Base NextConSK = BattleSkillManager.Instance.IsAutoPlayAfterActiveSkill(skill);
                    if (SkCardEffect != null && SkCardEffect.IsEffectShow == true)
                    {
                        // The effect is shown at once for non-active skills, or when
                        // IsAutoPlayAfterActiveSkill returns a condition. Otherwise an active
                        // skill shows it only if IsEffectActiveCountExecuteSkill allows it.
                        // Clearing IsEffectShow stops this effect object from being shown again.
                        if((skill.Sk_Type != eSkType.active) ||
                           (skill.Sk_Type == eSkType.active && NextConSK != null))
                        {
                            Card.ShowRecoverHPSkillEffect(SKType, NewValue);
                            SkCardEffect.IsEffectShow = false;
                        }
                        else if(skill.Sk_Type == eSkType.active && BattleSkillManager.Instance.IsEffectActiveCountExecuteSkill(skill))
                        {
                            Card.ShowRecoverHPSkillEffect(SKType, NewValue);
                            SkCardEffect.IsEffectShow = false;
                        }
                    }
                }
            }

            // 스킬 이펙트
            AddCardSkillEffect(SkCardEffect, NowCard, SKType, NewValue);
        }
    }
}
