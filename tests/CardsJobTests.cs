// The card jobs from the README's start, through the login, the main page's card management
// menu and the player's scenes: each request goes to the servers' stand-in, which answers from the
// account it holds, and the reply's handler shows the result.
using System.Linq;
using Servers;
using UnityEngine;
using Xunit;

public class CardsJobTests
{
	static string Text(string name) { GameObject shown = UnityPlayer.Find(name); return shown == null ? null : shown.GetComponent<UILabel>().text; }

	// A label at a path under a shown object.
	static string Text(string name, string path)
	{
		GameObject shown = UnityPlayer.Find(name);
		Transform label = shown == null ? null : shown.transform.Find(path);
		return label == null || !label.gameObject.activeInHierarchy ? null : label.GetComponent<UILabel>().text;
	}

	// The enchant's reply has come and its show is over (the level-up, the cover): the base shows its level.
	static void Enchanted(int cards, string level)
	{
		TestPlayer.Until(() => Inventory.Instance.Cards.Count == cards && UnityPlayer.Find("m_ScreenCoverBtnMsg") == null && UnityPlayer.Find("m_CardLvUpEffect") == null
			&& Text("m_TextLabel#1") == level, 30f);
	}

	static void Open(string button)
	{
		TestPlayer.Type("MenuMain CardManageBtnClick");
		TestPlayer.Type("m_CardManageSubMenu " + button);
	}

	// A card in the list tapped, then its popup's main button (into the team, or the enchant's base).
	static void Pick(string card)
	{
		TestPlayer.Type(card + " OnClick");
		TestPlayer.Type("m_CardManagePopupUI OnClickMainBtn");
	}

	// On the enchant page, the first team card (1001) takes its twin from the reserve (third page).
	static void EnchantFirstWithItsTwin(int held)
	{
		Open("EnchantBtnClick");
		Pick("Card9");
		TestPlayer.Type("m_CardListUI OnClickNextBtn");
		TestPlayer.Type("m_CardListUI OnClickNextBtn");
		TestPlayer.Type("Card5 OnClick");
		TestPlayer.Type("m_EnchantTap OnClickEnchantBtn");
		Enchanted(held - 1, "Lv 2");
	}

	static void CloseInfo()
	{
		TestPlayer.Type("CardInfoPopup OnClickCloseBtn");
		TestPlayer.Until(() => UnityPlayer.Find("CardInfoPopup") == null);
	}

	// A show has come to where a tap ends it.
	static void ShowEnds()
	{
		TestPlayer.Until(() => UnityPlayer.Find("m_ShowEffect") != null && UnityPlayer.Find("m_ShowEffect").GetComponent<UIButtonMessage>().enabled
			&& UnityPlayer.Find("m_ShowEffect").GetComponent<UIButtonMessage>().functionName == "OnClickEnd", 60f);
	}

