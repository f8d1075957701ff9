// The battle's card panel (CardPanelManager): the order in which cards with a full gauge act.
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
}
