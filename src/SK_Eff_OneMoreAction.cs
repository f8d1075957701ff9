/*
 * Gives target cards an extra action by setting their ATB to 3000 and marking them with
 * HaveOneMoreAction. Targets come from CardSkill.SkillTarget when no list is given. Cards already
 * marked are skipped. For the rest, the value goes through the passive-type adjustment and
 * AddIncCardSkillEffect first. Only if immExe stays true does the card change, its battle panel
 * refresh, and AddCardSkillEffect record the effect.
 */
using UnityEngine;
using System.Collections.Generic;

public class SK_Eff_OneMoreAction : SK_Eff_Base
{
    public SK_Eff_OneMoreAction() { }

    public override void ExecuteSkillEffect(CardSkill _CardSkill, int index, int SkillLv)
    {
        List<Card> targetCardList = new List<Card>();
        _CardSkill.SkillTarget.GetTargetList(_CardSkill, ref targetCardList);
        ExecuteSkillEffect(_CardSkill, targetCardList, index, SkillLv);
    }

    /// <summary>
    /// Empty: User targets are not granted an extra action.
    /// </summary>
    public override void ExecuteSkillEffect(CardSkill _CardSkill, User player, int index, int SkillLv)
    {
    }

    public override void ExecuteSkillEffect(CardSkill _CardSkill, List<Card> TargetList, int index, int SkillLv)
    {
        ExeEffOneMoreAction(_CardSkill, TargetList, index, SkillLv);
    }

    private void ExeEffOneMoreAction(CardSkill _CardSkill, List<Card> TargetList, int index, int SkillLv)
    {
        Skill skill = SingletonBehaviour<DBManager>.Instance.GetSkill(_CardSkill.SkillId);
        // Used as is, with no division by 100.
        float skillValue = NumValCalculator.CalcSkillEffectValue(skill, index, _CardSkill.CardLevel, SkillLv);

        eSKEFFECT effectType = eSKEFFECT.SK_Eff_OneMoreAction;

        foreach (Card card in TargetList)
        {
            // Checking the flag first stops a card from collecting a second extra action while one
            // is still pending, because the flag is set further down.
            if(card.HaveOneMoreAction)
                continue;

            float value = skillValue;

            value = GetEffectValueByPassiveTypeSkill(card, skill.ePassiveType, value);

            bool immExe = true;
            SKCardEffect se = AddIncCardSkillEffect(ref immExe, _CardSkill, card, skill, effectType, value, SkillLv);
            if (!immExe)
                continue;

            // The card's ATB is set to 3000, and the flag checked above is raised; both happen
            // only after AddIncCardSkillEffect leaves immExe true.
            card.ATB = 3000;
            card.HaveOneMoreAction = true;

            User player;
            // The owning side is needed to find the card's BattleCard on the panel.
            if (card.IsUserPlayerCard())
                player = Singleton<BattleInfo>.Instance.UserPlayer;
            else
                player = Singleton<BattleInfo>.Instance.RivalPlayer;

            // When the panel manager is null, or no BattleCard matches, the card's state still
            // changes; only the ATB display refresh is skipped.
            if (CardPanelManager.Instance != null)
            {
                BattleCard bCard = CardPanelManager.Instance.GetBattleCard(player, card);

                if (bCard != null)
                {
                    bCard.UpdateATB();
                }
            }

            // Recorded last, after the card's state and its display have been updated.
            AddCardSkillEffect(se, card, effectType, value);
        }
    }
}
