// The match jobs from the README's start, through the player's lines and scenes: the story
// league played to its result and back to the main page, special, free, colosseum, trial colosseum and the
// match forum; then the rules the battle rests on.
using System;
using System.Linq;
using Servers;
using UnityEngine;
using Xunit;

public class MatchesJobTests
{
	/// <summary>The BATTLE page: the pages dragged to the right (page 0 into view), as a finger would.</summary>
	static void ToBattlePage()
	{
		TestPlayer.Type("0 OnPress true");
		TestPlayer.Type("0 OnDrag 300,0");
		TestPlayer.Type("0 OnPress false");
		TestPlayer.Until(() => UnityPlayer.Find("ContentButton_0") != null);
	}

	static readonly string[] Preferred = { "ShootCommandClick", "AttackCommandClick", "StealCommandClick", "PassCommandClick", "BlockCommandClick", "KickOffPassCommandClick", "WaitCommandClick" };

	/// <summary>Plays the battle by the commands it offers (a shot first, then a breakthrough or a
	/// steal ...) until the result shows; the battle's own time runs unpaced (a match is minutes of it),
	/// the servers answering as they do. True when won.</summary>
	static bool PlayByCommands()
	{
		Assert.True(PlayerLoop.RunUntil(() =>
		{
			string[] offered = Enumerable.Range(1, 6).Select(n => UnityPlayer.Find("BattleCommandBtn#" + n)).TakeWhile(b => b != null)
				.Where(b => b.transform.Find("Enable").gameObject.activeSelf).Select(b => b.GetComponent<UIButtonMessage>().functionName).ToArray();
			string pick = Preferred.FirstOrDefault(offered.Contains);
			if (pick != null)
				UnityPlayer.Tap("BattleCommandBtn#" + (Array.IndexOf(Enumerable.Range(1, 6).Select(n => UnityPlayer.Find("BattleCommandBtn#" + n)).TakeWhile(b => b != null).Select(b => b.GetComponent<UIButtonMessage>().functionName).ToArray(), pick) + 1) + " OnClick");
			return PlayerLoop.LoggedExceptions.Count > 0 || UnityPlayer.Find("BattleResultPopup") != null;
		}, 30 * 60 * 30), "the battle didn't end");
		Assert.True(PlayerLoop.LoggedExceptions.Count == 0, string.Join("\n", PlayerLoop.LoggedExceptions));
		return BattlePlayManager.Instance.StageResult == eSTAGERESULT.WIN;
	}

	/// <summary>Plays the battle by auto play (the button pressed when the first commands show) until the result shows. True when won.</summary>
	static bool PlayByAuto()
	{
		// (Auto play left on in the last match of the chapter's kind goes on by itself.)
		Assert.True(PlayerLoop.RunUntil(() => UnityPlayer.Find("BattleCommandBtn") != null || BattleAutoAIManager.Instance != null && BattleAutoAIManager.Instance.AutoAIPlaying
			|| PlayerLoop.LoggedExceptions.Count > 0, 30 * 60 * 30));
		// Once the view has zoomed on the card whose commands show (as a player sees them).
		PlayerLoop.RunSeconds(1f);
		if (!BattleAutoAIManager.Instance.m_EnableAuto)
			UnityPlayer.Tap("m_BtnAutoAI OnClick");
		// (The trial colosseum's result is its conditions' popup.)
		Assert.True(PlayerLoop.RunUntil(() => UnityPlayer.Find("BattleResultPopup") != null || UnityPlayer.Find("BattleColosseumExtResultPopup") != null
			|| PlayerLoop.LoggedExceptions.Count > 0, 30 * 60 * 30), "the battle didn't end");
		Assert.True(PlayerLoop.LoggedExceptions.Count == 0, string.Join("\n", PlayerLoop.LoggedExceptions));
		return BattlePlayManager.Instance.StageResult == eSTAGERESULT.WIN;
	}

	/// <summary>The match info's start, the helper (the first in the friend list), the team preview's start.</summary>
	static void StartWithHelper()
	{
		TestPlayer.Type("BattleGoBtnObject OnClick");
		TestPlayer.Type("Friend0 OnClick");
		TestPlayer.Type("SprStart OnClick");
	}

	static Settings Level10() { return new Settings { DataDir = TestPlayer.Data, NickName = "Tester", Level = 10, CardLevel = 30 }; }

	/// <summary>The result, the clear popup's rewards tapped through (the lose popup closed), then its exit
	/// back to the main page's list.</summary>
	internal static void ThroughTheResults()
	{
		TestPlayer.Type("BattleResultPopup OnClick");
		for (int i = 0; i < 6; i++)
		{
			PlayerLoop.RunSeconds(1.5f, true);
			TapClearPopup();
		}
		TestPlayer.Type("BtnExit OnClick");
		TestPlayer.Until(() => MenuMain.instance != null, 30f);
	}

