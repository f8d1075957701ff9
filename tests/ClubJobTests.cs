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
			Assert.Equal("10", Label("LabelValue#6"));	// the cards the account holds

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
			Assert.Equal("ui_mail_send_fail_filtering", Label("m_DescLabel"));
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
}
