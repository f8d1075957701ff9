// The servers' stand-in's club war (see GameServer.cs): a member of a club starts a war with the members
// of its own club it picks (CS_Club_Pvp_Setting, a club ball each) against another club: the clubs whose
// members have a PvP team (team 5, as the client requires for the war), the nearest in war score first.
// Each side lines up (the starter first, then its picks in order; the other club's members by their
// team's reported strength), five places a side, the places nobody fills out from the start. The
// first of each side still in plays; the client plays the match and reports it (CS_Club_Pvp_Match_Complete):
// the loser is out, the winner plays on, until one side has nobody left. Each win is the member's war
// point (the point its client reports) and the club's; the stand-in plays no match itself.
using System;
using System.Collections.Generic;
using System.Linq;

namespace Servers
{
	/// <summary>One place of a club war: the account (null: nobody), its side (0 the starter's club),
	/// its order, its result (0 not played, 1 won and plays on, 2 out).</summary>
	public class ClubWarPlace
	{
		public User User;
		public byte Side, Order, Result;
	}

	/// <summary>An account's club war against another club.</summary>
	public class ClubWar
	{
		public Club Enemy;
		public readonly List<ClubWarPlace> Places = new List<ClubWarPlace>();
		public byte Weather, WeatherChanges;
		/// <summary>The last match's winner (0 none yet), and what its cards had left (HP %, cool time).</summary>
		public int Winner;
		public int[] WinnerHp = new int[11], WinnerCool = new int[11];
		public bool Playing;
		/// <summary>The club points its side won in this war (its matches won's points).</summary>
		public int Points;

		/// <summary>The first place of a side still in (result 0 or 1), or null.</summary>
		public ClubWarPlace Current(int side)
		{
			return Places.Where(p => p.Side == side && p.User != null && p.Result != 2).OrderBy(p => p.Order).FirstOrDefault();
		}
	}

	public partial class User
	{
		public ClubWar ClubWar;
		/// <summary>War points (one a match won) and matches played and won, for the rankings and the win rate.</summary>
		public int ClubWarPoint, ClubWarPlayed, ClubWarWon;
		/// <summary>Club balls bought (the price grows with each), and when the club balls' refilling started.</summary>
		public short ClubBallResets;
		public DateTime ClubBallFrom = DateTime.MinValue;
	}

	public partial class GameServer
	{
		const int WarPlaces = 5;
		static readonly DateTime s_ClubSeasonStart = DateTime.Now;

		// The club balls refilled since ClubBallFrom, one each PlayerAssetManager.c_nClubGlobeRefillTime up to
		// c_nMaxClubGlobe, as the client counts them (for an account that had no club at its login, from long
		// ago: full), as stamina and spirit refill (GameServer.Matches.cs).
		static void RefillClubBalls(User u)
		{
			ref ClubShortInfo info = ref u.Account.Club_Short_Info;
			info.remain_second = Refill(ref info.nClubBall, PlayerAssetManager.c_nMaxClubGlobe, ref u.ClubBallFrom, PlayerAssetManager.c_nClubGlobeRefillTime) / 1000;
		}

		static int ClubWarScore(Club club) { return club.Members.Sum(m => m.ClubWarPoint); }

		static int WinRate(User u) { return u.ClubWarPlayed == 0 ? 0 : u.ClubWarWon * 100 / u.ClubWarPlayed; }

		int PvpAbility(User u) { Team? t = PvpTeam(u); return t == null ? 0 : u.TeamAbility[t.Value.iTeamId]; }

		int PvpAce(User u)
		{
			Team? t = PvpTeam(u);
			return t == null ? AceId(u) : CardOf(u, t.Value.iCardHandle[t.Value.iAceIndex]).iId;
		}

		// The clubs by war score, five a page.
		ClubPvp_Rank[] ClubWarRanks(int page)
		{
			List<Club> clubs = m_World.All().OrderByDescending(ClubWarScore).ThenBy(c => c.Sid).ToList();
			ClubPvp_Rank[] ranks = new ClubPvp_Rank[5];
			for (int i = 0; i < 5; i++)
			{
				int r = page * 5 + i;
				ranks[i] = r < clubs.Count
					? new ClubPvp_Rank { rank = r + 1, club_sid = clubs[r].Sid, club_name = Fixed(clubs[r].Name, 60), score = ClubWarScore(clubs[r]), emblem = clubs[r].Emblem }
					: new ClubPvp_Rank { club_name = new byte[60] };
			}
			return ranks;
		}

