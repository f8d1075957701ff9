/*
 * Subtracts a flat skill value from the HP of each living target, never below 1. Targets come from
 * SkillTarget or the passed list; the User overload is empty. AddDecCardSkillEffect gates each
 * target and returns the effect object; the HP popup appears only while that effect is still
 * flagged for display, and for active skills only under an auto-play condition or an active-count
 * check from BattleSkillManager. The effect is then recorded with AddCardSkillEffect.
 */
using UnityEngine;
using System.Collections.Generic;

public class SK_Eff_Exception_DecHP : SK_Eff_Base
{
    public SK_Eff_Exception_DecHP()
        : base()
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
        ExeEffDecreaseHP(_CardSkill, TargetList, index, SkillLv);
    }

    //HP감소
    void ExeEffDecreaseHP(CardSkill _CardSkill, List<Card> TargetList, int index, int SkillLv)
    {
        Skill skillInfo = SingletonBehaviour<DBManager>.Instance.GetSkill(_CardSkill.SkillId);

        // Negated so adding it to HP lowers HP: a calculated 40 gives -40.
        float value = -NumValCalculator.CalcSkillEffectValue(skillInfo, index, _CardSkill.CardLevel, SkillLv);

        eSKEFFECT skeffect = eSKEFFECT.SK_Eff_Exception_DecHP;

        foreach (Card target in TargetList)
        {
            // Dead cards are skipped before any effect is added.
            if (target.IsDie()) continue;

            float ResultValue = value;
            ResultValue = GetEffectValueByPassiveTypeSkill(target, skillInfo.ePassiveType, ResultValue);

            bool executeSkill = true;
            SKCardEffect appliedSkill = null;
            appliedSkill = AddDecCardSkillEffect(ref executeSkill, _CardSkill, target, skillInfo, skeffect, ResultValue, SkillLv);
            if (!executeSkill) continue;

            target.HP += ResultValue;
            // The floor means this effect alone cannot kill: a card at 25 HP hit for 40 is left at
            // 1.
            target.HP = Mathf.Max(1.0f, target.HP);

            User player = target.IsUserPlayerCard() ? Singleton<BattleInfo>.Instance.UserPlayer : Singleton<BattleInfo>.Instance.RivalPlayer;
            if (CardPanelManager.Instance != null)
            {
                BattleCard card = CardPanelManager.Instance.GetBattleCard(player, target);
                if (card != null)
                {
                    card.InitUpdateHP();

                    SK_Con_Base AutoPlayCondition = BattleSkillManager.Instance.IsAutoPlayAfterActiveSkill(skillInfo, null);

                    if (appliedSkill != null && appliedSkill.IsEffectShow == true)
                    {
                        // Non-active skills, and active skills for which
                        // IsAutoPlayAfterActiveSkill returns a condition, show the popup at once;
                        // other active skills show it only if IsEffectActiveCountExecuteSkill
                        // returns true.
                        if (skillInfo.Sk_Type != eSkType.active || (skillInfo.Sk_Type == eSkType.active && AutoPlayCondition != null))
                        {
                            card.ShowRecoverHPSkillEffect(skeffect, ResultValue);
                            appliedSkill.IsEffectShow = false;
                        }
                        else if (skillInfo.Sk_Type == eSkType.active)
                        {
                            if (BattleSkillManager.Instance.IsEffectActiveCountExecuteSkill(skillInfo))
                            {
                                card.ShowRecoverHPSkillEffect(skeffect, ResultValue);
                                appliedSkill.IsEffectShow = false;
                            }
                        }
                    }
                }
            }

            AddCardSkillEffect(appliedSkill, target, skeffect, ResultValue);
        }
    }
}
