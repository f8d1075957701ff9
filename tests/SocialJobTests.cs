// Friends, mail and chat from the README's start, with other accounts logged in to
// the same servers' stand-in as test clients: the player's typed lines open each screen through the game's
// own classes, the stand-in answers from the accounts it holds, and the replies' handlers show the result.
using System;
using System.Collections.Generic;
using System.Linq;
using Servers;
using UnityEngine;
using Xunit;

public class SocialJobTests
{
	/// <summary>The text of the label at that path under the shown object named first ("name[#n]/child/...").</summary>
	static string Label(string path)
	{
		string[] names = path.Split('/', 2);
		Transform t = UnityPlayer.Find(names[0]).transform;
		return (names.Length > 1 ? t.Find(names[1]) : t).GetComponent<UILabel>().text;
	}

	static byte[] Name(string name) { byte[] field = new byte[40]; Util.GetBytes(name).CopyTo(field, 0); return field; }

	static string Text(string id) { return SingletonBehaviour<DBManager>.Instance.GetText(id); }

	static int PlayerHandle { get { return SingletonBehaviour<PlayerAssetManager>.Instance.AssetInfo.UserHandle; } }

	[Fact]
	public void FriendsFindRequestAnswerListDeleteAndInvites()
	{
		using (TestPlayer.StartToMain())
		using (TestClient second = new TestClient("second-guest"))
		using (TestClient third = new TestClient("third-guest"))
		{
			PlayerLoop.LoggedExceptions.Clear();
			third.Send(new CS_FriendRequest { target_account_sid = PlayerHandle });
			Assert.Equal(0, third.Receive<SC_FriendRequest>().result);
			TestPlayer.Type("MenuMain FriendBtnClick");
			TestPlayer.Until(() => UnityPlayer.Find("m_NoFriendObject") != null);
			Assert.Equal("[9CD800]0[-] / 21", Label("m_JAFriendCounterObj/Label"));

			// The search: nothing typed is the game's own box; then the second account's nickname.
			TestPlayer.Type("m_JAFriendFindRadioBtn OnClick");
			TestPlayer.Type("m_FriendListPanel OnClickFindBtn");
			Assert.Equal(Text("ui_nickname_nickname_input"), Label("MsgBoxNotice/m_DescLabel"));
			TestPlayer.Type("MsgBoxNotice OnClickYesBtn");
			TestPlayer.Type("m_FindInput OnSelect true");
			TestPlayer.Type("m_FindInput OnInput Tester\\n");
			TestPlayer.Type("m_FriendListPanel OnClickFindBtn");
			Assert.Equal(Text("ui_friend_add_error"), Label("MsgBoxNotice/m_DescLabel"));
			TestPlayer.Type("MsgBoxNotice OnClickYesBtn");
			TestPlayer.Type("m_FindInput OnSelect true");
			TestPlayer.Type("m_FindInput OnInput \\b\\b\\b\\b\\b\\bTester2\\n");
			TestPlayer.Type("m_FriendListPanel OnClickFindBtn");
			TestPlayer.Until(() => UnityPlayer.Find("MenuFriendListItem") != null);
			Assert.Equal("Tester2", Label("MenuFriendListItem/m_PlayerNameLabel"));
			Assert.NotNull(UnityPlayer.Find("FIND_TARGET"));

			// A request, refused on the second account; asked again, accepted there.
			TestPlayer.Type("MenuFriendListItem OnClickReqFriendBtn");
			TestPlayer.Until(() => UnityPlayer.Find("MsgBoxNotice") != null);
			Assert.Equal(1, second.Receive<SC_FriendRequestCount>().count);
			second.Send(new CS_FriendResponse { target_account_sid = PlayerHandle, agree_ck = 2 });
			Assert.Equal(0, second.Receive<SC_FriendResponse>().result);
			TestPlayer.Type("MsgBoxNotice OnClickYesBtn");
			TestPlayer.Type("m_FindInput OnSelect true");
			TestPlayer.Type("m_FindInput OnInput Tester2\\n");
			TestPlayer.Type("m_FriendListPanel OnClickFindBtn");
			TestPlayer.Type("MenuFriendListItem OnClickReqFriendBtn");
			TestPlayer.Type("MsgBoxNotice OnClickYesBtn");
			second.Send(new CS_FriendResponse { target_account_sid = PlayerHandle, agree_ck = 1 });
			Assert.Equal(0, second.Receive<SC_FriendResponse>().result);

			// The third account's request to the player: the request tab, accepted.
			TestPlayer.Type("m_JAFriendReqRadioBtn OnClick");
			TestPlayer.Until(() => UnityPlayer.Find("REQUEST") != null);
			Assert.Equal("Tester3", Label("MenuFriendListItem/m_PlayerNameLabel"));
			TestPlayer.Type("MenuFriendListItem OnClickAcceptBtn");
			TestPlayer.Until(() => UnityPlayer.Find("m_NoFriendObject") != null);

			// The friend list: both; the third deleted.
			TestPlayer.Type("m_JAFriendListRadioBtn OnClick");
			TestPlayer.Until(() => UnityPlayer.Find("MenuFriendListItem#2") != null);
			Assert.Equal("[9CD800]2[-] / 21", Label("m_JAFriendCounterObj/Label"));
			Assert.Equal(new[] { "Tester2", "Tester3" }, new[] { 1, 2 }.Select(n => Label("m_PlayerNameLabel#" + n)));
			TestPlayer.Type("MenuFriendListItem#2 OnClickDeleteBtn");
			TestPlayer.Type("MsgBoxYN OnClickYesBtn");
			TestPlayer.Until(() => UnityPlayer.Find("MenuFriendListItem#2") == null);
			Assert.Equal("Tester2", Label("m_PlayerNameLabel"));

			// The invite tab: the accounts that named the player as their recommender (the second one did).
			second.Send(new CS_SetNickName { nickname = Name("Tester2"), recommend = Name("Tester") });
			Assert.Equal(0, second.Receive<SC_SetNickName>().result);
			TestPlayer.Type("m_FriendInviteRadioBtn OnClick");
			TestPlayer.Until(() => UnityPlayer.Find("m_InviteCountLabel") != null);
			Assert.Equal(string.Format(Text("friend_invitation_success"), 1), Label("m_InviteCountLabel"));
			Assert.Empty(PlayerLoop.LoggedExceptions);
		}
	}