	[Fact]
	public void FormationEditsASecondTeamAndMakesItTheMainTeam()
	{
		using (LoopbackServers servers = TestPlayer.StartToMain())
		{
			int exceptions = PlayerLoop.LoggedExceptions.Count;
			Servers.User user = servers.World.Users.Single();
			Open("FormationBtnClick");

			// The captain of the login's team can't leave it: the game's notice says so.
			Pick("FW1#1");
			Assert.Equal("The ace can't leave the team. Pick another ace first.", Text("MsgBoxNotice", "m_DescLabel"));
			TestPlayer.Type("MsgBoxNotice OnClickYesBtn");

			// Team 2: a midfielder put on a forward slot, the keeper deployed where it fits and made captain; saved
			// when going back to team 1.
			TestPlayer.Type("m_FormationTap OnRightArrowClick");
			TestPlayer.Type("Card0 OnClick");
			TestPlayer.Type("FW0#2 OnClick");
			Pick("Card3");
			TestPlayer.Type("m_FormationTap OnClickChooseAceBtn");
			TestPlayer.Type("GK0#2 OnClick");
			TestPlayer.Type("m_FormationTap OnLeftArrowClick");
			TestPlayer.Until(() => user.Teams.Any(t => t.iTeamId == 1));
			Team team = user.Teams.Single(t => t.iTeamId == 1);
			Assert.Equal(2, team.iCardHandle.Count(h => h != 0));
			Assert.Equal(9, team.iAceIndex);
			Assert.Equal(TeamFormationManager.Instance.GetFormation(2).CalcTeamCapacityExceptManager(), user.TeamAbility[1]);

			TestPlayer.Type("m_FormationTap OnRightArrowClick");
			TestPlayer.Type("m_FormationTap OnClickMainTeamBtn");
			TestPlayer.Type("m_SelectMainTeamPopup OkBtnClick");
			TestPlayer.Until(() => UnityPlayer.Find("m_MainTeamOnObj") != null);
			Assert.Equal(1, user.MainTeam);
			Assert.Equal(TeamFormationManager.Instance.GetFormation(2).CalcTeamCapacity().ToString(), Text("m_TeamCapacityLabel"));

			// Its ability popup: the two cards by element, the captain the stand-in holds.
			TestPlayer.Type("m_FormationTap OnClickTeamCapacityPopup");
			Assert.Equal(Text("m_TeamCapacityLabel"), Text("m_TeamCapacityValueLabel"));
			Assert.Equal(2, new[] { "Fire", "Electric", "Wind", "Light", "Darkness" }.Sum(element => int.Parse(Text("m_" + element + "CntLabel"))));
			Assert.Equal(Inventory.Instance.GetCard(team.iCardHandle[team.iAceIndex]).CharName, Text("m_AceCardInfoItem", "m_CardInfoObj/m_CardNameLabel"));
			TestPlayer.Type("m_TeamCapacityPopup OnClickBg");
			Assert.Equal(exceptions, PlayerLoop.LoggedExceptions.Count);
		}
	}

	[Fact]
	public void EnchantFeedsTwoTeamCardsTheirTwins()
	{
		using (LoopbackServers servers = TestPlayer.StartToMain())
		{
			int exceptions = PlayerLoop.LoggedExceptions.Count;
			Servers.User user = servers.World.Users.Single();
			long gold = user.Account.iGold;
			int held = user.Cards.Count;

			// The first team card (1001) takes its twin from the reserve (third page): (base exp 100 + level
			// 1 * 10) * level 1 * 1.5 for the same element = 165 exp, past level 1 of a value 3 card; the
			// twin breaks its limit once; 100 gold for a level 1 base.
			EnchantFirstWithItsTwin(held);
			BasicCard first = user.Cards.Single(c => c.iHandle == 1);
			Assert.Equal(165, first.iExp);
			Assert.Equal(2, first.iSkillLv);
			InvenCard shown = Inventory.Instance.GetCard(1);
			Assert.Equal(1, shown.LimitBreakCnt);
			Assert.Equal("Next " + (NumValCalculator.CalcReqExp(2, shown.CharInfo, 0) - 165), Text("m_ReqExpLabel"));
			Assert.Equal(gold - 100, PlayerAssetManager.Instance.Gold);
			Assert.Single(Inventory.Instance.Cards.Values, c => c.ID == 1001 && c.Handle != 1);

			// The second (1004): a value 4 card as material is asked about first (the game's box) and taken
			// out again; its own twin (second page) goes in instead.
			Pick("m_BaseContent");
			Pick("Card3");
			TestPlayer.Type("Card10 OnClick");
			TestPlayer.Type("m_EnchantTap OnClickEnchantBtn");
			Assert.Equal("A material card has 4 stars or more. Use it anyway?", Text("MsgBoxYN", "m_DescLabel"));
			TestPlayer.Type("MsgBoxYN OnClickCloseBtn");
			TestPlayer.Type("Material0 OnClick");
			TestPlayer.Type("m_CardListUI OnClickNextBtn");
			TestPlayer.Type("Card4 OnClick");
			TestPlayer.Type("m_EnchantTap OnClickEnchantBtn");
			Enchanted(held - 2, "Lv 2");
			Assert.Equal(165, user.Cards.Single(c => c.iHandle == 4).iExp);
			Assert.Equal(held - 2, user.Cards.Count);
			Assert.Equal(gold - 200, user.Account.iGold);
			Assert.Equal(exceptions, PlayerLoop.LoggedExceptions.Count);
		}
	}

