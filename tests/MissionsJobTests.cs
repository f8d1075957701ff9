// Missions, rewards, events, tutorials, options and the game guide: each job from the main
// page as README "Jobs" types it, the servers' stand-in answering from the account.
using System.Linq;
using UnityEngine;
using Xunit;

public class MissionsJobTests
{
	static bool Shown(string name) { return UnityPlayer.Find(name) != null; }

	// The sponsor screen's parts: its mission rows' texts (in the list's order), its logos' names.
	static SponsorMissionUI Sponsors() { return MenuMain.instance.SponsorMissionObjectUI; }

	static string[] Rows() { return Sponsors().m_MissionPopup.GetComponentsInChildren<CMissionListItem>().Select(r => r.m_DescLabel.text).ToArray(); }

	static string Logo(int i) { return Sponsors().m_MissionPopup.GetComponent<SponsorMissionPopup>().m_LogoList[i].m_NameLabel.text; }

	// The game's notice box's text, and the reward box's first reward (its kind's child and value).
	static string Notice() { return MsgBoxManager.Instance.MsgBoxNotice.m_DescLabel.text; }

	static string Reward()
	{
		Transform content = MsgBoxManager.Instance.MsgBoxReward.m_RewardListItems[0].m_ContentObj.transform;
		Transform shown = Enumerable.Range(0, content.childCount).Select(i => content.GetChild(i)).Single(c => c.gameObject.activeSelf);
		return shown.name + " " + shown.GetComponentInChildren<UILabel>().text;
	}

	[Fact]
	public void SponsorAndChainMissions()
	{
		using (TestPlayer.StartToMain())
		{
			PlayerLoop.LoggedExceptions.Clear();
			long gold = SingletonBehaviour<PlayerAssetManager>.Instance.Gold;

			// The daily sponsor's missions: the login's calendar gold (100) cleared the two gold missions.
			TestPlayer.Type("MenuMain SponsorBtnClick");
			TestPlayer.Until(() => Shown("ItemPrefab(Clone)#4"));
			Assert.Equal("Daily sponsor Ardent", Logo(0));
			Assert.Equal(new[] { "Earn 100 gold", "Earn 50 gold", "Goals to score: 1", "Matches to win: 1" }, Rows());
			Assert.Equal("100/100", Sponsors().m_MissionPopup.GetComponentInChildren<CMissionListItem>().m_ValueLabel.text);

			// One reward, then the rest at once.
			TestPlayer.Type("ItemPrefab(Clone)#1 OnClick");
			TestPlayer.Until(() => Shown("MsgBoxReward"));
			Assert.Equal("GOLD *100", Reward());
			TestPlayer.Type("MsgBoxReward OnClickConfirmBtn");
			TestPlayer.Type("m_MissionPopup AllReceiveBtnClick");
			TestPlayer.Until(() => Shown("MsgBoxReward"));
			Assert.Equal("CASH *5", Reward());
			TestPlayer.Type("MsgBoxReward OnClickConfirmBtn");
			Assert.Equal(gold + 100, SingletonBehaviour<PlayerAssetManager>.Instance.Gold);

			// A season sponsor: the daily one is refused with the game's box, another taken.
			TestPlayer.Type("m_MissionPopup ChangeBtnClick");
			TestPlayer.Type("Sponsor0 SponsorListItemClick");
			Assert.Equal("Sponsor Borealis", Sponsors().m_SponsorItemList[1].transform.Find("Normal/LabelName").GetComponent<UILabel>().text);
			TestPlayer.Type("m_SponsorMissionUI OnClickChangeBtn");
			TestPlayer.Until(() => Shown("MsgBoxNotice"));
			Assert.Equal("That sponsor is already yours", Notice());
			TestPlayer.Type("MsgBoxNotice OnClickYesBtn");
			TestPlayer.Type("Sponsor1 SponsorListItemClick");
			TestPlayer.Type("m_SponsorMissionUI OnClickChangeBtn");
			TestPlayer.Until(() => !Shown("m_ChangePopup"));
			Assert.Equal("Sponsor Borealis", Logo(1));
			TestPlayer.Type("LogoSeason OnClick");
			TestPlayer.Until(() => Rows().FirstOrDefault() == "Goals to score: 3");

			// The chain missions: the cleared one's reward, and the one it opens.
			TestPlayer.Type("LogoChallenge OnClick");
			TestPlayer.Until(() => Rows().FirstOrDefault() == "Earn gold");
			TestPlayer.Type("ItemPrefab(Clone)#1 OnClick");
			TestPlayer.Until(() => Shown("MsgBoxReward"));
			Assert.Equal("GOLD *100", Reward());
			TestPlayer.Until(() => Rows().Contains("Score three goals"));
			Assert.Empty(PlayerLoop.LoggedExceptions);
		}
	}

