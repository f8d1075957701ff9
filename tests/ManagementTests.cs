// The management page's manager slots, as the server's SC_UpdateManager fills them.
using UnityEngine;
using Xunit;

public class ManagementTests
{
	[Fact]
	public void ServerManagersLandInTheirPositionsAndGoBackInTheSameOrder()
	{
		TestGame.Reset();
		NetworkManager net = TestNet.Offline();
		InvenCard scouter = new InvenCard { Handle = 7001 };
		Singleton<Inventory>.Instance.AddCard(scouter);
		// Main SP, TR, CT, then sub SP, TR, CT.
		Manager[] managers = new Manager[6];
		managers[2].manager_card_handle = scouter.Handle;

		TestNet.Receive(net, new SC_UpdateManager { updated_manager = managers });

		Assert.Same(scouter, Singleton<ManagementManager>.Instance.GetSlot(eChPosition.CT, eManagerType.MAIN).SlotCard);
		long[] sent;
		Singleton<ManagementManager>.Instance.ToServerData(out sent);
		Assert.Equal(scouter.Handle, sent[2]);
	}
}
