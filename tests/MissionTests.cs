// The sponsor and mission managers: SponsorManager filled by the server's message and read
// back by the main menu.
using System.Linq;
using UnityEngine;
using Xunit;

public class MissionTests
{
	[Fact]
	public void ChainMissionsArriveSortedAndLightTheRewardBadge()
	{
		TestGame.Reset();
		NetworkManager net = TestNet.Offline();
		Singleton<SponsorManager>.Instance.SMissionList.Clear();
		MainMenus menus = PlayerLoop.CreateSceneObject<MainMenus>("MainMenus");

		// Received (2), in progress (0), reward to collect (1).
		TestNet.Receive(net, new SC_ChainMissionList { chain_mission_count = 3 },
			new BasicChainMission { mission_id = 3, status = 2 }, new BasicChainMission { mission_id = 7 }, new BasicChainMission { mission_id = 5, status = 1 });
		menus.SetEnableNewMissionReward();

		Assert.Equal(new[] { 5, 7, 3 }, Singleton<SponsorManager>.Instance.CMissionList.Select(m => m.mission_id));
		Assert.True(menus.m_ParentNewMissionReward.gameObject.activeSelf);
	}

	[Fact]
	public void SponsorChangeUpdatesTheDailySponsorsMissions()
	{
		TestGame.Reset();
		NetworkManager net = TestNet.Offline();
		TestNet.Receive(net, new SC_SponsorList { daily = Sponsor(1, 0), season = Sponsor(101, 0) });

		TestNet.Receive(net, new SC_SponsorChange { using_sponsor = Sponsor(1, 5) });

		Assert.Equal(new[] { 5, 0 }, Singleton<SponsorManager>.Instance.SMissionList.Select(m => m.val[0]));
	}

	static BasicSponsorMission Sponsor(int id, int firstVal)
	{
		BasicSponsorMission m = new BasicSponsorMission { sponsor_id = id, status = new byte[18], val = new int[18] };
		m.val[0] = firstVal;
		return m;
	}
}
