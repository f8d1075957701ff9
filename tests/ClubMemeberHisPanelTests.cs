// The club history (ClubMemeberHisPanel): entries come a page at a time, newest first; the panel keeps
// the newest ten and asks for the next page after the last entry it shows. The members' list takes a
// reply with no members, and two members equal in points and level rank as equal.
using System.Linq;
using System.Text;
using UnityEngine;
using Xunit;

public class ClubMemeberHisPanelTests
{
	[Fact]
	public void NextHistoryPageIsAskedAfterTheLastEntryKept()
	{
		TestGame.Reset();
		NetworkManager net = TestNet.Offline();
		ClubMemeberHisPanel panel = PlayerLoop.CreateSceneObject<ClubMemeberHisPanel>("ClubMemeberHisPanel");
		panel.m_ClubMemberRadioBtn.isChecked = false;	// the history tab is the one shown
		panel.m_HistoryItemPrefab = Row(panel, "HistoryItemPrefab");
		panel.m_HistoryItemPrefab.SetActive(false);
		ClubHistoryListItem footer = Row(panel, "Footer").GetComponent<ClubHistoryListItem>();
		footer.ClubHistory = new ClubHistory { HasMore = true };
		net.RegMsgReceiver(MSG_COMMAND.SC_CLUB_HISTORY_LIST, panel);

		// A tap on "more" with nothing loaded; the server sends 12 entries (sids 1..12, the later the newer).
		panel.SendMessage("OnClickHistory", footer.gameObject);
		object[] entries = new object[12];
		for (int i = 0; i < entries.Length; i++)
			entries[i] = new Club_History { club_history_sid = i + 1, nickname = new byte[40], his_type = 11,
				create_date = Encoding.ASCII.GetBytes(string.Format("2024-01-{0:d2} 10:00:00", i + 1).PadRight(20, '\0')) };
		TestNet.Receive(net, new SC_Club_History_List { count = entries.Length }, entries);
		PlayerLoop.Run(1);

		// Ten are kept (12 .. 3); the next tap asks for what comes after entry 3.
		panel.SendMessage("OnClickHistory", footer.gameObject);
		long after = TestNet.Held(net).OfType<CS_Club_History_List>().Last().sort_sid;
		panel.gameObject.SetActive(false);	// closed while the network manager is still up

		Assert.Equal(3, after);
	}

	[Fact]
	public void MemberListReplyWithNoMembers()
	{
		TestGame.Reset();
		NetworkManager net = TestNet.Offline();
		ClubMemeberHisPanel panel = PlayerLoop.CreateSceneObject<ClubMemeberHisPanel>("ClubMemeberHisPanel");
		panel.m_ClubMemberRadioBtn.isChecked = true;	// the members' tab is the one shown
		net.RegMsgReceiver(MSG_COMMAND.SC_CLUB_MEM_LIST, panel);
		PlayerLoop.LoggedExceptions.Clear();	// what the offline start logged

		// The members asked for; the club is gone, so the server sends none.
		panel.SendMessage("ReqMemberItem");
		TestNet.Receive(net, new SC_Club_Mem_List { count = 0 });
		PlayerLoop.Run(2);
		panel.gameObject.SetActive(false);

		Assert.Empty(PlayerLoop.LoggedExceptions);
	}

	[Fact]
	public void MembersEqualInPointsAndLevelCompareEqual()
	{
		ClubMember a = Member(), b = Member();

		Assert.Equal(0, ClubMemeberHisPanel.SortByPoint(a, b));
		Assert.Equal(0, ClubMemeberHisPanel.SortByPoint(a, a));
	}

	static ClubMember Member()
	{
		return new ClubMember(new BasicClub(), new BasicClubMember { nickname = new byte[40], country = new byte[2], introduce = new byte[600],
			last_login_date = new byte[20], home_lv = 12, point_day = 3, point_total = 40 });
	}

	static GameObject Row(ClubMemeberHisPanel panel, string name)
	{
		GameObject row = PlayerLoop.CreateSceneObject(name, typeof(ClubHistoryListItem), typeof(UIButtonMessage));
		row.GetComponent<UIButtonMessage>().target = panel.gameObject;
		return row;
	}
}