	/// <summary>The result and the clear popup's rewards tapped through (the lose popup closed).</summary>
	static void ThroughTheClearPopup()
	{
		TestPlayer.Type("BattleResultPopup OnClick");
		// Six taps through its pages, more while a busy machine leaves the clear popup short of its menu buttons.
		BattleClearPopup popup = PopupPanelManager.Instance.TransformClear.GetComponent<BattleClearPopup>();
		System.Reflection.FieldInfo menu = typeof(BattleClearPopup).GetField("ShowMenuBtns", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance);
		for (int i = 0; i < 6 || (i < 16 && popup.ParentClearPopup.gameObject.activeInHierarchy && !(bool)menu.GetValue(popup)); i++)
		{
			PlayerLoop.RunSeconds(1.5f, true);
			TapClearPopup();
		}
	}

	/// <summary>A tap on the clear popup (the lose popup's close); a goal card new to the account shows over it
	/// first (its collider on): its show ended once armed, then its card's info closed.</summary>
	static void TapClearPopup()
	{
		ShowEffect show = PopupPanelManager.Instance.m_ShowEffect;
		if (show.collider.enabled)
		{
			UIButtonMessage end = show.GetComponent<UIButtonMessage>();
			TestPlayer.Until(() => end.enabled && end.functionName == "OnClickEnd");
			TestPlayer.Type("m_ShowEffect OnClick");
			TestPlayer.Type("CardInfoPopup OnClickCloseBtn");
			TestPlayer.Until(() => !PopupPanelManager.Instance.CardInfoPopupObject.gameObject.activeSelf);
		}
		UnityPlayer.Tap(UnityPlayer.Find("BattleLosePopup") != null ? "BtnClose OnClick" : "ClearPopup OnClick");
	}

	/// <summary>A label's text: "name" or "name/path below it".</summary>
	static string Text(string name)
	{
		string[] parts = name.Split('/', 2);
		return (parts.Length > 1 ? UnityPlayer.Find(parts[0]).transform.Find(parts[1]) : UnityPlayer.Find(name).transform).GetComponent<UILabel>().text;
	}

	/// <summary>The story list's match in the account of the servers' stand-in (the player's own, the first).</summary>
	static BasicMatch Story(LoopbackServers servers, int matchId)
	{
		return servers.World.Users[0].Matches.Find(m => m.MatchId == matchId);
	}

	[Fact]
	public void StoryLeagueMatchIsPlayedToItsResultAndTheNextMatchOpens()
	{
		// A team well above the first chapter's rivals (level 1), so that commands win.
		using (LoopbackServers servers = TestPlayer.StartToMain(new Settings { DataDir = TestPlayer.Data, NickName = "Tester", CardLevel = 30 }))
		using (TestClient helper = new TestClient("matches-helper"))
		{
			ToBattlePage();
			TestPlayer.Type("ContentButton_0 OnClick");
			TestPlayer.Until(() => UnityPlayer.Find("ChapterItem(Clone)") != null);
			// Hell mode isn't open: its button shows the game's box.
			TestPlayer.Type("m_arModeRadioBtns2 OnClick");
			TestPlayer.Until(() => MsgBoxManager.Instance.MsgBoxNotice.gameObject.activeSelf);
			TestPlayer.Type("MsgBoxNotice OnClickYesBtn");
			TestPlayer.Type("ChapterItem(Clone) OnClick");
			TestPlayer.Until(() => UnityPlayer.Find("MatchListItem0") != null);
			Assert.Equal("Training Match", Text("MatchListItem0/LabelName"));
			Account before = servers.World.Users[0].Account;

			bool won = false;
			for (int tries = 0; !won && tries < 4; tries++)
			{
				TestPlayer.Type("MatchListItem0 OnClick");
				TestPlayer.Type("BattleGoBtnObject OnClick");
				TestPlayer.Type("Friend0 OnClick");
				if (tries == 0)
				{
					// The rival's team shown, then the player's again.
					TestPlayer.Type("m_BtnCheckRivalTeam OnClick");
					Assert.True(UnityPlayer.Find("m_ParentRivalCards") != null && UnityPlayer.Find("m_ParentUserCards") == null);
					TestPlayer.Type("m_BtnCheckUserTeam OnClick");
					Assert.True(UnityPlayer.Find("m_ParentUserCards") != null && UnityPlayer.Find("m_ParentRivalCards") == null);
				}
				TestPlayer.Type("SprStart OnClick");
				TestPlayer.Until(() => BattleSceneManager.Instance != null, 30f);
				won = PlayByCommands();
				ThroughTheResults();
				// Back on the chapter's list, the league's ranking first.
				TestPlayer.Type("BtnOk OnClick");
				TestPlayer.Until(() => UnityPlayer.Find("MatchListItem0") != null);
			}
			Assert.True(won, "four matches lost");
			Assert.True(PlayerLoop.LoggedExceptions.Count == 0, string.Join("\n", PlayerLoop.LoggedExceptions));

			// The account keeps what the client reported: the match cleared, the next one open, gold won.
			Assert.Equal((byte)eMATCHSTATUS.CLEAR, Story(servers, 10101).MatchStatus);
			Assert.Equal((byte)eMATCHSTATUS.POSSIBLE, Story(servers, 10102).MatchStatus);
			Account after = servers.World.Users[0].Account;
			Assert.True(after.iGold > before.iGold);
			Assert.True(after.iHomeLv > before.iHomeLv || after.iHomeExp > before.iHomeExp);
			PlayerAsset shown = SingletonBehaviour<PlayerAssetManager>.Instance.AssetInfo;
			Assert.Equal((after.iGold, after.iHomeExp, after.iStamina), (shown.Gold, shown.HomeExp, shown.Stamina));
			// The next match opens.
			TestPlayer.Type("MatchListItem1 OnClick");
			TestPlayer.Until(() => UnityPlayer.Find("SubScene_MatchInfo") != null);
			Assert.Equal("Town Cup", Text("m_MainMatchInfo/LabelName"));
		}
	}

