// The jobs of the forum, the profile and the club, from the README's start: the lines
// README "Jobs" gives under "Forum, profile, club", with a second account (TestClient) on the same
// servers' stand-in where a job meets another player.
using System.Linq;
using UnityEngine;
using Xunit;

public class ClubJobTests
{
	static string Label(string name)
	{
		return UnityPlayer.Find(name).GetComponent<UILabel>().text;
	}

	/// <summary>The text of the game's notice box (MsgBoxManager.MsgBoxNotice).</summary>
	static string Notice()
	{
		return UnityPlayer.Find("MsgBoxNotice").transform.Find("m_DescLabel").GetComponent<UILabel>().text;
	}

	static string Text(string id)
	{
		return SingletonBehaviour<DBManager>.Instance.GetText(id);
	}

	static void NoException()
	{
		Assert.Empty(PlayerLoop.LoggedExceptions);
	}

	/// <summary>The main store's function page, from the top bar (once its first page is there).</summary>
	static void OpenFunctionPage()
	{
		TestPlayer.Type("MainTopUserInfo DimensionStoneBtnClick");
		TestPlayer.Until(() => UnityPlayer.Find("VipStoreItems") != null);
		TestPlayer.Type("m_FunctionRadioBtn OnClick");
		TestPlayer.Until(() => UnityPlayer.Find("FunctionListItems") != null);
	}

	/// <summary>A rename row of the function page once it shows the name and the cooldown's time left.</summary>
	static bool RenamedRow(string row, string name)
	{
		GameObject shown = UnityPlayer.Find(row);
		FunctionListItem_ChangeName item = shown != null ? shown.GetComponent<FunctionListItem_ChangeName>() : null;
		return item != null && item.m_NameLabel.text == name && item.m_RemainTimeObj.activeSelf;
	}

	/// <summary>A name typed in the rename box, confirmed and sent (its steps 1 and 2).</summary>
	static void Rename(string name)
	{
		Typed("m_Input", name);
		TestPlayer.Type("MsgBoxChangeName OnClickYesBtn");
		TestPlayer.Type("MsgBoxChangeName OnClickYesBtn");
	}

