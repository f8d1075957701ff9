// Getting cards and the shop: each job from the README's start, through the login and the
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

	// A buy's button, then yes on the box that asks.
	static void Buy(string line, string box) { Tap(line); Tap(box + " OnClickYesBtn"); }

	/// <summary>The title and text of the game's notice, once it shows.</summary>
	static string Notice()
	{
		TestPlayer.Until(() => UnityPlayer.Find("MsgBoxNotice") != null);
		return Box("MsgBoxNotice");
	}

	// The shop's menu (from the main page) opened, and one of its pages.
	static void Shop(string button) { Tap("m_ShopSubMenu Toggle"); Tap("m_ShopSubMenu " + button); }

	// The main store (the dimension stones' button), open on its dimension tab.
	static void MainStore()
	{
		Tap("MainTopUserInfo DimensionStoneBtnClick");
		TestPlayer.Until(() => UnityPlayer.Find("VipStoreItems") != null);
	}

	// The transfer market (the GP button); the scout tutorial's steps tapped through while it runs.
	static void Market()
	{
		TestPlayer.Type("MainTopUserInfo GPBtnClick");
		TestPlayer.Until(() => UnityPlayer.Find("Slot2") != null);
		while (SingletonBehaviour<TutorialManager>.Instance.IsProgressTutorial(eTutorialType.TRIGGER))
			TestPlayer.Type("TP_TouchScreen ScreenTouch");
	}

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

			// The rare tab counts down to its event box's end; a box ended asks for the page again.
			GachaScenePanel.EventEndTime = System.DateTime.Now;
			TestPlayer.Until(() => GachaScenePanel.EventEndTime > System.DateTime.Now.AddSeconds(1));
			PlayerLoop.RunSeconds(0.5f, true);
			Assert.Contains(GachaScenePanel.Instance.m_RareTab.m_SliderTimeLabel.text, new[] { 0, 1 }.Select(s => UIUtil.ConvertToRemainTimeForReset(GachaScenePanel.EventEndTime.AddSeconds(s))));

			// The free draw, then a paid one (confirmed), then one from the day's colour box.
			Tap("m_RareTab OnClickGo1Btn");
			Reveal(user, 1);
			Assert.Equal(crystals, assets.Cash);
			Buy("m_RareTab OnClickGo1Btn", "MsgBoxYN");
			Reveal(user, 1);
			Buy("m_ColorTab OnClickGo1Btn", "MsgBoxYN");
			Reveal(user, 1);
			Assert.Equal(crystals - 60, assets.Cash);
			Assert.Equal(crystals - 60, user.Account.iStone);
			Assert.Equal(DrawList.BoxIndexToElement(GachaScenePanel.ColorDrawListBoxIndex), SingletonBehaviour<DBManager>.Instance.GetCharacter(user.Cards.Last().iId).Ch_Element);

			// Ten at once from the event box: all of them shipped in it, all in the account and the inventory.
			Buy("m_RareTab OnClickGo10Btn", "MsgBoxYN");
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
			Assert.StartsWith("Saved points|", Box("MsgBoxYN"));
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
			Shop("OnClickGoldBtn");
			List<Gold> golds = SingletonBehaviour<DBManager>.Instance.GetPurchaseGoldList();
			Assert.True(golds.Count > 1);
			for (int i = 0; i < golds.Count; i++)
				Assert.Equal(UIUtil.ConvertToNumStrWithComma(golds[i].Gold_number), UnityPlayer.Find("CashListItem" + i).GetComponent<GoldListItem>().m_LabelCount.text);
			Buy("CashListItem0 OnClickBuyBtn", "MsgBoxYN_Shop");
			Assert.Equal("Buy gold|Purchase complete.", Notice());
			Assert.Equal(gold + golds[0].Gold_number, user.Account.iGold);
			Assert.Equal(crystals - golds[0].Gold_price, user.Account.iStone);
			Assert.Equal(UIUtil.ConvertToNumStrWithComma(user.Account.iGold), Label("LabelGold"));
			Assert.Equal((crystals - golds[0].Gold_price).ToString(), Label("LabelCash"));
			Tap("MsgBoxNotice OnClickYesBtn");

			// The dearest without the crystals: the game's own box, nothing sent.
			Tap("CashListItem" + (golds.Count - 1) + " OnClickBuyBtn");
			Assert.Equal("Buy gold|You don't have enough crystals. Go to the shop?", Box("MsgBoxYN"));
			Tap("MsgBoxYN OnClickCloseBtn");
			Tap("m_ShopSubMenu OnClickBackBtn");
			Assert.Equal(gold + golds[0].Gold_number, user.Account.iGold);

			// A stamina refill while the gauge is full is refused; three card slots for five crystals.
			Shop("OnClickSTBtn");
			Tap("MsgBoxYN_Shop OnClickYesBtn");
			Assert.Equal("Refill stamina|Your stamina is already full.", Notice());
			Tap("MsgBoxNotice OnClickYesBtn");
			if (UnityPlayer.Find("m_CategoryListObj") == null) Tap("m_ShopSubMenu Toggle");
			Buy("m_ShopSubMenu OnClickInvenBtn", "MsgBoxYN_Shop");
			TestPlayer.Until(() => UnityPlayer.Find("MsgBoxIncResult") != null);
			Assert.Equal(slots + 3, user.Account.iMaxInven);
			Assert.Equal(slots + 3, assets.AssetInfo.MaxInven);
			Assert.Equal(crystals - golds[0].Gold_price - 5, assets.Cash);
			Assert.Equal(crystals - golds[0].Gold_price - 5, user.Account.iStone);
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
			// The bonus package's box, open at the start, closed first (while it shows, the purchase's failure is its own box's).
			TestPlayer.Until(() => UnityPlayer.Find("m_MsgBoxBonusPackage") != null);
			Tap("m_MsgBoxBonusPackage OnClickCloseBtn");
			Shop("OnClickCashBtn");
			// The crystal page lists the shipped crystal products with the crystals each gives.
			CashListItem item = UnityPlayer.Find("CashListItem2").GetComponent<CashListItem>();
			Assert.Equal(Singleton<CashPriceManager>.Instance.GetCashPriceInfo(2).stone.ToString(), item.m_CntLabel.text);
			Buy("CashListItem2 OnClickBuyBtn", "MsgBoxYN_Shop");

			// The transaction is asked for, the store answers unpaid, the game cancels it and says so.
			TestPlayer.Until(() => UnityPlayer.Find("MsgBoxNotice") != null && user.Purchases.Count == 1 && !user.Purchases.Values.Single());
			Assert.Equal("Purchase failed|The purchase could not be completed.", Box("MsgBoxNotice"));
			TestPlayer.Until(() => SingletonBehaviour<C2SInAppPurchaseManager>.Instance.CurTransaction == null);
			Assert.Equal(crystals, user.Account.iStone);
			Assert.Equal(crystals, SingletonBehaviour<PlayerAssetManager>.Instance.Cash);
			Assert.Equal(crystals.ToString(), Label("LabelCash"));
			Assert.Empty(PlayerLoop.LoggedExceptions);
		}
	}

	/// <summary>The child a market slot shows for its state (eTransferMarketSlotState) and its hold.</summary>
	static string SlotState(int slot, string part)
	{
		Transform t = UnityPlayer.Find("Slot" + slot).GetComponent<MenuFriendListItem>().transform.Find(part);
		for (int i = 0; i < t.childCount; i++)
			if (t.GetChild(i).gameObject.activeSelf) return t.GetChild(i).name;
		return "";
	}

	[Fact]
	public void TransferMarketBuysWithGpHoldsReloadsOpensASlotAndTheEventScoutWantsBossPoints()
	{
		using (LoopbackServers servers = TestPlayer.StartToMain(new Settings { DataDir = TestPlayer.Data, NickName = "Tester", Crystals = 1000, Gp = 2000 }))
		{
			Servers.User user = Account(servers);
			PlayerLoop.LoggedExceptions.Clear();
			DBManager db = SingletonBehaviour<DBManager>.Instance;
			int cards = user.Cards.Count;
			// The first time, the scout tutorial's last steps come first (a tap on each while it runs), then the
			// client reports it done and the account keeps it (the report's answer comes a few frames later).
			Market();
			TestPlayer.Until(() => (user.Account.iTrigger & (int)eTUTORIAL_TRIGGER.SCOUT) != 0);

			// The list: three open slots of the shipped Transfers rows at their GP prices, the fourth locked at 40 crystals.
			int[] list = (int[])user.MarketList.Clone();
			for (int i = 0; i < 3; i++)
			{
				Transfer row = db.GetTransfer(list[i]);
				Assert.Equal(row.Trans_CardID, UnityPlayer.Find("Slot" + i).GetComponent<MenuFriendListItem>().CardInfo.CharInfo.Ch_ID);
				Assert.Equal(row.Trans_Price.ToString(), UnityPlayer.Find("Slot" + i).GetComponent<MenuFriendListItem>().m_BuyCostLabel.text);
			}
			Assert.Equal("LOCK", SlotState(3, "m_AdditionalInfoObj"));
			Assert.Equal("40", UnityPlayer.Find("Slot3").GetComponent<MenuFriendListItem>().m_OpenCostLabel.text);

			// Two cards bought: the account pays their GP, gets the cards, the slots are empty.
			long gp = user.Account.iGP;
			for (int i = 0; i < 2; i++)
			{
				Buy("Slot" + i + " OnClickBuyBtn", "MsgBoxYN");
				TestPlayer.Until(() => MsgBoxManager.Instance.CardInfoPopup.gameObject.activeSelf && SlotState(i, "m_AdditionalInfoObj") == "EMPTY");
				Assert.Equal(db.GetTransfer(list[i]).Trans_CardID, user.Cards.Last().iId);
				Tap("CardInfoPopup Close");
			}
			gp -= db.GetTransfer(list[0]).Trans_Price + db.GetTransfer(list[1]).Trans_Price;
			Assert.Equal(gp, user.Account.iGP);
			Assert.Equal(gp, SingletonBehaviour<PlayerAssetManager>.Instance.GP);
			Assert.Equal(cards + 2, user.Cards.Count);

			// A fourth slot for 40 crystals; the third slot held for a crystal each two hours left of the week.
			long crystals = user.Account.iStone;
			Buy("Slot3 OnClickOpenSlotBtn", "MsgBoxYN");
			TestPlayer.Until(() => SlotState(3, "m_AdditionalInfoObj") == "AVAILABLE");
			Assert.Equal(crystals - 40, user.Account.iStone);
			Buy("Slot2 OnClickHoldBtn", "MsgBoxYN_TransferHold");
			TestPlayer.Until(() => UnityPlayer.Find("MsgBoxNotice") != null && SlotState(2, "m_HoldInfoObj") == "HOLDING");
			Assert.StartsWith("Hold player|", Box("MsgBoxNotice"));
			Assert.True(user.Account.iStone < crystals - 40);
			Assert.Equal(user.Account.iStone.ToString(), Label("LabelCash"));
			Tap("MsgBoxNotice OnClickYesBtn");

			// A free reload: a new list but the held slot; one free reload fewer.
			Tap("m_TransferMarketPanel OnClickRefreshBtn");
			TestPlayer.Until(() => user.MarketFreeReloads == 2 && UnityPlayer.Find("m_TransferMarketPanel").GetComponent<TransferMarketPanel>().m_TransferMarketRefresh.RefreshFreeCnt == 2);
			Assert.Equal(list[2], user.MarketList[2]);
			Assert.All(new[] { 0, 1, 3 }, i => Assert.NotEqual(0, user.MarketList[i]));
			TestPlayer.Until(() => SlotState(0, "m_AdditionalInfoObj") == "AVAILABLE");

			// The week's info; the event scout: its ten cards, each bought with boss points the account hasn't.
			Tap("m_TransferMarketPanel OnClickInfoBtn");
			MsgBoxScoutInfo info = UnityPlayer.Find("m_MsgBoxScoutInfo").GetComponent<MsgBoxScoutInfo>();
			Assert.Equal(info.Info.ST_banner1, UnityPlayer.Find("m_CardContent1").GetComponent<CardListUIContent>().CardInfo.CharInfo.Ch_ID);
			Assert.Equal(db.GetText(info.Info.ST_texts1[0]), info.m_TextObjs1[0].activeSelf ? info.m_TextObjs1[0].GetComponentInChildren<UILabel>().text : "");
			PlayerLoop.RunSeconds(4);
			Tap("m_MsgBoxScoutInfo OnClickCloseBtn");
			Tap("m_EventScoutRadioBtn OnClick");
			TestPlayer.Until(() => SlotState(9, "m_AdditionalInfoObj") == "AVAILABLE_EVENT");
			Assert.Equal("3", UnityPlayer.Find("Slot0").GetComponent<MenuFriendListItem>().m_EventRemainCntLabel.text);
			Buy("Slot0 OnClickEventBuyBtn", "MsgBoxYN");
			Assert.Equal("Not enough points|Not enough boss points to buy this card.", Notice());
			Assert.Equal(cards + 2, user.Cards.Count);
			Assert.Empty(PlayerLoop.LoggedExceptions);
		}
	}

	[Fact]
	public void EventScoutBuysWithTheBossMileageOfABossMatch()
	{
		// The boss chapter's match (its helper a second player), played by auto play: a win gives its
		// mileage (SMatchs match_score), a loss none; the event scout's buy wants Propertys event_scout_price.
		using (LoopbackServers servers = TestPlayer.StartToMain(new Settings { DataDir = TestPlayer.Data, NickName = "Tester", Level = 10, CardLevel = 30 }))
		using (TestClient helper = new TestClient("shop-helper"))
		{
			Servers.User user = servers.World.Users[0];
			PlayerLoop.LoggedExceptions.Clear();
			TestPlayer.Type("0 OnPress true");
			TestPlayer.Type("0 OnDrag 300,0");
			TestPlayer.Type("0 OnPress false");
			foreach (string line in new[] { "ContentButton_1 OnClick", "SpecialChapterItem(Clone)#1 OnClick", "MatchItem_0 OnClick", "BattleGoBtnObject OnClick", "Friend0 OnClick", "SprStart OnClick" })
				TestPlayer.Type(line);
			// (The battle's own time runs unpaced.)
			Assert.True(PlayerLoop.RunUntil(() => UnityPlayer.Find("BattleCommandBtn") != null, 30 * 60 * 30));
			PlayerLoop.RunSeconds(1f);
			TestPlayer.Type("m_BtnAutoAI OnClick");
			Assert.True(PlayerLoop.RunUntil(() => UnityPlayer.Find("BattleResultPopup") != null || PlayerLoop.LoggedExceptions.Count > 0, 30 * 60 * 30));
			bool won = BattlePlayManager.Instance.StageResult == eSTAGERESULT.WIN;
			MatchesJobTests.ThroughTheResults();
			int mileage = won ? SingletonBehaviour<DBManager>.Instance.GetGameMatch(40201).match_score : 0;
			Assert.Equal(mileage, user.BossMileage);
			TestPlayer.Until(() => SingletonBehaviour<PlayerAssetManager>.Instance.BossPoint == mileage);
			int cards = user.Cards.Count;

			Market();
			Tap("m_EventScoutRadioBtn OnClick");
			TestPlayer.Until(() => SlotState(0, "m_AdditionalInfoObj") == "AVAILABLE_EVENT");
			int shown = UnityPlayer.Find("Slot0").GetComponent<MenuFriendListItem>().CardInfo.CharInfo.Ch_ID;
			Buy("Slot0 OnClickEventBuyBtn", "MsgBoxYN");
			if (won)
			{
				// The card, now the account's, for the mileage; two of it left.
				TestPlayer.Until(() => MsgBoxManager.Instance.CardInfoPopup.gameObject.activeSelf && UnityPlayer.Find("Slot0").GetComponent<MenuFriendListItem>().m_EventRemainCntLabel.text == "2");
				Assert.Equal(shown, user.Cards.Last().iId);
				Assert.Equal(cards + 1, user.Cards.Count);
				Assert.Equal(0, user.BossMileage);
				TestPlayer.Until(() => SingletonBehaviour<PlayerAssetManager>.Instance.BossPoint == 0);
			}
			else
			{
				Assert.Equal("Not enough points|Not enough boss points to buy this card.", Notice());
				Assert.Equal(cards, user.Cards.Count);
			}
			Assert.True(PlayerLoop.LoggedExceptions.Count == 0, string.Join("\n", PlayerLoop.LoggedExceptions));
		}
	}

	[Fact]
	public void CollectionRewardsEachWholeCollectionOnceAndAChainStartsWhenItsPartnersAreHeld()
	{
		using (LoopbackServers servers = TestPlayer.StartToMain())
		{
			Servers.User user = Account(servers);
			PlayerLoop.LoggedExceptions.Clear();
			DBManager db = SingletonBehaviour<DBManager>.Instance;
			long crystals = user.Account.iStone;
			TestPlayer.Type("MenuMain CollectionBtnClick");
			TestPlayer.Until(() => UnityPlayer.Find("01") != null);

			// The fire tab's collections, as the account holds their characters (2: the evolved card): a new
			// account's team has each of them.
			List<Collection> fire = db.GetCollectionList(eColElement.fire);
			for (int i = 0; i < fire.Count; i++)
			{
				CollectionListItem row = UnityPlayer.Find(i.ToString("d2")).GetComponent<CollectionListItem>();
				Assert.Equal(fire[i].Key, row.CollectionInfo.Key);
				foreach (int p in Enumerable.Range(0, fire[i].GetPlayerCnt()))
				{
					ColPlayerInfo player = fire[i].ColPlayerInfoList[p];
					Assert.Equal(user.Cards.Any(c => c.iId == player.Col_Player_E) ? 2 : user.Cards.Any(c => db.GetCharacter(c.iId).Ch_Number == player.Col_Player_N) ? 1 : 0, row.StateInfo.card[p]);
					Assert.NotEqual(0, row.StateInfo.card[p]);
				}
			}

			// Each whole collection's reward once: its crystals in the reward box and the account.
			for (int i = 0; i < fire.Count; i++)
			{
				Tap(i.ToString("d2") + " OnClickGetBtn");
				TestPlayer.Until(() => UnityPlayer.Find("MsgBoxReward") != null);
				crystals += fire[i].Col_Rewordrate;
				Assert.Equal(crystals, user.Account.iStone);
				Assert.Equal(crystals, SingletonBehaviour<PlayerAssetManager>.Instance.Cash);
				Tap("MsgBoxReward OnClickConfirmBtn");
				TestPlayer.Until(() => UnityPlayer.Find(i.ToString("d2")).GetComponent<CollectionListItem>().m_GetCheckObj.activeSelf);
			}
			Tap("00 OnClickGetBtn");
			Assert.Equal(crystals, user.Account.iStone);

			// A character's chains (its card's story tab); the first one's partners are held, so it starts.
			Tap("Char0#1 OnClick");
			Tap("m_StoryRadioBtn OnClick");
			CharacterCh chain = db.GetCharacterCh(fire[0].Col_Player1_N);
			Assert.Equal(new[] { true, true, false, false }, Enumerable.Range(0, 4).Select(i => UnityPlayer.Find("Chain" + i) != null));
			Tap("Chain0 OnClickItem");
			TestPlayer.Until(() => UnityPlayer.Find("m_CharChainPopup") != null);
			Assert.StartsWith("[BFFE00][0/" + chain.GetMissionInfo(0).MissionTarget + "]", Label("m_MissionDescLabel"));
			Tap("m_CharChainPopup OnClickStartBtn");
			TestPlayer.Until(() => Singleton<CharChainManager>.Instance.CurChainCharBaseID == fire[0].Col_Player1_N);
			Assert.Equal(1, user.Account.iCharChainPosition);
			Assert.True(UnityPlayer.Find("m_StartBtnDoingLabelObj") != null);

			// The second while the first runs: the game's own box asks first; closed, the first one runs on.
			Tap("Chain1 OnClickItem");
			TestPlayer.Until(() => UnityPlayer.Find("m_CharChainPopup")?.GetComponent<CharChainPopupBehaviour>().Position == 2);
			Tap("m_CharChainPopup OnClickStartBtn");
			Assert.NotNull(UnityPlayer.Find("m_CharChainConfirmPopup"));
			Tap("m_CharChainConfirmPopup OnClickCloseBtn");
			Assert.Equal(1, user.Account.iCharChainPosition);
			Assert.Equal(fire[0].Col_Player1_N, user.Account.iCharChainBaseID);
			Assert.Empty(PlayerLoop.LoggedExceptions);
		}
	}

	[Fact]
	public void MainStoreTabsListTheShippedRowsAndSellItemSlotsAndMatchEntries()
	{
		using (LoopbackServers servers = TestPlayer.StartToMain())
		{
			Servers.User user = Account(servers);
			PlayerLoop.LoggedExceptions.Clear();
			DBManager db = SingletonBehaviour<DBManager>.Instance;
			long crystals = user.Account.iStone, gold = user.Account.iGold;
			int itemSlots = user.Account.iMaxItemInven;

			// The store opens on its dimension tab (the VIP store's rows); each tab lists its own.
			MainStore();
			Assert.Equal(db.GetVipStore(1).Vip_cost.ToString(), UnityPlayer.Find("VipStoreItems").transform.Find("1/Cost").GetComponent<UILabel>().text);
			Tap("m_CrystalRadioBtn OnClick");
			Assert.Equal(Singleton<CashPriceManager>.Instance.GetCashPriceInfo(db.GetPurchaseCashNormalItems()[1].crystal_id).stone.ToString(), UnityPlayer.Find("Crystal1").GetComponent<CashListItem>().m_CntLabel.text);
			Tap("m_GoldRadioBtn OnClick");
			TestPlayer.Until(() => UnityPlayer.Find("Gold2") != null);
			Assert.Equal(UIUtil.ConvertToNumStrWithComma(db.GetPurchaseGold(2).Gold_number), UnityPlayer.Find("Gold2").GetComponent<GoldListItem>().m_LabelCount.text);

			// Item slots: the row's count of slots for its cost in crystals.
			Tap("m_FunctionRadioBtn OnClick");
			TestPlayer.Until(() => UnityPlayer.Find("ItemSlots") != null);
			FunctionListItem_ExtendInven row = UnityPlayer.Find("ItemSlots").GetComponent<FunctionListItem_ExtendInven>();
			int cost = row.Cost, more = int.Parse(row.m_CurExtCntLabel.text);
			Buy("ItemSlots OnClickBuyBtn", "MsgBoxYN_Shop");
			TestPlayer.Until(() => user.Account.iMaxItemInven == itemSlots + more && SingletonBehaviour<PlayerAssetManager>.Instance.Cash == crystals - cost);
			Assert.Equal(crystals - cost, user.Account.iStone);

			// A spirit refill while the gauge is full: the game's own box, nothing spent.
			if (UnityPlayer.Find("MsgBoxIncResult") != null) Tap("MsgBoxIncResult OnClickYesBtn");
			Buy("Spirit OnClickBuyBtn", "MsgBoxYN_Shop");
			Assert.EndsWith("|Your BP is already full.", Notice());
			Tap("MsgBoxNotice OnClickYesBtn");
			Assert.Equal(crystals - cost, user.Account.iStone);

			// Extra match entries, as the matches' list offers them: one bought for its gold.
			Tap("m_MatchRadioBtn OnClick");
			TestPlayer.Until(() => UnityPlayer.Find("MatchShopListItem0") != null);
			int price = int.Parse(new string(UnityPlayer.Find("MatchShopListItem0").GetComponent<MatchShopListItem>().m_LabelCost.text.Where(char.IsDigit).ToArray()));
			Buy("MatchShopListItem0 OnClickBuyBtn", "MsgBoxYN_Shop");
			Assert.Equal("Match entry|The match entry was bought.", Notice());
			Assert.Equal(gold - price, user.Account.iGold);

			// The match tab left before its list comes: the list isn't added to the tab shown next.
			Tap("MsgBoxNotice OnClickYesBtn");
			Tap("m_GoldRadioBtn OnClick");
			TestPlayer.Type("m_MatchRadioBtn OnClick");
			Tap("m_PackageRadioBtn OnClick");
			TestPlayer.Until(() => UnityPlayer.Find("ThirtyDays") != null);
			PlayerLoop.RunSeconds(1f, true);
			Assert.Null(UnityPlayer.Find("MatchShopListItem0"));
			Assert.Empty(PlayerLoop.LoggedExceptions);
		}
	}

	[Fact]
	public void VipStoreSellsAPickedGoodForDimensionStonesThenWantsMoreAndPackageAndGiftBoxBuysEndUnpaid()
	{
		using (LoopbackServers servers = TestPlayer.StartToMain(new Settings { DataDir = TestPlayer.Data, NickName = "Tester", DimensionStones = 10 }))
		{
			Servers.User user = Account(servers);
			PlayerLoop.LoggedExceptions.Clear();
			DBManager db = SingletonBehaviour<DBManager>.Instance;
			long crystals = user.Account.iStone;
			int cards = user.Cards.Count;

			// The bonus package (on sale: the shipped packages row 1) opens over the main page at the start, its
			// items the crystals rows it names; one bought with money: the store doesn't pay, the box says so.
			TestPlayer.Until(() => UnityPlayer.Find("m_MsgBoxBonusPackage") != null);
			MsgBoxBonusPackage bonus = UnityPlayer.Find("m_MsgBoxBonusPackage").GetComponent<MsgBoxBonusPackage>();
			Assert.Equal(Singleton<CashPriceManager>.Instance.GetCashPriceInfo(db.GetPackage(MsgBoxBonusPackage.BONUS_PACK_ID).package_number2).stone.ToString(), bonus.m_PackageItemList[1].m_CrystalCntLabel.text);
			Tap("Item1 OnClickBuyBtn");
			TestPlayer.Until(() => bonus.m_MsgboxNotice.gameObject.activeSelf && user.Purchases.Count == 1 && !user.Purchases.Values.Single());
			Assert.Equal("Purchase failed|The purchase could not be completed.", Box("m_MsgboxNotice"));
			Assert.Equal("1", bonus.m_RemainCntLabel.text);
			Tap("m_MsgboxNotice OnClickYesBtn");
			Tap("m_MsgBoxBonusPackage OnClickCloseBtn");

			// The VIP store's select row: its goods (the shipped Selects rows of its category) to pick from; the
			// second picked and bought for the row's dimension stones: the card revealed, now the account's.
			MainStore();
			Tap("1 OnClick");
			List<Select> goods = db.GetSelectItems(1);
			Assert.Equal(goods.Select(g => db.GetText(db.GetCharacter(g.Sl_goods_id).Ch_Name_ID_Symbol)), Enumerable.Range(1, goods.Count).Select(i => Label("m_NameLabel#" + i)));
			Buy("m_ItemPrefab(Clone)#2 OnClick", "m_MsgBoxVipStoreBuy");
			TestPlayer.Until(() => UnityPlayer.Find("m_ShowEffect")?.GetComponent<UIButtonMessage>().functionName == "OnClickEnd" && user.Cards.Count == cards + 1);
			int left = 10 - db.GetVipStore(1).Vip_cost;
			Assert.Equal(goods[1].Sl_goods_id, user.Cards.Last().iId);
			Assert.NotNull(Singleton<Inventory>.Instance.GetCard(user.Cards.Last().iHandle));
			Assert.Equal(left, user.Account.iGachaSavedPoint);
			Assert.Equal(left.ToString(), Label("LabelDimensionStone"));
			Tap("m_ShowEffect OnClickEnd");

			// Another pick with too few stones left: the game's own box, nothing sent.
			Tap("1 OnClick");
			Tap("m_ItemPrefab(Clone)#1 OnClick");
			Assert.Equal("|You don't have enough dimension stones.", Box("m_MsgBoxVipStoreNotice"));
			Tap("m_MsgBoxVipStoreNotice OnClickYesBtn");

			// The 30-day pass (on sale, not bought): its box, its item bought with money: the store doesn't pay.
			Tap("m_PackageRadioBtn OnClick");
			TestPlayer.Until(() => UnityPlayer.Find("ThirtyDays") != null);
			Tap("ThirtyDays OnClickViewBtn");
			TestPlayer.Until(() => UnityPlayer.Find("m_MsgBox30DaysPackage") != null);
			Assert.Equal(Singleton<CashPriceManager>.Instance.GetCashPriceInfo(db.GetPackage(MsgBox30DaysPackage.THIRTYDAYS_PACK_ID).package_number1).stone.ToString(), UnityPlayer.Find("m_Item").GetComponent<PackageItem>().m_CrystalCntLabel.text);
			Tap("m_Item OnClickBuyBtn");
			TestPlayer.Until(() => UnityPlayer.Find("MsgBoxNotice") != null && user.Purchases.Count == 2 && !user.Purchases.Values.Last());
			Assert.Equal("Purchase failed|The purchase could not be completed.", Box("MsgBoxNotice"));
			Tap("MsgBoxNotice OnClickYesBtn");
			Tap("m_MsgBox30DaysPackage OnClickCloseBtn");
			Tap("m_MsgBoxMainStore OnClickCloseBtn");

			// The gift box: none bought, so the box to buy one; paid with money, it isn't: nothing is credited.
			TestPlayer.Until(() => UnityPlayer.Find("SubScene_MainStore") == null && SingletonBehaviour<C2SInAppPurchaseManager>.Instance.CurTransaction == null);
			Tap("GiftBox OnClickGiftBox");
			TestPlayer.Until(() => UnityPlayer.Find("MsgBoxBuyGiftBox") != null);
			Assert.StartsWith(SingletonBehaviour<DBManager>.Instance.GetText("ui_giftbox_title") + "|", Box("MsgBoxBuyGiftBox"));
			Tap("MsgBoxBuyGiftBox OnClickYesBtn");
			// A guest is asked first (buy anyway, or bind an account).
			Tap("MsgBox2Btn_hub OnClick1stBtn");
			TestPlayer.Until(() => UnityPlayer.Find("MsgBoxNotice") != null && user.Purchases.Count == 3 && !user.Purchases.Values.Last());
			Assert.Equal(0, user.GiftBoxes);
			Assert.Equal(crystals, user.Account.iStone);
			Assert.Equal(cards + 1, user.Cards.Count);
			Assert.Empty(PlayerLoop.LoggedExceptions);
		}
	}

	[Fact]
	public void BeginnersPackageAskedAsTheTutorialsEndAsksItIsTheAccounts()
	{
		using (LoopbackServers servers = TestPlayer.StartToMain())
		{
			// The account's beginner's package (the shipped Beginners row 1), asked as the tutorial's end asks it
			// (the main page's package banner waiting): the reply gives the client the account's.
			Account(servers).Account.begin_package = new Beginner_Package { index = 1, remain_second = 3600 };
			MenuMain.instance.PackageNotice.StopAndReqInfo(true);
			TestPlayer.Until(() => Singleton<CashPriceManager>.Instance.BeginnerPackageID == 1 && SingletonBehaviour<NetworkManager>.Instance.GetWaitResponseMsgListCount() == 0);
			Assert.InRange((Singleton<CashPriceManager>.Instance.BeginnerPackageEndTime - System.DateTime.Now).TotalSeconds, 3500, 3600);
			Assert.Empty(PlayerLoop.LoggedExceptions);
		}
	}

	[Fact]
	public void SkinStoreSellsASkinForItsCrystalsWantsDimensionStonesForAnotherAndTheCardWearsIt()
	{
		using (LoopbackServers servers = TestPlayer.StartToMain())
		{
			Servers.User user = Account(servers);
			PlayerLoop.LoggedExceptions.Clear();
			DBManager db = SingletonBehaviour<DBManager>.Instance;
			long crystals = user.Account.iStone;
			Character ch = db.GetCharacter(1001);
			CharacterSkin dear = db.GetCharacterSkin(ch.Ch_Skins[0]), cheap = db.GetCharacterSkin(ch.Ch_Skins[1]);

			// The skin store (from the main store): the characters with skins; one's skins, the special ones after
			// its three basic forms.
			Tap("MainTopUserInfo DimensionStoneBtnClick");
			Tap("m_MsgBoxMainStore OnClickSkinBtn");
			Tap("m_ItemPrefab(Clone) OnClick");
			TestPlayer.Until(() => UnityPlayer.Find("m_MsgBoxSkinList") != null && UnityPlayer.Find("Skin4") != null);

			// The first special skin wants dimension stones too: the game's own box, nothing sent.
			Buy("Skin3 OnClickPurchase", "m_MsgBoxBuy");
			Assert.Equal("|You don't have enough dimension stones.", Box("m_MsgBoxNotice"));
			Tap("m_MsgBoxNotice OnClickYesBtn");

			// The second, for its crystals: the account owns it.
			Buy("Skin4 OnClickPurchase", "m_MsgBoxBuy");
			TestPlayer.Until(() => user.Skins.ContainsKey(ch.Ch_Number) && UnityPlayer.Find("m_OwnObj#2") != null);
			Assert.Equal(crystals - cheap.Eb_Value1, user.Account.iStone);
			Assert.Equal(crystals - cheap.Eb_Value1, SingletonBehaviour<PlayerAssetManager>.Instance.Cash);
			Assert.True(Singleton<CharSkinManager>.Instance.HasSkin(cheap.skin_id));
			Assert.False(Singleton<CharSkinManager>.Instance.HasSkin(dear.skin_id));
			Tap("m_MsgBoxSkinList OnClickCloseBtn");

			// Worn from the card's own box (its card info, from the collection).
			Tap("m_SkinStore OnClickCloseBtn");
			Tap("m_MsgBoxMainStore OnClickCloseBtn");
			TestPlayer.Type("MenuMain CollectionBtnClick");
			Tap("Char0#1 OnClick");
			Tap("CardInfoPopup OnClickSkinBtn");
			TestPlayer.Until(() => UnityPlayer.Find("m_PerfabMsgBoxSkinList(Clone)") != null && UnityPlayer.Find("Skin4") != null);
			Tap("Skin4 OnClickSelect");
			TestPlayer.Until(() => Singleton<CharSkinManager>.Instance.GetInfo(ch.Ch_Number)?.special_skin == 2);
			Assert.Equal(2, user.Skins[ch.Ch_Number].special_skin);

			// The basic worn again: the special one is off in the client's record, and the card shows the character.
			Tap("Skin0 OnClickSelect");
			TestPlayer.Until(() => Singleton<CharSkinManager>.Instance.GetInfo(ch.Ch_Number).special_skin == 0);
			Assert.Equal(1, Singleton<CharSkinManager>.Instance.GetInfo(ch.Ch_Number).basic_skin);
			Assert.DoesNotContain(db.GetText(cheap.skinName_id), UnityPlayer.Find("CardInfoPopup").transform.Find("m_FullSizeCard/m_NameLabel").GetComponent<UILabel>().text);
			Assert.Empty(PlayerLoop.LoggedExceptions);
		}
	}

	[Fact]
	public void RecallSwapsACharactersCardsForAPickedOneOfItsRankAndRefusesOneInTheTeam()
	{
		using (LoopbackServers servers = TestPlayer.StartToMain(new Settings { DataDir = TestPlayer.Data, NickName = "Tester", Recall = "1003,1011" }))
		{
			Servers.User user = Account(servers);
			PlayerLoop.LoggedExceptions.Clear();
			DBManager db = SingletonBehaviour<DBManager>.Instance;
			System.Func<int, string> name = id => db.GetText(db.GetCharacter(id).Ch_Name_ID_Symbol);
			List<long> handles = user.Cards.Where(c => c.iId == 1011).Select(c => c.iHandle).ToList();
			int cards = user.Cards.Count;

			// The week's two recalls; the first's character is in the team: the recall box's own notice.
			Tap("MainTopUserInfo RecallBtnClick");
			TestPlayer.Until(() => UnityPlayer.Find("m_RecallStartObj") != null);
			Assert.Equal(name(1003), Label("m_RecallStartCharNameLabel"));
			Tap("m_MsgBoxRecall OnClickSelectBtn");
			Assert.Equal(db.GetText("ui_ch_recall_error_info") + "\n" + db.GetText("ui_ch_recall_error_list1"), Label("m_NoticeLabel"));
			Tap("m_MsgBoxRecall OnClickNoticeCloseBtn");

			// The second: its cards (none in a team) swapped for a character of its rarity and type picked.
			Tap("m_MsgBoxRecall OnClickNextBtn");
			Assert.Equal(name(1011), Label("m_RecallStartCharNameLabel"));
			Tap("m_MsgBoxRecall OnClickSelectBtn");
			Assert.Equal("*" + handles.Count, Label("m_CntLabel"));
			Tap("m_MsgBoxRecall OnClickSelectRewardBtn");
			Assert.Equal(name(1002), Label("m_NameLabel"));
			Tap("m_ItemPrefab(Clone) OnClick");
			Assert.Equal(name(1002), Label("m_RecallPreviewAfterNameLabel"));
			Tap("m_MsgBoxRecall OnClickChangeBtn");
			Tap("m_MsgBoxRecall OnClickMsgBoxBuyYesBtn");
			TestPlayer.Until(() => UnityPlayer.Find("m_RecallResultPartObj") != null);
			Assert.All(handles, h => Assert.Equal(1002, user.Cards.Single(c => c.iHandle == h).iId));
			Assert.All(handles, h => Assert.Equal(1002, Singleton<Inventory>.Instance.GetCard(h).ID));
			Assert.Equal(cards, user.Cards.Count);
			Tap("m_MsgBoxRecall OnClickResultConfirmBtn");

			// Recalled: the account holds none of that character any more.
			TestPlayer.Until(() => UnityPlayer.Find("SubScene_Recall") == null);
			Tap("MainTopUserInfo RecallBtnClick");
			Tap("m_MsgBoxRecall OnClickNextBtn");
			Assert.NotNull(UnityPlayer.Find("m_RecallStartRecalledNotice"));
			Tap("m_MsgBoxRecall OnClickSelectBtn");
			Assert.Equal(db.GetText("ui_ch_recall_error_none"), Label("m_NoticeLabel"));
			Assert.Empty(PlayerLoop.LoggedExceptions);
		}
	}
}
