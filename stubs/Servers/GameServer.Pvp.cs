// The servers' stand-in's PvP league ("Galaxy") and arena (see GameServer.cs). Rivals are the other
// accounts that logged in with a PvP team of their own (team 5, all 11 places filled, as the client
// requires to enter PvP), ranked by their PvP score and the strength their client reported for it
// (CS_TEAM_ABILITY, CS_UpdateTeam); the stand-in plays no match itself. A league is a bracket of 16
// made when the account first asks for it (or resets it): the account and the others nearest in PvP
// score, the rest of the slots empty. Every pair the account isn't in goes to the higher ranked (PvP
// score, then reported strength; an account beats an empty slot), so only the account's own path is
// played, by its client; an empty opponent is a bye. A win earns the PvP score of the account's league
// row (PvpRewardLinks' Pr_Base_Score); crossing a row's Pr_require promotes (its Pr_Promote_Cry in
// crystals). A league ends at the account's first loss or as champion, with a reward to choose. Each
// league or arena match takes a globe, which refill over time as the client counts them.
using System;
using System.Collections.Generic;
using System.Linq;

namespace Servers
{
	public partial class User
	{
		/// <summary>When the globe now refilling started (the client's 30-minute refill).</summary>
		public DateTime GlobeFrom = DateTime.Now;
		public PvpLeague League;
		public int ArenaWins;
		/// <summary>The arena's targets as last listed, and each one's result (0 untried, 1 won, 2 lost).</summary>
		public readonly List<KeyValuePair<User, byte>> Arena = new List<KeyValuePair<User, byte>>();
		/// <summary>The arena target whose match started.</summary>
		public User ArenaPlaying;
	}

	/// <summary>One account's league: 16 slots (null = empty), the stage each slot falls at (1 = champion),
	/// the account's own stage and result (0 playing, 1 champion, 2 out), what it earned.</summary>
	public class PvpLeague
	{
		public readonly User[] Slots = new User[16];
		public readonly byte[] Falls = new byte[16];
		/// <summary>The slot the account meets at each stage (16, 8, 4, 2).</summary>
		public readonly Dictionary<int, int> Opponent = new Dictionary<int, int>();
		public byte Stage = 16, Result;
		public bool Playing;
		public int EarnScore, EarnMatchScore;
		/// <summary>The reward offered at the league's end, until one is chosen: gp, gold, the stone box.</summary>
		public int[] Reward;
		public bool Ended { get { return Result != 0; } }
	}

	public partial class GameServer
	{
		static readonly DateTime s_SeasonStart = DateTime.Now;

		// ---- the league ----

		[Answers(MSG_COMMAND.CS_GALAXY_INFO)]
		void GalaxyInfo(Link link, CS_GalaxyInfo req)
		{
			User user = link.User;
			if (PvpTeam(user) == null)
			{
				Send(link, MSG_COMMAND.SC_GALAXY_INFO_ERROR, new SC_GalaxyInfoError { error_code = (byte)eGalaxyInfoError.DECK_ERROR });
				return;
			}
			if (user.League == null)
				user.League = NewLeague(user);
			SendGalaxyInfo(link);
		}

		void SendGalaxyInfo(Link link)
		{
			User user = link.User;
			PvpLeague league = user.League;
			Pvpseason season = Table<Pvpseason>("Pvpseasons").First(s => s.Pr_season != 0);
			SC_GalaxyInfo info = new SC_GalaxyInfo
			{
				season_id = season.Pr_id,
				pvp_score = user.Account.iPvpScore,
				match_score = league.EarnMatchScore,
				now_league = league.Stage,
				league_result = league.Result,
				remain_season_reset_time = (uint)Math.Max(0, CPVPRewardInfoPopup.PVPSeasonTermSec - (DateTime.Now - s_SeasonStart).TotalSeconds),
				isPrevSeasonReward = true,
				slot = new GalaxySlot[16]
			};
			for (int i = 0; i < 16; i++)
			{
				User u = league.Slots[i];
				info.slot[i] = new GalaxySlot { final_league = u == user ? league.Stage : league.Falls[i], slot_index = (byte)i, nickname = new byte[40], country = new byte[3], club_name = new byte[60] };
				if (u == null)
					continue;
				Team team = Shown(u);
				info.slot[i].sid = u.Handle;
				info.slot[i].card_id = CardOf(u, team.iCardHandle[team.iAceIndex]).iId;
				info.slot[i].nickname = u.Account.strNickName;
				info.slot[i].country = Fixed(m_Settings.Country, 3);
				info.slot[i].club_name = Fixed(u.Club != null ? u.Club.Name : "", 60);
				info.slot[i].ability = u.TeamAbility[team.iTeamId];
			}
			Send(link, MSG_COMMAND.SC_GALAXY_INFO, info);
		}

