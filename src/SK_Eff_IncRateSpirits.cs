/*
 * Applies the SK_Eff_IncRateSpirits effect to target cards and adds to the BattleSpirits of the
 * side owning each card. Targets come from CardSkill.SkillTarget when no list is given. Per card,
 * the value is adjusted by passive type and passed to AddIncCardSkillEffect. If immExe is still
 * true afterwards, the spirits are credited and the effect is recorded with AddCardSkillEffect.
 */
using System.Collections.Generic;

public class SK_Eff_IncRateSpirits : SK_Eff_Base
{
    public SK_Eff_IncRateSpirits() { }

    public override void ExecuteSkillEffect(CardSkill _CardSkill, int index, int SkillLv)
    {
        List<Card> targetCardList = new List<Card>();
        _CardSkill.SkillTarget.GetTargetList(_CardSkill, ref targetCardList);
        ExecuteSkillEffect(_CardSkill, targetCardList, index, SkillLv);
    }

    /// <summary>
    /// No effect on User targets; spirits change only through the card path.
    /// </summary>
    public override void ExecuteSkillEffect(CardSkill _CardSkill, User player, int index, int SkillLv)
    {
    }

    public override void ExecuteSkillEffect(CardSkill _CardSkill, List<Card> TargetList, int index, int SkillLv)
    {
        ExeEffIncreaseRateSpirits(_CardSkill, TargetList, index, SkillLv);
    }

    private void ExeEffIncreaseRateSpirits(CardSkill _CardSkill, List<Card> TargetList, int index, int SkillLv)
    {
        Skill skill = SingletonBehaviour<DBManager>.Instance.GetSkill(_CardSkill.SkillId);
        float skillValue = NumValCalculator.CalcSkillEffectValue(skill, index, _CardSkill.CardLevel, SkillLv);
        // Kept as a fraction, for example 15 becomes 0.15, and scaled back up when spirits are
        // credited.
        skillValue /= 100;

        eSKEFFECT effectType = eSKEFFECT.SK_Eff_IncRateSpirits;

        foreach (Card card in TargetList)
        {
            float value = skillValue;

            value = GetEffectValueByPassiveTypeSkill(card, skill.ePassiveType, value);

            bool immExe = true;
            SKCardEffect se = AddIncCardSkillEffect(ref immExe, _CardSkill, card, skill, effectType, value, SkillLv);
            if (!immExe)
                continue;

            User User;
            // The card's side selects the player: the user's cards credit BattleInfo.UserPlayer,
            // and all others credit RivalPlayer.
            if (card.IsUserPlayerCard())
                User = Singleton<BattleInfo>.Instance.UserPlayer;
            else
                User = Singleton<BattleInfo>.Instance.RivalPlayer;

            // The cast truncates toward zero: a value of 0.257 gives 25.7, so 25 spirits are
            // added. Each target card adds its own share, so three cards on one side add three
            // times.
            User.BattleSpirits += (int)(value * 100);

            // Spirits are already added before the effect is recorded, and both steps are skipped
            // together when immExe is false.
            AddCardSkillEffect(se, card, effectType, value);
        }
    }
}