	[Fact]
	public void LevelUpMatchShowsTheNewLevelItsEffectAndReward()
	{
		using (LoopbackServers servers = TestPlayer.StartToMain(new Settings { DataDir = TestPlayer.Data, NickName = "Tester", CardLevel = 30 }))
		using (TestClient helper = new TestClient("matches-helper"))
		{
			// Level 1, 10 exp short of level 2 (the total 100): the win's 50 raise it.
			servers.World.Users[0].Account.iHomeExp = 90;
			ToBattlePage();
			TestPlayer.Type("ContentButton_0 OnClick");
			TestPlayer.Type("ChapterItem(Clone) OnClick");
			TestPlayer.Type("MatchListItem0 OnClick");
			StartWithHelper();
			TestPlayer.Until(() => BattleSceneManager.Instance != null, 30f);
			Assert.True(PlayByCommands(), "the match lost");
			ThroughTheClearPopup();
			// The clear popup's new level and the exp to the next (level 3 at 300), the level's new limits.
			Assert.Equal("2", Text("ClearPopup/LabelRank"));
			Assert.Equal("160", Text("ClearPopup/GroupExp/LabelDistanceExp"));
			TestPlayer.Until(() => UnityPlayer.Find("RankUpRewardPopup") != null);
			Assert.Equal(new[] { "31", "32" }, new[] { Text("RankUpRewardPopup/m_ParentStamina/LabelPrevValue"), Text("RankUpRewardPopup/m_ParentStamina/LabelNextValue") });
			Assert.Equal((2, 140u), (servers.World.Users[0].Account.iHomeLv, servers.World.Users[0].Account.iHomeExp));
			Assert.True(PlayerLoop.LoggedExceptions.Count == 0, string.Join("\n", PlayerLoop.LoggedExceptions));
		}
	}

	/// <summary>The special list's row of a chapter.</summary>
	static GameObject SpecialChapter(int chapterId)
	{
		return Enumerable.Range(1, 3).Select(n => UnityPlayer.Find("SpecialChapterItem(Clone)#" + n))
			.First(row => row.GetComponent<MenuChapterListItem>().m_ChapterInfo.chapter_id == chapterId);
	}

