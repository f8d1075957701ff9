// The shop's package rows (PackageListItem): a beginner offer whose time ran out asks the server for the
// next one and leaves the shop's package tab as it is.
using System.Linq;
using UnityEngine;
using Xunit;

public class PackageListItemTests
{
	[Fact]
	public void ExpiredBeginnerOfferAsksTheServerOnce()
	{
		TestGame.Reset();
		NetworkManager net = TestNet.Offline();
		SingletonBehaviour<DBManager>.Instance.AllLoadResourceXml();
		Beginner offer = SingletonBehaviour<DBManager>.Instance.GetBeginnerPackage(1);
		offer.beginner_period = 7;	// a week-long offer
		CashPriceManager shop = Singleton<CashPriceManager>.Instance;
		shop.BeginnerPackageID = 1;
		shop.BeginnerPackageBuyState = 0;
		shop.BeginnerPackageEndTime = System.DateTime.Now.AddSeconds(-1);	// it has just run out
		int asked = TestNet.Held(net).OfType<CS_Beginner_Info>().Count();

		// The shop's package tab, built from its prefab that holds the beginner row.
		PackageListItems tab = PlayerLoop.CreateSceneObject<PackageListItems>("PackageListItems");
		tab.m_Items = new PackageListItem[] { PlayerLoop.CreateSceneObject<PackageListItem_Beginner>("Beginner") };
		tab.m_Items[0].transform.parent = tab.transform;
		MsgBoxMainStore store = PlayerLoop.CreateSceneObject<MsgBoxMainStore>("MsgBoxMainStore");
		store.m_PackageListItemsPrefab = tab.gameObject;
		store.m_PackageRadioBtn.functionName = "OnActivatePackage";	// the tab button's handler, as the prefab wires it
		store.m_ScrollPanel.gameObject.AddComponent<UIPanel>();
		store.RefreshContents();
		PlayerLoop.Run(2);	// a few fixed steps, before the offline manager tries to reconnect
		int asks = TestNet.Held(net).OfType<CS_Beginner_Info>().Count() - asked;
		offer.beginner_period = 0;
		shop.BeginnerPackageID = 0;

		Assert.Equal(1, asks);
	}
}