	[Fact]
	public void SellTakesTwoReserveCardsForTheirPrice()
	{
		using (LoopbackServers servers = TestPlayer.StartToMain())
		{
			int exceptions = PlayerLoop.LoggedExceptions.Count;
			Servers.User user = servers.World.Users.Single();
			long gold = user.Account.iGold;
			int held = user.Cards.Count;
			Open("SellBtnClick");

			// No card picked: the game has the sell button switched off, so its tap sends nothing.
			TestPlayer.Type("m_SellTap OnClickSellBtn");
			PlayerLoop.RunSeconds(1f, true);
			Assert.False(UnityPlayer.Find("m_SellBtn").collider.enabled);
			Assert.Equal(0, SingletonBehaviour<NetworkManager>.Instance.GetWaitResponseMsgListCount());

			// The keeper's twins (1010, second page), then a value 4 card (1005, first page): the game asks
			// about it (its own box), it is taken out again, and the two are sold for their shipped price
			// and GP.
			TestPlayer.Type("m_CardListUI OnClickNextBtn");
			TestPlayer.Type("Card0 OnClick");
			TestPlayer.Type("Card1 OnClick");
			TestPlayer.Type("m_CardListUI OnClickPrevBtn");
			TestPlayer.Type("Card10 OnClick");
			TestPlayer.Type("m_SellTap OnClickSellBtn");
			Assert.Equal("A card of 4 stars or more is chosen. Go on?", Text("MsgBoxYN", "m_DescLabel"));
			TestPlayer.Type("MsgBoxYN OnClickCloseBtn");
			Assert.Equal(held, user.Cards.Count);
			TestPlayer.Type("Card10 OnClick");
			TestPlayer.Type("m_SellTap OnClickSellBtn");
			TestPlayer.Until(() => Text("m_GoldLabel") == "+200 Gold");
			Assert.Equal("+20 GP", Text("m_GpLabel"));
			Assert.Equal(gold + 200, user.Account.iGold);
			Assert.Equal(gold + 200, PlayerAssetManager.Instance.Gold);
			Assert.Equal(new[] { 10L }, user.Cards.Where(c => c.iId == 1010).Select(c => c.iHandle));
			Assert.Null(Inventory.Instance.GetCard(30));
			Assert.Null(Inventory.Instance.GetCard(31));
			Assert.Equal((held - 2) + "[BFB6AB]/100[-]", Text("m_CardCntLabel"));
			Assert.Equal(exceptions, PlayerLoop.LoggedExceptions.Count);
		}
	}