		// The war screen: no war yet (1: the club's members to pick from) or the war going on (2: its places).
		[Answers(MSG_COMMAND.CS_CLUB_PVP_INFO)]
		void ClubWarInfo(Link link, CS_Club_Pvp_Info req)
		{
			User user = link.User;
			Club club = user.Club;
			SC_Club_Pvp_Info info = new SC_Club_Pvp_Info
			{
				season_remain = (int)Math.Max(0, TimeSpan.FromDays(42).TotalSeconds - (DateTime.Now - s_ClubSeasonStart).TotalSeconds),
				club_ball_reset_count = user.ClubBallResets, rank = ClubWarRanks(0),
			};
			if (club == null || club.Sid != req.club_sid)
			{
				Send(link, MSG_COMMAND.SC_CLUB_PVP_INFO, info);
				return;
			}
			if (user.ClubWar == null)
			{
				info.result_type = 1;
				info.result = club.Members.Count;
				Send(link, MSG_COMMAND.SC_CLUB_PVP_INFO, info, club.Members.Select(m => (object)new Club_Pvp_Member
				{
					account_sid = m.Handle, nickname = m.Account.strNickName, home_lv = (short)m.Account.iHomeLv, ace_player_id = PvpAce(m),
					introduce = Fixed(m.ClubIntroduce, 600), country = Fixed(m_Settings.Country, 3), ability = PvpAbility(m), win_rate = WinRate(m),
				}).ToArray());
				return;
			}
			info.result_type = 2;
			Send(link, MSG_COMMAND.SC_CLUB_PVP_INFO, info, MatchInfo(user));
		}

		Club_Pvp_MatchInfo MatchInfo(User user)
		{
			ClubWar war = user.ClubWar;
			BasicClub enemy = ClubInfo(war.Enemy);
			return new Club_Pvp_MatchInfo
			{
				score = user.ClubWarPoint, win_rate = WinRate(user), weather = war.Weather, weather_cnt = war.WeatherChanges,
				invest = (byte[])user.Club.Invest.Clone(), enemy_club_sid = enemy.club_sid, enemy_club_name = enemy.club_name,
				enemy_club_emblem = enemy.emblem, enemy_club_invest = enemy.invest, enemy_club_rank = enemy.club_rank,
				match_player = war.Places.Select(p => p.User == null
					? new Club_Pvp_Matching_Player { nickname = new byte[40], country = new byte[3], camp_sort = p.Side, vsorder = p.Order, match_result = p.Result, pos_sid = new int[11] }
					: new Club_Pvp_Matching_Player
					{
						account_sid = p.User.Handle, nickname = p.User.Account.strNickName, home_lv = (short)p.User.Account.iHomeLv, country = Fixed(m_Settings.Country, 3),
						ability = PvpAbility(p.User), vsorder = p.Order, camp_sort = p.Side, match_result = p.Result, ace_player_id = PvpAce(p.User),
						pos_sid = Shown(p.User).iCardHandle.Select(h => (int)h).ToArray(),
					}).ToArray(),
			};
		}

		// The war set up: the account, its picks (members of its club with a PvP team) against the nearest
		// club in war score with members that have one. 1: not the account's club, a pick not of it, no
		// PvP team, no club ball, a war going on, or no club to meet.
		[Answers(MSG_COMMAND.CS_CLUB_PVP_SETTING)]
		void ClubWarSetting(Link link, CS_Club_Pvp_Setting req)
		{
			User user = link.User;
			Club club = user.Club;
			RefillClubBalls(user);
			List<User> picks = req.alliance_account_sid.Where(sid => sid != 0).Select(sid => club?.Members.Find(m => m.Handle == sid)).ToList();
			Club enemy = club == null ? null : m_World.All().Where(c => c != club && c.Members.Any(m => PvpTeam(m) != null))
				.OrderBy(c => Math.Abs(ClubWarScore(c) - ClubWarScore(club))).ThenBy(c => c.Sid).FirstOrDefault();
			bool ok = club != null && club.Sid == req.club_sid && user.ClubWar == null && enemy != null && PvpTeam(user) != null
				&& picks.All(p => p != null && p != user && PvpTeam(p) != null) && picks.Distinct().Count() == picks.Count
				&& user.Account.Club_Short_Info.nClubBall > 0;
			if (ok)
			{
				user.Account.Club_Short_Info.nClubBall--;
				RefillClubBalls(user);
				ClubWar war = new ClubWar { Enemy = enemy, Weather = ClubInfo(enemy).weather };
				List<User> mine = new[] { user }.Concat(picks).ToList();
				List<User> theirs = enemy.Members.Where(m => PvpTeam(m) != null).OrderByDescending(PvpAbility).ThenBy(m => m.Handle).Take(WarPlaces).ToList();
				for (int i = 0; i < WarPlaces; i++)
				{
					war.Places.Add(new ClubWarPlace { User = i < mine.Count ? mine[i] : null, Side = 0, Order = (byte)i, Result = (byte)(i < mine.Count ? 0 : 2) });
					war.Places.Add(new ClubWarPlace { User = i < theirs.Count ? theirs[i] : null, Side = 1, Order = (byte)i, Result = (byte)(i < theirs.Count ? 0 : 2) });
				}
				user.ClubWar = war;
				Send(link, MSG_COMMAND.SC_UPDATE_CLUBBALL, new SC_Update_ClubBall { remain = user.Account.Club_Short_Info.nClubBall, remain_second = user.Account.Club_Short_Info.remain_second });
			}
			Send(link, MSG_COMMAND.SC_CLUB_PVP_SETTING, new SC_Club_Pvp_Setting { result = (byte)(ok ? 0 : 1) });
		}

