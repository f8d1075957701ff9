/*
 * Applies a max-HP increase effect to each targeted card and moves current HP by however much
 * MaxHP changed across registration. Targets come from the skill's SkillTarget via the target-free
 * overload. For each card, the increase is scaled by a weather-dependent receive rate and adjusted
 * for passive type. It is then registered through AddIncCardSkillEffect and reflected in HP. It is
 * shown on the battle panel while the record's IsEffectShow is set, and recorded with
 * AddCardSkillEffect.
 */
using System.Collections.Generic;
using UnityEngine;

public class SK_Eff_IncMaxHP : SK_Eff_Base
{
    public SK_Eff_IncMaxHP()
    {
    }

    public override void ExecuteSkillEffect(CardSkill _CardSkill, int index, int SkillLv)
    {
        List<Card> targetList = new List<Card>();
        _CardSkill.SkillTarget.GetTargetList(_CardSkill, ref targetList);
        ExecuteSkillEffect(_CardSkill, targetList, index, SkillLv);
    }

    public override void ExecuteSkillEffect(CardSkill _CardSkill, User player, int index, int SkillLv)
    {
    }

    public override void ExecuteSkillEffect(CardSkill _CardSkill, List<Card> TargetList, int index, int SkillLv)
    {
        ExeEffIncreaseMaxHP(_CardSkill, TargetList, index, SkillLv);
    }

    private void ExeEffIncreaseMaxHP(CardSkill _CardSkill, List<Card> TargetList, int index, int SkillLv)
    {
        Skill skill = SingletonBehaviour<DBManager>.Instance.GetSkill(_CardSkill.SkillId);
        float efVal = NumValCalculator.CalcSkillEffectValue(skill, index, _CardSkill.CardLevel, SkillLv);
        float beforeMaxHP = 0f;
        float afterMaxHP = 0f;
        eSKEFFECT efName = eSKEFFECT.SK_Eff_IncMaxHP;
        foreach (Card card in TargetList)
        {
            float IncMaxHP = efVal;
            // When IsWeatherSkillInfluenceMaxHP is true the full RateReceiveHP applies; otherwise
            // the rate excluding weather influence is used.
            if (IsWeatherSkillInfluenceMaxHP(skill, efName))
            {
                IncMaxHP += IncMaxHP * card.RateReceiveHP;
            }
            else
            {
                IncMaxHP += IncMaxHP * card.RateReceiveHPExceptWeatherInfluence;
            }
            IncMaxHP = GetEffectValueByPassiveTypeSkill(card, skill.ePassiveType, IncMaxHP);
            // MaxHP is sampled around the AddIncCardSkillEffect call, so HP follows whatever
            // change that call makes: 1000 before and 1200 after adds 200 HP.
            beforeMaxHP = card.MaxHP;
            bool isApplied = true;
            SKCardEffect sKCardEffect = null;
            sKCardEffect = AddIncCardSkillEffect(ref isApplied, _CardSkill, card, skill, efName, IncMaxHP, SkillLv);
            if (!isApplied)
            {
                continue;
            }
            afterMaxHP = card.MaxHP;
            card.HP += (afterMaxHP - beforeMaxHP);
            // Floors HP at 1, so a negative MaxHP difference cannot bring the card to zero or
            // below.
            card.HP = Mathf.Max(1f, card.HP);
            // Player cards are looked up under UserPlayer, others under RivalPlayer.
            User owner;
            if (card.IsUserPlayerCard())
            {
                owner = Singleton<BattleInfo>.Instance.UserPlayer;
            }
            else
            {
                owner = Singleton<BattleInfo>.Instance.RivalPlayer;
            }
            User player = owner;
            if (CardPanelManager.Instance != null)
            {
                BattleCard battleCard = CardPanelManager.Instance.GetBattleCard(player, card);
                if (battleCard != null)
                {
                    battleCard.InitUpdateHP();
                    SK_Con_Base autoPlay = BattleSkillManager.Instance.IsAutoPlayAfterActiveSkill(skill, null);
                    // The popup shows IncMaxHP, the computed increase, rather than the afterMaxHP
                    // - beforeMaxHP difference. It appears for non-active skills, or for active
                    // ones with an auto-play condition or with IsEffectActiveCountExecuteSkill
                    // true. IsEffectShow is then cleared so the record shows it once.
                    if ((sKCardEffect != null) && sKCardEffect.IsEffectShow)
                    {
                        if ((skill.Sk_Type != eSkType.active) || (((skill.Sk_Type == eSkType.active) && (autoPlay != null))))
                        {
                            battleCard.ShowRecoverHPSkillEffect(efName, IncMaxHP);
                            sKCardEffect.IsEffectShow = false;
                        }
                        else if ((skill.Sk_Type == eSkType.active) && BattleSkillManager.Instance.IsEffectActiveCountExecuteSkill(skill))
                        {
                            battleCard.ShowRecoverHPSkillEffect(efName, IncMaxHP);
                            sKCardEffect.IsEffectShow = false;
                        }
                    }
                }
            }
            AddCardSkillEffect(sKCardEffect, card, efName, IncMaxHP);
        }
    }
}
