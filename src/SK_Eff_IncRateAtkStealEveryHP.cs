/*
 * Registers a percentage attack-steal-per-HP effect on each targeted card. The target-free
 * overload gets targets from SkillTarget and calls the list overload. That overload converts the
 * value from percent to fraction and adjusts it per card for passive type. After that adjustment,
 * AddIncCardSkillEffect is the only per-card call; no AddCardSkillEffect record, stat change or
 * display update follows.
 */
using System.Collections.Generic;
using UnityEngine;

public class SK_Eff_IncRateAtkStealEveryHP : SK_Eff_Base
{
    public SK_Eff_IncRateAtkStealEveryHP()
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
        ExeEffIncRateAtkStealEveryHP(_CardSkill, TargetList, index, SkillLv);
    }

    private void ExeEffIncRateAtkStealEveryHP(CardSkill _CardSkill, List<Card> TargetList, int index, int SkillLv)
    {
        Skill skill = SingletonBehaviour<DBManager>.Instance.GetSkill(_CardSkill.SkillId);
        float efVal = NumValCalculator.CalcSkillEffectValue(skill, index, _CardSkill.CardLevel, SkillLv);
        // For instance, 5 becomes 0.05 before passive-type adjustment.
        efVal /= 100f;
        eSKEFFECT efName = eSKEFFECT.SK_Eff_IncRateAtkStealEveryHP;
        foreach (Card card in TargetList)
        {
            float maxDamage = efVal;
            // Each card's adjustment starts again from the shared fraction.
            maxDamage = GetEffectValueByPassiveTypeSkill(card, skill.ePassiveType, maxDamage);
            bool isApplied = true;
            SKCardEffect sKCardEffect = null;
            sKCardEffect = AddIncCardSkillEffect(ref isApplied, _CardSkill, card, skill, efName, maxDamage, SkillLv);
            if (!isApplied)
            {
                continue;
            }
        }
    }
}