		// The account at slot 0, the others nearest in PvP score after it; each pair away from the account's
		// path decided by rank, the account assumed to win its own.
		PvpLeague NewLeague(User user)
		{
			PvpLeague league = new PvpLeague();
			league.Slots[0] = user;
			int i = 1;
			foreach (User u in m_World.Users.Where(u => u != user && PvpTeam(u) != null)
				.OrderBy(u => Math.Abs(u.Account.iPvpScore - user.Account.iPvpScore)).ThenBy(u => u.Handle).Take(15))
				league.Slots[i++] = u;
			List<int> alive = Enumerable.Range(0, 16).ToList();
			for (int stage = 16; stage > 1; stage /= 2)
			{
				List<int> next = new List<int>();
				for (int k = 0; k < alive.Count; k += 2)
				{
					int a = alive[k], b = alive[k + 1];
					bool aWins = league.Slots[b] == user ? false : league.Slots[a] == user || Rank(league.Slots[a]) >= Rank(league.Slots[b]);
					if (league.Slots[a] == user) league.Opponent[stage] = b;
					if (league.Slots[b] == user) league.Opponent[stage] = a;
					league.Falls[aWins ? b : a] = (byte)stage;
					next.Add(aWins ? a : b);
				}
				alive = next;
			}
			league.Falls[alive[0]] = 1;
			Byes(league);
			return league;
		}

		// An empty opponent: the account goes on to the next stage without a match.
		static void Byes(PvpLeague league)
		{
			while (league.Stage > 1 && league.Slots[league.Opponent[league.Stage]] == null)
				league.Stage /= 2;
			if (league.Stage == 1)
				league.Result = 1;
		}

		// Higher PvP score, then higher reported strength of its PvP team; an empty slot ranks last.
		static long Rank(User u)
		{
			if (u == null) return long.MinValue;
			Team? team = PvpTeam(u);
			return ((long)u.Account.iPvpScore << 32) + (team == null ? 0 : u.TeamAbility[team.Value.iTeamId]);
		}

		/// <summary>The account's PvP team (team 5, server id 4) when all its 11 places hold its cards.</summary>
		static Team? PvpTeam(User u)
		{
			int pvp = PVPManager.c_nPVPTeamIndex - 1;
			foreach (Team t in u.Teams)
				if (t.iTeamId == pvp && t.iCardHandle.All(h => h != 0 && u.Cards.Exists(c => c.iHandle == h)))
					return t;
			return null;
		}

		/// <summary>The PvP team a rival is shown with (none left: no cards, as the client fills empty places).</summary>
		static Team Shown(User u)
		{
			return PvpTeam(u) ?? new Team { iTeamId = PVPManager.c_nPVPTeamIndex - 1, iCardHandle = new long[11] };
		}

		static BasicCard CardOf(User u, long handle)
		{
			return u.Cards.Find(c => c.iHandle == handle);
		}

		/// <summary>The rival's PvP team as the match target messages carry it, its ace's place.</summary>
		static BasicCardEx[] TargetTeam(User u, out byte ace)
		{
			Team team = Shown(u);
			ace = (byte)team.iAceIndex;
			BasicCardEx[] cards = new BasicCardEx[11];
			for (int i = 0; i < 11; i++)
				cards[i] = new BasicCardEx { basic_card = CardOf(u, team.iCardHandle[i]), iItemInfo = new BasicItemInfo[5] };
			return cards;
		}

		[Answers(MSG_COMMAND.CS_GALAXY_MATCH_TARGET)]
		void GalaxyMatchTarget(Link link, CS_GalaxyMatchTarget req)
		{
			User target = LeagueTarget(link.User, req.target_sid);
			SC_GalaxyMatchTarget reply = new SC_GalaxyMatchTarget { Card = new BasicCardEx[11], manager = new BasicCard[6] };
			if (target != null)
				reply.Card = TargetTeam(target, out reply.target_ace_index);
			Send(link, MSG_COMMAND.SC_GALAXY_MATCH_TARGET, reply);
		}

