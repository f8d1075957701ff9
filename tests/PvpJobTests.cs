// The PvP jobs from the README's start, through the login and the player's scenes: the PvP
// button of the BATTLE page (level 10), the PvP screen's arena and league against the other accounts
// logged in to the servers' stand-in (a second account, over TCP), each request answered from the
// accounts it holds and each reply shown by the game's own handlers.
using System;
using System.Linq;
using Servers;
using UnityEngine;
using Xunit;

public class PvpJobTests
{
	// From the README's start on servers making level-10 accounts (the PvP button's level); the main
	// page's package box (the bonus package on sale) closed, the exceptions the start logged cleared.
	internal static LoopbackServers Start(Settings settings = null)
	{
		LoopbackServers servers = TestPlayer.StartToMain(settings ?? new Settings { DataDir = TestPlayer.Data, NickName = "Tester", Level = 10 });
		PlayerLoop.RunSeconds(0.5f, true);
		if (UnityPlayer.Find("m_MsgBoxBonusPackage") != null)
			Tap("m_MsgBoxBonusPackage OnClickCloseBtn");
		PlayerLoop.LoggedExceptions.Clear();
		return servers;
	}

	static string Label(string name) { return UnityPlayer.Find(name)?.GetComponent<UILabel>().text ?? ""; }

	static string Label(string name, string path) { return UnityPlayer.Find(name)?.transform.Find(path)?.GetComponent<UILabel>().text ?? ""; }

	static void Tap(string line) { TestPlayer.Type(line); PlayerLoop.RunSeconds(0.5f, true); }

	// The BATTLE page: the pages dragged to the right (page 0 into view), as a finger would.
	static void ToBattlePage()
	{
		Tap("0 OnPress true");
		Tap("0 OnDrag 300,0");
		Tap("0 OnPress false");
		TestPlayer.Until(() => UnityPlayer.Find("ContentButton_0") != null);
	}

	// Its PvP button.
	static void PvpButton()
	{
		ToBattlePage();
		TestPlayer.Type("ContentButton_3 OnClick");
	}

	// The first time the PvP team (team 5) is empty: the game's box for it, whose yes opens card
	// management on team 5; deployed there and saved, back on the BATTLE page.
	internal static void PvpTeam()
	{
		PvpButton();
		TestPlayer.Until(() => UnityPlayer.Find("MsgBoxPVPEnterNotice") != null);
		Tap("MsgBoxPVPEnterNotice OnClickYesBtn");
		Tap("m_FormationTap OnClickAutoDeployBtn");
		Tap("MsgBoxYN OnClickYesBtn");
		Tap("CardManagePanel OnClickPrevSceneBtn");
		TestPlayer.Until(() => UnityPlayer.Find("ContentButton_3") != null && UnityPlayer.Find("CardManagePanel") == null);
	}

	// With the PvP team, the PvP button opens the PvP screen. The player's account.
	static Servers.User EnterPvp(LoopbackServers servers)
	{
		PvpTeam();
		TestPlayer.Type("ContentButton_3 OnClick");
		TestPlayer.Until(() => UnityPlayer.Find("SubScene_PVP") != null);
		return servers.World.Users[0];
	}

	// Another account, logged in over TCP, with its PvP team as its card management saves it: its eleven
	// cards (the login's ten and the one outside the team).
	static TestClient Rival(string guest = "rival-guest")
	{
		TestClient rival = new TestClient(guest);
		rival.Send(new CS_UpdateTeam { updated_team = new Team { iTeamId = PVPManager.c_nPVPTeamIndex - 1, iCardHandle = Enumerable.Range(1, 11).Select(h => (long)h).ToArray(), iAceIndex = 1 } });
		rival.Receive<SC_UpdateTeam>();
		return rival;
	}

	static readonly string[] Commands = { "ShootCommandClick", "AttackCommandClick", "StealCommandClick", "PassCommandClick", "BlockCommandClick", "KickOffPassCommandClick", "WaitCommandClick" };

