/// <summary>
/// Chooses and plays a card's command when the card is not steered by the player: the rival's
/// cards, and the user's under auto play. It picks from the commands CommandPanelManager.SetCommand
/// offers for the same situation and presses them the way the command buttons do.
/// </summary>
public class BattleAI
{
	public void StartBattleAI(BattleCard ActionCard)
	{
		bool bBallOwnSide = BattlePlayManager.Instance.BallOwnCard.m_Owner == ActionCard.m_Owner;
		int nTargetCount = CardPanelManager.Instance.m_TargetObjectList.Count;
		BattleCard TargetLeaderCard = CardPanelManager.Instance.GetTargetListLeaderCard();

		// The active skill goes first whenever it is offered (the same rule as the skill info
		// shown by BattleCard.SetActionOrder).
		if ((bBallOwnSide || nTargetCount > 0) && ActionCard.IsValidActiveSkill(true))
		{
			ActionCard.SkillBtnClick();
			return;
		}

		if (bBallOwnSide)
		{
			// On the FW line the ball owner's side shoots.
			if (ActionCard.m_Owner.m_CurrentPosition == eBATTLEPLAY_POSITION.POS_FW)
			{
				ActionCard.ShootBtnClick(true);
				return;
			}

			// A card that cannot get past the leading defender passes to build up attack, when
			// there is a teammate to take the ball; otherwise it breaks through.
			if (TargetLeaderCard != null && ActionCard.m_CardInfo.ATK < TargetLeaderCard.m_CardInfo.DEF &&
				CardPanelManager.Instance.GetHighestATBCard(ActionCard.m_Owner, ActionCard) != null)
			{
				ActionCard.PassBtnClick();
				return;
			}

			BattlePanelManager.Instance.SetAttackAndTargetLeader(ActionCard, TargetLeaderCard);
			ActionCard.AttackBtnClick();
			return;
		}

		// A defender can only reach the ball owner when it is in its target list.
		if (nTargetCount > 0)
		{
			ActionCard.StealBtnClick();
			return;
		}

		ActionCard.WaitBtnClick();
	}
}