	// Another account asks the player to be friends, accepted on the player's friend screen; back to the main page.
	static void Befriend(TestClient other)
	{
		other.Send(new CS_FriendRequest { target_account_sid = PlayerHandle });
		other.Receive<SC_FriendRequest>();
		TestPlayer.Type("MenuMain FriendBtnClick");
		TestPlayer.Type("m_JAFriendReqRadioBtn OnClick");
		TestPlayer.Type("MenuFriendListItem OnClickAcceptBtn");
		TestPlayer.Until(() => UnityPlayer.Find("m_NoFriendObject") != null);
		TestPlayer.Type("MenuMain onGotoBack");
	}

	// The helpers offered for a story match: the friends, then the other accounts (the recommended list), each
	// slot with the friend points it gives; the friend picked gives them at the match's start.
	[Fact]
	public void StoryMatchHelpersFriendsThenRecommendedAndTheFriendPointsTheyGive()
	{
		using (LoopbackServers servers = TestPlayer.StartToMain())
		using (TestClient friend = new TestClient("second-guest"))
		using (TestClient other = new TestClient("third-guest"))
		{
			PlayerLoop.LoggedExceptions.Clear();
			Befriend(friend);

			TestPlayer.Type("0 OnPress true");
			TestPlayer.Type("0 OnDrag 300,0");
			TestPlayer.Type("0 OnPress false");
			TestPlayer.Type("ContentButton_0 OnClick");
			TestPlayer.Type("ChapterItem(Clone) OnClick");
			TestPlayer.Type("MatchListItem0 OnClick");
			TestPlayer.Type("BattleGoBtnObject OnClick");
			TestPlayer.Until(() => UnityPlayer.Find("MenuFriendListItem#2") != null);
			Assert.Equal(new[] { "Tester2", "Tester3" }, new[] { 1, 2 }.Select(n => Label("m_PlayerNameLabel#" + n)));
			Assert.Equal(new[] { "global_icon_friend", "global_icon_adventurer" },
				new[] { 1, 2 }.Select(n => UnityPlayer.Find("Partner#" + n).GetComponent<PartnerInfoBehaviour>().m_Icon.spriteName));
			UILabel partner = UnityPlayer.Find("Partner#1").GetComponent<PartnerInfoBehaviour>().m_Label;
			TestPlayer.Until(() => partner.text == "+10 friend points");

			long points = SingletonBehaviour<PlayerAssetManager>.Instance.FP;
			TestPlayer.Type("Friend0 OnClick");
			// (The start is taken once the preview has come in.)
			TestPlayer.Until(() => UnityPlayer.Find("m_TeamFormationView") != null && UnityPlayer.Find("m_TeamFormationView").GetComponent<MainBattleTeamFormationView>().IsOpen);
			TestPlayer.Type("SprStart OnClick");
			TestPlayer.Until(() => SingletonBehaviour<PlayerAssetManager>.Instance.FP != points);
			Assert.Equal(points + 10, SingletonBehaviour<PlayerAssetManager>.Instance.FP);
			Assert.Equal(points + 10, servers.World.Users[0].Account.iBuddyPoint);
			Assert.Empty(PlayerLoop.LoggedExceptions);
		}
	}