	[Fact]
	public void CardInfoLocksCardsAndSpecializesOne()
	{
		using (LoopbackServers servers = TestPlayer.StartToMain())
		{
			int exceptions = PlayerLoop.LoggedExceptions.Count;
			Servers.User user = servers.World.Users.Single();
			// First a point to spend: the team's first card (1001) breaks its limit with its twin.
			EnchantFirstWithItsTwin(user.Cards.Count);

			// A long press opens its info; it is locked (the list shows the mark), unlocked and locked again.
			TestPlayer.Type("Card9 OnPress true");
			TestPlayer.Until(() => Text("m_CurLvLabel") == "Lv 2");
			Assert.Equal("[FEF26D][Lv 2][-] Aaron Vale", Text("CardInfoPopup", "m_FullSizeCard/m_NameLabel"));
			Assert.Equal("Team affection: attack +0", Text("ParentTeamAffection", "LabelEffect"));
			TestPlayer.Type("m_FavoriteBtnObj OnClick");
			TestPlayer.Until(() => Inventory.Instance.GetCard(1).Favorite == 1);
			Assert.Equal(1, user.Cards.Single(c => c.iHandle == 1).iFavorite);
			Assert.NotNull(UnityPlayer.Find("m_FavoriteIconObj"));
			TestPlayer.Type("m_FavoriteBtnObj OnClick");
			TestPlayer.Until(() => Inventory.Instance.GetCard(1).Favorite == 0);
			Assert.Equal(0, user.Cards.Single(c => c.iHandle == 1).iFavorite);

			// Its skills: the passive (second) skill takes the point in the specialize popup (then, no point
			// left, its plus button is switched off: a tap changes nothing), whose skill popup tells of it; a
			// reset is refused for a card in a team (the game's notice).
			TestPlayer.Type("m_SkillRadioBtn OnClick");
			TestPlayer.Type("m_OpenSpecializePopupBtn OnClick");
			Assert.Equal("1", Text("m_PointLabel"));
			TestPlayer.Type("Plus#2 OnClick");
			TestPlayer.Type("Plus#2 OnClick");
			TestPlayer.Type("m_SpecializePopup OnClickConfirmBtn");
			TestPlayer.Until(() => Inventory.Instance.GetCard(1).GetSpecializeLv(1) == 1 && NetworkManager.Instance.GetWaitResponseMsgListCount() == 0);
			Assert.Equal(new byte[] { 1, 1, 0, 0 }, user.Cards.Single(c => c.iHandle == 1).iPassiveLv);
			Assert.Equal("1[A9A9A9] / 5[-]", Text("Skills", "Skill1/m_LvLabel"));
			TestPlayer.Type("m_OpenSpecializePopupBtn OnClick");
			TestPlayer.Type("Special1 OnClick");
			Assert.Equal("1[A9A9A9] / 5[-]", Text("m_SkillInfoPopup", "Slot/m_LvLabel"));
			Assert.Equal("Passive", Text("m_SkillInfoPopup", "Slot/m_TypeLabel"));
			TestPlayer.Type("m_SkillInfoPopup OnClickCacelBtn");
			TestPlayer.Type("m_SpecializePopup OnClickResetBtn");
			TestPlayer.Type("m_MsgBoxYN OnClickYesBtn");
			TestPlayer.Until(() => Text("m_MsgBoxNotice", "m_DescLabel") == "This card's training can't be reset now.");
			Assert.Equal(new byte[] { 1, 1, 0, 0 }, user.Cards.Single(c => c.iHandle == 1).iPassiveLv);

			// Its skins: its character's three forms (the first its own), then the shipped special skins.
			TestPlayer.Type("m_MsgBoxNotice OnClickYesBtn");
			TestPlayer.Type("CardInfoPopup OnClickSkinBtn");
			CharacterSkin skin = DBManager.Instance.GetCharacterSkin(Inventory.Instance.GetCard(1).CharInfo.Ch_Skins[0]);
			TestPlayer.Until(() => (Text("Skin3", "m_FullSizeCard/m_NameLabel") ?? "").EndsWith(DBManager.Instance.GetText(skin.skinName_id_Symbol)));
			Assert.True(UnityPlayer.Find("Skin0").transform.Find("m_OwnObj").gameObject.activeSelf);
			Assert.True(UnityPlayer.Find("Skin1").transform.Find("m_NotOwnObj").gameObject.activeSelf);
			TestPlayer.Type("m_PerfabMsgBoxSkinList(Clone) OnClickCloseBtn");

			// A second card (1002) is looked at and locked.
			CloseInfo();
			TestPlayer.Type("Card6 OnPress true");
			TestPlayer.Until(() => Text("CardInfoPopup", "m_FullSizeCard/m_NameLabel") == "[FEF26D][Lv 1][-] Bruno Kell");
			TestPlayer.Type("m_FavoriteBtnObj OnClick");
			TestPlayer.Until(() => user.Cards.Single(c => c.iHandle == 2).iFavorite == 1 && Inventory.Instance.GetCard(2).Favorite == 1);
			Assert.Equal(exceptions, PlayerLoop.LoggedExceptions.Count);
		}
	}

