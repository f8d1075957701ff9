// Getting cards and the shop (issue 17): each job from the README's start, through the login and the
// player's scenes, with the servers' stand-in keeping the account.
using System.Collections.Generic;
using System.Linq;
using Servers;
using UnityEngine;
using Xunit;

public class ShopJobTests
{
	static string Label(string name) { return UnityPlayer.Find(name)?.GetComponent<UILabel>().text ?? ""; }

	/// <summary>The title and text of the game's box of that name, as shown.</summary>
	static string Box(string name)
	{
		MsgBoxYNBehaviour box = UnityPlayer.Find(name).GetComponent<MsgBoxYNBehaviour>();
		return box.m_TitleLabel.text + "|" + box.m_DescLabel.text;
	}

	static Servers.User Account(LoopbackServers servers) { return servers.World.Users.Single(); }

	static void Tap(string line) { TestPlayer.Type(line); PlayerLoop.RunSeconds(0.5f, true); }

	// Taps through the reveal of each card drawn; the shown name is the drawn card's.
	static void Reveal(Servers.User user, int count)
	{
		for (int i = count; i > 0; i--)
		{
			BasicCard card = user.Cards[user.Cards.Count - i];
			TestPlayer.Until(() => UnityPlayer.Find("m_ShowEffect")?.GetComponent<UIButtonMessage>().functionName == "OnClickEnd" && Label("m_NameLabel").EndsWith(Singleton<Inventory>.Instance.GetCard(card.iHandle).CharName));
			Tap("m_ShowEffect OnClickEnd");
		}
	}