	[Fact]
	public void MailWriteListOpenReceiveAndDelete()
	{
		using (TestPlayer.StartToMain())
		using (TestClient second = new TestClient("second-guest"))
		{
			PlayerLoop.LoggedExceptions.Clear();
			// The second account names the player as its recommender: the invite rewards come by mail. It asks the
			// player to be friends, accepted on the friend screen, and writes.
			second.Send(new CS_SetNickName { nickname = Name("Tester2"), recommend = Name("Tester") });
			second.Receive<SC_SetNickName>();
			Befriend(second);
			CS_MailWrite write = new CS_MailWrite { friend_sid = PlayerHandle };
			byte[] text = Util.GetBytes("See you on the pitch");
			text.CopyTo(write.content, 0);
			write.len = (ushort)text.Length;
			second.Send(write);
			Assert.Equal(0, second.Receive<SC_MailWrite>().result);

			// The list: the two rewards and the letter; the letter opened.
			TestPlayer.Type("MenuMain MailBtnClick");
			TestPlayer.Until(() => UnityPlayer.Find("MailListItem#3") != null);
			int letter = new[] { 1, 2, 3 }.First(n => Label("MailListItem#" + n + "/m_NicknameLabel") == "Tester2");
			TestPlayer.Type("MailListItem#" + letter + " OnClickBody");
			TestPlayer.Until(() => UnityPlayer.Find("MsgBoxOpenMail") != null);
			Assert.Equal("See you on the pitch", Label("MsgBoxOpenMail/m_DescLabel"));
			TestPlayer.Type("MsgBoxOpenMail OnClick2ndBtn");

			// A reward received: the gold one; then the rest at once.
			long gold = SingletonBehaviour<PlayerAssetManager>.Instance.AssetInfo.Gold;
			int reward = new[] { 1, 2, 3 }.First(n => UnityPlayer.Find("MailListItem#" + n).transform.Find("m_RewardObj/GOLD").gameObject.activeSelf);
			TestPlayer.Type("MailListItem#" + reward + " OnClickReceiveBtn");
			TestPlayer.Until(() => UnityPlayer.Find("MsgBoxReward") != null);
			Assert.Equal("*100", Label("GOLDRewardBehaviour/m_LabelValue"));
			Assert.Equal(gold + 100, SingletonBehaviour<PlayerAssetManager>.Instance.AssetInfo.Gold);
			Assert.False(UnityPlayer.Find("MailListItem#" + reward).transform.Find("m_ReceiveBtnObj").gameObject.activeSelf);
			TestPlayer.Type("MsgBoxReward OnClickConfirmBtn");
			long stone = SingletonBehaviour<PlayerAssetManager>.Instance.Cash;
			TestPlayer.Type("m_ReadMailTab OnClickReceiveAllBtn");
			TestPlayer.Until(() => UnityPlayer.Find("MsgBoxNotice") != null);
			Assert.Equal(stone + 10, SingletonBehaviour<PlayerAssetManager>.Instance.Cash);
			Assert.Equal(Text("ui_mail_all_get_complete"), Label("MsgBoxNotice/m_DescLabel"));
			TestPlayer.Type("MsgBoxNotice OnClickYesBtn");

			// The letter deleted from its box; then the rest, all done with, at once.
			TestPlayer.Type("MailListItem#" + letter + " OnClickBody");
			TestPlayer.Type("MsgBoxOpenMail OnClick1stBtn");
			TestPlayer.Type("MsgBoxYN OnClickYesBtn");
			TestPlayer.Until(() => UnityPlayer.Find("MailListItem#3") == null);
			TestPlayer.Type("MsgBoxNotice OnClickYesBtn");
			TestPlayer.Type("m_ReadMailTab OnClickDeleteAllBtn");
			TestPlayer.Type("MsgBoxYN OnClickYesBtn");
			TestPlayer.Until(() => UnityPlayer.Find("MailListItem") == null);
			Assert.Equal(Text("ui_mail_all_delete_complete"), Label("MsgBoxNotice/m_DescLabel"));
			TestPlayer.Type("MsgBoxNotice OnClickYesBtn");
			TestPlayer.Type("m_ReadMailTab OnClickReceiveAllBtn");
			Assert.Equal(Text("ui_mail_inventory_receive_fail"), Label("MsgBoxNotice/m_DescLabel"));
			TestPlayer.Type("MsgBoxNotice OnClickYesBtn");

			// Writing to the friend: an empty mail is the game's own box; then the words go to the second account.
			TestPlayer.Type("m_WriteMailRadioBtn OnClick");
			TestPlayer.Until(() => UnityPlayer.Find("WRITE_MAIL") != null);
			TestPlayer.Type("MenuFriendListItem OnClickWriteMailSelectBtn");
			TestPlayer.Type("MsgBoxWriteMail OnClick1stBtn");
			Assert.Equal(Text("ui_mail_send_fail"), Label("MsgBoxNotice/m_DescLabel"));
			TestPlayer.Type("MsgBoxNotice OnClickYesBtn");
			TestPlayer.Type("m_Input OnSelect true");
			TestPlayer.Type("m_Input OnInput Good game\\n");
			TestPlayer.Type("MsgBoxWriteMail OnClick1stBtn");
			TestPlayer.Until(() => UnityPlayer.Find("MsgBoxNotice") != null);
			Assert.Equal(Text("ui_mail_send_complete"), Label("MsgBoxNotice/m_DescLabel"));
			Assert.Equal(1, second.Receive<SC_MailCount>().count);
			second.Send(new CS_MailLoad());
			second.Receive<SC_MailLoad>(out byte[] load);
			BasicMailListNode mail = CNetConverter.ByteArrayToObject<BasicMailListNode>(load, CNetConverter.GetSize<SC_MailLoad>());
			Assert.Equal(new[] { "Tester", "Good game" }, new[] { Util.GetStringTrimNull(mail.nickname), Util.GetStringTrimNull(mail.subject) });
			Assert.Empty(PlayerLoop.LoggedExceptions);
		}
	}