		// The account's opponent at its stage, if that is the one asked for.
		static User LeagueTarget(User user, int sid)
		{
			PvpLeague league = user.League;
			if (league == null || league.Ended) return null;
			User target = league.Slots[league.Opponent[league.Stage]];
			return target != null && target.Handle == sid ? target : null;
		}

		// 1: not the opponent at this stage; 2: no globe left; 3: the league is over.
		[Answers(MSG_COMMAND.CS_GALAXY_MATCH_START)]
		void GalaxyMatchStart(Link link, CS_GalaxyMatchStart req)
		{
			User user = link.User;
			byte error = user.League != null && user.League.Ended ? (byte)3 : LeagueTarget(user, req.target_sid) == null ? (byte)1 : SpendGlobe(link, PVPLeagueManager.c_nNeedEnterGlobe) ? (byte)0 : (byte)2;
			if (error == 0)
				user.League.Playing = true;
			Send(link, MSG_COMMAND.SC_GALAXY_MATCH_START, new SC_GalaxyMatchStart { error_code = error });
		}

		// The client's result for the match it started: a win earns the league row's score and the next
		// stage (past any byes), a loss ends the league; then any promotion and the league's end.
		[Answers(MSG_COMMAND.CS_GALAXY_MATCH_COMPLETE)]
		void GalaxyMatchComplete(Link link, CS_GalaxyMatchComplete req)
		{
			User user = link.User;
			PvpLeague league = user.League;
			if (league == null || !league.Playing || LeagueTarget(user, req.target_sid) == null)
			{
				Send(link, MSG_COMMAND.SC_GALAXY_MATCH_COMPLETE, new SC_GalaxyMatchComplete { error_code = (byte)eGalaxyMatchComplete.REPEAT_MSG, result = req.result });
				return;
			}
			league.Playing = false;
			int before = LeagueRow(user.Account.iPvpScore);
			if (req.result == 1)
			{
				int earn = Table<PvpRewardLink>("PvpRewardLinks")[before].Pr_Base_Score;
				user.Account.iPvpScore += earn;
				league.EarnScore += earn;
				league.EarnMatchScore += req.match_score;
				league.Stage /= 2;
				Byes(league);
			}
			else
			{
				league.Result = 2;
			}
			Send(link, MSG_COMMAND.SC_GALAXY_MATCH_COMPLETE, new SC_GalaxyMatchComplete { result = req.result });

			int after = LeagueRow(user.Account.iPvpScore);
			if (after > before)
			{
				PvpRewardLink row = Table<PvpRewardLink>("PvpRewardLinks")[after];
				user.Account.iStone += row.Pr_Promote_Cry;
				Send(link, MSG_COMMAND.SC_GALAXY_PROMOTE_REWARD, new SC_GalaxyPromoteReward { prev_league_index = before, cur_league_index = after, earn_crystal = row.Pr_Promote_Cry });
				SendGoldAndCrystals(link);
			}
			if (league.Ended)
			{
				league.Reward = new[] { league.EarnScore, league.EarnMatchScore, Table<Boxitem>("Boxitems")[0].Box_id };
				Send(link, MSG_COMMAND.SC_GALAXY_LEAGUE_COMPLETE, new SC_GalaxyLeagueComplete
				{
					final_league = league.Stage, pvp_score = user.Account.iPvpScore, earn_score = league.EarnScore,
					earn_match_score = league.EarnMatchScore, gp = league.Reward[0], gold = league.Reward[1], stone_box = league.Reward[2]
				});
			}
		}

		/// <summary>The PvpRewardLinks row (league) the score reaches, as the client's GetPVPRewardItem finds it.</summary>
		int LeagueRow(int score)
		{
			List<PvpRewardLink> rows = Table<PvpRewardLink>("PvpRewardLinks");
			for (int i = rows.Count - 1; i > 0; i--)
				if (score >= rows[i].Pr_require)
					return i;
			return 0;
		}

