// The card jobs (issue 16) from the README's start, through the login, the main page's card management
// menu and the player's scenes: each request goes to the servers' stand-in, which answers from the
// account it holds, and the reply's handler shows the result.
using System.Linq;
using Servers;
using UnityEngine;
using Xunit;

public class CardsJobTests
{
	static string Text(string name) { return UnityPlayer.Find(name).GetComponent<UILabel>().text; }

	static void Open(string button)
	{
		TestPlayer.Type("MenuMain CardManageBtnClick");
		TestPlayer.Type("m_CardManageSubMenu " + button);
	}

	[Fact]
	public void FormationEditsASecondTeamAndMakesItTheMainTeam()
	{
		using (LoopbackServers servers = TestPlayer.StartToMain())
		{
			int exceptions = PlayerLoop.LoggedExceptions.Count;
			Servers.User user = servers.World.Users.Single();
			Open("FormationBtnClick");

			// The captain of the login's team can't leave it: the game's notice says so.
			TestPlayer.Type("FW1#1 OnClick");
			TestPlayer.Type("m_CardManagePopupUI OnClickMainBtn");
			Assert.Equal("ui_info_acewarning", Text("m_DescLabel"));
			TestPlayer.Type("MsgBoxNotice OnClickYesBtn");

			// Team 2: a midfielder put on a forward slot, the keeper deployed where it fits and made captain; saved
			// when going back to team 1.
			TestPlayer.Type("m_FormationTap OnRightArrowClick");
			TestPlayer.Type("Card0 OnClick");
			TestPlayer.Type("FW0#2 OnClick");
			TestPlayer.Type("Card1 OnClick");
			TestPlayer.Type("m_CardManagePopupUI OnClickMainBtn");
			TestPlayer.Type("m_FormationTap OnClickChooseAceBtn");
			TestPlayer.Type("GK0#2 OnClick");
			TestPlayer.Type("m_FormationTap OnLeftArrowClick");
			TestPlayer.Until(() => user.Teams.Any(t => t.iTeamId == 1));
			Team team = user.Teams.Single(t => t.iTeamId == 1);
			Assert.Equal(2, team.iCardHandle.Count(h => h != 0));
			Assert.Equal(9, team.iAceIndex);
			Assert.Equal(TeamFormationManager.Instance.GetFormation(2).CalcTeamCapacityExceptManager(), user.TeamAbility[1]);

			TestPlayer.Type("m_FormationTap OnRightArrowClick");
			TestPlayer.Type("m_FormationTap OnClickMainTeamBtn");
			TestPlayer.Type("m_SelectMainTeamPopup OkBtnClick");
			TestPlayer.Until(() => UnityPlayer.Find("m_MainTeamOnObj") != null);
			Assert.Equal(1, user.MainTeam);
			Assert.Equal(TeamFormationManager.Instance.GetFormation(2).CalcTeamCapacity().ToString(), Text("m_TeamCapacityLabel"));
			Assert.Equal(exceptions, PlayerLoop.LoggedExceptions.Count);
		}
	}
}