	static C2C_Talk Talk(string nickname, string words)
	{
		C2C_Talk talk = new C2C_Talk { type = (byte)Message.TALK_TYPE.NORMAL };
		Util.GetBytes(nickname).CopyTo(talk.nickname, 0);
		Util.GetBytes(words).CopyTo(talk.chat, 0);
		return talk;
	}

	/// <summary>The next line the chat link hears with those words (its own and others' lines come back to it too),
	/// the game running meanwhile (a line may go out frames after its tap).</summary>
	static C2C_Talk Heard(TestClient chat, string words)
	{
		for (C2C_Talk talk; ; )
		{
			TestPlayer.Until(() => chat.Has<C2C_Talk>());
			if (Util.GetStringTrimNull((talk = chat.Receive<C2C_Talk>()).chat) == words) return talk;
		}
	}

	// From the main page: a club the player makes on its club screen (open to join once the join type's
	// checkbox has started), its club page shown.
	internal static void MakeClub()
	{
		TestPlayer.Type("MenuMain ClubBtnClick");
		TestPlayer.Type("m_ClubMainPanel OnClickCreateClub");
		TestPlayer.Type("Mark1 OnClickSelectable");
		TestPlayer.Type("ClubCreate_EmblemMark OnClickNext");
		TestPlayer.Type("ClubCreate_EmblemFlag OnClickNext");
		TestPlayer.Type("m_ClubName#1 OnSelect true");
		TestPlayer.Type("m_ClubName#1 OnInput BlueStars\\n");
		TestPlayer.Type("m_ClubIntro OnSelect true");
		TestPlayer.Type("m_ClubIntro OnInput Open to all\\n");
		TestPlayer.Until(() => UnityPlayer.Find("m_JoinInvite").GetComponent<UICheckbox>().isStarted);
		TestPlayer.Type("ClubCreate_Name OnClickNext");
		TestPlayer.Type("ClubCreate_Name OnClickYesBtn");
		TestPlayer.Type("ClubCreate_Complete OnClickNext");
		TestPlayer.Until(() => Singleton<ClubManager>.Instance.IsMyClubExist && UnityPlayer.Find("MyInClub") != null);
	}