	// A card's evolution from its info (a long press in the list): the popup, its confirm, the show to its
	// end (a tap), then the card's info again: the account's card (its handle) is the evolved one, and the
	// info shows its max level.
	static void Evolve(string card, Servers.User user, long handle, int id, string max)
	{
		TestPlayer.Type(card + " OnPress true");
		TestPlayer.Type("m_EvolutionBtn OnClick");
		TestPlayer.Type("m_EvolutionPopup OnClickConfirmBtn");
		ShowEnds();
		TestPlayer.Type("m_ShowEffect OnClick");
		TestPlayer.Until(() => UnityPlayer.Find("m_EvolutionPopup") == null);
		Assert.Equal(id, user.Cards.Single(c => c.iHandle == handle).iId);
		Assert.Equal(max, Text("m_MaxLvLabel"));
		// The show's card after is the evolved one.
		UISprite after = CardInfoPopup.Instance.m_EvolutionPopup.m_Evolution.m_aftCha.transform.Find("Thumbnail").GetComponent<UISprite>();
		Assert.Equal(Singleton<ResourceManager>.Instance.GetCharThumbnailImgSprName(Inventory.Instance.GetCard(handle).CharInfo.Ch_Image_ID), after.spriteName);
	}

	[Fact]
	public void EvolutionTurnsTwoTeamCardsIntoTheirEvolvedForms()
	{
		using (LoopbackServers servers = TestPlayer.StartToMain())
		{
			int exceptions = PlayerLoop.LoggedExceptions.Count;
			Servers.User user = servers.World.Users.Single();
			long gold = user.Account.iGold;
			int held = user.Cards.Count;
			Open("EvolutionBtnClick");

			// The third team card (1003) needs three of its own kind and the account has two: the popup
			// shows the count and its button says so.
			TestPlayer.Type("Card4 OnPress true");
			TestPlayer.Type("m_EvolutionBtn OnClick");
			Assert.Equal("Missing materials", Text("m_EvolutionPopup", "m_ConfirmBtn/Label"));
			Assert.Equal("*3", Text("m_EvolutionPopup", "Materials/Material0/m_TextLabel"));
			TestPlayer.Type("m_EvolutionPopup OnClickCancelBtn");
			CloseInfo();

			// The first (1001) takes its twin and 1000 gold (the Evolutions row) and is 1101 now, a grade
			// higher: its max level is 40.
			Evolve("Card9", user, 1, 1101, "Max 40");
			Assert.Equal(1101, Inventory.Instance.GetCard(1).ID);
			Assert.Single(user.Cards, c => c.iId == 1001);
			Assert.NotNull(UnityPlayer.Find("m_EvolutionCompletedObj"));
			CloseInfo();

			// The second (1002) likewise.
			Evolve("Card6", user, 2, 1102, "Max 50");
			Assert.Equal(gold - 2000, user.Account.iGold);
			Assert.Equal(gold - 2000, PlayerAssetManager.Instance.Gold);
			Assert.Equal(held - 2, Inventory.Instance.Cards.Count);
			Assert.Equal(exceptions, PlayerLoop.LoggedExceptions.Count);
		}
	}

	// A stone's enchant (or the auto enchant) is over: its show has ended and the popup takes taps again.
	static void StoneEnchanted(System.Func<bool> done, float seconds = 20f)
	{
		TestPlayer.Until(() => done() && UnityPlayer.Find("m_EvolEffect") == null && AppBackButtonManager.Instance.Waiting == false, seconds);
	}

