/*
 * Raises each target's ATB by a flat skill value and refreshes its gauge. Targets come from
 * SkillTarget or the passed list; the User overload is empty. For passive and item skills, ATB is
 * read as a rate of 3000 and held to BattlePlayManager's MaxInitATBRate: targets already at the
 * cap are skipped, and any gain past it is cut back. The effect is recorded as SK_Eff_IncRateATB
 * with the gain expressed as a rate.
 */
using UnityEngine;
using System.Collections.Generic;

public class SK_Eff_IncATB : SK_Eff_Base
{
    public SK_Eff_IncATB()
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
        ExeEffIncreaseATB(_CardSkill, TargetList, index, SkillLv);
    }
    //ATB 증가
    void ExeEffIncreaseATB(CardSkill _CardSkill, List<Card> TargetList, int index, int SkillLv)
    {
        Skill skillInfo = SingletonBehaviour<DBManager>.Instance.GetSkill(_CardSkill.SkillId);

        float value = NumValCalculator.CalcSkillEffectValue(skillInfo, index, _CardSkill.CardLevel, SkillLv);

        eSKEFFECT skeffect = eSKEFFECT.SK_Eff_IncATB;

        foreach (Card target in TargetList)
        {
            float ResultValue = value;
            ResultValue = GetEffectValueByPassiveTypeSkill(target, skillInfo.ePassiveType, ResultValue);

            bool executeSkill = true;
            SKCardEffect appliedSkill = null;
            if (skillInfo.Sk_Type == eSkType.passive || skillInfo.Sk_Type == eSkType.item)
            {
                // Checked before the gate, so a capped target gets no effect at all.
                float atbRate = (float)target.ATB / 3000.0f;
                if (atbRate >= BattlePlayManager.Instance.MaxInitATBRate)
                    continue;
            }
            appliedSkill = AddIncCardSkillEffect(ref executeSkill, _CardSkill, target, skillInfo, skeffect, ResultValue, SkillLv);
            if (!executeSkill) continue;

            // The value is truncated to int: 450.7 adds 450.
            target.ATB += (int)ResultValue;


            if (skillInfo.Sk_Type == eSkType.passive || skillInfo.Sk_Type == eSkType.item)
            {
                float atbRate = (float)target.ATB / 3000.0f;
                if (atbRate >= BattlePlayManager.Instance.MaxInitATBRate)
                    target.ATB = (int)(3000.0f * BattlePlayManager.Instance.MaxInitATBRate);
            }

            User player = target.IsUserPlayerCard() ? Singleton<BattleInfo>.Instance.UserPlayer : Singleton<BattleInfo>.Instance.RivalPlayer;

            if (CardPanelManager.Instance != null)
            {
                BattleCard card = CardPanelManager.Instance.GetBattleCard(player, target);
                if (card != null)
                {
                    card.UpdateATB();
                }
            }

            eSKEFFECT skeffecttmp = eSKEFFECT.SK_Eff_IncRateATB;
            // The recorded rate uses the untruncated value over 3000: 300 gives 0.1, even when the
            // cap cut the real gain.
            float addATBRate = ResultValue / 3000.0f;

            AddCardSkillEffect(appliedSkill, target, skeffecttmp, addATBRate);
        }
    }
}