	[Fact]
	public void ForumPostsOfTwoAccountsAndTheAccountsProfile()
	{
		using (TestPlayer.StartToMain())
		using (TestClient other = new TestClient("second-guest"))
		{
			PlayerLoop.LoggedExceptions.Clear();
			// The friend box's character's forum: the other account's post, then one's own.
			CS_BBS_Add theirs = new CS_BBS_Add { player_id = SingletonBehaviour<DBManager>.Instance.GetDrawList(1).Draw_Friend_Main };
			CNetConverter.ByteCopy("Fast on the wing", theirs.message);
			other.Send(theirs);
			Assert.Equal(0, other.Receive<SC_BBS_Add>().result);
			TestPlayer.Type("MenuMain GachaBtnClick");
			TestPlayer.Type("m_FriendTab OnClickCharForumBtn");
			TestPlayer.Until(() => Row("m_DescLabel", "Fast on the wing") != null);
			Typed("m_Write", "A great striker");
			TestPlayer.Type("CharForumPopup OnClickWriteBtn");
			NoticeIs("ui_forum_popup_complete");
			TestPlayer.Until(() => Row("m_DescLabel", "A great striker") != null);
			// A banned word: the game's own box, nothing sent.
			Typed("m_Write", "badword");
			TestPlayer.Type("CharForumPopup OnClickWriteBtn");
			NoticeIs("ui_forum_popup_impossible");

			// A recommendation puts the other's post on top as the best; a second one is refused.
			TestPlayer.Type(Row("m_DescLabel", "Fast on the wing") + " OnClickReccomendBtn");
			NoticeIs("ui_forum_popup_recommend");
			TestPlayer.Until(() => Row("m_DescLabel", "Fast on the wing") == "01" && Label("m_ReccLabel#1") == "1");
			TestPlayer.Type("01 OnClickReccomendBtn");
			NoticeIs("ui_forum_popup_overlap");
			// One's own post goes.
			TestPlayer.Type(Row("m_DescLabel", "A great striker") + " OnClickDelBtn");
			TestPlayer.Type("MsgBoxYN OnClickYesBtn");
			TestPlayer.Until(() => Row("m_DescLabel", "A great striker") == null && Row("m_DescLabel", "Fast on the wing") != null);
			TestPlayer.Type("CharForumPopup AppBackButtonClick");
			TestPlayer.Type("m_GachaScenePanel OnClickPrevSceneBtn");
			TestPlayer.Until(() => UnityPlayer.Find("SubScene_Gacha") == null);

			TestPlayer.Type("MenuMain ProfileBtnClick");
			TestPlayer.Until(() => UnityPlayer.Find("SubScene_Profile") != null);
			Assert.Equal("Tester", Label("m_PlayerNameLabel"));
			Assert.Equal("Rank 1", Label("m_RankLabel"));
			// The cards the account holds, the managers apart.
			int players = Singleton<Inventory>.Instance.GetCardListSortedByDeployPriority().Count;
			Assert.Equal(players.ToString(), Label("LabelValue#6"));
			Assert.Equal((Singleton<Inventory>.Instance.Cards.Count - players).ToString(), Label("LabelValue#7"));

			TestPlayer.Type("m_ProfileInfoPopup EditMemoBtnClick");
			TestPlayer.Type("m_Input OnSelect true");
			TestPlayer.Type("m_Input OnInput Hello from the first\\n");
			TestPlayer.Type("MsgBoxWriteMemo OnClick1stBtn");
			TestPlayer.Until(() => Label("LabelMemo") == "Hello from the first");
			// A banned word: the game's own box, nothing sent.
			TestPlayer.Type("m_ProfileInfoPopup EditMemoBtnClick");
			TestPlayer.Type("m_Input OnSelect true");
			TestPlayer.Type("m_Input OnInput  badword\\n");
			TestPlayer.Type("MsgBoxWriteMemo OnClick1stBtn");
			Assert.Equal(Text("ui_mail_send_fail_filtering"), Notice());
			TestPlayer.Type("MsgBoxNotice OnClickYesBtn");

			// Opened anew, the memo comes back from the stand-in.
			TestPlayer.Type("m_ProfileInfoPopup CloseBtnClick");
			TestPlayer.Until(() => UnityPlayer.Find("SubScene_Profile") == null);
			TestPlayer.Type("MenuMain ProfileBtnClick");
			TestPlayer.Until(() => UnityPlayer.Find("SubScene_Profile") != null);
			Assert.Equal("Hello from the first", Label("LabelMemo"));
			NoException();
		}
	}
	/// <summary>The row (a list item named 01, 02 ...) whose label of that name shows the text.</summary>
	static string Row(string label, string text)
	{
		for (int i = 1; i < 30; i++)
		{
			GameObject row = UnityPlayer.Find(i.ToString("d2"));
			Transform shown = row != null ? row.transform.Find(label) : null;
			if (shown != null && shown.GetComponent<UILabel>().text == text)
				return row.name;
		}
		return null;
	}

	static void Typed(string input, string text)
	{
		TestPlayer.Type(input + " OnSelect true");
		TestPlayer.Type(input + " OnInput " + text);
	}

	/// <summary>Runs the game until every request sent has its reply (a list's reloads don't cross the next tap's).</summary>
	static void Settle()
	{
		TestPlayer.Until(() => SingletonBehaviour<NetworkManager>.Instance.GetWaitResponseMsgListCount() == 0);
		PlayerLoop.Run(5);
	}

	/// <summary>The text of the club's own box (m_ClubMsg), when it is shown.</summary>
	static string ClubMsgDesc()
	{
		GameObject box = UnityPlayer.Find("m_ClubMsg");
		return box != null ? box.transform.Find("m_DescLabel").GetComponent<UILabel>().text : null;
	}

	static void NoticeIs(string id)
	{
		TestPlayer.Until(() => UnityPlayer.Find("MsgBoxNotice") != null);
		Assert.Equal(Text(id), Notice());
		TestPlayer.Type("MsgBoxNotice OnClickYesBtn");
	}