	[Fact]
	public void SpecialMatchIsPlayedByAutoPlayAndItsEntriesBought()
	{
		using (LoopbackServers servers = TestPlayer.StartToMain(Level10()))
		using (TestClient helper = new TestClient("matches-helper"))
		{
			ToBattlePage();
			TestPlayer.Type("ContentButton_1 OnClick");
			TestPlayer.Until(() => UnityPlayer.Find("SpecialChapterItem(Clone)") != null);
			// The week's schedule: a row a chapter.
			TestPlayer.Type("BtnSchedule OnClick");
			TestPlayer.Until(() => UnityPlayer.Find("ScheduleItem(Clone)#3") != null);
			TestPlayer.Type("BtnClose OnClick");
			TestPlayer.Until(() => UnityPlayer.Find("SubScene_SpecialSchedule") == null);
			// The boss chapter comes first; its match, played by auto play.
			Assert.Equal("Boss Rush", Text("SpecialChapterItem(Clone)#1/LabelName"));
			TestPlayer.Type("SpecialChapterItem(Clone)#1 OnClick");
			TestPlayer.Type("MatchItem_0 OnClick");
			StartWithHelper();
			TestPlayer.Until(() => BattleSceneManager.Instance != null, 30f);
			Assert.True(PlayByAuto(), "the boss match lost");
			// The clear popup's forum tag: the match's board, a post with the team just played attached.
			ThroughTheClearPopup();
			Assert.True(PlayerLoop.LoggedExceptions.Count == 0, string.Join("\n", PlayerLoop.LoggedExceptions));
			TestPlayer.Type("m_MatchForumTag OnClick");
			TestPlayer.Type("m_Write OnSelect true");
			TestPlayer.Type("m_Write OnInput Boss down by auto play.");
			TestPlayer.Type("BtnWrite OnClick");
			TestPlayer.Type("BtnAttachYes OnClick");
			TestPlayer.Until(() => PopupPanelManager.Instance.MsgBoxNotice.gameObject.activeSelf);
			Assert.Equal(SingletonBehaviour<DBManager>.Instance.GetText("ui_forum_popup_complete"), PopupPanelManager.Instance.MsgBoxNotice.m_DescLabel.text);
			Assert.NotEqual(0, servers.World.MatchPosts.Single(p => p.BoardId == 40201).TeamAceIndex);
			TestPlayer.Type("MsgBoxNotice OnClickYesBtn");
			TestPlayer.Type("BtnForumClose OnClick");
			TestPlayer.Type("BtnExit OnClick");
			TestPlayer.Until(() => MenuMain.instance != null, 30f);
			// The boss mileage the win gave, in the account and on the client.
			Assert.Equal(30, servers.World.Users[0].BossMileage);
			TestPlayer.Until(() => SingletonBehaviour<PlayerAssetManager>.Instance.BossPoint == 30);
			// The event chapter's match (from the chapters, the board's back): a win's event mileage (its row's
			// score) and the account's total on the clear popup, in the account.
			TestPlayer.Type("BtnBack OnClick");
			TestPlayer.Until(() => UnityPlayer.Find("SpecialChapterItem(Clone)#3") != null);
			SpecialChapter(303).SendMessage("OnClick");
			TestPlayer.Type("MatchItem_0 OnClick");
			StartWithHelper();
			TestPlayer.Until(() => BattleSceneManager.Instance != null, 30f);
			Assert.True(PlayByAuto(), "the event match lost");
			ThroughTheClearPopup();
			Assert.Equal("20", Text("EventMileage/LabelCnt"));
			Assert.Equal("20", Text("EventMileage/CurCnt/LabelCurCnt"));
			Assert.Equal(20, servers.World.Users[0].EventMileage);
			TestPlayer.Type("BtnExit OnClick");
			TestPlayer.Until(() => MenuMain.instance != null, 30f);
			TestPlayer.Type("BtnBack OnClick");
			TestPlayer.Until(() => UnityPlayer.Find("SpecialChapterItem(Clone)#3") != null);
			// The boss match's one entry a day is used: the servers refuse the next start, the game's box says so.
			SpecialChapter(302).SendMessage("OnClick");
			TestPlayer.Type("MatchItem_0 OnClick");
			StartWithHelper();
			TestPlayer.Until(() => MsgBoxManager.Instance.MsgBoxNotice.gameObject.activeSelf);
			TestPlayer.Type("MsgBoxNotice OnClickYesBtn");
			// Extra entries from the shop menu's match page.
			long gold = servers.World.Users[0].Account.iGold;
			TestPlayer.Type("m_ShopSubMenu Toggle");
			TestPlayer.Type("m_ShopSubMenu OnClickMatchBtn");
			TestPlayer.Type("m_BuyBtn OnClick");
			TestPlayer.Type("MsgBoxYN_Shop OnClickYesBtn");
			TestPlayer.Until(() => servers.World.Users[0].Account.iGold < gold);
			Assert.Equal(gold - 100, servers.World.Users[0].Account.iGold);
			Assert.Equal(1, servers.World.Users[0].SpecialEntries[302]);
			// Back from the shop's page (its list gone with it), the BATTLE page's special list again.
			TestPlayer.Type("m_ShopSubMenu OnClickBackBtn");
			TestPlayer.Until(() => UnityPlayer.Find("CashListItem0") == null);
			ToBattlePage();
			TestPlayer.Type("ContentButton_1 OnClick");
			TestPlayer.Until(() => UnityPlayer.Find("SpecialChapterItem(Clone)#3") != null);
			Assert.True(PlayerLoop.LoggedExceptions.Count == 0, string.Join("\n", PlayerLoop.LoggedExceptions));
		}
	}

	[Fact]
	public void ScheduleFillsEveryRowWhenADailyChaptersOnlyDayThisWeekHasPassed()
	{
		using (LoopbackServers servers = TestPlayer.StartToMain(Level10()))
		{
			PlayerLoop.LoggedExceptions.Clear();
			ToBattlePage();
			TestPlayer.Type("ContentButton_1 OnClick");
			TestPlayer.Until(() => UnityPlayer.Find("SpecialChapterItem(Clone)") != null);
			// The first chapter runs yesterday's weekday only, in a week from three days ago: no match today nor later in it.
			SChapter chapter = (SChapter)SingletonBehaviour<DBManager>.Instance.GetGameChapter(301, eCONTENT.SPECIAL);
			DateTime today = DateTime.Now.Date;
			chapter.chapter_day = (int)Util.GetDayOfWeek(today.AddDays(-1).DayOfWeek);
			chapter.chapter_start_day = int.Parse(today.AddDays(-3).ToString("yyyyMMdd"));
			chapter.chapter_end_day = int.Parse(today.AddDays(3).ToString("yyyyMMdd"));
			TestPlayer.Type("BtnSchedule OnClick");
			TestPlayer.Until(() => UnityPlayer.Find("ScheduleItem(Clone)#3") != null || PlayerLoop.LoggedExceptions.Count > 0);
			Assert.True(PlayerLoop.LoggedExceptions.Count == 0, string.Join("\n", PlayerLoop.LoggedExceptions));
			Assert.Equal("Festival", Text("ScheduleItem(Clone)#3/LabelType"));
		}
	}

