// The servers' stand-in's card answers (see GameServer.cs): the account's cards, teams, spirit stones and
// managers, and what the card management screens ask of them (card list, formation, enchant, evolution,
// sell, lock, specialize, spirit stones, managers).
using System.Collections.Generic;
using System.Linq;

namespace Servers
{
	public partial class GameServer
	{
		// The card management screen asks for the whole list once (call_client: the client then loads it).
		[Answers(MSG_COMMAND.CS_CARD_LIST)]
		void CardList(Link link, CS_CardList req)
		{
			User user = link.User;
			Send(link, MSG_COMMAND.SC_CARD_LIST, new SC_CardList { call_client = true, card_count = user.Cards.Count }, user.Cards.Cast<object>().ToArray());
		}
	
		// A team as the client edited it: kept when every card in it is the account's (an empty slot is 0),
		// with the strength it reports; the reply carries the team as the account now holds it.
		[Answers(MSG_COMMAND.CS_UPDATE_TEAM)]
		void UpdateTeam(Link link, CS_UpdateTeam req)
		{
			User user = link.User;
			Team team = req.updated_team;
			bool valid = team.iTeamId >= 0 && team.iTeamId < user.TeamAbility.Length
				&& team.iCardHandle.All(h => h == 0 || user.Cards.Any(c => c.iHandle == h));
			if (valid)
			{
				user.Teams.RemoveAll(t => t.iTeamId == team.iTeamId);
				user.Teams.Add(team);
				user.TeamAbility[team.iTeamId] = req.ability;
			}
			Team kept = user.Teams.Find(t => t.iTeamId == team.iTeamId);
			Send(link, MSG_COMMAND.SC_UPDATE_TEAM, new SC_UpdateTeam { updated_team = kept.iCardHandle != null ? kept : new Team { iTeamId = team.iTeamId, iCardHandle = new long[11] } });
		}

		// The main team must be one the account holds with a card in it (error 1 else).
		[Answers(MSG_COMMAND.CS_MAIN_TEAM)]
		void MainTeam(Link link, CS_MainTeam req)
		{
			User user = link.User;
			bool held = user.Teams.Any(t => t.iTeamId == req.team_id && t.iCardHandle.Any(h => h != 0));
			if (held)
				user.MainTeam = req.team_id;
			Send(link, MSG_COMMAND.SC_MAIN_TEAM, new SC_MainTeam { main_team_id = (byte)user.MainTeam, error_code = (byte)(held ? 0 : 1) });
		}
	}
}
