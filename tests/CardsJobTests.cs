// The card jobs (issue 16) from the README's start, through the login, the main page's card management
// menu and the player's scenes: each request goes to the servers' stand-in, which answers from the
// account it holds, and the reply's handler shows the result.
using System.Linq;
using Servers;
using UnityEngine;
using Xunit;

public class CardsJobTests
{
	static string Text(string name) { GameObject shown = UnityPlayer.Find(name); return shown == null ? null : shown.GetComponent<UILabel>().text; }

	static void Open(string button)
	{
		TestPlayer.Type("MenuMain CardManageBtnClick");
		TestPlayer.Type("m_CardManageSubMenu " + button);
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
			TestPlayer.Type("FW1#1 OnClick");
			TestPlayer.Type("m_CardManagePopupUI OnClickMainBtn");
			Assert.Equal("ui_info_acewarning", Text("m_DescLabel"));
			TestPlayer.Type("MsgBoxNotice OnClickYesBtn");

			// Team 2: a midfielder put on a forward slot, the keeper deployed where it fits and made captain; saved
			// when going back to team 1.
			TestPlayer.Type("m_FormationTap OnRightArrowClick");
			TestPlayer.Type("Card0 OnClick");
			TestPlayer.Type("FW0#2 OnClick");
			TestPlayer.Type("Card1 OnClick");
			TestPlayer.Type("m_CardManagePopupUI OnClickMainBtn");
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
			Assert.Equal(exceptions, PlayerLoop.LoggedExceptions.Count);
		}
	}

	[Fact]
	public void EnchantFeedsReserveCardsToTwoTeamCards()
	{
		using (LoopbackServers servers = TestPlayer.StartToMain())
		{
			int exceptions = PlayerLoop.LoggedExceptions.Count;
			Servers.User user = servers.World.Users.Single();
			long gold = user.Account.iGold;
			Open("EnchantBtnClick");

			// The first team card (1001, fire) takes a reserve keeper (2001, wind): (base exp 100 + level 1
			// * 10) * level 1 = 110 exp, which passes level 1 of a value 3 card; 100 gold for a level 1 base.
			TestPlayer.Type("Card9 OnClick");
			TestPlayer.Type("m_CardManagePopupUI OnClickMainBtn");
			TestPlayer.Type("Card10 OnClick");
			TestPlayer.Type("m_EnchantTap OnClickEnchantBtn");
			TestPlayer.Until(() => Text("m_TextLabel#1") == "Lv 2", 30f);
			BasicCard first = user.Cards.Single(c => c.iId == 1001);
			Assert.Equal(110, first.iExp);
			Assert.Equal(2, first.iLv);
			Assert.Equal(gold - 100, PlayerAssetManager.Instance.Gold);
			Assert.Null(Inventory.Instance.GetCard(15));

			// The second: a value 5 card as material is asked about first (the game's box), and taken out.
			TestPlayer.Type("m_BaseContent OnClick");
			TestPlayer.Type("m_CardManagePopupUI OnClickMainBtn");
			TestPlayer.Type("Card6 OnClick");
			TestPlayer.Type("m_CardManagePopupUI OnClickMainBtn");
			TestPlayer.Type("Card11 OnClick");
			TestPlayer.Type("m_EnchantTap OnClickEnchantBtn");
			Assert.Equal("ui_guide_upg_2_error", Text("m_DescLabel"));
			TestPlayer.Type("MsgBoxYN OnClickCloseBtn");
			TestPlayer.Type("Material0 OnClick");
			TestPlayer.Type("Card10 OnClick");
			TestPlayer.Type("m_EnchantTap OnClickEnchantBtn");
			TestPlayer.Until(() => user.Cards.Count == 14);
			Assert.Equal(110, user.Cards.Single(c => c.iId == 1002).iExp);
			Assert.Equal(new long[] { 11, 12, 13, 14 }, user.Cards.Where(c => c.iHandle > 10).Select(c => c.iHandle));
			TestPlayer.Until(() => Inventory.Instance.GetCard(2).Exp == 110 && PlayerAssetManager.Instance.Gold == gold - 200);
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
			Open("SellBtnClick");

			// Both reserve keepers (2001), then a value 4 card from the next page: the game asks about it
			// (its own box), it is taken out again, and the two are sold for their shipped price and GP.
			TestPlayer.Type("Card10 OnClick");
			TestPlayer.Type("Card11 OnClick");
			TestPlayer.Type("m_CardListUI OnClickNextBtn");
			TestPlayer.Type("Card2 OnClick");
			TestPlayer.Type("m_SellTap OnClickSellBtn");
			Assert.Equal("ui_guide_sell_error", Text("m_DescLabel"));
			TestPlayer.Type("MsgBoxYN OnClickCloseBtn");
			Assert.Equal(16, user.Cards.Count);
			TestPlayer.Type("Card2 OnClick");
			TestPlayer.Type("m_SellTap OnClickSellBtn");
			TestPlayer.Until(() => Text("m_GoldLabel") == "+200 Gold");
			Assert.Equal("+20 GP", Text("m_GpLabel"));
			Assert.Equal(gold + 200, user.Account.iGold);
			Assert.Equal(gold + 200, PlayerAssetManager.Instance.Gold);
			Assert.DoesNotContain(user.Cards, c => c.iId == 2001);
			Assert.Null(Inventory.Instance.GetCard(15));
			Assert.Null(Inventory.Instance.GetCard(16));
			Assert.Equal("14[BFB6AB]/100[-]", Text("m_CardCntLabel"));
			Assert.Equal(exceptions, PlayerLoop.LoggedExceptions.Count);
		}
	}
}