	[Fact]
	public void FreeMatchMissionsShowAndTheirRewardIsReceived()
	{
		using (LoopbackServers servers = TestPlayer.StartToMain(new Settings { DataDir = TestPlayer.Data, NickName = "Tester", CardLevel = 30 }))
		using (TestClient helper = new TestClient("matches-helper"))
		{
			ToBattlePage();
			TestPlayer.Type("ContentButton_0 OnClick");
			// Challenge mode isn't open yet: its button shows the game's box.
			TestPlayer.Until(() => UnityPlayer.Find("ChapterItem(Clone)") != null);
			TestPlayer.Type("m_arModeRadioBtns1 OnClick");
			TestPlayer.Until(() => MsgBoxManager.Instance.MsgBoxNotice.gameObject.activeSelf);
			TestPlayer.Type("MsgBoxNotice OnClickYesBtn");
			// The chapter's first match won: its mission (a goal) met.
			TestPlayer.Type("ChapterItem(Clone) OnClick");
			TestPlayer.Type("MatchListItem0 OnClick");
			StartWithHelper();
			TestPlayer.Until(() => BattleSceneManager.Instance != null, 30f);
			Assert.True(PlayByCommands(), "the first match lost");
			ThroughTheResults();
			TestPlayer.Type("BtnOk OnClick");
			Assert.Equal((byte)eMissionStatus.COMPLTE, Story(servers, 10101).sMission.MissionStatus[0]);
			// Back to the chapters: the chapter is free play now, its match shows its missions.
			TestPlayer.Type("BtnBack OnClick");
			TestPlayer.Type("ChapterItem(Clone) OnClick");
			TestPlayer.Type("MatchListItem0 OnClick");
			TestPlayer.Until(() => UnityPlayer.Find("FREE") != null && UnityPlayer.Find("MatchInfoBattleFREE") != null);
			// The match's one mission; its two empty slots say so.
			Assert.Equal("No mission", Text("arMission1/m_DescLabel"));
			Assert.Equal("No reward", Text("arMission2/m_RewardLabel"));
			long gold = servers.World.Users[0].Account.iGold;
			TestPlayer.Type("BtnAllReceive OnClick");
			TestPlayer.Until(() => servers.World.Users[0].Account.iGold > gold);
			Assert.Equal(gold + 100, servers.World.Users[0].Account.iGold);
			Assert.Equal((byte)eMissionStatus.COMPLTE_RECEIVE, Story(servers, 10101).sMission.MissionStatus[0]);
			TestPlayer.Until(() => MatchManager.Instance.GetMatchInfo(10101).Value.sMission.MissionStatus[0] == (byte)eMissionStatus.COMPLTE_RECEIVE);
			Assert.True(PlayerLoop.LoggedExceptions.Count == 0, string.Join("\n", PlayerLoop.LoggedExceptions));
		}
	}