		// The two playing now, if those are the ones asked for.
		static bool Playing(User user, int ally, int enemy)
		{
			ClubWar war = user.ClubWar;
			ClubWarPlace mine = war?.Current(0), theirs = war?.Current(1);
			return mine != null && theirs != null && mine.User.Handle == ally && theirs.User.Handle == enemy;
		}

		static Card_Pvp[] PvpDeck(User u)
		{
			return Shown(u).iCardHandle.Select(h => u.Cards.Find(c => c.iHandle == h)).Select(c => new Card_Pvp
			{
				inven_sid = (int)c.iHandle, player_id = c.iId, player_lv = c.iLv, st_lv = c.iSpecialEnchantLv, skill_lv = (ushort)(c.iSkillLv + 1),
				passive_skill = c.iPassiveLv == null ? new byte[4] : Fixed(c.iPassiveLv, 4), plus = new[] { c.iPOWplusCnt, c.iTECplusCnt, c.iPHYplusCnt, c.iSPDplusCnt },
				clover = c.iClover, suit_id = c.iSuit_ID, item = Enumerable.Range(0, 5).Select(i => new Item_Simple_Info { option_id = new int[5], option_value = new int[5] }).ToArray(),
			}).ToArray();
		}

		// The two teams of the match to play (their PvP teams), and the last winner's cards' state.
		[Answers(MSG_COMMAND.CS_CLUB_PVP_MATCH_START_INFO)]
		void ClubWarMatchInfo(Link link, CS_Club_Pvp_Match_Start_Info req)
		{
			User user = link.User;
			SC_Club_Pvp_Match_Start_Info reply = new SC_Club_Pvp_Match_Start_Info
			{
				alliance_pos_sid = new int[11], enemy_pos_sid = new int[11], alliance_deck = new Card_Pvp[11], enemy_deck = new Card_Pvp[11],
				reamin_cooltime = new int[11], reamin_hp = new int[11],
			};
			for (int i = 0; i < 11; i++)
				reply.alliance_deck[i] = reply.enemy_deck[i] = new Card_Pvp { passive_skill = new byte[4], plus = new ushort[4], item = Enumerable.Range(0, 5).Select(n => new Item_Simple_Info { option_id = new int[5], option_value = new int[5] }).ToArray() };
			if (Playing(user, req.alliance_account_sid, req.enemy_team_account_sid))
			{
				ClubWar war = user.ClubWar;
				User ally = war.Current(0).User, enemy = war.Current(1).User;
				reply.alliance_pos_sid = Shown(ally).iCardHandle.Select(h => (int)h).ToArray();
				reply.enemy_pos_sid = Shown(enemy).iCardHandle.Select(h => (int)h).ToArray();
				reply.alliance_deck = PvpDeck(ally);
				reply.enemy_deck = PvpDeck(enemy);
				reply.account_sid = war.Winner;
				reply.reamin_cooltime = war.WinnerCool;
				reply.reamin_hp = war.WinnerHp;
			}
			Send(link, MSG_COMMAND.SC_CLUB_PVP_MATCH_START_INFO, reply);
		}

		// A place's team (its PvP team's cards) for the places' deck view. 1: no such place in the account's war.
		[Answers(MSG_COMMAND.CS_CLUB_PVP_USERINFO)]
		void ClubWarUserInfo(Link link, CS_Club_Pvp_UserInfo req)
		{
			ClubWarPlace place = link.User.ClubWar?.Places.Find(p => p.User != null && p.User.Handle == req.view_account_sid);
			Card_Pvp[] deck = place == null ? new Card_Pvp[0] : PvpDeck(place.User);
			Send(link, MSG_COMMAND.SC_CLUB_PVP_USERINFO, new SC_Club_Pvp_UserInfo { result = (byte)(place == null ? 1 : 0), count = deck.Length }, deck.Cast<object>().ToArray());
		}