	[Fact]
	public void NicknameAndClubNameAreChangedFromTheStoresFunctionPage()
	{
		using (TestPlayer.StartToMain(new Servers.Settings { DataDir = TestPlayer.Data, NickName = "Tester", Crystals = 2500 }))
		using (TestClient other = new TestClient("second-guest"))
		{
			PlayerLoop.LoggedExceptions.Clear();
			CS_Club_Create lions = new CS_Club_Create { join_type = 0 };
			CNetConverter.ByteCopy("RedLions", lions.name);
			other.Send(lions);
			Assert.Equal(0, other.Receive<SC_Club_Create>().result);

			// The nickname: none (the game's box), the other account's (refused, asked again), then a new one for
			// its crystals, shown on the top bar and to the other account; the row's week of cooldown starts.
			OpenFunctionPage();
			MsgBoxYN_ChangeName box = MsgBoxManager.Instance.MsgBoxChangeName;
			long cash = PlayerAssetManager.Instance.Cash;
			TestPlayer.Type("NickName OnClickBuyBtn");
			TestPlayer.Type("MsgBoxChangeName OnClickYesBtn");
			TestPlayer.Type("MsgBoxChangeName OnClickYesBtn");
			NoticeIs("ui_nickname_error1");
			Rename("Tester2");
			NoticeIs("ui_cashshop_change_nickname_error1");
			Assert.Equal(1, box.CurStep);
			Rename("Striker9");
			NoticeIs("Your name was changed.");
			Assert.Equal(cash - MsgBoxYN_ChangeName.NickNameChangeCost, PlayerAssetManager.Instance.Cash);
			Assert.Equal("[" + string.Format(Text("ui_friend_rank"), 1) + "]Striker9", MenuMain.instance.MainTopUserInfo.GetComponent<TopUserInfo>().LabelName.text);
			TestPlayer.Until(() => RenamedRow("NickName", "Striker9"));
			other.Send(new CS_Profile { order_sid = other.Handle, target_sid = PlayerAssetManager.Instance.AssetInfo.UserHandle });
			Assert.Equal("Striker9", Util.GetStringTrimNull(other.Receive<SC_Profile>().info.accountinfo.nickname));

			// The club's name: without a club the box offers to make one; made, its name is changed: the other's
			// club's (refused, asked again), symbols only (the game's box), then a new one.
			TestPlayer.Type("ClubName OnClickVirtualBuyBtn");
			Assert.Equal(3, box.CurStep);
			TestPlayer.Type("MsgBoxChangeName OnClickClubCreateBtn");
			TestPlayer.Until(() => UnityPlayer.Find("m_MyClubCntsObj") != null);
			TestPlayer.Type("m_ClubMainPanel OnClickCreateClub");
			TestPlayer.Type("Mark1 OnClickSelectable");
			TestPlayer.Type("ClubCreate_EmblemMark OnClickNext");
			TestPlayer.Type("ClubCreate_EmblemFlag OnClickNext");
			Typed("m_ClubName#1", "BlueStars\\n");
			Typed("m_ClubIntro", "We play every day\\n");
			TestPlayer.Type("ClubCreate_Name OnClickNext");
			TestPlayer.Type("ClubCreate_Name OnClickYesBtn");
			TestPlayer.Type("ClubCreate_Complete OnClickNext");
			ClubManager clubs = Singleton<ClubManager>.Instance;
			TestPlayer.Until(() => clubs.IsMyClubExist && UnityPlayer.Find("MyInClub") != null);
			OpenFunctionPage();
			cash = PlayerAssetManager.Instance.Cash;
			TestPlayer.Type("ClubName OnClickBuyBtn");
			TestPlayer.Type("MsgBoxChangeName OnClickYesBtn");
			Rename("RedLions");
			NoticeIs("ui_club_join_search_fail_overlap");
			Assert.Equal(1, box.CurStep);
			Typed("m_Input", "**");
			TestPlayer.Type("MsgBoxChangeName OnClickYesBtn");
			NoticeIs("ui_cashshop_change_clubname_error1");
			Rename("GoldTeam");
			NoticeIs("ui_cashshop_change_clubname_info7");
			Assert.Equal("GoldTeam", clubs.GetClubName());
			Assert.Equal(cash - MsgBoxYN_ChangeName.ClubNameChangeCost, PlayerAssetManager.Instance.Cash);
			TestPlayer.Until(() => RenamedRow("ClubName", "GoldTeam"));

			// Started again on the device: the login names the account's club, so the row still shows it.
			MissionsJobTests.Relaunch();
			OpenFunctionPage();
			TestPlayer.Until(() => RenamedRow("ClubName", "GoldTeam"));
			NoException();
		}
	}