	static string[] ChatLines() { return UnityPlayer.Find("ChatPopup").GetComponentsInChildren<ChatListItem>().Select(item => item.m_ChatMsg.text).ToArray(); }

	[Fact]
	public void ChatWorldAndClubLinesBetweenAccounts()
	{
		using (TestPlayer.StartToMain())
		using (TestClient second = new TestClient("second-guest"))
		using (TestClient secondChat = TestClient.Chat(second.Handle))
		{
			PlayerLoop.LoggedExceptions.Clear();
			secondChat.Send(new CS_Talk_Switch { type = 0, on = 1 });
			secondChat.Receive<SC_Talk_Switch>();
			TestPlayer.Type("MenuMain ChatBtnClick");
			TestPlayer.Until(() => UnityPlayer.Find("ChatPopup") != null);

			// A line typed on the player's chat reaches the second account; the second account's line shows here.
			TestPlayer.Type("m_Write OnSelect true");
			TestPlayer.Type("m_Write OnInput Hello pitch\\n");
			Assert.Equal("Tester", Util.GetStringTrimNull(Heard(secondChat, "Hello pitch").nickname));
			secondChat.Send(Talk("Tester2", "Hi from the second"));
			TestPlayer.Until(() => ChatLines().Any(line => line.Contains("Tester2") && line.Contains("Hi from the second")));
			Assert.Contains(ChatLines(), line => line.Contains("Tester") && line.Contains("Hello pitch"));

			// Another channel: the second account's lines no longer reach the player until it comes there too.
			TestPlayer.Type("ChatPopup OnSubmitChNum 2");
			TestPlayer.Until(() => ChatLines().Any(line => line.Contains(string.Format(Text("ch_chat_channel_enter"), 2))));
			secondChat.Send(Talk("Tester2", "Still in one"));
			secondChat.Send(new CS_Channel_Join { channel = 2 });
			Assert.Equal(0, secondChat.Receive<SC_Channel_Join>().result);
			secondChat.Send(Talk("Tester2", "Now in two"));
			TestPlayer.Until(() => ChatLines().Any(line => line.Contains("Now in two")));
			Assert.DoesNotContain(ChatLines(), line => line.Contains("Still in one"));

			// The club channel without a club: the game's own box.
			TestPlayer.Type("m_ChatClubChk OnClick");
			Assert.Equal(Text("ui_club_chat_enter_fail"), Label("MsgBoxNotice/m_DescLabel"));
			TestPlayer.Type("MsgBoxNotice OnClickYesBtn");
			TestPlayer.Type("ChatPopup AppBackButtonClick");

			// A club the player makes (open to join), joined by the second account: the club channel between them.
			MakeClub();
			second.Send(new CS_Club_Join { club_sid = Singleton<ClubManager>.Instance.MyClub.Club.club_sid });
			Assert.Equal(0, second.Receive<SC_Club_Join>().result);
			secondChat.Send(new CS_Talk_Switch { type = 1, on = 1 });
			secondChat.Receive<SC_Talk_Switch>();
			TestPlayer.Type("MenuMain ChatBtnClick");
			TestPlayer.Type("m_ChatClubChk OnClick");
			TestPlayer.Until(() => ChatLines().Any(line => line.Contains(Text("ui_club_chat_enter_success"))));
			TestPlayer.Type("m_Write OnSelect true");
			TestPlayer.Type("m_Write OnInput For the club\\n");
			Assert.Equal((byte)Message.TALK_TYPE.CLUB, Heard(secondChat, "For the club").type);
			C2C_Talk club = Talk("Tester2", "Club practice at nine");
			club.type = (byte)Message.TALK_TYPE.CLUB;
			secondChat.Send(club);
			TestPlayer.Until(() => ChatLines().Any(line => line.Contains(string.Format(Text("ch_chat_writer_club"), "Tester2")) && line.Contains("Club practice at nine")));
			Assert.Empty(PlayerLoop.LoggedExceptions);
		}
	}