		// 1: not the two playing now.
		[Answers(MSG_COMMAND.CS_CLUB_PVP_MATCH_START)]
		void ClubWarMatchStart(Link link, CS_Club_Pvp_Match_Start req)
		{
			User user = link.User;
			bool ok = Playing(user, req.alliance_account_sid, req.enemy_team_account_sid);
			if (ok)
				user.ClubWar.Playing = true;
			Send(link, MSG_COMMAND.SC_CLUB_PVP_MATCH_START, new SC_Club_Pvp_Match_Start { result = (byte)(ok ? 0 : 1) });
		}

		// The client's result (point 1: its side won): the loser out, the winner's cards' state kept; the
		// member's point and the club's points won in the war (none for a war lost). result 1: the war is over
		// (one side has nobody left), 2: no such match.
		[Answers(MSG_COMMAND.CS_CLUB_PVP_MATCH_COMPLETE)]
		void ClubWarMatchComplete(Link link, CS_Club_Pvp_Match_Complete req)
		{
			User user = link.User;
			ClubWar war = user.ClubWar;
			if (war == null || !war.Playing || !Playing(user, req.my_team_account_sid, req.enemy_team_account_sid))
			{
				Send(link, MSG_COMMAND.SC_CLUB_PVP_MATCH_COMPLETE, new SC_Club_Pvp_Match_Complete { result = 2 });
				return;
			}
			war.Playing = false;
			ClubWarPlace mine = war.Current(0), theirs = war.Current(1);
			bool won = req.point > req.lose_point;
			ClubWarPlace winner = won ? mine : theirs, loser = won ? theirs : mine;
			winner.Result = 1;
			loser.Result = 2;
			war.Winner = winner.User.Handle;
			war.WinnerHp = req.reamin_hp;
			war.WinnerCool = req.reamin_cooltime;
			mine.User.ClubWarPlayed++;
			if (won)
			{
				mine.User.ClubWarWon++;
				mine.User.ClubWarPoint += req.point;
				war.Points += req.point;
			}
			bool over = war.Current(0) == null || war.Current(1) == null;
			Send(link, MSG_COMMAND.SC_CLUB_PVP_MATCH_COMPLETE, new SC_Club_Pvp_Match_Complete
			{
				result = (byte)(over ? 1 : 0), score = won ? war.Points : 0, point = won ? req.point : 0, m_point = mine.User.ClubWarPoint, win_account_sid = war.Winner,
			});
			if (over)
				user.ClubWar = null;
		}

		// The own club's members by war point.
		[Answers(MSG_COMMAND.CS_CLUB_PVP_MEM_RANK)]
		void ClubWarMemberRank(Link link, CS_ClubPvp_Member_Rank req)
		{
			List<User> members = link.User.Club == null ? new List<User>() : link.User.Club.Members.OrderByDescending(m => m.ClubWarPoint).ThenBy(m => m.Handle).ToList();
			Send(link, MSG_COMMAND.SC_CLUB_PVP_MEM_RANK, new SC_ClubPvp_Member_Rank { club_sid = req.club_sid, count = members.Count }, members.Select((m, i) => (object)new ClubPvpMemRank
			{
				account_sid = m.Handle, nickname = m.Account.strNickName, home_lv = (short)m.Account.iHomeLv, ace_player_id = PvpAce(m),
				country = Fixed(m_Settings.Country, 3), score = m.ClubWarPoint, rank = i + 1,
			}).ToArray());
		}

		[Answers(MSG_COMMAND.CS_CLUB_PVP_RANK)]
		void ClubWarRank(Link link, CS_ClubPvp_Rank req)
		{
			Send(link, MSG_COMMAND.SC_CLUB_PVP_RANK, new SC_ClubPvp_Rank { page = req.page, rank = ClubWarRanks(req.page) });
		}

		// Club balls filled for the crystals Propertys' clubwar_revision_crystal_reset says, times the fills
		// bought so far plus one. 2: short of crystals, 3: full already.
		[Answers(MSG_COMMAND.CS_SHOP_CLUB_BALL)]
		void ShopClubBall(Link link, CS_Shop_ClubBall req)
		{
			User user = link.User;
			RefillClubBalls(user);
			int price = IntProperty("clubwar_revision_crystal_reset", 0) * (user.ClubBallResets + 1);
			byte result = user.Account.Club_Short_Info.nClubBall >= PlayerAssetManager.c_nMaxClubGlobe ? (byte)3 : user.Account.iStone < price ? (byte)2 : (byte)0;
			if (result == 0)
			{
				user.Account.iStone -= price;
				user.ClubBallResets++;
				user.Account.Club_Short_Info.nClubBall = PlayerAssetManager.c_nMaxClubGlobe;
				RefillClubBalls(user);
			}
			Send(link, MSG_COMMAND.SC_SHOP_CLUB_BALL, new SC_Shop_ClubBall { result = result, remain = user.Account.Club_Short_Info.nClubBall, remain_cost = (int)user.Account.iStone, reset_count = user.ClubBallResets });
		}
	}
}
