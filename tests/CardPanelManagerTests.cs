// The battle's card panel (CardPanelManager): the order in which cards with a full gauge act, and the
// element result of the two sides' cards on the line.
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class CardPanelManagerTests
{
	[Fact]
	public void FasterCardActsFirst()
	{
		TestGame.Reset();
		SingletonBehaviour<DBManager>.Instance.AllLoadResourceXml();
		GameObject panel = new GameObject("CardPanelManager");
		panel.SetActive(false);
		CardPanelManager cards = panel.AddComponent<CardPanelManager>();
		Card slow = new Card { data = new InvenCard(0, 1001, 1), ListSKEffect = new List<SKCardEffect>() };
		Card fast = new Card { data = new InvenCard(0, 1001, 50), ListSKEffect = new List<SKCardEffect>() };
		Assert.True(fast.ActionSpeed > slow.ActionSpeed);

		// As SetActionOrderList sorts the cards on the field.
		List<Card> order = new List<Card> { slow, fast };
		order.Sort(cards.SortActionOrderList);

		Assert.Same(fast, order[0]);
	}

	[Fact]
	public void ElementResultComparesTheTwoSidesLinePushCards()
	{
		using (BattleScene.StartSpecialMatch())
		{
			PlayerLoop.Run(2);
			CardPanelManager cards = CardPanelManager.Instance;
			User user = Singleton<BattleInfo>.Instance.UserPlayer, rival = Singleton<BattleInfo>.Instance.RivalPlayer;
			BattleCard mine = cards.GetPlayerCardsParent(user).GetChild(0).GetComponent<BattleCard>();
			BattleCard theirs = cards.GetPlayerCardsParent(rival).GetChild(0).GetComponent<BattleCard>();
			cards.SetLinePushCard(mine);
			cards.SetLinePushCard(theirs);

			eRESULT_ELEMENT expected = BattlePlayManager.Instance.GetResultElement(mine.m_CardInfo.data.CharInfo.Ch_Element, theirs.m_CardInfo.data.CharInfo.Ch_Element);
			Assert.Equal(expected, cards.GetElementResult(user, rival));
		}
	}
}
