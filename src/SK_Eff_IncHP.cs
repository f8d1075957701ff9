/*
 * Restores HP to each targeted card and shows the recovery on its battle panel. The target-free
 * overload gathers targets from the skill's SkillTarget and passes them to the list overload. For
 * each card, the amount is scaled by RateReceiveHP and adjusted for passive type. It is then
 * registered through AddIncCardSkillEffect and added to card.HP. It is displayed while the effect
 * record still has IsEffectShow set, and finally recorded with AddCardSkillEffect.
 */
using System.Collections.Generic;
using UnityEngine;

public class SK_Eff_IncHP : SK_Eff_Base
{
    public SK_Eff_IncHP()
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
        ExeEffIncreaseHP(_CardSkill, TargetList, index, SkillLv);
    }

    private void ExeEffIncreaseHP(CardSkill _CardSkill, User player, int index, int SkillLv)
    {
    }

    private void ExeEffIncreaseHP(CardSkill _CardSkill, List<Card> TargetList, int index, int SkillLv)
    {
        Skill skill = SingletonBehaviour<DBManager>.Instance.GetSkill(_CardSkill.SkillId);
        float efVal = NumValCalculator.CalcSkillEffectValue(skill, index, _CardSkill.CardLevel, SkillLv);
        eSKEFFECT efName = eSKEFFECT.SK_Eff_IncHP;
        foreach (Card card in TargetList)
        {
            float recoverHP = efVal;
            // RateReceiveHP scales the heal proportionally: a base of 100 with a rate of 0.2 gives
            // 120 before the passive-type adjustment.
            recoverHP += recoverHP * card.RateReceiveHP;
            recoverHP = GetEffectValueByPassiveTypeSkill(card, skill.ePassiveType, recoverHP);
            bool isApplied = true;
            SKCardEffect sKCardEffect = null;
            sKCardEffect = AddIncCardSkillEffect(ref isApplied, _CardSkill, card, skill, efName, recoverHP, SkillLv);
            if (!isApplied)
            {
                continue;
            }
            // HP changes only after registration succeeds, so a rejected effect leaves the card
            // untouched.
            card.HP += recoverHP;
            User owner;
            // The owning side is needed to find the card's panel: player cards use UserPlayer, all
            // others RivalPlayer.
            if (card.IsUserPlayerCard())
            {
                owner = Singleton<BattleInfo>.Instance.UserPlayer;
            }
            else
            {
                owner = Singleton<BattleInfo>.Instance.RivalPlayer;
            }
            User player = owner;
            // Panel updates are skipped when no CardPanelManager or no matching BattleCard exists;
            // the HP change and the effect record still happen.
            if (CardPanelManager.Instance != null)
            {
                BattleCard battleCard = CardPanelManager.Instance.GetBattleCard(player, card);
                if (battleCard != null)
                {
                    battleCard.InitUpdateHP();
                    SK_Con_Base autoPlay = BattleSkillManager.Instance.IsAutoPlayAfterActiveSkill(skill, null);
                    // The recovery popup plays for non-active skills, or for active ones when
                    // IsAutoPlayAfterActiveSkill returns a condition or
                    // IsEffectActiveCountExecuteSkill holds. Clearing IsEffectShow keeps the same
                    // effect record from showing it again.
                    if ((sKCardEffect != null) && sKCardEffect.IsEffectShow)
                    {
                        if ((skill.Sk_Type != eSkType.active) || (((skill.Sk_Type == eSkType.active) && (autoPlay != null))))
                        {
                            battleCard.ShowRecoverHPSkillEffect(efName, recoverHP);
                            sKCardEffect.IsEffectShow = false;
                        }
                        else if ((skill.Sk_Type == eSkType.active) && BattleSkillManager.Instance.IsEffectActiveCountExecuteSkill(skill))
                        {
                            battleCard.ShowRecoverHPSkillEffect(efName, recoverHP);
                            sKCardEffect.IsEffectShow = false;
                        }
                    }
                }
            }
            AddCardSkillEffect(sKCardEffect, card, efName, recoverHP);
        }
    }
}