	[Fact]
	public void OptionsAndGameGuide()
	{
		using (Servers.LoopbackServers servers = TestPlayer.StartToMain())
		{
			PlayerLoop.LoggedExceptions.Clear();

			// The guide's pages: a category from its menu, the next and back, the page's info; closed, it opens
			// again on its menu.
			TestPlayer.Type("MenuMain GameGuideBtnClick");
			TestPlayer.Type("10001 OnClick");
			GameGuidePopup guide = UnityPlayer.Find("m_GameGuidePopup").GetComponent<GameGuidePopup>();
			Assert.Equal(new[] { "Matches", "Cards" }, guide.ParentGuideBtns.GetComponentsInChildren<GG_CATEGORYBTN>().Select(b => b.m_Label.text));
			TestPlayer.Type("m_GameGuidePopup NextPageBtnClick");
			Assert.Equal("Enchant cards with others to raise their level.", guide.ParentGuideObjects.GetComponentInChildren<GG_TEXT>().m_Label.text);
			TestPlayer.Type("m_GameGuidePopup PrevPageBtnClick");
			TestPlayer.Type("GG_INFO(Clone) OnClick");
			Assert.Equal("A match lasts two halves; the side with more goals wins.", guide.ParentGuideInfoObjects.GetComponentInChildren<GG_TEXT>().m_Label.text);
			TestPlayer.Type("m_GameGuidePopup CloseBtnClick");
			Assert.False(Shown("m_GameGuidePopup"));
			TestPlayer.Type("MenuMain GameGuideBtnClick");
			Assert.True(Shown("10001"));

			// The switches, kept for the next start; the trailer.
			TestPlayer.Type("MenuMain OptionBtnClick");
			foreach (string line in new[] { "ItemList0 OffClickItem", "ItemList1 OffClickItem", "ItemList3 OnClickItem", "ItemList4 OffClickItem", "m_OptionInfoPopup OnClickPlayMovieBtn" })
				TestPlayer.Type(line);
			Assert.Equal(new[] { "off", "off", "on", "off" }, new[] { "OptionBgm", "OptionEff", "OptionPush", "OptionVibration" }.Select(k => PlayerPrefs.GetString(k)));

			// Another server, then English: each needs the game's restart notice, and starts again at the login.
			TestPlayer.Type("ServerCheck#2 OnClick");
			Restart();
			Assert.Equal(eServer.live_global, Singleton<OptionManager>.Instance.Server);
			TestPlayer.Type("MenuMain OptionBtnClick");
			Assert.Equal("ボイス", MenuMain.instance.m_OptionInfoPopup.ItemList[2].LabelTitle.text);
			TestPlayer.Type("LangCheck#2 OnClick");
			Restart();
			TestPlayer.Type("MenuMain OptionBtnClick");
			Assert.Equal("Voice", MenuMain.instance.m_OptionInfoPopup.ItemList[2].LabelTitle.text);

			// The guest bound to the sign-in account: the same account logs in with that account's uid.
			Servers.User account = servers.World.Users.Single();
			TestPlayer.Type("m_OptionInfoPopup OnClickShowHubDialog");
			TestPlayer.Until(() => Shown("m_ScreenBtnObj"));
			TestPlayer.Type("LoginManager OnClickScreen");
			TestPlayer.Until(() => MenuMain.instance != null);
			Assert.Equal(DRATADEXHubManager.Instance.UID, account.Id);
			Assert.Single(servers.World.Users);
			TestPlayer.Type("MenuMain OptionBtnClick");
			Assert.False(Shown("m_GuestBind"));

			// Logout, back to the login's buttons.
			TestPlayer.Type("m_OptionInfoPopup LogoutBtnClick");
			TestPlayer.Until(() => Shown("m_LoginBtns"));

			// A new guest on this device bound to the same sign-in account, which holds the first account
			// already: the game's box to pick the data the account keeps; its own kept.
			TestPlayer.Type("LoginManager OnClickGuest");
			TestPlayer.Type("m_hubBtnBox OnClick1stBtn");
			TestPlayer.Until(() => servers.World.Users.Count == 2 && LoginManager.Instance != null && LoginManager.Instance.IsMercuryClosed);
			TestPlayer.Type("LoginManager OnClickScreen");
			TestPlayer.Until(() => MenuMain.instance != null);
			TestPlayer.Type("MenuMain OptionBtnClick");
			TestPlayer.Type("m_OptionInfoPopup OnClickShowHubDialog");
			TestPlayer.Until(() => Shown("MsgBox2Btn_hub"));
			Assert.EndsWith(SingletonBehaviour<DBManager>.Instance.GetText("ui_hub_select_existing"), MsgBoxManager.Instance.MsgBox2Btn_hub.m_2ndBtnLabel.text);
			TestPlayer.Type("MsgBox2Btn_hub OnClick2ndBtn");
			NetworkManager net = SingletonBehaviour<NetworkManager>.Instance;
			TestPlayer.Until(() => UnityPlayer.Find("LoginManager") != null && net.IsFormalLogined && net.GetWaitResponseMsgListCount() == 0);
			TestPlayer.Type("LoginManager OnClickScreen");
			TestPlayer.Until(() => MenuMain.instance != null);
			Assert.Equal(account.Id, DRATADEXHubManager.Instance.UID);
			Assert.Equal(account.Account.iUserHandle, SingletonBehaviour<PlayerAssetManager>.Instance.AssetInfo.UserHandle);
			Assert.Empty(PlayerLoop.LoggedExceptions);
		}
	}