	// From the match info: the team view, its start, the battle played by the commands it offers (a shot
	// first ...) to its result, the result's popups tapped through and their exit to the main page.
	// True when won.
	static bool PlayMatch()
	{
		Tap("BattleGoBtnObject OnClick");
		Tap("SprStart OnClick");
		TestPlayer.Until(() => BattleSceneManager.Instance != null, 60f);
		return PlayBattle();
	}

	static bool PlayBattle()
	{
		Assert.True(PlayerLoop.RunUntil(() =>
		{
			string[] offered = Enumerable.Range(1, 6).Select(n => UnityPlayer.Find("BattleCommandBtn#" + n)).TakeWhile(b => b != null)
				.Select(b => b.transform.Find("Enable").gameObject.activeSelf ? b.GetComponent<UIButtonMessage>().functionName : "").ToArray();
			string pick = Commands.FirstOrDefault(offered.Contains);
			if (pick != null)
				UnityPlayer.Tap("BattleCommandBtn#" + (Array.IndexOf(offered, pick) + 1) + " OnClick");
			return PlayerLoop.LoggedExceptions.Count > 0 || UnityPlayer.Find("BattleResultPopup") != null;
		}, 30 * 60 * 30), "the battle didn't end");
		Assert.Empty(PlayerLoop.LoggedExceptions);
		bool won = BattlePlayManager.Instance.StageResult == eSTAGERESULT.WIN;
		MatchesJobTests.ThroughTheResults();
		return won;
	}

	[Fact]
	public void LeagueAgainstAnotherAccountsTeam()
	{
		using (LoopbackServers servers = Start())
		using (TestClient rival = Rival())
		{
			Servers.User user = EnterPvp(servers);
			Assert.Equal(11, user.Teams.Single(t => t.iTeamId == PVPManager.c_nPVPTeamIndex - 1).iCardHandle.Count(h => h != 0));

			// The league: the bracket of the two accounts, the next match against the other.
			Tap("BtnRadioLeague OnClick");
			TestPlayer.Until(() => Label("LabelName#2") == "Tester2");
			Assert.Equal("Tester", Label("LabelName#1"));
			Assert.Equal("Bronze", Label("LabelLeague#1"));

			// The ranking of every account, the league's rewards.
			Tap("BtnRanking OnClick");
			TestPlayer.Until(() => UnityPlayer.Find("PrefabRankingPopup(Clone)") != null);
			Assert.Equal("1 / 1", Label("LabelPage"));
			Tap("BtnClose OnClick");
			Tap("BtnReward OnClick");
			TestPlayer.Until(() => UnityPlayer.Find("RewardWinGP#7") != null);
			Tap("BtnClose OnClick");

			// No globe yet: the globe shop, bought for the crystals.
			long crystals = user.Account.iStone;
			Tap("BtnBattleStart OnClick");
			Tap("BtnOk OnClick");
			TestPlayer.Until(() => Label("m_DescLabel") == "Your battle balls were refilled.");
			Assert.Equal(PlayerAssetManager.c_nMaxGlobe, SingletonBehaviour<PlayerAssetManager>.Instance.Globe);
			Assert.Equal(crystals - PVPLeagueManager.c_nRechargeGlobeCrystal, user.Account.iStone);
			Tap("MsgBoxNotice OnClickYesBtn");

			// The match against the other account's team, played once (the battle's chance decides it): the
			// league ends either way, a loss putting the player out at the quarterfinal, a win (the rest of the
			// bracket empty) making the champion; its reward is chosen (the points won as GP), a win past the
			// next league's score promotes, and a new league starts. The stone box offered is the shipped one.
			Tap("BtnBattleStart OnClick");
			TestPlayer.Until(() => UnityPlayer.Find("SubScene_MatchInfo") != null);
			bool won = PlayMatch();
			TestPlayer.Until(() => UnityPlayer.Find("RewardSelect") != null, 30f);
			Assert.Equal(won ? "Champion" : "Round of 16", Label("LabelStage#1"));
			Assert.Equal(won ? Table().Pr_Base_Score : 0, user.Account.iPvpScore);
			Assert.Equal("Stone box", Label("RewardSelect", "Rewards/Stone"));
			long gp = user.Account.iGP;
			Tap("RewardSelect OnClickPVPRewardGpBtn");
			TestPlayer.Until(() => UnityPlayer.Find("LabelGPText") != null);
			Assert.Equal(gp + (won ? Table().Pr_Base_Score : 0), user.Account.iGP);
			Tap("BtnRewardOk OnClick");
			if (won)
			{
				TestPlayer.Until(() => UnityPlayer.Find("PrefabPromoteRewardPopup(Clone)") != null);
				Tap("BtnClose OnClick");
			}
			Assert.Null(UnityPlayer.Find("PrefabPromoteRewardPopup(Clone)"));
			Assert.Equal(won ? "Silver" : "Bronze", Label("LabelLeague#1"));
			Tap("BtnReset OnClick");
			Tap("MsgBox2Btn OnClick1stBtn");
			TestPlayer.Until(() => Label("LabelStage#1") == "Round of 16" && UnityPlayer.Find("BtnBattleStart") != null);
			Assert.False(user.League.Ended);
			Assert.Empty(PlayerLoop.LoggedExceptions);
		}
	}