	// The megaphone (club war item 4): bought at the club war's scout for the check-in's club point (again with
	// none left: the game's box), listed in the war's item box and used from there: the line typed in the chat
	// box goes to every chat link with world talk on, and the item is used up.
	[Fact]
	public void MegaphoneFromTheClubWarScoutToEveryChat()
	{
		using (LoopbackServers servers = PvpJobTests.Start())
		using (TestClient second = new TestClient("second-guest"))
		using (TestClient secondChat = TestClient.Chat(second.Handle))
		{
			secondChat.Send(new CS_Talk_Switch { type = 0, on = 1 });
			secondChat.Receive<SC_Talk_Switch>();

			// The PvP team the club war needs (README "PvP"), a club and its check-in's point.
			PvpJobTests.PvpTeam();
			MakeClub();
			TestPlayer.Type("m_MyInClubPanel AttendRewardBtnClick");
			TestPlayer.Type("MsgBoxNotice OnClickYesBtn");
			Servers.User user = servers.World.Users.Single(u => u.Handle == PlayerHandle);

			// The scout: the megaphone's slot for one point; bought, then again with no point left.
			TestPlayer.Type("m_ClubMatchRadioBtn OnClick");
			TestPlayer.Type("m_ClubMatchMain OnClickScoutBtn");
			TestPlayer.Until(() => UnityPlayer.Find("TransferListItem00") != null);
			Assert.Equal("1", Label("ClubNormalPointCnt/Label"));
			Assert.Equal(Text("ui_clubwar_item_use_personal_broadcasting_title"), Label("TransferListItem00/m_ClubItemInfo/m_ClubItemDesc"));
			string remain = Label("m_ClubRemainCntLabel");
			TestPlayer.Type("TransferListItem00 OnClickClubBuyBtn");
			TestPlayer.Type("MsgBoxYN OnClickYesBtn");
			TestPlayer.Until(() => UnityPlayer.Find("MsgBoxNotice") != null && Label("MsgBoxNotice/m_DescLabel") == Text("ui_clubwar_scout_buy_complete_content"));
			Assert.Equal("0", Label("ClubNormalPointCnt/Label"));
			Assert.Equal((int.Parse(remain) - 1).ToString(), Label("m_ClubRemainCntLabel"));
			TestPlayer.Type("MsgBoxNotice OnClickYesBtn");
			TestPlayer.Type("TransferListItem00 OnClickClubBuyBtn");
			TestPlayer.Type("MsgBoxYN OnClickYesBtn");
			TestPlayer.Until(() => UnityPlayer.Find("MsgBoxNotice") != null && Label("MsgBoxNotice/m_DescLabel") == Text("ui_clubwar_scout_buy_fail_point"));
			Assert.Equal(1, user.ClubItems[(int)eClubWarItemType.BROADCAST]);
			TestPlayer.Type("MsgBoxNotice OnClickYesBtn");

			// The item box: the megaphone held; used, the chat box in its mode; the line to the other account.
			TestPlayer.Type("m_ClubScoutPanel AppBackButtonClick");
			TestPlayer.Type("m_ClubMatchMain OnClickItemBoxBtn");
			TestPlayer.Until(() => UnityPlayer.Find("m_ClubWarItemPopup")?.GetComponentInChildren<ClubWarItemInvenUI>() != null);
			ClubWarItemInvenUI row = UnityPlayer.Find("m_ClubWarItemPopup").GetComponentInChildren<ClubWarItemInvenUI>();
			Assert.Equal("*1", row.transform.Find("m_CType/NORMAL/Count").GetComponent<UILabel>().text);
			TestPlayer.Type("00 OnClickClubWarItem");
			TestPlayer.Type("MsgBoxClubItemUse OnClickUseBtn");
			// The chat box opened its link: the line goes out once the link hears world talk, as the player's own does.
			TestPlayer.Until(() => servers.World.ChatMembers().Any(m => m.Link.User == user && m.Normal));
			TestPlayer.Type("m_Write OnSelect true");
			TestPlayer.Type("m_Write OnInput Come join BlueStars\\n");
			TestPlayer.Type("m_PrConfirm OnClickYesBtn");
			C2C_Talk heard = Heard(secondChat, "Come join BlueStars");
			Assert.Equal((byte)Message.TALK_TYPE.GLOBAL_NOTICE, heard.type);
			Assert.Equal("Tester", Util.GetStringTrimNull(heard.nickname));
			TestPlayer.Until(() => ChatLines().Any(line => line == string.Format(Text("ch_chat_writer_all"), "Tester") + "Come join BlueStars"));
			Assert.Equal(0, user.ClubItems[(int)eClubWarItemType.BROADCAST]);
			Assert.Empty(PlayerLoop.LoggedExceptions);
		}
	}

