// In-app billing: a purchase through C2SInAppPurchaseManager, with the billing stand-in.
using System.Collections.Generic;
using System.Text;
using UnityEngine;
using Xunit;

public class PurchaseTests
{
	[Fact]
	public void PurchaseEndsUnpaidAndCancelsTheServerTransaction()
	{
		TestGame.Reset();
		NetworkManager net = TestNet.Offline();
		C2SInAppPurchaseManager shop = SingletonBehaviour<C2SInAppPurchaseManager>.Instance;
		PlayerLoop.Run(1);	// Start: the store is chosen and its products asked for
		Assert.True(shop.IsInitialized);

		shop.BuyItem("crystal_100");
		byte[] transaction = Encoding.ASCII.GetBytes("T-0001".PadRight(30, '\0'));
		TestNet.Receive(net, new SC_PurchaseTransaction { transaction_id = transaction, type = PURCHASE_TRANSACTION_TYPE.TRANSACTION_BUY });
		PlayerLoop.Run(2);	// the store answers a frame later

		// The transaction asked for, then its cancel when the store answered unpaid; nothing bought.
		List<object> sent = TestNet.Held(net);
		Assert.Equal(2, sent.Count);
		Assert.Equal(PURCHASE_TRANSACTION_TYPE.TRANSACTION_BUY, Assert.IsType<CS_PurchaseTransaction>(sent[0]).type);
		CS_PurchaseTransaction cancel = Assert.IsType<CS_PurchaseTransaction>(sent[1]);
		Assert.Equal(PURCHASE_TRANSACTION_TYPE.TRANSACTION_CANCEL, cancel.type);
		Assert.Equal(transaction, cancel.transaction_id);
		Assert.False(net.IsTurnOnWaitUI(eWaitID.PURCHASE));
	}
}