	[Fact]
	public void GachaDrawsFromTheShippedBoxesIntoTheAccount()
	{
		using (LoopbackServers servers = TestPlayer.StartToMain(new Settings { DataDir = TestPlayer.Data, NickName = "Tester", Crystals = 1000 }))
		{
			Servers.User user = Account(servers);
			PlayerLoop.LoggedExceptions.Clear();
			PlayerAssetManager assets = SingletonBehaviour<PlayerAssetManager>.Instance;
			int cards = user.Cards.Count;
			long crystals = user.Account.iStone;
			TestPlayer.Type("MenuMain GachaBtnClick");
			TestPlayer.Until(() => GachaScenePanel.Instance != null);
			HashSet<int> shipped = new HashSet<int>(SingletonBehaviour<DBManager>.Instance.GetGachaTable(GachaScenePanel.DrawListInfo, GachaScenePanel.EventDrawListBoxIndex, 3, true).Select(c => c.Ch_ID));

			// The free draw, then a paid one (confirmed), then one from the day's colour box.
			Tap("m_RareTab OnClickGo1Btn");
			Reveal(user, 1);
			Assert.Equal(crystals, assets.Cash);
			Tap("m_RareTab OnClickGo1Btn");
			Tap("MsgBoxYN OnClickYesBtn");
			Reveal(user, 1);
			Tap("m_ColorTab OnClickGo1Btn");
			Tap("MsgBoxYN OnClickYesBtn");
			Reveal(user, 1);
			Assert.Equal(crystals - 60, assets.Cash);
			Assert.Equal(crystals - 60, user.Account.iStone);
			Assert.Equal(DrawList.BoxIndexToElement(GachaScenePanel.ColorDrawListBoxIndex), SingletonBehaviour<DBManager>.Instance.GetCharacter(user.Cards.Last().iId).Ch_Element);

			// Ten at once from the event box: all of them shipped in it, all in the account and the inventory.
			Tap("m_RareTab OnClickGo10Btn");
			Tap("MsgBoxYN OnClickYesBtn");
			Reveal(user, 10);
			Assert.Equal(cards + 13, user.Cards.Count);
			Assert.All(user.Cards, c => Assert.NotNull(Singleton<Inventory>.Instance.GetCard(c.iHandle)));
			Assert.All(user.Cards.Skip(cards).Take(2).Concat(user.Cards.Skip(cards + 3)), c => Assert.Contains(c.iId, shipped));
			Assert.Equal(crystals - 360, assets.Cash);

			// Twelve cards bought with crystals fill the first mileage step: the page opened again pays with it.
			Assert.Equal(12, GachaScenePanel.Mileage);
			Tap("m_GachaScenePanel OnClickPrevSceneBtn");
			TestPlayer.Type("MenuMain GachaBtnClick");
			Tap("m_RareTab OnClickGo1Btn");
			Assert.StartsWith("ui_gacha_japan_mileage_title|", Box("MsgBoxYN"));
			Tap("MsgBoxYN OnClickYesBtn");
			Reveal(user, 1);
			Assert.Equal(2, GachaScenePanel.Mileage);
			Assert.Equal(crystals - 360, user.Account.iStone);

			// The free friend draw; the friend box's card list.
			Tap("m_FriendTab OnClickGo1Btn");
			Reveal(user, 1);
			Tap("m_FriendTab OnClickCardListBtn");
			string threeStars = UnityPlayer.Find("m_MsgBoxFriendCardList").transform.Find("m_Content3StarObj/ListLabel").GetComponent<UILabel>().text;
			Assert.All(SingletonBehaviour<DBManager>.Instance.GetGachaTable(GachaScenePanel.DrawListInfo, 1, 3), c => Assert.Contains(SingletonBehaviour<DBManager>.Instance.GetText(c.Ch_Name_ID), threeStars));
			Tap("m_MsgBoxFriendCardList OnClickCloseBtn");

			// Ten friend draws without the friend points: the game's own box, nothing sent.
			Tap("m_FriendTab OnClickGo10Btn");
			Assert.EndsWith("|" + SingletonBehaviour<DBManager>.Instance.GetText("error_0001"), Box("MsgBoxNotice"));
			Assert.Equal(cards + 15, user.Cards.Count);
			Assert.Empty(PlayerLoop.LoggedExceptions);
		}
	}
	[Fact]
	public void StoreBuysGoldAndSlotsAtTheShippedPricesAndRefusesARefillOfAFullGauge()
	{
		using (LoopbackServers servers = TestPlayer.StartToMain())
		{
			Servers.User user = Account(servers);
			PlayerLoop.LoggedExceptions.Clear();
			PlayerAssetManager assets = SingletonBehaviour<PlayerAssetManager>.Instance;
			long gold = user.Account.iGold, crystals = user.Account.iStone;
			int slots = user.Account.iMaxInven;

			// The gold page lists the shipped Golds rows; the first bought at its price.
			Tap("m_ShopSubMenu Toggle");
			Tap("m_ShopSubMenu OnClickGoldBtn");
			List<Gold> golds = SingletonBehaviour<DBManager>.Instance.GetPurchaseGoldList();
			Assert.True(golds.Count > 1);
			for (int i = 0; i < golds.Count; i++)
				Assert.Equal(UIUtil.ConvertToNumStrWithComma(golds[i].Gold_number), UnityPlayer.Find("CashListItem" + i).GetComponent<GoldListItem>().m_LabelCount.text);
			Tap("CashListItem0 OnClickBuyBtn");
			Tap("MsgBoxYN_Shop OnClickYesBtn");
			TestPlayer.Until(() => UnityPlayer.Find("MsgBoxNotice") != null);
			Assert.Equal("ui_cashshop_gold_buy|ui_cashshop_chrono_complete", Box("MsgBoxNotice"));
			Assert.Equal(gold + golds[0].Gold_number, user.Account.iGold);
			Assert.Equal(crystals - golds[0].Gold_price, user.Account.iStone);
			Assert.Equal(UIUtil.ConvertToNumStrWithComma(user.Account.iGold), Label("LabelGold"));
			Assert.Equal((crystals - golds[0].Gold_price).ToString(), Label("LabelCash"));
			Tap("MsgBoxNotice OnClickYesBtn");

			// The dearest without the crystals: the game's own box, nothing sent.
			Tap("CashListItem" + (golds.Count - 1) + " OnClickBuyBtn");
			Assert.Equal("ui_cashshop_gold_buy|ui_cashshop_chrono_shortage", Box("MsgBoxYN"));
			Tap("MsgBoxYN OnClickCloseBtn");
			Tap("m_ShopSubMenu OnClickBackBtn");
			Assert.Equal(gold + golds[0].Gold_number, user.Account.iGold);

			// A stamina refill while the gauge is full is refused; five card slots for three crystals.
			Tap("m_ShopSubMenu Toggle");
			Tap("m_ShopSubMenu OnClickSTBtn");
			Tap("MsgBoxYN_Shop OnClickYesBtn");
			TestPlayer.Until(() => UnityPlayer.Find("MsgBoxNotice") != null);
			Assert.Equal("ui_cashshop_st_title|ui_cashshop_st_fail", Box("MsgBoxNotice"));
			Tap("MsgBoxNotice OnClickYesBtn");
			if (UnityPlayer.Find("m_CategoryListObj") == null) Tap("m_ShopSubMenu Toggle");
			Tap("m_ShopSubMenu OnClickInvenBtn");
			Tap("MsgBoxYN_Shop OnClickYesBtn");
			TestPlayer.Until(() => UnityPlayer.Find("MsgBoxIncResult") != null);
			Assert.Equal(slots + 5, user.Account.iMaxInven);
			Assert.Equal(slots + 5, assets.AssetInfo.MaxInven);
			Assert.Equal(crystals - golds[0].Gold_price - 3, assets.Cash);
			Assert.Equal(crystals - golds[0].Gold_price - 3, user.Account.iStone);
			Assert.Empty(PlayerLoop.LoggedExceptions);
		}
	}
	[Fact]
	public void CrystalPurchaseEndsUnpaidShowsItsFailureAndCreditsNothing()
	{
		using (LoopbackServers servers = TestPlayer.StartToMain())
		{
			Servers.User user = Account(servers);
			PlayerLoop.LoggedExceptions.Clear();
			long crystals = user.Account.iStone;
			Tap("m_ShopSubMenu Toggle");
			Tap("m_ShopSubMenu OnClickCashBtn");
			// The crystal page lists the shipped crystal products with the crystals each gives.
			CashListItem item = UnityPlayer.Find("CashListItem2").GetComponent<CashListItem>();
			Assert.Equal(Singleton<CashPriceManager>.Instance.GetCashPriceInfo(2).stone.ToString(), item.m_CntLabel.text);
			Tap("CashListItem2 OnClickBuyBtn");
			Tap("MsgBoxYN_Shop OnClickYesBtn");

			// The transaction is asked for, the store answers unpaid, the game cancels it and says so.
			TestPlayer.Until(() => UnityPlayer.Find("MsgBoxNotice") != null && user.Purchases.Count == 1 && !user.Purchases.Values.Single());
			Assert.Equal("login_guest_purchase_fail_tiltle|login_guest_purchase_fail", Box("MsgBoxNotice"));
			TestPlayer.Until(() => SingletonBehaviour<C2SInAppPurchaseManager>.Instance.CurTransaction == null);
			Assert.Equal(crystals, user.Account.iStone);
			Assert.Equal(crystals, SingletonBehaviour<PlayerAssetManager>.Instance.Cash);
			Assert.Equal(crystals.ToString(), Label("LabelCash"));
			Assert.Empty(PlayerLoop.LoggedExceptions);
		}
	}
}