	// The friend list shows four friends a page: a fifth is on the next page, and the page buttons follow.
	[Fact]
	public void FriendListPagesFourFriendsAPage()
	{
		using (TestPlayer.StartToMain())
		{
			TestClient[] others = Enumerable.Range(2, 5).Select(n => new TestClient("guest-" + n)).ToArray();
			try
			{
				foreach (TestClient other in others)
				{
					other.Send(new CS_FriendRequest { target_account_sid = PlayerHandle });
					other.Receive<SC_FriendRequest>();
				}
				TestPlayer.Type("MenuMain FriendBtnClick");
				TestPlayer.Type("m_JAFriendReqRadioBtn OnClick");
				for (int left = others.Length; left > 0; left--)
				{
					TestPlayer.Until(() => Singleton<FriendListManager>.Instance.FriendReqCnt == left);
					TestPlayer.Type("MenuFriendListItem OnClickAcceptBtn");
				}
				TestPlayer.Until(() => UnityPlayer.Find("m_NoFriendObject") != null);
				TestPlayer.Type("m_JAFriendListRadioBtn OnClick");
				TestPlayer.Until(() => UnityPlayer.Find("MenuFriendListItem#4") != null);
				FriendListPanel panel = UnityPlayer.Find("m_FriendListPanel").GetComponent<FriendListPanel>();
				Assert.Equal(new[] { 1, 2 }, new[] { panel.CurPage, panel.MaxPage });
				Assert.Equal(new[] { "Tester2", "Tester3", "Tester4", "Tester5" }, new[] { 1, 2, 3, 4 }.Select(n => Label("m_PlayerNameLabel#" + n)));
				TestPlayer.Type("m_FriendListPanel OnClickNextBtn");
				Assert.Equal(2, panel.CurPage);
				Assert.Null(UnityPlayer.Find("MenuFriendListItem#2"));
				Assert.Equal("Tester6", Label("m_PlayerNameLabel"));
				TestPlayer.Type("m_FriendListPanel OnClickNextBtn");
				Assert.Equal(2, panel.CurPage);
				Assert.Empty(PlayerLoop.LoggedExceptions);
			}
			finally
			{
				foreach (TestClient other in others) other.Dispose();
			}
		}
	}

	// Receive all: card rewards that would overflow the card inventory keep the request back (the game's box),
	// unless another reward can be received with them.
	[Fact]
	public void MailReceiveAllWaitsForRoomForCardsUnlessSomethingElseComesToo()
	{
		TestGame.Reset();
		NetworkManager net = TestNet.Offline();
		MsgBoxManager boxes = PlayerLoop.CreateSceneObject<MsgBoxManager>("MsgBoxManager");
		Mail_ReadTab tab = PlayerLoop.CreateSceneObject<Mail_ReadTab>("m_ReadMailTab");
		Singleton<Inventory>.Instance.CurCardCnt = 98;
		SingletonBehaviour<PlayerAssetManager>.Instance.AssetInfo.MaxInven = 100;
		Singleton<MailManager>.Instance.AddMail(new List<MailData> { new MailData { Handle = 1, RewardType = eRewardType.CARD, RewardCount = 5, RewardCardID = 1001 } });

		tab.SendMessage("OnClickReceiveAllBtn");
		Assert.True(boxes.MsgBoxNotice.gameObject.activeSelf);
		Assert.Empty(TestNet.Held(net).OfType<CS_MailItemReceiveAll>());

		Singleton<MailManager>.Instance.AddMail(new List<MailData> { new MailData { Handle = 2, RewardType = eRewardType.GOLD, RewardCount = 100 } }, false);
		tab.SendMessage("OnClickReceiveAllBtn");
		Assert.Single(TestNet.Held(net).OfType<CS_MailItemReceiveAll>());
	}
}