	// Closing the options after a change: the notice, then the login scene and the main page again.
	static void Restart()
	{
		TestPlayer.Type("m_OptionInfoPopup OnClickCloseBtn");
		TestPlayer.Until(() => Shown("MsgBoxNotice"));
		Assert.Equal(MsgBoxManager.Instance.MsgBoxNotice.m_DescLabel.text, SingletonBehaviour<DBManager>.Instance.GetText("option_setup_restart"));
		TestPlayer.Type("MsgBoxNotice OnClickYesBtn");
		TestPlayer.Until(() => UnityPlayer.Find("LoginManager") != null && SingletonBehaviour<NetworkManager>.Instance.IsFormalLogined);
		TestPlayer.Type("LoginManager OnClickScreen");
		TestPlayer.Until(() => MenuMain.instance != null);
		PlayerLoop.RunSeconds(1f, true);
	}

	[Fact]
	public void DailyReturnNewUserAndRankRewardsBuffsAndNotices()
	{
		using (Servers.LoopbackServers servers = TestPlayer.StartToMain(new Servers.Settings { DataDir = TestPlayer.Data, NickName = "Tester", Notice = "Welcome to the new season\\.Double gold all week" }))
		{
			PlayerLoop.LoggedExceptions.Clear();

			// The first day: the calendar's first day (100 gold), the welcome gift (an EXP boost for a day, crystals, gold, GP)
			// and rank 1's reward (a gold boost for two), each buff with its time; the servers' notices.
			CloseOffer();
			TestPlayer.Until(() => Shown("m_DailyEventPopup"));
			Assert.Equal("Day 1 of the calendar: today's reward is yours", MenuMain.instance.m_DailyEventPopup.LabelInfo.text);
			Assert.Equal("100 gold", MenuMain.instance.m_DailyEventPopup.m_ParentList.Find("DailyEventItem0").GetComponent<DailyEventItem>().LabelValue.text);
			MainBuffItem[] buffs = MenuMain.instance.BuffItemListObject.GetComponentsInChildren<MainBuffItem>();
			Assert.StartsWith("23:59:", buffs[0].LabelDay.text);
			Assert.Equal(new[] { "x2", "Days: 1" }, new[] { buffs[0].LabelDouble.text, buffs[1].LabelDay.text });
			TestPlayer.Until(() => MenuMain.instance.NoticeBubble.m_Label.text == "Welcome to the new season");
			Assert.Equal(new[] { "Welcome to the new season", "Double gold all week" }, SingletonBehaviour<PlayerAssetManager>.Instance.EventBannerNoticeList);
			TestPlayer.Type("m_DailyEventPopup CloseBtnClick");
			Assert.Equal("Gold boost x2", MenuMain.instance.m_RankupRewardNoticePopup.m_NoticeItems[0].m_EtcSubDesc.text);
			TestPlayer.Type("m_RankupRewardNoticePopup CloseBtnClick");
			Assert.Equal("EXP boost", MenuMain.instance.m_NewuserRewardNoticePopup.m_NoticeItems[0].m_EtcSubDesc.text);
			TestPlayer.Type("m_NewuserRewardNoticePopup CloseBtnClick");
			TestPlayer.Type("arBuffItem0 BuffItemClick");
			Assert.Equal(new[] { "EXP x2", "Days: 1" }, new[] { MsgBoxManager.Instance.MsgBoxBuffPopup.LabelDouble.text, MsgBoxManager.Instance.MsgBoxBuffPopup.LabelTopDay.text });
			Assert.Empty(PlayerLoop.LoggedExceptions);

			// Back after two weeks away: the return event's first day (200 gold) instead of the calendar.
			Servers.User account = servers.World.Users.Single();
			account.LastLoginDay = System.DateTime.Today.AddDays(-14);
			long gold = account.Account.iGold;
			Relaunch();
			CloseOffer();
			TestPlayer.Until(() => Shown("m_QuietDailyEventPopup"));
			Assert.Empty(PlayerLoop.LoggedExceptions);
			Assert.Equal("Day 1 back: today's reward is yours", MenuMain.instance.m_QuietDailyEventPopup.LabelBottomInfo.text);
			Assert.Equal("200 gold", MenuMain.instance.m_QuietDailyEventPopup.arQuietDailyEventItems[0].LabelValue.text);
			Assert.False(Shown("m_DailyEventPopup"));
			Assert.Equal(gold + 200, SingletonBehaviour<PlayerAssetManager>.Instance.Gold);
			TestPlayer.Type("m_QuietDailyEventPopup CloseBtnClick");
			Assert.Empty(PlayerLoop.LoggedExceptions);
		}
	}