		// The league's end reward, one of: 0 the GP (the score earned), 1 the gold (the match points), 2 a spirit
		// stone of the box (the shipped Boxitems row, its Dropitems' items; the amount names the stone's item).
		[Answers(MSG_COMMAND.CS_GALAXY_EARN_MATCH_REWARD)]
		void GalaxyEarnMatchReward(Link link, CS_GalaxyEarnMatchReward req)
		{
			User user = link.User;
			int[] reward = user.League == null ? null : user.League.Reward;
			if (reward == null || req.type > 2)
			{
				Send(link, MSG_COMMAND.SC_GALAXY_EARN_MATCH_REWARD, new SC_GalaxyEarnMatchReward { type = req.type, error_code = 1 });
				return;
			}
			user.League.Reward = null;
			int amount = reward[req.type];
			if (req.type == 2)
			{
				List<int> items = Table<Boxitem>("Boxitems").Find(b => b.Box_id == reward[2]).Box_Drops
					.SelectMany(d => Table<Dropitem>("Dropitems").Where(r => r.Drop_id == d)).SelectMany(r => r.Drop_Items).Where(i => CardsItem(i) != null).ToList();
				BasicItem stone = CardsNewStone(user, items[s_CardsRandom.Next(items.Count)]);
				user.Stones.Add(stone);
				Send(link, MSG_COMMAND.SC_ITEM_ADD, new SC_Item_Add { item = stone });
				amount = stone.id;
			}
			else if (req.type == 0) user.Account.iGP += reward[0]; else user.Account.iGold += reward[1];
			Send(link, MSG_COMMAND.SC_GALAXY_EARN_MATCH_REWARD, new SC_GalaxyEarnMatchReward { type = req.type, amount = amount });
			if (req.type == 0) Send(link, MSG_COMMAND.SC_UPDATE_GP, new SC_UpdateGP { GP = user.Account.iGP }); else if (req.type == 1) SendGoldAndCrystals(link);
		}

		// A new league once this one is over (the reset waits for nothing: remain_reset_time 0, free).
		[Answers(MSG_COMMAND.CS_GALAXY_LEAGUE_RESET)]
		void GalaxyLeagueReset(Link link, CS_GalaxyLeagueReset req)
		{
			User user = link.User;
			if (user.League == null || !user.League.Ended)
			{
				Send(link, MSG_COMMAND.SC_GALAXY_LEAGUE_RESET, new SC_GalaxyLeagueReset { error_code = (byte)eGalaxyLeagueReset.RESET_WRONG_SITUATION });
				return;
			}
			user.League = NewLeague(user);
			Send(link, MSG_COMMAND.SC_GALAXY_LEAGUE_RESET, new SC_GalaxyLeagueReset());
		}

		// Every account by PvP score (then handle), five a page.
		[Answers(MSG_COMMAND.CS_GALAXY_RANK)]
		void GalaxyRank(Link link, CS_GalaxyRank req)
		{
			List<User> ranked = m_World.Users.OrderByDescending(u => u.Account.iPvpScore).ThenBy(u => u.Handle).ToList();
			int pages = Math.Max(1, (ranked.Count + 4) / 5), page = Math.Min(Math.Max(1, (int)req.page), pages);
			SC_GalaxyRank reply = new SC_GalaxyRank { my_rank = ranked.IndexOf(link.User) + 1, current_page = (byte)page, max_page = (byte)pages, type = req.type, ranker = new GalaxyRank[5] };
			for (int i = 0; i < 5; i++)
			{
				reply.ranker[i] = new GalaxyRank { nickname = new byte[40], country = new byte[3], club_name = new byte[60] };
				int r = (page - 1) * 5 + i;
				if (r >= ranked.Count)
					continue;
				User u = ranked[r];
				Team? team = PvpTeam(u);
				reply.ranker[i].rank = (byte)(r + 1);
				reply.ranker[i].score = u.Account.iPvpScore;
				reply.ranker[i].nickname = u.Account.strNickName;
				reply.ranker[i].country = Fixed(m_Settings.Country, 3);
				reply.ranker[i].club_name = Fixed(u.Club != null ? u.Club.Name : "", 60);
				reply.ranker[i].ace_card = team == null ? 0 : CardOf(u, team.Value.iCardHandle[team.Value.iAceIndex]).iId;
			}
			Send(link, MSG_COMMAND.SC_GALAXY_RANK, reply);
		}

		// ---- globes ----