	[Fact]
	public void SpiritStonesAreEnchantedCombinedSoldAndEquipped()
	{
		using (LoopbackServers servers = TestPlayer.StartToMain(new Settings { DataDir = TestPlayer.Data, NickName = "Tester", DimensionStones = 100 }))
		{
			int exceptions = PlayerLoop.LoggedExceptions.Count;
			Servers.User user = servers.World.Users.Single();
			System.Func<long, BasicItem> stone = sid => user.Stones.Single(st => st.sid == sid);
			// The account's stones, two of each common and rare one: wind (4, 3), spark (6, 5), fire (2, 1).
			Open("SpiritStoneBtnClick");
			int held = user.Stones.Count;
			TestPlayer.Until(() => Text("m_StoneCntLabel") == held + "[BFB6AB]/100[-]");

			// A fire stone: an enchant (its chance: the Enchants row's), locked, a definite enchant (a card
			// the Justencs row names), then the auto enchant to the top level (16) and an option re-roll for
			// dimension stones, the new options kept.
			TestPlayer.Type("Stone4 OnClick");
			TestPlayer.Type("m_EnchantPopup OnClickEnchantBtn");
			StoneEnchanted(() => stone(2).level == 2 || stone(2).fail_count == 1);
			TestPlayer.Type("m_EnchantPopup OnClickFavoriteBtn");
			TestPlayer.Until(() => stone(2).favorite == 1 && SpiritStoneInventory.Instance.GetSpiritStone(2).Favorite);
			int level = stone(2).level;
			TestPlayer.Type("m_EnchantPopup OnClickDefEnchantPopupBtn");
			TestPlayer.Type("m_EnchantPopup OnClickDefEnchantBtn");
			StoneEnchanted(() => stone(2).level == level + 1);
			Assert.Single(user.Cards, c => c.iId == 1005 && c.iHandle != 5);
			TestPlayer.Type("m_EnchantPopup OnClickAutoEnchantBtn");
			StoneEnchanted(() => stone(2).level == 16, 180f);
			Assert.Equal("Lv 16", Text("m_StoneContent", "m_LvLabel"));
			TestPlayer.Type("m_MsgBoxAuto OnClickYesBtn");
			TestPlayer.Type("m_EnchantPopup OnClickOptRefreshBtn");
			TestPlayer.Type("m_EnchantPopup OnClickOptRefreshFirst");
			TestPlayer.Until(() => user.StoneRegrants.ContainsKey(2) && PlayerAssetManager.Instance.DimensionStone == 50);
			int[] offered = user.StoneRegrants[2].option_id;
			TestPlayer.Type("m_EnchantPopup OnClickOptSelectNew");
			TestPlayer.Type("m_EnchantPopup OnClickOptSelectConfirm");
			TestPlayer.Until(() => !user.StoneRegrants.ContainsKey(2) && SpiritStoneInventory.Instance.OptRefershSpiritStone == null);
			Assert.Equal(offered, stone(2).option_id);
			TestPlayer.Type("m_EnchantPopup OnClickCloseBtn");

			// A wind stone: a definite enchant, then the auto enchant, which stops when it passes its third
			// level and turns into its Items row's evolution (11, unique).
			TestPlayer.Type("Stone0 OnClick");
			TestPlayer.Type("m_EnchantPopup OnClickDefEnchantPopupBtn");
			TestPlayer.Type("m_EnchantPopup OnClickDefEnchantBtn");
			StoneEnchanted(() => stone(4).level == 2);
			TestPlayer.Type("m_EnchantPopup OnClickAutoEnchantBtn");
			ShowEnds();
			TestPlayer.Type("m_ShowEffect OnClick");
			Assert.Equal(11, stone(4).id);
			Assert.Equal(4, stone(4).level);
			TestPlayer.Type("m_EnchantPopup OnClickCloseBtn");
			TestPlayer.Type("SpiritStoneMain OnClickPrevBtn");

			// On the first team card's info: a spark stone in the first place; a fire stone (the same kind of
			// rune) in the second is refused (the game's notice); the unique wind stone goes there instead.
			Open("FormationBtnClick");
			TestPlayer.Type("Card9 OnPress true");
			// (Its tabs start a frame after it opens, on the stats tab: a tap on another before that is undone.)
			TestPlayer.Until(() => CardInfoPopup.Instance != null && CardInfoPopup.Instance.m_SpiritStoneRadioBtn.isStarted);
			TestPlayer.Type("m_SpiritStoneRadioBtn OnClick");
			TestPlayer.Type("Slot0 OnClick");
			TestPlayer.Type("Stone2 OnClick");
			TestPlayer.Type("m_EnchantPopup OnClickEquipBtn");
			TestPlayer.Type("MsgBoxYN OnClickYesBtn");
			TestPlayer.Until(() => Inventory.Instance.GetCard(1).SpiritStoneHandles[0] == 6 && UnityPlayer.Find("SpiritStoneMain") == null);
			TestPlayer.Type("Slot1 OnClick");
			TestPlayer.Type("Stone5 OnClick");
			TestPlayer.Type("m_EnchantPopup OnClickEquipBtn");
			Assert.Equal("The card already has a stone of this rune.", Text("MsgBoxNotice", "m_DescLabel"));
			TestPlayer.Type("MsgBoxNotice OnClickYesBtn");
			TestPlayer.Type("Stone0 OnClick");
			TestPlayer.Type("m_EnchantPopup OnClickEquipBtn");
			TestPlayer.Type("MsgBoxYN OnClickYesBtn");
			TestPlayer.Until(() => Inventory.Instance.GetCard(1).SpiritStoneHandles[1] == 4);
			Assert.Equal(new long[] { 6, 4, 0, 0, 0 }, user.Cards.Single(c => c.iHandle == 1).iItemHandle);
			Assert.Equal("Lv 4", Text("Slot1", "m_Stone/m_LvLabel"));
			TestPlayer.Type("CardInfoPopup OnClickCloseBtn");
			TestPlayer.Type("CardManagePanel OnClickPrevSceneBtn");

			// The free stones: a wind and a spark stone combined into a new stone, a fire stone sold (after the
			// answer the list is read again, and its "all" keeps only the stones on no card).
			Open("SpiritStoneBtnClick");
			TestPlayer.Type("m_CombineRadioBtn OnClick");
			TestPlayer.Type("Stone1 OnClick");
			TestPlayer.Type("Stone3 OnClick");
			long last = user.LastStoneHandle;
			TestPlayer.Type("m_CombineTab OnClickCombineBtn");
			TestPlayer.Until(() => SpiritStoneInventory.Instance.GetSpiritStone(last + 1) != null);
			Assert.Equal(held - 1, SpiritStoneInventory.Instance.SpiritStones.Count);
			Assert.Equal(held - 1, user.Stones.Count);
			Assert.DoesNotContain(user.Stones, st => st.sid == 3 || st.sid == 5);
			long gold = user.Account.iGold;
			TestPlayer.Type("m_SellRadioBtn OnClick");
			SpiritStoneListUIContent fire = Object.FindObjectsOfType(typeof(SpiritStoneListUIContent)).Cast<SpiritStoneListUIContent>()
				.Single(c => c.StoneInfo != null && c.StoneInfo.Handle == 1);
			Assert.Equal(held - 3, Object.FindObjectsOfType(typeof(SpiritStoneListUIContent)).Cast<SpiritStoneListUIContent>().Count(c => c.StoneInfo != null));
			TestPlayer.Type(fire.name + " OnClick");
			Assert.Equal("150", Text("m_ExpectedGoldLabel"));
			TestPlayer.Type("m_SellTab OnClickSellBtn");
			TestPlayer.Until(() => SpiritStoneInventory.Instance.SpiritStones.Count == held - 2 && PlayerAssetManager.Instance.Gold != gold);
			Assert.DoesNotContain(user.Stones, st => st.sid == 1);
			Assert.Equal(gold + 150, user.Account.iGold);
			Assert.Equal(gold + 150, PlayerAssetManager.Instance.Gold);
			Assert.Equal(exceptions, PlayerLoop.LoggedExceptions.Count);
		}
	}