	[Fact]
	public void OfferwallAndAchievements()
	{
		using (TestPlayer.StartToMain())
		{
			PlayerLoop.LoggedExceptions.Clear();
			System.IO.TextWriter console = System.Console.Out;
			System.IO.StringWriter log = new System.IO.StringWriter();
			System.Console.SetOut(log);
			try
			{
				// The free crystals' offer wall: the plug-in says it is off.
				TestPlayer.Type("MenuMain SponsorBtnClick");
				TestPlayer.Type("m_MissionPopup FreeCrystalBtnClick");
				Assert.Contains("OFFERWALL_DEACTIVATION", log.ToString());

				// A reward's gold takes an achievement (a chain mission) further: its value goes to the game
				// services, where this device isn't signed in.
				TestPlayer.Type("ItemPrefab(Clone)#1 OnClick");
				TestPlayer.Until(() => log.ToString().Contains("achievement 4 at 300 not submitted"));
				Assert.Equal(300, Singleton<SponsorManager>.Instance.GetCMission(4).Value.val);
			}
			finally { System.Console.SetOut(console); }
			Assert.Empty(PlayerLoop.LoggedExceptions);
		}
	}

	[Fact]
	public void TeamChoiceStartWithNoTeamPickedSendsNothing()
	{
		using (Servers.LoopbackServers servers = TestPlayer.StartToMain(new Servers.Settings { DataDir = TestPlayer.Data, NickName = "Tester", TutorialStep = 1 }))
		{
			Servers.User account = servers.World.Users.Single();

			// A start tapped before a team is picked: no team is sent and the tutorial stays; then a team and its start.
			TestPlayer.Type("STEP_CHARACTER_SEL(Clone) LeftSelectBtnClick");
			PlayerLoop.RunSeconds(2f, true);
			Assert.True(SingletonBehaviour<TutorialManager>.Instance.IsProgressTutorial(eTutorialType.NORMAL));
			TestPlayer.Type("STEP_CHARACTER_SEL(Clone) MainLeftBtnClick");
			TestPlayer.Type("STEP_CHARACTER_SEL(Clone) LeftSelectBtnClick");
			TestPlayer.Until(() => account.Account.iDefaultCard == (byte)eDEFAULTCARD.MAN && account.Account.iTutorial == 1);
		}
	}