		// The globes refilled since GlobeFrom, one each PlayerAssetManager.c_nGlobeRefillTime up to c_nMaxGlobe.
		static void RefillGlobes(User u)
		{
			Account a = u.Account;
			int period = PlayerAssetManager.c_nGlobeRefillTime;
			int refilled = (int)((DateTime.Now - u.GlobeFrom).TotalMilliseconds / period);
			a.iGlobe = Math.Min(PlayerAssetManager.c_nMaxGlobe, a.iGlobe + refilled);
			u.GlobeFrom = a.iGlobe >= PlayerAssetManager.c_nMaxGlobe ? DateTime.Now : u.GlobeFrom.AddMilliseconds((double)refilled * period);
			a.globe_remain_next_refill_time = a.iGlobe >= PlayerAssetManager.c_nMaxGlobe ? 0 : period - (int)(DateTime.Now - u.GlobeFrom).TotalMilliseconds;
			u.Account = a;
		}

		bool SpendGlobe(Link link, int count)
		{
			User u = link.User;
			RefillGlobes(u);
			if (u.Account.iGlobe < count)
				return false;
			if (u.Account.iGlobe >= PlayerAssetManager.c_nMaxGlobe)
				u.GlobeFrom = DateTime.Now;
			u.Account.iGlobe -= count;
			RefillGlobes(u);
			SendGlobe(link);
			return true;
		}

		void SendGlobe(Link link)
		{
			Send(link, MSG_COMMAND.SC_UPDATE_GLOBE, new SC_UpdateGlobe { globe = link.User.Account.iGlobe, remain_next_refill_time = link.User.Account.globe_remain_next_refill_time });
		}

		void SendGoldAndCrystals(Link link)
		{
			Send(link, MSG_COMMAND.SC_UPDATE_MONEY, new SC_UpdateMoney { gold = link.User.Account.iGold, stone = link.User.Account.iStone });
		}

		// All globes for PVPLeagueManager.c_nRechargeGlobeCrystal crystals: 1 while globes are left, 2 short of crystals.
		[Answers(MSG_COMMAND.CS_SHOP_GLOBE)]
		void ShopGlobe(Link link, CS_ShopGlobe req)
		{
			User u = link.User;
			RefillGlobes(u);
			byte result = u.Account.iGlobe > 0 ? (byte)1 : u.Account.iStone < PVPLeagueManager.c_nRechargeGlobeCrystal ? (byte)2 : (byte)0;
			if (result == 0)
			{
				u.Account.iStone -= PVPLeagueManager.c_nRechargeGlobeCrystal;
				u.Account.iGlobe = PlayerAssetManager.c_nMaxGlobe;
				RefillGlobes(u);
				SendGoldAndCrystals(link);
				SendGlobe(link);
			}
			Send(link, MSG_COMMAND.SC_SHOP_GLOBE, new SC_ShopGlobe { result = result });
		}

		// ---- the arena ----

		[Answers(MSG_COMMAND.CS_ARENA_INFO)]
		void ArenaInfo(Link link, CS_ArenaInfo req)
		{
			if (link.User.Arena.Count == 0)
				ListArena(link.User);
			SendArenaInfo(link);
		}

		// The other accounts with a team, nearest in PvP score first, none tried yet.
		void ListArena(User user)
		{
			user.Arena.Clear();
			foreach (User u in m_World.Users.Where(u => u != user && PvpTeam(u) != null)
				.OrderBy(u => Math.Abs(u.Account.iPvpScore - user.Account.iPvpScore)).ThenBy(u => u.Handle))
				user.Arena.Add(new KeyValuePair<User, byte>(u, 0));
		}

		void SendArenaInfo(Link link)
		{
			User user = link.User;
			List<User> ranked = m_World.Users.OrderByDescending(u => u.Account.iPvpScore).ThenBy(u => u.Handle).ToList();
			List<object> targets = new List<object>();
			foreach (KeyValuePair<User, byte> t in user.Arena)
			{
				Team team = Shown(t.Key);
				targets.Add(new BasicArenaPlayer
				{
					target_sid = t.Key.Handle, rank = ranked.IndexOf(t.Key) + 1, ace_card = CardOf(t.Key, team.iCardHandle[team.iAceIndex]).iId,
					ability = t.Key.TeamAbility[team.iTeamId], nickname = t.Key.Account.strNickName, club_name = Fixed(t.Key.Club != null ? t.Key.Club.Name : "", 60),
					country = Fixed(m_Settings.Country, 3), pvp_score = t.Key.Account.iPvpScore, result = t.Value
				});
			}
			Send(link, MSG_COMMAND.SC_ARENA_INFO, new SC_ArenaInfo { con_win = user.ArenaWins, target_count = targets.Count }, targets.ToArray());
		}