	[Fact]
	public void ClubIsRunWithAnotherAccountFromCreationToDisbanding()
	{
		using (TestPlayer.StartToMain())
		using (TestClient other = new TestClient("second-guest"))
		{
			PlayerLoop.LoggedExceptions.Clear();
			// The other account's club is in the recommended list and found by name; a name no club has shows the game's box.
			CS_Club_Create lions = new CS_Club_Create { join_type = 0 };
			CNetConverter.ByteCopy("RedLions", lions.name);
			other.Send(lions);
			int lionsSid = other.Receive<SC_Club_Create>().club_sid;
			TestPlayer.Type("MenuMain ClubBtnClick");
			TestPlayer.Until(() => UnityPlayer.Find("Club0") != null && Label("m_ClubName#1") == "RedLions");
			Typed("m_SearchInput", "Tigers\\n");
			NoticeIs("ui_club_join_search_result_content");
			Typed("m_SearchInput", "Lions\\n");
			TestPlayer.Until(() => UnityPlayer.Find("Club0") == null && UnityPlayer.Find("Club1") != null);
			other.Send(new CS_Club_Delete { club_sid = lionsSid });
			Assert.Equal(0, other.Receive<SC_Club_Delete>().result);
			TestPlayer.Type("m_ClubMainPanel OnClickRecommendRefresh");
			TestPlayer.Until(() => UnityPlayer.Find("Club1") == null && UnityPlayer.Find("m_EmptyList") != null);

			// Created with a mark, a flag, a name (none first: the game's box) and an introduction, for its gold; members
			// ask to join.
			long gold = PlayerAssetManager.Instance.Gold;
			TestPlayer.Type("m_ClubMainPanel OnClickCreateClub");
			TestPlayer.Type("Mark1 OnClickSelectable");
			TestPlayer.Type("ClubCreate_EmblemMark OnClickNext");
			TestPlayer.Type("ClubCreate_EmblemFlag OnRightArrowClick");
			TestPlayer.Type("ClubCreate_EmblemFlag OnClickNext");
			TestPlayer.Type("ClubCreate_Name OnClickNext");
			Assert.Equal(Text("ui_club_information_popup_content1"), Notice());
			TestPlayer.Type("MsgBoxNotice OnClickYesBtn");
			Typed("m_ClubName#1", "BlueStars\\n");
			Typed("m_ClubIntro", "We play every day\\n");
			TestPlayer.Until(() => UnityPlayer.Find("m_JoinInvite").GetComponent<UICheckbox>().isStarted);
			TestPlayer.Type("m_JoinInvite OnClick");
			TestPlayer.Type("ClubCreate_Name OnClickNext");
			TestPlayer.Type("ClubCreate_Name OnClickYesBtn");
			TestPlayer.Type("ClubCreate_Complete OnClickNext");
			ClubManager clubs = Singleton<ClubManager>.Instance;
			TestPlayer.Until(() => clubs.IsMyClubExist && UnityPlayer.Find("MyInClub") != null);
			BasicClub club = clubs.MyClub.Club;
			Assert.Equal("BlueStars", clubs.GetClubName());
			Assert.Equal(2002, club.emblem);	// the second flag, the second mark
			Assert.Equal(1, club.join_type);
			Assert.Equal(gold - 5000, PlayerAssetManager.Instance.Gold);

			// The other account asks to join; the master accepts from the members' list.
			other.Send(new CS_Club_Join { club_sid = club.club_sid });
			Assert.Equal(8, other.Receive<SC_Club_Join>().result);
			TestPlayer.Type("m_MyInClubPanel ClubUsersBtnClick");
			TestPlayer.Until(() => Row("m_Nickname", "Tester2") != null);
			TestPlayer.Type(Row("m_Nickname", "Tester2") + " OnClickConfirmBtn");
			TestPlayer.Type("m_ClubMsg OnClickYesBtn");
			TestPlayer.Until(() => clubs.MyClub.Club.member_now_count == 2);
			Assert.Equal(club.club_sid, other.Receive<SC_Club_Mem_ClubInfo>().club_info.club_sid);

			// The introduction and the history (the join, the acceptance).
			TestPlayer.Type("m_ClubMemberHisPanel OnClickIntroWriteBtn");
			Typed("m_ClubIntroWrite", "Open to all players\\n");
			TestPlayer.Until(() => Util.GetStringTrimNull(clubs.MyClub.Club.club_introduce) == "Open to all players");
			TestPlayer.Type("m_ClubHistoryRadioBtn OnClick");
			TestPlayer.Until(() => UnityPlayer.Find("ClubHistoryListItem") != null);
			TestPlayer.Type("m_ClubMemberHisPanel AppBackButtonClick");

			// The notice, written by the master.
			TestPlayer.Type("m_ClubMainPanel OnClickClubNotice");
			TestPlayer.Type("m_ClubNoticePopup OnClickNoticeModify");
			Typed("m_NoticeInput", "Training on Sunday\\n");
			TestPlayer.Until(() => UnityPlayer.Find("m_ClubNoticePopup") == null && Util.GetStringTrimNull(clubs.MyClub.Club.club_notice) == "Training on Sunday");

			// The board: both write, the master deletes the other's post.
			CS_Club_BBS_Add post = new CS_Club_BBS_Add { club_sid = club.club_sid };
			CNetConverter.ByteCopy("Thanks for having me", post.message);
			other.Send(post);
			Assert.Equal(0, other.Receive<SC_Club_BBS_Add>().result);
			TestPlayer.Type("m_MyInClubPanel ClubBoardBtnClick");
			Typed("m_Write", "Welcome to the club");
			TestPlayer.Type("m_ClubBoardPanel OnClickWriteBtn");
			NoticeIs("ui_forum_popup_complete");
			TestPlayer.Until(() => Row("m_DescLabel", "Welcome to the club") != null && Row("m_DescLabel", "Thanks for having me") != null);
			TestPlayer.Type(Row("m_DescLabel", "Thanks for having me") + " OnClickDelBtn");
			TestPlayer.Type("MsgBoxYN OnClickYesBtn");
			TestPlayer.Until(() => Row("m_DescLabel", "Thanks for having me") == null && Row("m_DescLabel", "Welcome to the club") != null);
			TestPlayer.Type("m_ClubBoardPanel AppBackButtonClick");

			// Check-in once a day (then the game hides the button: a second tap is refused); two check-ins give a building its next level.
			other.Send(new CS_Club_Mem_CheckIn { club_sid = club.club_sid });
			Assert.Equal(0, other.Receive<SC_Club_Mem_CheckIn>().result);
			TestPlayer.Type("m_MyInClubPanel AttendRewardBtnClick");
			NoticeIs("ui_club_attendance_content");
			TestPlayer.Type("m_MyInClubPanel AttendRewardBtnClick");
			Assert.NotNull(UnityPlayer.Find("ImpossibleBtnAttendRewardObject"));
			Assert.Null(UnityPlayer.Find("MsgBoxNotice"));
			TestPlayer.Until(() => clubs.MyClub.Club.invest_point == 2);
			TestPlayer.Type("BuildItemList0 ItemClick");
			TestPlayer.Type("ClubBuildInfoPopupObject LevelupBtnClick");
			TestPlayer.Until(() => clubs.MyClub.Club.invest[0] == 2 && UnityPlayer.Find("ClubBuildInfoPopupObject") == null);
			TestPlayer.Type("BuildItemList0 ItemClick");
			TestPlayer.Type("ClubBuildInfoPopupObject LevelupBtnClick");
			NoticeIs("ui_club_build_fail_content");

			// The master expels the other, accepts it again, views its profile and hands it the club.
			TestPlayer.Type("m_MyInClubPanel ClubUsersBtnClick");
			TestPlayer.Until(() => Row("m_Nickname", "Tester2") != null);
			TestPlayer.Type(Row("m_Nickname", "Tester2") + " OnClick");
			TestPlayer.Type("m_Deport OnClick");
			TestPlayer.Type("MsgBoxYN OnClickYesBtn");
			TestPlayer.Until(() => Row("m_Nickname", "Tester2") == null);
			Assert.Equal(0, other.Receive<SC_Club_Mem_ClubInfo>().club_info.club_sid);
			Settle();
			other.Send(new CS_Club_Join { club_sid = club.club_sid });
			Assert.Equal(8, other.Receive<SC_Club_Join>().result);
			TestPlayer.Type("m_ClubMemberHisPanel AppBackButtonClick");
			TestPlayer.Type("m_MyInClubPanel ClubUsersBtnClick");
			TestPlayer.Until(() => Row("m_Nickname", "Tester2") != null);
			TestPlayer.Type(Row("m_Nickname", "Tester2") + " OnClickConfirmBtn");
			TestPlayer.Type("m_ClubMsg OnClickYesBtn");
			TestPlayer.Until(() => clubs.MyClub.Club.member_now_count == 2 && Row("m_Nickname", "Tester2") != null);
			Assert.Equal(club.club_sid, other.Receive<SC_Club_Mem_ClubInfo>().club_info.club_sid);
			TestPlayer.Type(Row("m_Nickname", "Tester2") + " OnClick");
			TestPlayer.Type("m_UserInfo OnClick");
			TestPlayer.Until(() => UnityPlayer.Find("SubScene_Profile") != null && Label("m_PlayerNameLabel") == "Tester2");
			TestPlayer.Type("m_ProfileInfoPopup CloseBtnClick");
			TestPlayer.Until(() => UnityPlayer.Find("SubScene_Profile") == null);
			TestPlayer.Type("m_MasterMandate OnClick");
			TestPlayer.Type("m_ClubMsg OnClickYesBtn");
			TestPlayer.Until(() => ClubMsgDesc() == string.Format(Text("ui_club_mandate_success_content"), "Tester2"));
			TestPlayer.Type("m_ClubMsg OnClickYesBtn");
			TestPlayer.Until(() => !clubs.IsClubLeader(clubs.MyClub.Club));
			Assert.Equal(other.Handle, clubs.MyClub.Club.master_sid);
			Settle();

			// A member leaves.
			TestPlayer.Type("m_MyInClubPanel ClubUsersBtnClick");
			Settle();
			TestPlayer.Until(() => Row("m_Nickname", "Tester") != null);
			TestPlayer.Type(Row("m_Nickname", "Tester") + " OnClick");
			TestPlayer.Type("m_Withdraw OnClick");
			TestPlayer.Type("MsgBoxYN OnClickYesBtn");
			NoticeIs("ui_club_withdraw_success_content");
			TestPlayer.Until(() => !clubs.IsMyClubExist && UnityPlayer.Find("Club0") != null);

			// Back in as the master alone (the other accepts, hands the club back and leaves); the master disbands it.
			TestPlayer.Type("Club0 OnClickJoin");
			TestPlayer.Type("m_ClubMsg OnClickYesBtn");
			TestPlayer.Until(() => ClubMsgDesc() == Text("ui_club_join_apply_complete_popup_content"));
			TestPlayer.Type("m_ClubMsg OnClickYesBtn");
			Settle();
			other.Send(new CS_Club_Mst_Join_Accept { club_sid = club.club_sid, account_sid = PlayerAssetManager.Instance.AssetInfo.UserHandle });
			Assert.Equal(0, other.Receive<SC_Club_Mst_Join_Accept>().result);
			other.Send(new CS_Club_Mst_Authorize { club_sid = club.club_sid, new_account_sid = PlayerAssetManager.Instance.AssetInfo.UserHandle });
			Assert.Equal(0, other.Receive<SC_Club_Mst_Authorize>().result);
			other.Send(new CS_Club_Mem_Leave { club_sid = club.club_sid });
			Assert.Equal(0, other.Receive<SC_Club_Mem_Leave>().result);
			TestPlayer.Until(() => clubs.IsMyClubExist && UnityPlayer.Find("MyInClub") != null);
			TestPlayer.Type("m_MyInClubPanel ClubUsersBtnClick");
			Settle();
			TestPlayer.Until(() => Row("m_Nickname", "Tester") != null && clubs.IsClubLeader(clubs.MyClub.Club));
			TestPlayer.Type(Row("m_Nickname", "Tester") + " OnClick");
			TestPlayer.Type("m_Withdraw OnClick");
			TestPlayer.Type("MsgBoxYN OnClickYesBtn");
			NoticeIs("ui_club_dismantle_success_content");
			TestPlayer.Until(() => !clubs.IsMyClubExist);
			NoException();
		}
	}
}