	static PvpRewardLink Table() { return SingletonBehaviour<DBManager>.Instance.GetPVPRewardItem(0); }

	[Fact]
	public void ArenaAgainstAnotherAccount()
	{
		using (LoopbackServers servers = Start())
		using (TestClient rival = Rival())
		{
			Servers.User user = EnterPvp(servers);

			// The arena first: the player, the other account as the target, its gold.
			TestPlayer.Until(() => Label("LabelName#2") == "Tester2");
			Assert.Equal("Tester", Label("LabelName#1"));
			Assert.Equal("100", Label("Item0", "ParentTryGold/Label"));

			// Trying with no globe: the globe shop instead of a match; cancelled, then bought.
			Tap("BtnTry OnClick");
			TestPlayer.Until(() => UnityPlayer.Find("PrefabGlobeShopPopup(Clone)") != null);
			Tap("BtnCancel OnClick");
			Tap("BtnTry OnClick");
			Tap("BtnOk OnClick");
			Tap("MsgBoxNotice OnClickYesBtn");

			// The match against the target, back to the arena: the target tried, the win streak.
			long gold = user.Account.iGold;
			Tap("BtnTry OnClick");
			TestPlayer.Until(() => UnityPlayer.Find("SubScene_MatchInfo") != null);
			bool won = PlayMatch();
			TestPlayer.Until(() => UnityPlayer.Find("SubScene_PVP") != null && Label("LabelName#2") == "Tester2", 30f);
			Assert.NotNull(UnityPlayer.Find(won ? "ParentNotTryWin" : "ParentNOtTryLose"));
			Assert.Equal(won ? "1" : "0", Label("LabelVictories"));
			Assert.Equal(gold + (won ? 100 + 100 : 0), user.Account.iGold);

			// The win streak and its bonus; a new list of targets, none tried.
			Tap("BtnVictories OnClick");
			TestPlayer.Until(() => Label("LabelVictoriesTxt") != "");
			Assert.Equal(won ? "Wins in a row (streak bonus on)" : "Wins in a row (no streak bonus yet)", Label("LabelVictoriesTxt"));
			Tap("BtnClose OnClick");
			Tap("BtnRefresh OnClick");
			Tap("MsgBoxYN OnClickYesBtn");
			TestPlayer.Until(() => UnityPlayer.Find("BtnTry") != null);

			Assert.Empty(PlayerLoop.LoggedExceptions);
		}
	}

