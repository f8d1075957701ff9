/*
 * Lowers the maximum HP of each living target card by a percentage while keeping the card's
 * current health ratio. The no-target overload gets the list from SkillTarget and forwards it; the
 * User overload is empty. For each card the value goes through the passive-type adjustment and
 * HPRate is captured. AddDecCardSkillEffect decides whether the effect lands; if it does, HP is
 * rebuilt from the captured ratio and the card panel is refreshed. The effect display follows the
 * same rules as the HP loss effect.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// MaxHP % 감소
/// </summary>
public class SK_Eff_DecRateMaxHP : SK_Eff_Base
{
    public SK_Eff_DecRateMaxHP() : base()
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
        ExeEffDecreaseRateMaxHP(_CardSkill, TargetList, index, SkillLv);
    }

    private void ExeEffDecreaseRateMaxHP(CardSkill _CardSkill, List<Card> TargetList, int index, int SkillLv)
    {
        Skill skill = SingletonBehaviour<DBManager>.Instance.GetSkill(_CardSkill.SkillId);
        // A table value of 10 becomes -0.1.
        float Value = -(NumValCalculator.CalcSkillEffectValue(skill, index, _CardSkill.CardLevel, SkillLv));
        Value /= 100;

        // NowHpRate is declared outside the loop, but each living card overwrites it before it is
        // used.
        float NowHpRate = 0;

        //------------------------------------------------------
        // 스킬 이펙트
        //------------------------------------------------------
        eSKEFFECT SKType = eSKEFFECT.SK_Eff_DecRateMaxHP;
        foreach (Card NowCard in TargetList)
        {
            // Dead cards are skipped before their ratio is read.
            if (NowCard.IsDie())
                continue;

            float NewValue = Value;

            //색출재판!(패시브)
            // 디버프 받은 총합 이펙트는 감소시킨다.
            NewValue = GetEffectValueByPassiveTypeSkill(NowCard, skill.ePassiveType, NewValue);


            // 디버프 받기 전의 HP
            NowHpRate = NowCard.HPRate;

            // HPRate was read before this call, so it is the ratio from before any change that
            // AddDecCardSkillEffect makes to the card.
            bool IsAddCardEffect = true;
            SKCardEffect SkCardEffect = AddDecCardSkillEffect(ref IsAddCardEffect, _CardSkill, NowCard, skill, SKType, NewValue, SkillLv);

            if (IsAddCardEffect == false)
                continue;

            // HP is set to the new MaxHP times the old ratio. A card at half health whose MaxHP is
            // now 800 gets 400 HP.
            NowCard.HP = (NowCard.MaxHP * NowHpRate);
            // The result is floored at 1, so the card cannot drop to zero here.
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
                        // The effect is shown for non-active skills, or for active ones followed
                        // by an auto-play condition. Once shown, IsEffectShow is cleared so this
                        // effect object is not shown again.
                        if ((skill.Sk_Type != eSkType.active) ||
                            (skill.Sk_Type == eSkType.active && NextConSK != null))
                        {
                            Card.ShowRecoverHPSkillEffect(SKType, NewValue);
                            SkCardEffect.IsEffectShow = false;
                        }
                        else if (skill.Sk_Type == eSkType.active && BattleSkillManager.Instance.IsEffectActiveCountExecuteSkill(skill))
                        {
                            // The fallback for active skills without a following condition: show
                            // only if IsEffectActiveCountExecuteSkill allows it.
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