	[Fact]
	public void ColosseumRunGoesOnToItsNextMatchUntilTheSpiritIsShortThenIsResetAndRanked()
	{
		using (LoopbackServers servers = TestPlayer.StartToMain(Level10()))
		using (TestClient rival = new TestClient("colosseum-rival"))
		{
			// Another account's run: its first match won (as its client reports it), so the season has a ranking.
			rival.Send(new CS_ColosseumStart());
			Assert.Equal(60101, rival.Receive<SC_ColosseumStart>().match_id);
			rival.Send(new CS_ColosseumComplete { match_id = 60101, point = 2, lose_point = 0, score = 900 });
			Assert.Equal(900, rival.Receive<SC_ColosseumComplete>().now_score);

			ToBattlePage();
			TestPlayer.Type("ContentButton_2 OnClick");
			TestPlayer.Until(() => UnityPlayer.Find("LabelRound") != null && Text("LabelRound") == "Match 1");
			Assert.Equal("20", Text("ParentTitleBar/BP/Label"));
			// The run's first match: its info, the team preview (the colosseum's hero as the helper), auto play.
			TestPlayer.Type("BtnBattleStart OnClick");
			TestPlayer.Type("BattleGoBtnObject OnClick");
			TestPlayer.Type("SprStart OnClick");
			TestPlayer.Until(() => BattleSceneManager.Instance != null, 30f);
			Assert.True(PlayByAuto(), "the first match lost");
			ThroughTheClearPopup();
			Assert.Equal(60102, servers.World.Users[0].ColoMatch);
			// The clear popup's next match: the second, in the battle scene again.
			TestPlayer.Type("ParentNextMatchBtn OnClick");
			TestPlayer.Until(() => BattleSceneManager.Instance != null && UnityPlayer.Find("BattleResultPopup") == null, 30f);
			Assert.True(PlayByAuto(), "the second match lost");
			ThroughTheClearPopup();
			Assert.Equal(60103, servers.World.Users[0].ColoMatch);
			Assert.Equal(4, servers.World.Users[0].Account.iSpirit);
			// The third wants 8 spirit, 4 are left: the game's box says so.
			TestPlayer.Type("ParentNextMatchBtn OnClick");
			TestPlayer.Until(() => PopupPanelManager.Instance.MsgBoxNotice.gameObject.activeSelf);
			Assert.Equal(SingletonBehaviour<DBManager>.Instance.GetText("ui_arena_start_fail"), PopupPanelManager.Instance.MsgBoxNotice.m_DescLabel.text);
			TestPlayer.Type("MsgBoxNotice OnClickCloseBtn");
			// Out of the battle, back on the colosseum's list: the third match next, the run's score kept.
			TestPlayer.Type("BtnExit OnClick");
			TestPlayer.Until(() => MenuMain.instance != null && UnityPlayer.Find("LabelRound") != null && Text("LabelRound") == "Match 3", 30f);
			Assert.Equal("2", Text("GroupBattle/LabelCountValue"));
			Assert.Equal(servers.World.Users[0].ColoScore.ToString(), Text("GroupScore/LabelScoreValue"));

			// The rankings: the friends' (the player's own run only), then the season's page from the servers (both
			// runs, the longer first).
			TestPlayer.Type("BtnFriendRank OnClick");
			Assert.Equal("Matches: 2", Text("ColosseumRankItem/LabelBattle"));
			Assert.Null(UnityPlayer.Find("ColosseumRankItem#2"));
			TestPlayer.Type("BtnHighRank OnClick");
			TestPlayer.Until(() => UnityPlayer.Find("ColosseumRankItem#2") != null);
			Assert.Equal(new[] { "Matches: 2", "Matches: 1" }, new[] { Text("ColosseumRankItem#1/LabelBattle"), Text("ColosseumRankItem#2/LabelBattle") });
			Assert.Equal("900 pts", Text("ColosseumRankItem#2/LabelPoint"));
			// The reset (the day's free one): the run back to its first match.
			TestPlayer.Type("BtnReset OnClick");
			TestPlayer.Type("MsgBoxYN OnClickYesBtn");
			TestPlayer.Until(() => MsgBoxManager.Instance.MsgBoxNotice.gameObject.activeSelf);
			TestPlayer.Type("MsgBoxNotice OnClickYesBtn");
			TestPlayer.Until(() => Text("LabelRound") == "Match 1");
			Assert.Equal(0, servers.World.Users[0].ColoScore);
			// Last season's reward: the stand-in's first season has none, the game's box says so.
			TestPlayer.Type("BtnPrevSeasonRewardTw OnClick");
			TestPlayer.Until(() => MsgBoxManager.Instance.MsgBoxNotice.gameObject.activeSelf);
			TestPlayer.Type("MsgBoxNotice OnClickYesBtn");
			// The season's end (Monday's, here at once): the list again, its first rank's reward (CRewards' row) once.
			servers.Game.EndColosseumSeason();
			TestPlayer.Type("BtnBack OnClick");
			TestPlayer.Type("ContentButton_2 OnClick");
			TestPlayer.Until(() => ColosseumManager.Instance.RewardType == 1);
			long gold = servers.World.Users[0].Account.iGold;
			TestPlayer.Type("BtnPrevSeasonRewardTw OnClick");
			TestPlayer.Until(() => UnityPlayer.Find("MsgBoxReward") != null);
			Assert.Equal(gold + 100, servers.World.Users[0].Account.iGold);
			TestPlayer.Type("MsgBoxReward OnClickConfirmBtn");
			Assert.Equal(0, ColosseumManager.Instance.RewardType);
			Assert.True(PlayerLoop.LoggedExceptions.Count == 0, string.Join("\n", PlayerLoop.LoggedExceptions));
		}
	}