	// The All-Star raid's rooms: the other account's room in the list, joined from here (after a place
	// held and let go), this account's own room for its powerful enemy, joined by the other account
	// over TCP, then this account's raid with the cards joined, its result settling the room.
	[Fact]
	public void AllStarRoomsWithAnotherAccount()
	{
		using (LoopbackServers servers = Start())
		using (TestClient rival = Rival())
		{
			Servers.User user = servers.World.Users[0], other = servers.World.Users[1];
			rival.Send(new CS_AllStarList());
			rival.Receive<SC_AllStarList>();
			rival.Send(new CS_AllStarCreate { using_card = 2, join_pos = 1 });
			long otherRoom = rival.Receive<SC_AllStarCreate>().my_room_info.room_sid;

			// The BATTLE page's All-Star button: the rooms of the others (the raid's name), not joined.
			ToBattlePage();
			TestPlayer.Type("ContentButton_4 OnClick");
			// (Its raid info asks for the account's own room first: tapped before the answer, the answer
			// finds the list hidden.)
			TestPlayer.Until(() => UnityPlayer.Find("RoomItem_0") != null && SingletonBehaviour<NetworkManager>.Instance.GetWaitResponseMsgListCount() == 0);
			Assert.Equal("Rival Visit", Label("RoomItem_0", "m_NameLabel"));
			Assert.NotNull(UnityPlayer.Find("NONE_JOIN"));

			// Its room: a place held for this account, the countdown; back lets it go.
			Tap("RoomItem_0 OnClick");
			TestPlayer.Until(() => Label("m_NoticeBoxLabel") == "Place a card in a free spot.");
			Assert.Single(other.Rooms[0].Held);
			Tap("m_PrevSceneBtn OnClick");
			TestPlayer.Until(() => other.Rooms[0].Held.Count == 0);

			// Joined with a card of this account's.
			TestPlayer.Type("RoomItem_0 OnClick");
			Tap("Card0 OnClick");
			Tap("m_CardManagePopupUI OnClickMainBtn");
			Tap("MsgBoxYN_AllStar OnClickYesBtn");
			TestPlayer.Until(() => UnityPlayer.Find("JOIN_COMPLETE") != null);
			Assert.Equal(2, other.Rooms[0].Places.Count);

			// This account's powerful enemy: its own room, a card as its ace (the team view's start).
			Tap("m_MatchBtn OnClick");
			Tap("Card0 OnClick");
			Tap("m_CardManagePopupUI OnClickMainBtn");
			TestPlayer.Until(() => UnityPlayer.Find("SprStart") != null);
			Tap("SprStart OnClick");
			TestPlayer.Until(() => user.Rooms.Count == 1 && Label("m_CurJoinCntLabel#1") == "1");

			// The other account joins it: the count shown here grows.
			AllStarRoom room = user.Rooms[0];
			rival.Send(new CS_EnterRoom { room_sid = room.Sid, flag = 0 });
			rival.Send(new CS_AllStarJoin { room_sid = room.Sid, card_sid = 4, reserved_join_pos = (byte)rival.Receive<SC_EnterRoom>().my_reservation_index });
			rival.Receive<SC_AllStarJoin>();
			Tap("m_MatchBtn OnClick");
			TestPlayer.Until(() => UnityPlayer.Find("SprStart") != null);

			// The raid with the cards joined, to its result; won, its gold to both.
			long gold = user.Account.iGold, otherGold = other.Account.iGold;
			Tap("SprStart OnClick");
			TestPlayer.Until(() => UnityPlayer.Find("m_BtnAutoAI") != null, 60f);
			// No auto play in a raid: the game's box for it.
			Tap("m_BtnAutoAI OnClick");
			TestPlayer.Until(() => Label("m_DescLabel") == "Auto play is not allowed in this match.");
			Tap("MsgBoxNotice OnClickYesBtn");
			bool won = PlayBattle();
			TestPlayer.Until(() => MenuMain.instance != null, 30f);
			Assert.Equal(won ? 2 : 3, room.Status);
			int reward = won ? room.MatchId == 0 ? 0 : SingletonBehaviour<DBManager>.Instance.GetGameMatch(room.MatchId).match_gold : 0;
			Assert.Equal(gold + reward, user.Account.iGold);
			Assert.Equal(otherGold + reward, other.Account.iGold);
			Assert.Empty(PlayerLoop.LoggedExceptions);
		}
	}