	[Fact]
	public void BeginnerTutorialFromTheCharacterChoiceToItsEnd()
	{
		using (Servers.LoopbackServers servers = TestPlayer.StartToMain(new Servers.Settings { DataDir = TestPlayer.Data, NickName = "Tester", TutorialStep = 1 }))
		{
			PlayerLoop.LoggedExceptions.Clear();
			Servers.User account = servers.World.Users.Single();

			// The character choice: the first team's lead, then its start button.
			Assert.Equal("Pick the team you start with", UnityPlayer.Find("TP_CharacterSelect").transform.Find("LabelName").GetComponent<UILabel>().text);
			TestPlayer.Type("STEP_CHARACTER_SEL(Clone) MainLeftBtnClick");
			TestPlayer.Type("STEP_CHARACTER_SEL(Clone) LeftSelectBtnClick");
			TestPlayer.Until(() => Shown("StoryEventTitle(Clone)"));
			TestPlayer.Until(() => account.Account.iDefaultCard == (byte)eDEFAULTCARD.MAN && account.Account.iTutorial == 1);

			// The story before the first match, then the match asked for (the step saved).
			Assert.Equal("Kick-off", UnityPlayer.Find("StoryEventTitle(Clone)").GetComponent<SP_Title>().LabelMainTitle.text);
			TestPlayer.Until(() => Shown("StoryEventCaption(Clone)"));
			while (Shown("StoryEventCaption(Clone)"))
				TestPlayer.Type("StoryEventCaption(Clone) CaptionClick");
			TestPlayer.Until(() => account.Account.iTutorial == (int)eTutorialStep.STEP_EVENTMATCH1);

			// The event match (the account holds it while the tutorial runs): the Battle scene, its steps
			// tapped through to the kick-off, which the tutorial gives the player: its pass command.
			TutorialManager tutorial = SingletonBehaviour<TutorialManager>.Instance;
			TestPlayer.Until(() => BattleSceneManager.Instance != null && tutorial.IsNormalState(eTutorialStep.STEP_EVENTMATCH1_1), 30f);
			Assert.Equal(TutorialManager.st_nEventMatchId, account.PlayingMatch);
			while (tutorial.m_NormalCurrentStep < (int)eTutorialStep.STEP_EVENTMATCH3_1)
				TestPlayer.Type("TP_TouchScreen ScreenTouch");
			Assert.True(BattlePlayManager.Instance.KickOffWin);
			Command("KickOffPassCommandClick", eTutorialStep.STEP_EVENTMATCH4);

			// The next card's turn shows the step; then its skill: the command, the skill's box, its use.
			TestPlayer.Type("TP_TouchScreen ScreenTouch");
			Command("SkillCommandClick", eTutorialStep.STEP_EVENTMATCH4_2);
			TestPlayer.Type("BtnUse OnClick");
			TestPlayer.Until(() => tutorial.IsNormalState(eTutorialStep.STEP_EVENTMATCH5));
			Assert.Empty(PlayerLoop.LoggedExceptions);

			// The keeper's step waits (README); the match goes on, the first command offered each time, to its
			// end, and back on the main page the tutorial goes on past the match's steps (STEP_EVENTMATCH7: the
			// next match, 10101, is open) to the story after it.
			Assert.True(PlayerLoop.RunUntil(() =>
			{
				int first = Enumerable.Range(1, 6).TakeWhile(n => Shown("BattleCommandBtn#" + n))
					.FirstOrDefault(n => UnityPlayer.Find("BattleCommandBtn#" + n).transform.Find("Enable").gameObject.activeSelf);
				if (first != 0)
					UnityPlayer.Tap("BattleCommandBtn#" + first + " OnClick");
				else if (Shown("BtnUse"))
					UnityPlayer.Tap("BtnUse OnClick");
				return PlayerLoop.LoggedExceptions.Count > 0 || Shown("BattleResultPopup");
			}, 30 * 60 * 30), "the battle didn't end");
			Assert.Empty(PlayerLoop.LoggedExceptions);
			MatchesJobTests.ThroughTheResults();
			PlayerLoop.RunSeconds(2f, true);
			Assert.True(tutorial.IsNormalState(eTutorialStep.STEP_STORYEVENT_10101));
			Assert.Empty(PlayerLoop.LoggedExceptions);

			// Logged in again, the step the match saved (the keeper's) resumes as back from the match: the story
			// after it, "The league", its lines tapped through. The team has its midfielders and match 10101 is open,
			// so the formation's and the match's steps pass by (STEP_FORMAION1, STEP_MATCH1) to the enchant's.
			Assert.Equal((int)eTutorialStep.STEP_EVENTMATCH5, account.Account.iTutorial);
			Relaunch();
			tutorial = SingletonBehaviour<TutorialManager>.Instance;
			TestPlayer.Until(() => Shown("StoryEventCaption(Clone)"));
			Assert.Equal("The league", UnityPlayer.Find("StoryEventTitle(Clone)").GetComponent<SP_Title>().LabelMainTitle.text);
			while (Shown("StoryEventCaption(Clone)"))
				TestPlayer.Type("StoryEventCaption(Clone) CaptionClick");
			Touches(eTutorialStep.STEP_ENCHANT4);

			// The enchant's steps: each the player's own move (README "Cards", enchant) or a touch.
			TestPlayer.Type("MenuMain CardManageBtnClick");
			TestPlayer.Type("m_CardManageSubMenu EnchantBtnClick");
			Touches(eTutorialStep.STEP_ENCHANT6);
			TestPlayer.Type("Card9 OnClick");
			Touches(eTutorialStep.STEP_ENCHANT8);
			TestPlayer.Type("m_CardManagePopupUI OnClickMainBtn");
			Touches(eTutorialStep.STEP_ENCHANT10);
			TestPlayer.Type("m_CardListUI OnClickNextBtn");
			TestPlayer.Type("m_CardListUI OnClickNextBtn");
			TestPlayer.Type("Card5 OnClick");
			Touches(eTutorialStep.STEP_ENCHANT12);
			TestPlayer.Type("m_EnchantTap OnClickEnchantBtn");
			Touches(eTutorialStep.STEP_ENCHANT14);
			TestPlayer.Type("CardManagePanel OnClickPrevSceneBtn");

			// The story before the scout, the scout's steps (its screen opened by them) and the end: the tutorial done
			// (saved), the main page's boxes open.
			Touches(eTutorialStep.STEP_STORYEVENT_10102);
			TestPlayer.Until(() => Shown("StoryEventCaption(Clone)"));
			while (Shown("StoryEventCaption(Clone)"))
				TestPlayer.Type("StoryEventCaption(Clone) CaptionClick");
			Touches((eTutorialStep)TutorialManager.c_nCompleteStep);
			TestPlayer.Until(() => account.Account.iTutorial == TutorialManager.c_nCompleteStep && Shown("m_DailyEventPopup"));
			Assert.Empty(PlayerLoop.LoggedExceptions);
		}
	}

