/*
 * Lowers the battle spirits of the player who owns each targeted card and records the effect on
 * the card. The no-target overload gets the list from SkillTarget and forwards it; the User
 * overload is empty. Each card's value is the negated table percent over 100, adjusted for passive
 * type. AddDecCardSkillEffect must accept it before the owner's spirits change and
 * AddCardSkillEffect runs.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 스피릿 감소.
/// </summary>
public class SK_Eff_DecRateSpirits : SK_Eff_Base
{
    public SK_Eff_DecRateSpirits() : base()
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
        ExeEffDecRateSpirits(_CardSkill, TargetList, index, SkillLv);
    }

    private void ExeEffDecRateSpirits(CardSkill _CardSkill, List<Card> TargetList, int index, int SkillLv)
    {
        Skill skill = SingletonBehaviour<DBManager>.Instance.GetSkill(_CardSkill.SkillId);
        // The table percent becomes a fraction so that it can later be scaled back by 100.
        float Value = -(NumValCalculator.CalcSkillEffectValue(skill, index, _CardSkill.CardLevel, SkillLv));
        Value /= 100;

        //------------------------------------------------------
        // 스킬 이펙트
        //------------------------------------------------------
        eSKEFFECT SKType = eSKEFFECT.SK_Eff_DecRateSpirits;
        foreach (Card NowCard in TargetList)
        {
            float NewValue = Value;

            //색출재판!(패시브)
            // 디버프 받은 총합 이펙트는 감소시킨다.
            NewValue = GetEffectValueByPassiveTypeSkill(NowCard, skill.ePassiveType, NewValue);

            bool IsAddCardEffect = true;
            SKCardEffect SkCardEffect = AddDecCardSkillEffect(ref IsAddCardEffect, _CardSkill, NowCard, skill, SKType, NewValue, SkillLv);

            if (IsAddCardEffect == false)
                continue;

            // The owner is picked by IsUserPlayerCard. Spirits belong to the player, so two
            // accepted targets on the same side lower that player's spirits twice.
            User NowCardUser = (NowCard.IsUserPlayerCard()) ? Singleton<BattleInfo>.Instance.UserPlayer : Singleton<BattleInfo>.Instance.RivalPlayer;
            // The int cast truncates toward zero: -0.025 becomes -2.5 and then -2.
            NowCardUser.BattleSpirits += (int)(NewValue * 100); // (예:2%는 .02 가 들어오기 때문에)

            // 스킬 이펙트
            AddCardSkillEffect(SkCardEffect, NowCard, SKType, NewValue);
        }
    }
}