	[Fact]
	public void TrialColosseumMatchIsPlayedUnderItsConditionsAndTheirResultShown()
	{
		using (LoopbackServers servers = TestPlayer.StartToMain(Level10()))
		using (TestClient helper = new TestClient("trial-helper"))
		{
			ToBattlePage();
			TestPlayer.Type("ContentButton_2 OnClick");
			TestPlayer.Until(() => UnityPlayer.Find("LabelRound") != null && Text("LabelRound") == "Match 1");
			// The trial colosseum's tab: the first difficulty's matches, each with its condition.
			TestPlayer.Type("TabTrial OnClick");
			TestPlayer.Until(() => UnityPlayer.Find("00") != null && Text("00/m_MatchName") == "Trial 1-1");
			Assert.Equal("Win before round 46", Text("00/m_MatchCondition"));
			Assert.Equal("fire cards only", Text("01/m_MatchCondition"));
			long gold = servers.World.Users[0].Account.iGold;

			// Its first match: the info with its conditions, a helper from the friend list, auto play.
			TestPlayer.Type("00 OnClick");
			TestPlayer.Type("BattleGoBtnObject OnClick");
			TestPlayer.Type("Friend0 OnClick");
			TestPlayer.Type("SprStart OnClick");
			TestPlayer.Until(() => BattleSceneManager.Instance != null, 30f);
			Assert.True(PlayByAuto(), "the trial match lost");
			// The conditions' result popup: the condition met, the match cleared in the account.
			TestPlayer.Until(() => UnityPlayer.Find("BattleColosseumExtResultPopup") != null);
			Assert.Equal("Win before round 46", Text("BattleColosseumExtResultPopup/ItemList0/Label"));
			Assert.Equal("mission_clear", UnityPlayer.Find("BattleColosseumExtResultPopup").GetComponent<BattleColosseumExtResultPopup>().SprResult.spriteName);
			Assert.Contains(70101, servers.World.Users[0].TrialCleared);
			TestPlayer.Type("BattleColosseumExtResultPopup OnClick");
			for (int i = 0; i < 6; i++)
			{
				PlayerLoop.RunSeconds(1.5f, true);
				UnityPlayer.Tap("ClearPopup OnClick");
			}
			TestPlayer.Type("BtnExit OnClick");
			// Back on the trial colosseum's list: the match cleared, the first clear's reward (its tier) in a box.
			TestPlayer.Until(() => MenuMain.instance != null && MsgBoxManager.Instance.MsgBoxNotice.gameObject.activeSelf, 30f);
			TestPlayer.Type("MsgBoxNotice OnClickYesBtn");
			Assert.Equal(gold + 100 + 100, servers.World.Users[0].Account.iGold);
			TestPlayer.Until(() => UnityPlayer.Find("00") != null && UnityPlayer.Find("00").GetComponent<ColoExtMatchListItem>().m_Complete.activeSelf);

			// The second match wants fire cards only: the team preview's start shows the game's box.
			TestPlayer.Type("01 OnClick");
			TestPlayer.Type("BattleGoBtnObject OnClick");
			TestPlayer.Type("Friend0 OnClick");
			TestPlayer.Type("SprStart OnClick");
			TestPlayer.Until(() => MsgBoxManager.Instance.MsgBoxYN.gameObject.activeSelf);
			Assert.Equal(SingletonBehaviour<DBManager>.Instance.GetText("ui_trial_colosseum_limit_popup_11"), MsgBoxManager.Instance.MsgBoxYN.m_DescLabel.text);
			TestPlayer.Type("MsgBoxYN OnClickCloseBtn");
			Assert.Null(BattleSceneManager.Instance);
			Assert.True(PlayerLoop.LoggedExceptions.Count == 0, string.Join("\n", PlayerLoop.LoggedExceptions));
		}
	}

	[Fact]
	public void TrialWinBetweenRoundsCountsInItsLastRound()
	{
		TestGame.Reset();
		SingletonBehaviour<DBManager>.Instance.AllLoadResourceXml();
		BattlePlayManager play = PlayerLoop.CreateSceneObject<BattlePlayManager>("BattlePlayManager");
		// A win in round 4 of a "win between rounds 2 and 4" condition (5 ticks a round).
		play.IncRoundTick = 5;
		play.m_nRoundTick = 4 * 5;
		play.StageResult = eSTAGERESULT.WIN;
		BETWEEN_WIN between = new BETWEEN_WIN { condition_value1 = 2, condition_value2 = 4 };

		Assert.True(between.IsSuccess());
		Assert.False(between.IsNowFailCondition());
		Assert.False(between.IsFail());
		Assert.Equal(SingletonBehaviour<DBManager>.Instance.GetText("ui_trial_colosseum_ingame_possible"), between.GetState());
	}

	/// <summary>A post on a match's board by another account (as its client sends it): its words and, with a
	/// team, the team's eleven cards (its ace first).</summary>
	static void Post(TestClient writer, int matchId, string words, bool team)
	{
		CS_Match_BBS_Add add = new CS_Match_BBS_Add { match_id = matchId, team_ace_index = (byte)(team ? 1 : 0) };
		byte[] bytes = System.Text.Encoding.UTF8.GetBytes(words);
		Array.Copy(bytes, add.message, bytes.Length);
		for (int i = 0; team && i < add.info.Length; i++)
			add.info[i] = new Card_Preview_Info { id = 1001 + i % 10, level = 10 };
		writer.Send(add);
		Assert.Equal(0, writer.Receive<SC_Match_BBS_Add>().result);
	}