	// The tutorial's touches (TP_TouchScreen) until it is at the step, each once the last step's requests are
	// answered, as a player reads the step first (the game drops a save sent while the one before waits).
	static void Touches(eTutorialStep step)
	{
		TutorialManager tutorial = SingletonBehaviour<TutorialManager>.Instance;
		NetworkManager net = SingletonBehaviour<NetworkManager>.Instance;
		System.Collections.IDictionary pinged = (System.Collections.IDictionary)typeof(NetworkManager)
			.GetField("m_WaitPingMsgs", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(net);
		while (!tutorial.IsNormalState(step))
		{
			TestPlayer.Until(() => pinged.Count == 0 && net.GetWaitResponseMsgListCount() == 0);
			TestPlayer.Type("TP_TouchScreen ScreenTouch");
		}
	}

	// The battle's command the tutorial points at (its button, as it shows), until the tutorial is at the step.
	static void Command(string click, eTutorialStep step)
	{
		TutorialManager tutorial = SingletonBehaviour<TutorialManager>.Instance;
		TestPlayer.Until(() =>
		{
			string[] shown = Enumerable.Range(1, 6).Select(n => UnityPlayer.Find("BattleCommandBtn#" + n)).TakeWhile(b => b != null)
				.Select(b => b.GetComponent<UIButtonMessage>().functionName).ToArray();
			if (shown.Contains(click) && !tutorial.IsNormalState(step))
				UnityPlayer.Tap("BattleCommandBtn#" + (System.Array.IndexOf(shown, click) + 1) + " OnClick");
			return tutorial.IsNormalState(step);
		}, 30f);
	}

	[Fact]
	public void ScoutTriggerTutorialTheFirstTimeItsConditionsMeet()
	{
		using (Servers.LoopbackServers servers = TestPlayer.StartToMain())
		{
			ClosePopups();
			Servers.User account = servers.World.Users.Single();
			account.Account.iGold = 15000;
			account.Account.iGP = 20;
			account.Account.iTrigger = 0;

			// An account that hasn't met the trigger tutorials, back on the main page with GP and gold to
			// spare: the scout tutorial, tap by tap, then kept done.
			Relaunch();
			PlayerLoop.LoggedExceptions.Clear();
			TestPlayer.Until(() => Shown("TP_DescLeft"));
			Assert.Equal(SingletonBehaviour<DBManager>.Instance.GetText("tt_desc_scout"), UnityPlayer.Find("TP_DescLeft").GetComponent<TP_DescLeft>().LabelDesc.text);
			for (int i = 0; i < 10 && Shown("TP_TouchScreen"); i++)
				TestPlayer.Type("TP_TouchScreen ScreenTouch");
			TestPlayer.Until(() => account.Account.iTrigger != 0);
			Assert.Equal((int)eTUTORIAL_TRIGGER.SCOUT, account.Account.iTrigger);
			Relaunch();
			Assert.False(Shown("TP_DescLeft"));
			Assert.Empty(PlayerLoop.LoggedExceptions);
		}
	}

	// The main page's offer of the day (the shop's bonus package), closed when it shows first.
	static void CloseOffer()
	{
		PlayerLoop.RunSeconds(1f, true);
		if (Shown("m_MsgBoxBonusPackage"))
			TestPlayer.Type("m_MsgBoxBonusPackage OnClickCloseBtn");
	}

	// The main page's offer and notices closed in turn, as they come.
	static void ClosePopups()
	{
		string[] popups = { "m_DailyEventPopup", "m_RankupRewardNoticePopup", "m_NewuserRewardNoticePopup" };
		CloseOffer();
		for (int i = 0; i < 6; i++)
		{
			PlayerLoop.RunSeconds(1f, true);
			string shown = popups.FirstOrDefault(Shown);
			if (shown != null)
				UnityPlayer.Tap(shown + " CloseBtnClick");
		}
	}

	// The player starts the game again on the same device: the patch scene, the login's guest button.
	internal static void Relaunch()
	{
		TestGame.Reset();
		PlayerLoop.SceneLoader = UnityPlayer.LoadScene;
		Application.LoadLevel("patch");
		TestPlayer.Type("LoginManager OnClickGuest", 60f);
		NetworkManager net = SingletonBehaviour<NetworkManager>.Instance;
		TestPlayer.Until(() => net.IsFormalLogined && net.GetWaitResponseMsgListCount() == 0);
		TestPlayer.Type("LoginManager OnClickScreen");
		TestPlayer.Until(() => MenuMain.instance != null);
		PlayerLoop.RunSeconds(2f, true);
	}
}
