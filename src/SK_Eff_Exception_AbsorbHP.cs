/*
 * Drains a flat amount of HP from each target and heals the casting card by the total actually
 * removed. Targets come from SkillTarget or the passed list; the User overload is empty. Per
 * target, the value is adjusted for passive type, gated by AddIncCardSkillEffect, subtracted from
 * HP with a floor of 1, and shown on the target's battle card when a CardPanelManager exists.
 * After the loop the caster's HP rises by the summed drain and its card shows the heal.
 */
using UnityEngine;
using System.Collections.Generic;

public class SK_Eff_Exception_AbsorbHP : SK_Eff_Base
{
    public SK_Eff_Exception_AbsorbHP()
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
        ExeEffAbsorbHP(_CardSkill, TargetList, index, SkillLv);
    }

    //HP감소
    void ExeEffAbsorbHP(CardSkill _CardSkill, List<Card> TargetList, int index, int SkillLv)
    {
        Skill skillInfo = SingletonBehaviour<DBManager>.Instance.GetSkill(_CardSkill.SkillId);

        float value = NumValCalculator.CalcSkillEffectValue(skillInfo, index, _CardSkill.CardLevel, SkillLv);

        eSKEFFECT skeffect = eSKEFFECT.SK_Eff_Exception_AbsorbHP;

        int AbsorbHP = 0;
        foreach (Card target in TargetList)
        {
            float ResultValue = value;
            ResultValue = GetEffectValueByPassiveTypeSkill(target, skillInfo.ePassiveType, ResultValue);

            bool executeSkill = true;
            SKCardEffect appliedSkill = null;
            appliedSkill = AddIncCardSkillEffect(ref executeSkill, _CardSkill, target, skillInfo, skeffect, ResultValue, SkillLv);
            if (!executeSkill) continue;

            // HP is truncated to int before and after, so the drain counts whole points: a target
            // at 30 hit for 50 is floored to 1, and 29 is added to AbsorbHP, not 50.
            int beforeHP = (int)target.HP;

            target.HP += -ResultValue;
            // Targets never drop below 1 HP from this effect, which also limits how much the
            // caster can gain.
            target.HP = Mathf.Max(1.0f, target.HP);

            int afterHP = (int)target.HP;

            AbsorbHP += (beforeHP - afterHP);

            User player = target.IsUserPlayerCard() ? Singleton<BattleInfo>.Instance.UserPlayer : Singleton<BattleInfo>.Instance.RivalPlayer;

            if (CardPanelManager.Instance != null)
            {
                BattleCard card = CardPanelManager.Instance.GetBattleCard(player, target);
                if (card != null)
                {
                    card.InitUpdateHP();
                    card.ShowRecoverHPSkillEffect(eSKEFFECT.SK_Eff_DecHP, -ResultValue);
                    // Clearing IsEffectShow after the popup is drawn here marks the effect as
                    // already displayed.
                    appliedSkill.IsEffectShow = false;
                }
            }

            AddCardSkillEffect(appliedSkill, target, eSKEFFECT.SK_Eff_DecHP, -ResultValue);
        }

        _CardSkill.CardInfo.HP += AbsorbHP;

        User CasterPlayer = _CardSkill.CardInfo.IsUserPlayerCard() ? Singleton<BattleInfo>.Instance.UserPlayer : Singleton<BattleInfo>.Instance.RivalPlayer;

        if (CardPanelManager.Instance != null)
        {
            BattleCard card = CardPanelManager.Instance.GetBattleCard(CasterPlayer, _CardSkill.CardInfo);
            if (card != null)
            {
                card.InitUpdateHP();
                card.ShowRecoverHPSkillEffect(eSKEFFECT.SK_Eff_IncHP, AbsorbHP);
            }
        }

        // Item skills still heal the caster but add no IncHP effect to it.
        if (skillInfo.Sk_Type != eSkType.item)
            AddCardSkillEffect(_CardSkill.CardInfo, eSKEFFECT.SK_Eff_IncHP, AbsorbHP);
    }
}
