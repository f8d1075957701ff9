using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Base of the skill target rules. CardSkill creates the subclass named after the skill's
/// eSKTARGET member and asks it for the cards a skill's effects land on. "Team" and "One" mean the
/// cards on the pitch in the current line (plus the line-push card), as in the ...Line trigger
/// conditions; "Owner", "Enemy" and "All" mean every card of the side, as in SK_Con_ActionUser.
/// </summary>
public class SK_Tar_Base
{
	public virtual void GetTargetList(CardSkill _CardSkill, ref List<Card> TargetList)
	{
	}

	protected User GetEnemyUser(CardSkill _CardSkill)
	{
		return BattlePlayManager.Instance.GetEnemyUser(_CardSkill.Owner);
	}

	/// <summary>
	/// Cards of the player's current line: every active card under its card parent, then the
	/// line-push card while it pushes.
	/// </summary>
	protected void AddLineCards(User player, ref List<Card> TargetList, bool bAliveOnly)
	{
		Transform Parent = CardPanelManager.Instance.GetPlayerCardsParent(player);
		for (int i = 0; i < Parent.childCount; i++)
		{
			GameObject BattleCardObject = Parent.GetChild(i).gameObject;
			if (!BattleCardObject.activeSelf)
				continue;

			BattleCard CurBattleCard = BattleCardObject.GetComponent<BattleCard>();
			if (CurBattleCard != null && CurBattleCard.m_CardInfo != null)
				AddCard(CurBattleCard.m_CardInfo, ref TargetList, bAliveOnly);
		}

		BattleCard LinePushCard = CardPanelManager.Instance.GetLinePushCard(player);
		if (LinePushCard != null && LinePushCard.LinePush)
			AddCard(LinePushCard.m_CardInfo, ref TargetList, bAliveOnly);
	}

	/// <summary>
	/// Every card of the player's team, on the pitch or not.
	/// </summary>
	protected void AddAllCards(User player, ref List<Card> TargetList, bool bAliveOnly)
	{
		for (int i = 0; i < player.m_CardList.Count; i++)
			AddCard((Card)player.m_CardList[i], ref TargetList, bAliveOnly);
	}

	/// <summary>
	/// One card picked at random from the player's current line, among the living ones.
	/// </summary>
	protected void AddOneLineCard(User player, ref List<Card> TargetList)
	{
		List<Card> LineCards = new List<Card>();
		AddLineCards(player, ref LineCards, true);
		if (LineCards.Count > 0)
			TargetList.Add(LineCards[Random.Range(0, LineCards.Count)]);
	}

	void AddCard(Card CardInfo, ref List<Card> TargetList, bool bAliveOnly)
	{
		if (TargetList.Contains(CardInfo))
			return;
		if (bAliveOnly && (!CardInfo.IsAlive() || CardInfo.IsBlackOut()))
			return;
		TargetList.Add(CardInfo);
	}
}
