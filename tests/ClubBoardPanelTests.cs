// The club board (ClubBoardPanel): posts come a page at a time, newest first; the board keeps the
// newest and asks for the next page after the last post it shows.
using System.Linq;
using System.Text;
using UnityEngine;
using Xunit;

public class ClubBoardPanelTests
{
	[Fact]
	public void NextPageIsAskedAfterTheLastPostKept()
	{
		TestGame.Reset();
		NetworkManager net = TestNet.Offline();
		ClubBoardPanel board = PlayerLoop.CreateSceneObject<ClubBoardPanel>("ClubBoardPanel");
		board.m_ListItemPrefab = Row(board, "ListItemPrefab");
		board.m_ListItemPrefab.SetActive(false);
		ClubBoardListItem footer = Row(board, "Footer").GetComponent<ClubBoardListItem>();
		footer.BBSData = new ClubBoardData(new Club_BBS_List(), eBBSDataType.MORE);
		net.RegMsgReceiver(MSG_COMMAND.SC_CLUB_BBS_LIST, board);

		// A tap on "more" with nothing loaded; the server sends 12 posts (sids 1..12, the later the newer).
		board.SendMessage("OnClickBody", footer.gameObject);
		object[] posts = new object[12];
		for (int i = 0; i < posts.Length; i++)
			posts[i] = new Club_BBS_List { club_bbs_sid = i + 1, nickname = new byte[40], bbs_msg = new byte[600],
				create_date = Encoding.ASCII.GetBytes(string.Format("2024-01-{0:d2} 10:00:00", i + 1).PadRight(20, '\0')) };
		TestNet.Receive(net, new SC_Club_BBS_List { count = posts.Length }, posts);
		PlayerLoop.Run(1);

		// Ten are kept (12 .. 3); the next tap asks for what comes after post 3.
		board.SendMessage("OnClickBody", footer.gameObject);
		long after = TestNet.Held(net).OfType<CS_Club_BBS_List>().Last().sort_sid;
		board.gameObject.SetActive(false);	// closed while the network manager is still up

		Assert.Equal(3, after);
	}

	static GameObject Row(ClubBoardPanel board, string name)
	{
		GameObject row = PlayerLoop.CreateSceneObject(name, typeof(ClubBoardListItem), typeof(UIButtonMessage), typeof(BoxCollider));
		row.GetComponent<UIButtonMessage>().target = board.gameObject;
		return row;
	}
}