		User ArenaTarget(User user, int sid)
		{
			int i = user.Arena.FindIndex(t => t.Key.Handle == sid && t.Value == 0);
			return i < 0 ? null : user.Arena[i].Key;
		}

		[Answers(MSG_COMMAND.CS_ARENA_TARGET_INFO)]
		void ArenaTargetInfo(Link link, CS_ArenaTargetInfo req)
		{
			User target = ArenaTarget(link.User, req.target_sid);
			SC_ArenaTargetInfo reply = new SC_ArenaTargetInfo { target_team = new BasicCardEx[11], manager = new BasicCard[6] };
			if (target != null)
				reply.target_team = TargetTeam(target, out reply.target_ace_index);
			Send(link, MSG_COMMAND.SC_ARENA_TARGET_INFO, reply);
		}

		// 1: not an untried target of the list, or no globe left.
		[Answers(MSG_COMMAND.CS_ARENA_MATCH_START)]
		void ArenaMatchStart(Link link, CS_ArenaMatchStart req)
		{
			User user = link.User, target = ArenaTarget(user, req.target_sid);
			bool ok = target != null && SpendGlobe(link, PVPArenaManager.c_nNeedEnterGlobe);
			user.ArenaPlaying = ok ? target : null;
			Send(link, MSG_COMMAND.SC_ARENA_MATCH_START, new SC_ArenaMatchStart { error_code = (byte)(ok ? 0 : 1) });
		}

		// A win: the win streak grows; the target's league row's Pr_Arena_Gold and PVPArenaManager.c_nWinGP GP,
		// with the ArenaBonuss row of the streak. A loss ends the streak. 1: not a result, 2: no match started.
		[Answers(MSG_COMMAND.CS_ARENA_MATCH_COMPLETE)]
		void ArenaMatchComplete(Link link, CS_ArenaMatchComplete req)
		{
			User user = link.User, target = user.ArenaPlaying;
			byte error = target == null || target.Handle != req.target_sid ? (byte)2 : req.result != 1 && req.result != 2 ? (byte)1 : (byte)0;
			SC_ArenaMatchComplete reply = new SC_ArenaMatchComplete { error_code = error, result = req.result };
			if (error == 0)
			{
				user.ArenaPlaying = null;
				int i = user.Arena.FindIndex(t => t.Key == target);
				user.Arena[i] = new KeyValuePair<User, byte>(target, req.result);
				user.ArenaWins = req.result == 1 ? user.ArenaWins + 1 : 0;
				if (req.result == 1)
				{
					ArenaBonus bonus = Table<ArenaBonus>("ArenaBonuss").LastOrDefault(b => b.AB_Victory <= user.ArenaWins);
					reply.earn_gold = Table<PvpRewardLink>("PvpRewardLinks")[LeagueRow(target.Account.iPvpScore)].Pr_Arena_Gold + (bonus == null ? 0 : bonus.AB_Bonus_Gold);
					reply.earn_gp = PVPArenaManager.c_nWinGP + (bonus == null ? 0 : bonus.AB_Bonus_GP);
					user.Account.iGold += reply.earn_gold;
					user.Account.iGP += reply.earn_gp;
					SendGoldAndCrystals(link);
					Send(link, MSG_COMMAND.SC_UPDATE_GP, new SC_UpdateGP { GP = user.Account.iGP });
				}
			}
			Send(link, MSG_COMMAND.SC_ARENA_MATCH_COMPLETE, reply);
		}

		// A new list of targets, none tried.
		[Answers(MSG_COMMAND.CS_ARENA_REFRESH)]
		void ArenaRefresh(Link link, CS_ArenaRefresh req)
		{
			ListArena(link.User);
			Send(link, MSG_COMMAND.SC_ARENA_REFRESH, new SC_ArenaRefresh());
			SendArenaInfo(link);
		}
	}
}