	// The manager choice's list shows the place's managers (the list has come and is filtered).
	static void Listed(string content)
	{
		TestPlayer.Until(() => UnityPlayer.Find(content) != null && UnityPlayer.Find(content).GetComponent<CardListUIContent>().CardInfo != null
			&& UnityPlayer.Find(content).GetComponent<CardListUIContent>().CardInfo.CharInfo.Ch_Position.IsManager());
	}

	[Fact]
	public void ManagersArePlacedAndTheirSkillsUsed()
	{
		using (LoopbackServers servers = TestPlayer.StartToMain())
		{
			int exceptions = PlayerLoop.LoggedExceptions.Count;
			Servers.User user = servers.World.Users.Single();
			long gold = user.Account.iGold;
			// The manager page, right of the main page: the sponsor's place lists the account's two sponsors
			// (9002, 9001); the second is looked at (its level, position, skills and cool time; its card info).
			TestPlayer.Type("MenuMain RightArrowClick");
			TestPlayer.Type("m_SponsorSlotJP OnClickSlot");
			Listed("Card1");
			Assert.Null(UnityPlayer.Find("Card2"));
			TestPlayer.Type("Card1 OnClick");
			Assert.Equal("Gold Rush: 1000 gold", Text("m_ActiveSkillInfo", "m_DescLabel"));
			Assert.Equal("Strong Team: POW +5", Text("m_PassiveSkillInfo", "m_DescLabel"));
			Assert.Equal("@60:00", Text("m_ActiveSkillCoolTimeLabel"));
			TestPlayer.Type("m_BaseContent OnClick");
			TestPlayer.Type("m_CardManagePopupUI OnClickInformBtn");
			TestPlayer.Until(() => Text("CardInfoPopup", "m_FullSizeCard/m_NameLabel") == "[FEF26D][Lv 1][-] Mika Sato");
			TestPlayer.Type("CardInfoPopup OnClickCloseBtn");

			// It goes to the sponsor's place, then the other sponsor takes its place (the game asks first),
			// and the trainer (9011) goes to his.
			TestPlayer.Type("m_SelectionBtn OnClick");
			TestPlayer.Until(() => user.Managers[0] == 32 && Text("m_SponsorSlotJP", "m_CardObj/m_SkillLabel") == "Gold Rush");
			int tec = Inventory.Instance.GetCard(1).TEC;
			TestPlayer.Type("m_SponsorSlotJP OnClickSlot");
			Listed("Card1");
			TestPlayer.Type("Card1 OnClick");
			TestPlayer.Type("m_SelectionBtn OnClick");
			TestPlayer.Type("MsgBoxChangeManager OnClickYesBtn");
			TestPlayer.Until(() => user.Managers[0] == 33 && Text("m_SponsorSlotJP", "m_CardObj/m_SkillLabel") == "Small Fund");
			Assert.Equal(tec + 5, Inventory.Instance.GetCard(1).TEC);
			TestPlayer.Type("m_TrainerSlotJP OnClickSlot");
			Listed("Card0");
			TestPlayer.Type("Card0 OnClick");
			TestPlayer.Type("m_SelectionBtn OnClick");
			TestPlayer.Until(() => user.Managers[1] == 34 && Text("m_TrainerSlotJP", "m_CardObj/m_SkillLabel") == "Pep Talk");
			Assert.Equal(new long[] { 33, 34, 0, 0, 0, 0 }, user.Managers);

			// The sponsor's skill: 500 gold and 50 for its skill level 2 (Skills row 602), then half an hour
			// before the next; the trainer's gives BP, and the account's BP is full (the game's notice).
			TestPlayer.Type("m_SponsorSlotJP OnClickUseBtn");
			TestPlayer.Type("MsgBoxUseManagerSkill OnClickYesBtn");
			TestPlayer.Until(() => PlayerAssetManager.Instance.Gold == gold + 550 && Text("m_SponsorSlotJP", "m_TimeInfoObj/m_TimeLabel").StartsWith("29:"));
			Assert.Equal(gold + 550, user.Account.iGold);
			Assert.False(UnityPlayer.Find("m_SponsorSlotJP").transform.Find("m_CardObj/m_ActiveCtrls").gameObject.activeInHierarchy);
			TestPlayer.Type("m_TrainerSlotJP OnClickUseBtn");
			TestPlayer.Type("MsgBoxUseManagerSkill OnClickYesBtn");
			Assert.Equal("Your BP is full.", Text("MsgBoxNotice", "m_DescLabel"));
			TestPlayer.Type("MsgBoxNotice OnClickYesBtn");
			Assert.True(user.ManagersReady[1] <= System.DateTime.Now);
			Assert.Equal(exceptions, PlayerLoop.LoggedExceptions.Count);
		}
	}
}