	[Fact]
	public void MatchForumListsRecommendsAddsDeletesAndShowsAPostsTeam()
	{
		using (LoopbackServers servers = TestPlayer.StartToMain(Level10()))
		using (TestClient writer = new TestClient("forum-writer"))
		{
			// Another account wrote on the daily special match's board: a post with its team, then one without.
			Post(writer, 40101, "Auto play wins this one.", true);
			Post(writer, 40101, "Take a helper of a high level.", false);

			// The board, from the match's info: both posts (the newest first; the two written in the same second).
			ToBattlePage();
			TestPlayer.Type("ContentButton_1 OnClick");
			TestPlayer.Until(() => UnityPlayer.Find("SpecialChapterItem(Clone)#3") != null);
			SpecialChapter(301).SendMessage("OnClick");
			TestPlayer.Type("MatchItem_0 OnClick");
			TestPlayer.Type("MatchForumBtnObject OnClick");
			TestPlayer.Until(() => UnityPlayer.Find("03") != null);
			string[] shown = { Text("01/m_DescLabel"), Text("02/m_DescLabel") };
			Assert.Equal(new[] { "Auto play wins this one.", "Take a helper of a high level." }, shown.OrderBy(t => t).ToArray());

			// The post with the team recommended (its row's button): the game's box, then the post on top as the best;
			// a second time the game's box refuses it.
			TestPlayer.Type("m_ReccomendBtn#" + (Array.IndexOf(shown, "Auto play wins this one.") + 1) + " OnClick");
			TestPlayer.Until(() => MsgBoxManager.Instance.MsgBoxNotice.gameObject.activeSelf);
			Assert.Equal(SingletonBehaviour<DBManager>.Instance.GetText("ui_forum_popup_recommend"), MsgBoxManager.Instance.MsgBoxNotice.m_DescLabel.text);
			TestPlayer.Type("MsgBoxNotice OnClickYesBtn");
			TestPlayer.Until(() => UnityPlayer.Find("04") != null);
			Assert.Equal("Auto play wins this one.", Text("01/m_DescLabel"));
			Assert.Equal(eBBSDataType.BEST, UnityPlayer.Find("01").GetComponent<MatchForumListItem>().BBSData.DataType);
			TestPlayer.Type("m_ReccomendBtn#1 OnClick");
			TestPlayer.Until(() => MsgBoxManager.Instance.MsgBoxNotice.gameObject.activeSelf);
			Assert.Equal(SingletonBehaviour<DBManager>.Instance.GetText("ui_forum_popup_overlap"), MsgBoxManager.Instance.MsgBoxNotice.m_DescLabel.text);
			TestPlayer.Type("MsgBoxNotice OnClickYesBtn");
			Assert.Equal(1, servers.World.MatchPosts.Single(p => p.Record.recomm > 0).Record.recomm);

			// The player's own post, then deleted (its delete button is on its own post only).
			TestPlayer.Type("m_Write OnSelect true");
			TestPlayer.Type("m_Write OnInput Won it at level 10.");
			TestPlayer.Type("BtnWrite OnClick");
			TestPlayer.Until(() => MsgBoxManager.Instance.MsgBoxNotice.gameObject.activeSelf);
			Assert.Equal(SingletonBehaviour<DBManager>.Instance.GetText("ui_forum_popup_complete"), MsgBoxManager.Instance.MsgBoxNotice.m_DescLabel.text);
			TestPlayer.Type("MsgBoxNotice OnClickYesBtn");
			TestPlayer.Until(() => UnityPlayer.Find("m_DelBtnObj") != null);
			Assert.Equal(3, servers.World.MatchPosts.Count);
			TestPlayer.Type("m_DelBtnObj OnClick");
			TestPlayer.Type("MsgBoxYN OnClickYesBtn");
			TestPlayer.Until(() => servers.World.MatchPosts.Count == 2 && UnityPlayer.Find("m_DelBtnObj") == null);

			// The best post's team (the row on top): its eleven cards, its ace among them.
			TestPlayer.Type("m_Attached#1 OnClick");
			TestPlayer.Until(() => UnityPlayer.Find("m_DeckView") != null);
			Assert.Equal(11, UnityPlayer.Find("m_DeckView").GetComponentsInChildren<MenuCardThumb>().Length);
			Assert.Equal("Auto play wins this one.", Text("m_TopMatchForumItem/m_DescLabel"));
			// A tap on its back closes it, over the board still open.
			TestPlayer.Type("m_ParentBack OnClick");
			Assert.Null(UnityPlayer.Find("m_DeckView"));
			Assert.NotNull(UnityPlayer.Find("MatchForumPanelPopup"));
			Assert.True(PlayerLoop.LoggedExceptions.Count == 0, string.Join("\n", PlayerLoop.LoggedExceptions));
		}
	}
}