	// Another account over TCP (with its PvP team) in a club: its own, made with that name, or that one's.
	static TestClient InClub(TestClient member, string name, int sid = 0)
	{
		if (name != null)
		{
			CS_Club_Create club = new CS_Club_Create { join_type = 0 };
			CNetConverter.ByteCopy(name, club.name);
			member.Send(club);
			Assert.Equal(0, member.Receive<SC_Club_Create>().result);
		}
		else
		{
			member.Send(new CS_Club_Join { club_sid = sid });
			Assert.Equal(0, member.Receive<SC_Club_Join>().result);
		}
		return member;
	}

	// The club war: the player's club (made on its club screen, with its PvP team) and four members over
	// TCP against another account's club; the four picked (three first: the game's box), the war set
	// against the other club, its first match played by the game to its result, whichever it is.
	[Fact]
	public void ClubWarAgainstAnotherClub()
	{
		using (LoopbackServers servers = Start())
		using (TestClient rival = Rival("war-rival"))
		{
			Servers.User user = EnterPvp(servers);
			Tap("BtnBack OnClick");
			SocialJobTests.MakeClub();
			InClub(rival, "RedLions");
			TestClient[] members = Enumerable.Range(1, 4).Select(n => InClub(Rival("war-member" + n), null, user.Club.Sid)).ToArray();
			try
			{
				// The war tab, the members to pick: all four places must be filled.
				Tap("m_ClubMatchRadioBtn OnClick");
				TestPlayer.Until(() => UnityPlayer.Find("m_ClubMatchMain") != null);
				Tap("m_ClubMatchMain OnClickClubBattle");
				TestPlayer.Until(() => UnityPlayer.Find("m_ClubMatchMemberSelect") != null);
				string[] rows = Enumerable.Range(0, 5).Select(i => i.ToString("d2")).Where(r => UnityPlayer.Find(r) != null).ToArray();
				Assert.Equal(4, rows.Length);
				foreach (string row in rows.Take(3))
					Tap(row + " OnClick");
				Tap("m_ClubMatchMemberSelect OnClickMemberSelectDone");
				TestPlayer.Until(() => Label("m_DescLabel") == "Pick a member for every slot.");
				Tap("MsgBoxNotice OnClickYesBtn");
				Tap(rows[3] + " OnClick");
				Tap("m_ClubMatchMemberSelect OnClickMemberSelectDone");
				TestPlayer.Until(() => user.ClubWar != null && UnityPlayer.Find("m_ClubMatchMain") != null, 30f);
				Assert.Equal(PlayerAssetManager.c_nMaxClubGlobe - 1, PlayerAssetManager.Instance.ClubGlobe);

				// The war's places, its first match (the starter against the other club's one member).
				Tap("m_ClubMatchMain OnClickClubBattle");
				TestPlayer.Until(() => UnityPlayer.Find("m_ClubMatchVSInfo") != null);
				Assert.Equal("5", Label("m_MyClubRemain"));
				Assert.Equal("1", Label("m_EnemyClubRemain"));
				// The other club's place: its team in the deck view, closed by a tap on its back.
				Tap("Order0#2 OnClickMatchOrderView");
				TestPlayer.Until(() => UnityPlayer.Find("m_DeckView") != null);
				Assert.Equal(11, UnityPlayer.Find("m_DeckView").GetComponentsInChildren<MenuCardThumb>().Length);
				Tap("m_ParentBack OnClick");
				Assert.Null(UnityPlayer.Find("m_DeckView"));
				Tap("m_ClubMatchVSInfo OnClickBattleStart");
				TestPlayer.Until(() => UnityPlayer.Find("SubScene_MatchInfo") != null);
				bool won = PlayMatch();

				// Back on the war tab: a win leaves the other club nobody (the war's result), a loss puts the
				// starter out and the next of the four plays on.
				TestPlayer.Until(() => UnityPlayer.Find(won ? "m_ClubWarVSResult" : "m_ClubMatchMain") != null, 30f);
				Assert.Equal(won ? 1 : 0, user.ClubWarWon);
				if (won)
				{
					Assert.Null(user.ClubWar);
					Assert.Equal("result_win_renew", UnityPlayer.Find("m_ClubWarVSResult").GetComponent<ClubWarVSResult>().m_ResultIcon.spriteName);
				}
				else
				{
					Assert.Equal(2, user.ClubWar.Places[0].Result);
					Tap("m_ClubMatchMain OnClickClubBattle");
					TestPlayer.Until(() => UnityPlayer.Find("m_ClubMatchVSInfo") != null);
					Assert.Equal("4", Label("m_MyClubRemain"));
				}
				Assert.Empty(PlayerLoop.LoggedExceptions);
			}
			finally
			{
				foreach (TestClient member in members)
					member.Dispose();
			}
		}
	}

