// The jobs of the forum, the profile and the club (issues 13 and 18), from the README's start: the lines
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

	[Fact]
	public void ProfileShowsTheAccountsOwnDataAndKeepsItsMemo()
	{
		using (TestPlayer.StartToMain())
		{
			PlayerLoop.LoggedExceptions.Clear();
			TestPlayer.Type("MenuMain ProfileBtnClick");
			TestPlayer.Until(() => UnityPlayer.Find("SubScene_Profile") != null);
			Assert.Equal("Tester", Label("m_PlayerNameLabel"));
			Assert.Equal("Rank 1", Label("m_RankLabel"));
			Assert.Equal(Singleton<Inventory>.Instance.GetCardListSortedByDeployPriority().Count.ToString(), Label("LabelValue#6"));	// the cards the account holds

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
	[Fact]
	public void ClubIsCreatedJoinedByAnotherAccountAndCheckedInto()
	{
		using (TestPlayer.StartToMain())
		{
			PlayerLoop.LoggedExceptions.Clear();
			TestPlayer.Type("MenuMain ClubBtnClick");
			TestPlayer.Type("m_ClubMainPanel OnClickCreateClub");
			TestPlayer.Type("Mark1 OnClickSelectable");
			TestPlayer.Type("ClubCreate_EmblemMark OnClickNext");
			TestPlayer.Type("ClubCreate_EmblemFlag OnRightArrowClick");
			TestPlayer.Type("ClubCreate_EmblemFlag OnClickNext");
			// No name: the game's own box, nothing sent.
			TestPlayer.Type("ClubCreate_Name OnClickNext");
			Assert.Equal(Text("ui_club_information_popup_content1"), Notice());
			TestPlayer.Type("MsgBoxNotice OnClickYesBtn");
			TestPlayer.Type("m_ClubName#1 OnSelect true");
			TestPlayer.Type("m_ClubName#1 OnInput BlueStars\\n");
			TestPlayer.Type("m_ClubIntro OnSelect true");
			TestPlayer.Type("m_ClubIntro OnInput We play every day\\n");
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

			// Another account asks to join; the master accepts from the members' list.
			using (TestClient other = new TestClient("second-guest"))
			{
				other.Send(new CS_Club_Join { club_sid = club.club_sid });
				Assert.Equal(8, other.Receive<SC_Club_Join>().result);
				TestPlayer.Type("MyInClub ClubUsersBtnClick");
				TestPlayer.Until(() => UnityPlayer.Find("01") != null && Label("m_Nickname#1") == "Tester2");
				TestPlayer.Type("01 OnClickConfirmBtn");
				TestPlayer.Type("m_ClubMsg OnClickYesBtn");
				TestPlayer.Until(() => UnityPlayer.Find("02") != null);
				other.Send(new CS_Club_Mem_ClubInfo());
				Assert.Equal(club.club_sid, other.Receive<SC_Club_Mem_ClubInfo>().club_info.club_sid);
			}

			// Check-in once a day: the second try shows the game's own box.
			TestPlayer.Type("m_MyInClubPanel AttendRewardBtnClick");
			TestPlayer.Until(() => UnityPlayer.Find("MsgBoxNotice") != null);
			Assert.Equal(Text("ui_club_attendance_content"), Notice());
			TestPlayer.Type("MsgBoxNotice OnClickYesBtn");
			TestPlayer.Type("m_MyInClubPanel AttendRewardBtnClick");
			TestPlayer.Until(() => UnityPlayer.Find("MsgBoxNotice") != null);
			Assert.Equal(Text("ui_club_attendance_fail_content"), Notice());
			NoException();
		}
	}
}
