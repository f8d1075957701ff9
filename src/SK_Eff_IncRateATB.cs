/*
 * Advances the ATB gauge of each targeted card by a fraction of a 3000-point scale and refreshes
 * its panel gauge. Targets come from SkillTarget through the target-free overload. For passive and
 * item skills, the gauge is both pre-checked and capped against BattlePlayManager's
 * MaxInitATBRate; other skill types are not capped here. Successful applications are recorded with
 * AddCardSkillEffect.
 */
using System.Collections.Generic;
using UnityEngine;

public class SK_Eff_IncRateATB : SK_Eff_Base
{
    public SK_Eff_IncRateATB()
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
        ExeEffIncreaseATB(_CardSkill, TargetList, index, SkillLv);
    }

    private void ExeEffIncreaseATB(CardSkill _CardSkill, List<Card> TargetList, int index, int SkillLv)
    {
        Skill skill = SingletonBehaviour<DBManager>.Instance.GetSkill(_CardSkill.SkillId);
        float efVal = NumValCalculator.CalcSkillEffectValue(skill, index, _CardSkill.CardLevel, SkillLv);
        // Percent to fraction: a value of 25 becomes 0.25, which later adds 3000 * 0.25 = 750 ATB.
        efVal /= 100f;
        eSKEFFECT efName = eSKEFFECT.SK_Eff_IncRateATB;
        foreach (Card card in TargetList)
        {
            float maxDamage = efVal;
            maxDamage = GetEffectValueByPassiveTypeSkill(card, skill.ePassiveType, maxDamage);
            bool isApplied = true;
            SKCardEffect sKCardEffect = null;
            // A passive or item skill skips a card whose ATB, as a fraction of 3000, already meets
            // MaxInitATBRate, before any registration is attempted.
            if ((skill.Sk_Type == eSkType.passive) || (skill.Sk_Type == eSkType.item))
            {
                float currentInitATBRate = ((float)card.ATB) / 3000f;
                if (currentInitATBRate >= BattlePlayManager.Instance.MaxInitATBRate)
                {
                    continue;
                }
            }
            sKCardEffect = AddIncCardSkillEffect(ref isApplied, _CardSkill, card, skill, efName, maxDamage, SkillLv);
            if (!isApplied)
            {
                continue;
            }
            float IncATBValue = 3000f * maxDamage;
            // The int cast truncates the float product, so 3000 * 0.3333 = 999.9 adds 999.
            card.ATB += (int)IncATBValue;
            // Caps after the addition: with MaxInitATBRate 0.5 and ATB at 1200, adding 750 gives
            // 1950, which is clamped to 1500.
            if ((skill.Sk_Type == eSkType.passive) || (skill.Sk_Type == eSkType.item))
            {
                float currentInitATBRate = ((float)card.ATB) / 3000f;
                if (currentInitATBRate >= BattlePlayManager.Instance.MaxInitATBRate)
                {
                    card.ATB = (int)(3000f * BattlePlayManager.Instance.MaxInitATBRate);
                }
            }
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
            // The gauge refresh needs the owning side, UserPlayer or RivalPlayer. It is skipped
            // when there is no panel manager or matching BattleCard.
            if (CardPanelManager.Instance != null)
            {
                BattleCard battleCard = CardPanelManager.Instance.GetBattleCard(player, card);
                if (battleCard != null)
                {
                    battleCard.UpdateATB();
                }
            }
            AddCardSkillEffect(sKCardEffect, card, efName, maxDamage);
        }
    }
}