	// The war tab's war: its places, the match of the two to play from its match info.
	static void WarMatch()
	{
		Tap("m_ClubMatchMain OnClickClubBattle");
		TestPlayer.Until(() => UnityPlayer.Find("m_ClubMatchVSInfo") != null);
		Tap("m_ClubMatchVSInfo OnClickBattleStart");
		TestPlayer.Until(() => UnityPlayer.Find("SubScene_MatchInfo") != null);
	}

	// The war played on after the starter lost its first match (to a club whose member's cards are level 60):
	// auto play on in it (kept for the next matches), the next member against the winner, whose cards come in
	// as the first match left them (here the fourth, a midfielder on the line the match starts on, out and the
	// others at 1 HP), and so on to the war's result.
	[Fact]
	public void ClubWarPlayedOnAfterTheStarterLost()
	{
		Settings settings = new Settings { DataDir = TestPlayer.Data, NickName = "Tester", Level = 10 };
		using (LoopbackServers servers = Start(settings))
		{
			settings.CardLevel = 60;
			TestClient rival = Rival("war-rival");
			settings.CardLevel = 1;
			Servers.User user = EnterPvp(servers);
			Tap("BtnBack OnClick");
			SocialJobTests.MakeClub();
			InClub(rival, "RedLions");
			TestClient[] members = Enumerable.Range(1, 4).Select(n => InClub(Rival("war-member" + n), null, user.Club.Sid)).Append(rival).ToArray();
			try
			{
				Tap("m_ClubMatchRadioBtn OnClick");
				TestPlayer.Until(() => UnityPlayer.Find("m_ClubMatchMain") != null);
				Tap("m_ClubMatchMain OnClickClubBattle");
				TestPlayer.Until(() => UnityPlayer.Find("m_ClubMatchMemberSelect") != null);
				foreach (string row in new[] { "01", "02", "03", "04" })
					Tap(row + " OnClick");
				Tap("m_ClubMatchMemberSelect OnClickMemberSelectDone");
				TestPlayer.Until(() => user.ClubWar != null && UnityPlayer.Find("m_ClubMatchMain") != null, 30f);

				WarMatch();
				Tap("BattleGoBtnObject OnClick");
				Tap("SprStart OnClick");
				Assert.True(PlayerLoop.RunUntil(() => UnityPlayer.Find("BattleCommandBtn") != null || PlayerLoop.LoggedExceptions.Count > 0, 30 * 60 * 30));
				Tap("m_BtnAutoAI OnClick");
				Assert.False(PlayBattle());
				TestPlayer.Until(() => UnityPlayer.Find("m_ClubMatchMain") != null, 30f);
				Assert.Equal(2, user.ClubWar.Places[0].Result);
				user.ClubWar.WinnerHp = Enumerable.Range(0, 11).Select(i => i == 3 ? 0 : 1).ToArray();

				for (int played = 1; UnityPlayer.Find("m_ClubWarVSResult") == null; played++)
				{
					Assert.True(played < 10, "the war didn't end");
					WarMatch();
					PlayMatch();
					TestPlayer.Until(() => UnityPlayer.Find("m_ClubWarVSResult") != null || UnityPlayer.Find("m_ClubMatchMain") != null, 30f);
				}
				Assert.Null(user.ClubWar);
				Assert.Empty(PlayerLoop.LoggedExceptions);
			}
			finally
			{
				foreach (TestClient member in members)
					member.Dispose();
			}
		}
	}
}
