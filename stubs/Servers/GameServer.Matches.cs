// The servers' stand-in's matches (see GameServer.cs): the story (normal, challenge, hell leagues of three
// matches a chapter), special, colosseum and trial colosseum matches, their missions and the match forum.
// It plays no match: a start takes the match's stamina (the shipped tables' match rows) and picks its goal
// reward cards from the match's box; the client plays the battle and reports it; the complete keeps what it
// reports in the account (the match cleared and the next one open, the league's record, gold, exp, the cards
// its goals won, the missions met) and sends it back with the next lists.
using System;
using System.Collections.Generic;
using System.Linq;

namespace Servers
{
	public partial class World
	{
		/// <summary>The colosseum's season and when it ends (set at the first colosseum request).</summary>
		public int ColoSeason = 1;
		public DateTime ColoSeasonEnd;
	}

	public partial class User
	{
		/// <summary>The match started and not yet reported, and the goal reward cards picked at its start.</summary>
		public int PlayingMatch;
		public int[] GoalRewards = new int[5];
		/// <summary>When the stamina point and the spirit point now refilling started (as the client counts them).</summary>
		public DateTime StaminaFrom = DateTime.Now, SpiritFrom = DateTime.Now;
		/// <summary>The chapter each story mode's league record (Account.i*League_Result_*) is about.</summary>
		public int[] LeagueChapter = new int[3];
		/// <summary>The rounds of each mode's league played so far (a bit a round).</summary>
		public int[] LeagueRounds = new int[3];
		/// <summary>The special matches played, the entries left in limited special chapters (on SpecialEntriesDay), the boss and event mileage.</summary>
		public readonly List<BasicMatch> SpecialMatches = new List<BasicMatch>();
		public readonly Dictionary<int, int> SpecialEntries = new Dictionary<int, int>();
		public DateTime SpecialEntriesDay;
		public int BossMileage, EventMileage;
		/// <summary>The colosseum run: the match to play next (0: the run's first), the run's score, the best run
		/// (matches won) and score of the season, the free resets left on ColoResetDay, the match started.</summary>
		public int ColoMatch, ColoScore, ColoHighMatch, ColoHighScore, ColoFreeResets, ColoPlaying;
		/// <summary>The account's rank in the last colosseum season, while its reward is not taken (0: none).</summary>
		public int ColoLastRank;
		public DateTime ColoResetDay;
		/// <summary>The trial colosseum's matches cleared this season (their conditions met), the match started.</summary>
		public readonly HashSet<int> TrialCleared = new HashSet<int>();
		public int TrialPlaying;
	}

	public partial class GameServer
	{
		// SC_MatchStartFail reasons, as the client's handler shows them.
		const byte StartRefused = 0, StartNoStamina = 1;

		/// <summary>A story or special match row of the shipped tables, or null.</summary>
		Match MatchRow(int id)
		{
			return Table<Match>("Matchs").Concat(Table<HMatch>("HMatchs")).Concat(Table<H2Match>("H2Matchs"))
				.Concat(Table<SMatch>("SMatchs")).FirstOrDefault(m => m.match_id == id);
		}

		/// <summary>The story chapters of a mode (normal, challenge, hell), in the game's order (by number, then id).</summary>
		List<Chapter> StoryChapters(int mode)
		{
			IEnumerable<Chapter> chapters = mode == 0 ? Table<Chapter>("Chapters") : mode == 1 ? Table<HChapter>("HChapters") : Table<H2Chapter>("H2Chapters");
			List<Chapter> ordered = chapters.ToList();
			ordered.Sort((a, b) => a.CompareSortOrder(b));
			return ordered;
		}

		/// <summary>The story mode and chapter a match belongs to (chapter null for other matches).</summary>
		Chapter StoryChapter(int matchId, out int mode)
		{
			for (mode = 0; mode < 3; mode++)
			{
				Chapter chapter = StoryChapters(mode).Find(c => c.matchs.Contains(matchId));
				if (chapter != null) return chapter;
			}
			mode = 0;
			return null;
		}

		static BasicMatch NewMatch(int id, eMATCHSTATUS status)
		{
			return new BasicMatch { MatchId = id, MatchStatus = (byte)status, sMission = new BasicMission { MissionId = id, MissionStatus = new byte[3], Value = new ushort[3] } };
		}

		/// <summary>The account's record of a match (added when missing), changed by change and sent back to its links.</summary>
		void UpdateMatch(User user, int id, Func<BasicMatch, BasicMatch> change)
		{
			int index = user.Matches.FindIndex(m => m.MatchId == id);
			BasicMatch match = index < 0 ? NewMatch(id, eMATCHSTATUS.IMPOSSIBLE) : user.Matches[index];
			match.sMission.MissionStatus = match.sMission.MissionStatus ?? new byte[3];
			match.sMission.Value = match.sMission.Value ?? new ushort[3];
			match = change(match);
			if (index < 0) user.Matches.Add(match); else user.Matches[index] = match;
			foreach (Link link in m_World.LinksOf(user))
				Send(link, MSG_COMMAND.SC_UPDATE_MATCH, new SC_UpdateMatch { updateMatch = match });
		}

		/// <summary>A point refilled each period below the maximum since from (as the client refills it); the
		/// milliseconds to the next one (0 when full).</summary>
		static int Refill(ref int value, int max, ref DateTime from, int period)
		{
			int refilled = (int)((DateTime.Now - from).TotalMilliseconds / period);
			value = value >= max ? value : Math.Min(max, value + refilled);
			if (value >= max)
			{
				from = DateTime.Now;
				return 0;
			}
			from = from.AddMilliseconds((double)refilled * period);
			return period - (int)(DateTime.Now - from).TotalMilliseconds;
		}

		/// <summary>The account's stamina and spirit refilled to now (PlayerAssetManager's refill times); the times to the next points.</summary>
		static int[] RefillStaminaSpirit(User user)
		{
			return new[] { Refill(ref user.Account.iStamina, user.Account.iMaxStamina, ref user.StaminaFrom, PlayerAssetManager.c_nSTRefillTime),
				Refill(ref user.Account.iSpirit, user.Account.iMaxSpirit, ref user.SpiritFrom, PlayerAssetManager.c_nBPRefillTime) };
		}

		void SendStaminaSpirit(Link link)
		{
			int[] next = RefillStaminaSpirit(link.User);
			Account a = link.User.Account;
			Send(link, MSG_COMMAND.SC_UPDATE_STSP, new SC_UpdateSTSP
			{
				max_stamina = a.iMaxStamina, stamina = a.iStamina, max_spirit = a.iMaxSpirit, spirit = a.iSpirit,
				stamimna_remain_next_refill_time = next[0], spirit_remain_next_refill_time = next[1]
			});
		}

		void SendMoney(Link link)
		{
			Send(link, MSG_COMMAND.SC_UPDATE_MONEY, new SC_UpdateMoney { gold = link.User.Account.iGold, stone = link.User.Account.iStone });
		}

		/// <summary>The cards the match's goal reward box can give (its drops' cards).</summary>
		List<int> BoxCards(int boxId)
		{
			Box box = Table<Box>("Boxs").Find(b => b.Box_id == boxId);
			if (box == null) return new List<int>();
			return box.Box_Drops.SelectMany(d => Table<Drop>("Drops").Where(r => r.Drop_id == d)).SelectMany(r => r.Drop_Cards).Where(c => c != 0).ToList();
		}

		/// <summary>Five goal reward cards drawn from the match's box (0 where it gives none).</summary>
		int[] PickGoalRewards(Match match)
		{
			List<int> cards = BoxCards(match.match_goal_reward);
			int[] picked = new int[5];
			for (int i = 0; i < picked.Length && cards.Count > 0; i++)
				picked[i] = cards[Random.Shared.Next(cards.Count)];
			return picked;
		}

		/// <summary>A new card for the account (as the card list shows it) and its SC_Card to the account's links.</summary>
		BasicCard AddCard(User user, int characterId, ushort level)
		{
			BasicCard card = new BasicCard
			{
				iHandle = user.NextCardHandle(), iId = characterId, iLv = Math.Max((ushort)1, level), iMaxExp = 100, iSkillLv = 1,
				iPassiveLv = new byte[] { 1, 0, 0, 0 }, iItemHandle = new long[5], iCreate_Date = DateTimeOffset.Now.ToUnixTimeSeconds()
			};
			user.Cards.Add(card);
			foreach (Link link in m_World.LinksOf(user))
				Send(link, MSG_COMMAND.SC_CARD, new SC_Card { type = 0, card = card });
			return card;
		}

		/// <summary>The total exp a level starts at (the Ranks rows' Pl_Req_Exp below it, as DBManager.GetTotalReqExp counts it).</summary>
		int TotalExp(int level)
		{
			return Table<Rank>("Ranks").Where(r => r.Pl_Level < level).Sum(r => r.Pl_Req_Exp);
		}

		/// <summary>Exp for the account, kept as its total (as the client reads it): its level follows the shipped Ranks
		/// table (the level's Pl_Req_Exp to the next), and a new level raises the maximum stamina and spirit to its row's and fills them.</summary>
		void AddExp(Link link, int exp)
		{
			User user = link.User;
			int level = user.Account.iHomeLv;
			long have = user.Account.iHomeExp + exp;
			List<Rank> ranks = Table<Rank>("Ranks");
			while (ranks.Exists(r => r.Pl_Level == level + 1) && have >= TotalExp(level + 1))
				level++;
			Rank rank = ranks.Find(r => r.Pl_Level == level);
			bool levelUp = level != user.Account.iHomeLv;
			user.Account.iHomeLv = (ushort)level;
			user.Account.iHomeExp = (uint)have;
			user.Account.iHomeMaxExp = (uint)TotalExp(level + 1);
			// The exp before SC_UserLevelUp: the client runs its level-up steps (the beginner's package asked ...) where
			// SC_UpdateUserExp changes its level.
			Send(link, MSG_COMMAND.SC_UPDATE_USER_EXP, new SC_UpdateUserExp { current_exp = (int)have, current_level = level, max_exp = (int)user.Account.iHomeMaxExp, earned_exp = exp });
			if (levelUp)
			{
				user.Account.iMaxStamina = user.Account.iStamina = Math.Max(rank.Pl_Max_St, user.Account.iStamina);
				user.Account.iMaxStamina = rank.Pl_Max_St;
				user.Account.iMaxSpirit = rank.Pl_Max_Sp;
				user.Account.iSpirit = Math.Max(rank.Pl_Max_Sp, user.Account.iSpirit);
				user.Account.iCost = (ushort)rank.Pl_Max_Cost;
				user.Account.iMaxFriend = (ushort)rank.Pl_Max_Friend;
				Send(link, MSG_COMMAND.SC_USER_LEVEL_UP, new SC_UserLevelUp { new_level = level });
				SendStaminaSpirit(link);
				Send(link, MSG_COMMAND.SC_UPDATE_FRIEND_COUNT, new SC_UpdateFriendCount { fri = rank.Pl_Max_Friend });
			}
		}

		// ---- story and special matches ----

		// A match the account has open (a special match of an open chapter), with the stamina its row asks.
		[Answers(MSG_COMMAND.CS_MATCH_START)]
		void MatchStart(Link link, CS_MatchStart req)
		{
			User user = link.User;
			Match match = MatchRow(req.match_id);
			RefillStaminaSpirit(user);
			byte reason = match == null ? StartRefused : !CanPlay(user, match) ? (match is SMatch ? SpecialStartRefusal(user, (SMatch)match) : StartRefused)
				: user.Account.iStamina < match.match_req_st ? StartNoStamina : byte.MaxValue;
			if (reason != byte.MaxValue)
			{
				Send(link, MSG_COMMAND.SC_MATCHSTART_FAIL, new SC_MatchStartFail { reason = reason });
				return;
			}
			user.Account.iStamina -= match.match_req_st;
			user.PlayingMatch = match.match_id;
			user.GoalRewards = PickGoalRewards(match);
			SendStaminaSpirit(link);
			HelperPoints(link, req.friend_sid);
			Send(link, MSG_COMMAND.SC_MATCH_START, new SC_MatchStart
			{
				reward_type = new byte[5], reward_card_id = user.GoalRewards, reward_plus = new byte[5], isnewcard = NewCardFlags(user, user.GoalRewards),
				reward_gettype = new byte[5], reward_card_lv = Math.Max(1, match.match_goal_reward_lv)
			});
		}

		bool CanPlay(User user, Match match)
		{
			if (match is SMatch)
				return CanPlaySpecial(user, (SMatch)match);
			BasicMatch? known = user.Matches.Cast<BasicMatch?>().FirstOrDefault(m => m.Value.MatchId == match.match_id);
			return known != null && known.Value.MatchStatus != (byte)eMATCHSTATUS.IMPOSSIBLE;
		}

		// A card new to the account: only its first copy of the list is new.
		static byte[] NewCardFlags(User user, int[] cards)
		{
			return cards.Select((id, i) => (byte)(id != 0 && !user.Cards.Exists(c => c.iId == id) && Array.IndexOf(cards, id) == i ? 1 : 0)).ToArray();
		}

		// The reported result of the match started: a win clears it and opens the chapter's next match (the
		// next chapter's first after the last); the goals won their reward cards; the match row's gold and exp
		// (half for a draw or a loss) go to the account, the exp to the team's cards too; the missions met.
		[Answers(MSG_COMMAND.CS_MATCH_COMPLETE)]
		void MatchComplete(Link link, CS_MatchComplete req)
		{
			User user = link.User;
			Match match = MatchRow(req.match_id);
			if (match == null || user.PlayingMatch != req.match_id)
			{
				// A report of no match started: the client's dummy answer (match 0) ends its wait.
				Send(link, MSG_COMMAND.SC_MATCH_COMPLETE, new SC_MatchComplete { card_exp = new int[11], reward_type = new byte[5], get_card_id = new int[5], isnewcard = new byte[5], reward_gettype = new byte[5], get_card_clover = new byte[5] });
				return;
			}
			user.PlayingMatch = 0;
			bool win = req.point > req.lose_point, draw = req.point == req.lose_point;

			int[] won = new int[5];
			byte[] isNew = NewCardFlags(user, user.GoalRewards);
			for (int i = 0; i < Math.Min((int)req.point, won.Length); i++)
				if (user.GoalRewards[i] != 0)
					AddCard(user, won[i] = user.GoalRewards[i], (ushort)Math.Max(1, match.match_goal_reward_lv));

			int gold = win ? match.match_gold : match.match_gold / 2, exp = win ? match.match_exp : match.match_exp / 2;
			user.Account.iGold += gold;
			SendMoney(link);
			AddExp(link, exp);
			int[] cardExp = TeamCardExp(user, req.team_id, exp);

			if (req.point > 0 || win)
				user.Account.iMaxScore = Math.Max(user.Account.iMaxScore, req.score);

			int mode;
			Chapter chapter = StoryChapter(match.match_id, out mode);
			if (chapter != null)
				StoryResult(link, chapter, mode, match.match_id, win, draw);
			if (match is SMatch)
				SpecialResult(link, (SMatch)match, win);
			MissionResult(user, match.match_id, req, win);

			Account a = user.Account;
			int[] league = LeagueOf(a, mode);
			Send(link, MSG_COMMAND.SC_MATCH_COMPLETE, new SC_MatchComplete
			{
				match_id = req.match_id, point = req.point, lose_point = req.lose_point,
				now_friend_count = 0,
				league_result_my = league[0], league_result_t1 = league[1], league_result_t2 = league[2], league_result_t3 = league[3],
				get_exp = (uint)exp, card_exp = cardExp, get_gold = (uint)gold,
				get_boss_mileage = (uint)(match is SMatch && win ? BossMileageOf((SMatch)match) : 0),
				get_event_mileage = (uint)(match is SMatch && win ? EventMileageOf((SMatch)match) : 0),
				maxscore = a.iMaxScore, score = req.score,
				reward_type = new byte[5], get_card_id = won, isnewcard = isNew, reward_gettype = new byte[5], get_card_clover = new byte[5],
				get_card_lv = Math.Max(1, match.match_goal_reward_lv)
			});
		}

		/// <summary>The exp each card of the team played gets (in the team's slot order), kept in the cards.</summary>
		int[] TeamCardExp(User user, byte teamId, int exp)
		{
			int[] cardExp = new int[11];
			Team team = user.Teams.Find(t => t.iTeamId == teamId);
			if (team.iCardHandle == null) team = user.Teams.Find(t => t.iTeamId == user.MainTeam);
			for (int i = 0; i < cardExp.Length && team.iCardHandle != null && i < team.iCardHandle.Length; i++)
			{
				int index = user.Cards.FindIndex(c => c.iHandle == team.iCardHandle[i]);
				if (index < 0) continue;
				BasicCard card = user.Cards[index];
				card.iExp = Math.Min(card.iMaxExp, card.iExp + exp);
				user.Cards[index] = card;
				cardExp[i] = exp;
			}
			return cardExp;
		}

		/// <summary>The story mode's league record in the account: the player's and the three rivals', each points*1000 + W*100 + D*10 + L.</summary>
		static int[] LeagueOf(Account a, int mode)
		{
			return mode == 0 ? new[] { a.iLeague_Result_My, a.iLeague_Result_T1, a.iLeague_Result_T2, a.iLeague_Result_T3 }
				: mode == 1 ? new[] { a.iHLeague_Result_My, a.iHLeague_Result_T1, a.iHLeague_Result_T2, a.iHLeague_Result_T3 }
				: new[] { a.iH2League_Result_My, a.iH2League_Result_T1, a.iH2League_Result_T2, a.iH2League_Result_T3 };
		}

		static void SetLeague(ref Account a, int mode, int[] r)
		{
			if (mode == 0) { a.iLeague_Result_My = r[0]; a.iLeague_Result_T1 = r[1]; a.iLeague_Result_T2 = r[2]; a.iLeague_Result_T3 = r[3]; }
			else if (mode == 1) { a.iHLeague_Result_My = r[0]; a.iHLeague_Result_T1 = r[1]; a.iHLeague_Result_T2 = r[2]; a.iHLeague_Result_T3 = r[3]; }
			else { a.iH2League_Result_My = r[0]; a.iH2League_Result_T1 = r[1]; a.iH2League_Result_T2 = r[2]; a.iH2League_Result_T3 = r[3]; }
		}

		// The chapter's league of four teams, played in three rounds: round k is the player against the rival
		// team of the chapter's k-th match (the result the client reports) and the two other rivals against
		// each other (the stronger by their match rows' card levels wins, equal ones draw). Each result counts
		// W*100 + D*10 + L with 3 points (1000 each) a win and 1 a draw. A new chapter, or a league over (three
		// games played, or one lost), starts a new record. A win clears the match and opens the next one;
		// winning the whole league gives the chapter's reward.
		void StoryResult(Link link, Chapter chapter, int mode, int matchId, bool win, bool draw)
		{
			User user = link.User;
			int[] league = LeagueOf(user.Account, mode);
			int played = league[0] / 100 % 10 + league[0] / 10 % 10 + league[0] % 10;
			if (user.LeagueChapter[mode] != chapter.chapter_id || played >= 3 || league[0] % 10 > 0)
			{
				league = new int[4];
				user.LeagueRounds[mode] = 0;
			}
			user.LeagueChapter[mode] = chapter.chapter_id;
			int round = Array.IndexOf(chapter.matchs, matchId);
			Count(league, 0, 1 + round, win ? 1 : draw ? 0 : -1);
			if ((user.LeagueRounds[mode] & (1 << round)) == 0)
			{
				int[] others = Enumerable.Range(0, 3).Where(r => r != round && chapter.matchs[r] != 0).ToArray();
				if (others.Length == 2)
					Count(league, 1 + others[0], 1 + others[1], Math.Sign(Strength(chapter.matchs[others[0]]) - Strength(chapter.matchs[others[1]])));
				user.LeagueRounds[mode] |= 1 << round;
			}
			SetLeague(ref user.Account, mode, league);

			bool cleared = user.Matches.Exists(m => m.MatchId == matchId && m.MatchStatus == (byte)eMATCHSTATUS.CLEAR);
			bool leagueWon = !cleared && win && chapter.matchs.Where(id => id != 0 && id != matchId).All(id => user.Matches.Exists(m => m.MatchId == id && m.MatchStatus == (byte)eMATCHSTATUS.CLEAR));
			UpdateMatch(user, matchId, m => { m.MatchStatus = (byte)(win || cleared ? eMATCHSTATUS.CLEAR : eMATCHSTATUS.LOSE); return m; });
			if (leagueWon)
				GiveReward(link, chapter.chapter_reword, chapter.chapter_rewordrate);
			if (!win)
				return;
			int next = round + 1;
			int nextMatch = next < chapter.matchs.Length ? chapter.matchs[next] : 0;
			if (nextMatch == 0)
			{
				List<Chapter> chapters = StoryChapters(mode);
				Chapter nextChapter = chapters.ElementAtOrDefault(chapters.FindIndex(c => c.chapter_id == chapter.chapter_id) + 1);
				nextMatch = nextChapter == null ? 0 : nextChapter.chapter_1;
				// The new chapter's other matches are known too, locked until their turn.
				if (nextChapter != null)
					foreach (int later in nextChapter.matchs.Skip(1).Where(id => id != 0 && !user.Matches.Exists(m => m.MatchId == id)))
						UpdateMatch(user, later, m => m);
			}
			if (nextMatch != 0 && !user.Matches.Exists(m => m.MatchId == nextMatch && m.MatchStatus != (byte)eMATCHSTATUS.IMPOSSIBLE))
				UpdateMatch(user, nextMatch, m => { m.MatchStatus = (byte)eMATCHSTATUS.POSSIBLE; return m; });
		}

		/// <summary>A game between two of the league's teams: result 1 the first won, 0 a draw, -1 the second won.</summary>
		static void Count(int[] league, int a, int b, int result)
		{
			league[a] += result > 0 ? 3100 : result == 0 ? 1010 : 1;
			league[b] += result < 0 ? 3100 : result == 0 ? 1010 : 1;
		}

		/// <summary>A rival team's strength: the levels of its cards in the match row.</summary>
		int Strength(int matchId)
		{
			Match m = MatchRow(matchId);
			return m == null ? 0 : m.match_player_f1_lv + m.match_player_f2_lv + m.match_player_f3_lv + m.match_player_f4_lv + m.match_player_m1_lv + m.match_player_m2_lv
				+ m.match_player_m3_lv + m.match_player_m4_lv + m.match_player_d1_lv + m.match_player_d2_lv + m.match_player_d3_lv + m.match_player_d4_lv + m.match_player_g_lv;
		}

		/// <summary>A reward of the shipped tables' kinds (gold, crystals, exp; a card) to the account, sent to it.</summary>
		void GiveReward(Link link, eMissionRewardType type, int amount)
		{
			User user = link.User;
			switch (type)
			{
			case eMissionRewardType.GOLD: user.Account.iGold += amount; SendMoney(link); break;
			case eMissionRewardType.CRY: user.Account.iStone += amount; SendMoney(link); break;
			case eMissionRewardType.EXP: AddExp(link, amount); break;
			case eMissionRewardType.CARD: AddCard(user, amount, 1); break;
			}
		}

		// The match's missions (the shipped Missions row of the match): each of its three counts the
		// reported result its type names and is met (status 1) at its target.
		void MissionResult(User user, int matchId, CS_MatchComplete req, bool win)
		{
			Mission mission = Table<Mission>("Missions").Find(m => m.mission_id == matchId);
			if (mission == null || !user.Matches.Exists(m => m.MatchId == matchId))
				return;
			eMissionType[] types = { mission.mission_type1, mission.mission_type2, mission.mission_type3 };
			int[] targets = { mission.mission_target1, mission.mission_target2, mission.mission_target3 };
			UpdateMatch(user, matchId, m =>
			{
				for (int i = 0; i < 3; i++)
				{
					int value = m.sMission.Value[i];
					switch (types[i])
					{
					case eMissionType.GOAL: value = Math.Max(value, req.point); break;
					case eMissionType.WIN: value += win ? 1 : 0; break;
					case eMissionType.NOLOSE: value += win && req.lose_point == 0 ? 1 : 0; break;
					case eMissionType.SCORE: value = (int)Math.Max(value, req.score); break;
					default: continue;
					}
					m.sMission.Value[i] = (ushort)Math.Min(value, ushort.MaxValue);
					if (m.sMission.MissionStatus[i] == (byte)eMissionStatus.PROGRESS && value >= targets[i])
						m.sMission.MissionStatus[i] = (byte)eMissionStatus.COMPLTE;
				}
				return m;
			});
		}

		// ---- special matches ----

		/// <summary>The special chapters open now (their own dates) with the matches they hold.</summary>
		List<SChapter> OpenSpecialChapters()
		{
			return Table<SChapter>("SChapters").Where(c => c.IsValidDate(DateTime.Now)).ToList();
		}

		/// <summary>The account's entries left in a limited special chapter (its chapter_reset_count to start with, and each new day).</summary>
		static int EntriesLeft(User user, SChapter chapter)
		{
			if (user.SpecialEntriesDay != DateTime.Today)
			{
				user.SpecialEntriesDay = DateTime.Today;
				user.SpecialEntries.Clear();
			}
			int left;
			return user.SpecialEntries.TryGetValue(chapter.chapter_id, out left) ? left : chapter.chapter_reset_count;
		}

		BasicSpecialMatch SpecialRecord(User user, SChapter chapter, int matchId)
		{
			BasicMatch played = user.SpecialMatches.Find(m => m.MatchId == matchId);
			DateTime end = chapter.chapter_end_day != 0 ? Util.GetDateTime(chapter.chapter_end_day.ToString(), chapter.chapter_end_time) : DateTime.Today.AddDays(1);
			return new BasicSpecialMatch
			{
				match = played.sMission.Value != null ? played : NewMatch(matchId, eMATCHSTATUS.POSSIBLE),
				remain_time = (uint)Math.Max(0, (end - DateTime.Now).TotalMinutes),
				isOpen = true,
				remain_count = (byte)EntriesLeft(user, chapter)
			};
		}

		// The special matches of the chapters open now, with what the account did in them.
		[Answers(MSG_COMMAND.CS_REFRESH_SPECIAL_MATCH)]
		void RefreshSpecialMatch(Link link, CS_RefreshSpecialMatch req)
		{
			List<object> records = OpenSpecialChapters().SelectMany(c => c.matchs.Where(id => id != 0).Select(id => (object)SpecialRecord(link.User, c, id))).ToList();
			Send(link, MSG_COMMAND.SC_ALL_SPECIAL_MATCH, new SC_AllSpecialMatch { match_count = records.Count }, records.ToArray());
		}

		bool CanPlaySpecial(User user, SMatch match)
		{
			SChapter chapter = OpenSpecialChapters().Find(c => c.chapter_id == match.chapter_id);
			return chapter != null && (chapter.chapter_reset_count == 0 || EntriesLeft(user, chapter) > 0);
		}

		/// <summary>Why a special match can't start: its chapter closed (2), or its entries used up (3).</summary>
		byte SpecialStartRefusal(User user, SMatch match)
		{
			return OpenSpecialChapters().Exists(c => c.chapter_id == match.chapter_id) ? (byte)3 : (byte)2;
		}

		// A special match played: an entry of a limited chapter used; a win clears it and adds its
		// mileage (a boss chapter's to the boss mileage, the others' to the event mileage), sent back.
		void SpecialResult(Link link, SMatch match, bool win)
		{
			User user = link.User;
			SChapter chapter = Table<SChapter>("SChapters").Find(c => c.chapter_id == match.chapter_id);
			if (chapter.chapter_reset_count > 0)
				user.SpecialEntries[chapter.chapter_id] = Math.Max(0, EntriesLeft(user, chapter) - 1);
			int index = user.SpecialMatches.FindIndex(m => m.MatchId == match.match_id);
			BasicMatch played = index < 0 ? NewMatch(match.match_id, eMATCHSTATUS.POSSIBLE) : user.SpecialMatches[index];
			if (win) played.MatchStatus = (byte)eMATCHSTATUS.CLEAR;
			if (index < 0) user.SpecialMatches.Add(played); else user.SpecialMatches[index] = played;
			if (win)
			{
				user.BossMileage += BossMileageOf(match);
				user.EventMileage += EventMileageOf(match);
			}
			Send(link, MSG_COMMAND.SC_SPECIAL_MATCH, new SC_SpecialMatch { updated_match = SpecialRecord(user, chapter, match.match_id) });
			SendBossMileage(link);
			SendEventMileage(link);
		}

		/// <summary>A won match's boss mileage: its row's score, in a boss chapter.</summary>
		int BossMileageOf(SMatch match)
		{
			return SpecialChapterType(match) == eSPECIALCHAPTER.BOSS ? match.match_score : 0;
		}

		/// <summary>A won match's event mileage: its row's score, in an event chapter.</summary>
		int EventMileageOf(SMatch match)
		{
			return SpecialChapterType(match) == eSPECIALCHAPTER.EVENT ? match.match_score : 0;
		}

		eSPECIALCHAPTER SpecialChapterType(SMatch match)
		{
			SChapter chapter = Table<SChapter>("SChapters").Find(c => c.chapter_id == match.chapter_id);
			return chapter == null ? eSPECIALCHAPTER.MAX : chapter.chapter_type;
		}

		// The boss mileage the account holds, while a boss chapter is open (to its end).
		void SendBossMileage(Link link)
		{
			SChapter boss = OpenSpecialChapters().Find(c => c.chapter_type == eSPECIALCHAPTER.BOSS);
			Send(link, MSG_COMMAND.SC_UPDATE_BOSSMILEAGE, new SC_UpdateBossMileage
			{
				remain_second = SecondsToEnd(boss), isOpen = boss != null, value = link.User.BossMileage
			});
		}

		// The seconds to an open chapter's end (to tomorrow, with none open or no end set).
		static int SecondsToEnd(SChapter open)
		{
			DateTime end = open != null && open.chapter_end_day != 0 ? Util.GetDateTime(open.chapter_end_day.ToString(), open.chapter_end_time) : DateTime.Today.AddDays(1);
			return (int)(end - DateTime.Now).TotalSeconds;
		}

		[Answers(MSG_COMMAND.CS_REQUEST_BOSSMILEAGE)]
		void RequestBossMileage(Link link, CS_RequestBossMileage req)
		{
			SendBossMileage(link);
		}

		// The event mileage the account holds, while an event chapter is open (to its end).
		void SendEventMileage(Link link)
		{
			SChapter open = OpenSpecialChapters().Find(c => c.chapter_type == eSPECIALCHAPTER.EVENT);
			Send(link, MSG_COMMAND.SC_UPDATE_EVENT_MILEAGE, new SC_UpdateEventMileage
			{
				remain_second = SecondsToEnd(open), isOpen = open != null, value = link.User.EventMileage
			});
		}

		[Answers(MSG_COMMAND.CS_REQUEST_EVENT_MILEAGE)]
		void RequestEventMileage(Link link, CS_RequestEventMileage req)
		{
			SendEventMileage(link);
		}

		// ---- a match's missions ----

		// Every mission met (status 1) of the match: its reward (the Missions row's) given, the mission done (2).
		[Answers(MSG_COMMAND.CS_MISSION_REWARD_ALL)]
		void MissionRewardAll(Link link, CS_MissionRewardAll req)
		{
			User user = link.User;
			Mission mission = Table<Mission>("Missions").Find(m => m.mission_id == req.match_id);
			BasicMatch match = user.Matches.Find(m => m.MatchId == req.match_id);
			if (mission == null || match.sMission.MissionStatus == null || !match.sMission.MissionStatus.Contains((byte)eMissionStatus.COMPLTE))
			{
				Send(link, MSG_COMMAND.SC_MISSION_REWARD_FAIL, new SC_MissionRewardFail { fail_reason = 0 });
				return;
			}
			eMissionRewardType[] types = { mission.mission_reword1, mission.mission_reword2, mission.mission_reword3 };
			int[] values = { mission.mission_rewordrate1, mission.mission_rewordrate2, mission.mission_rewordrate3 };
			byte[] given = new byte[3];
			int[] amounts = new int[3];
			UpdateMatch(user, req.match_id, m =>
			{
				for (int i = 0; i < 3; i++)
					if (m.sMission.MissionStatus[i] == (byte)eMissionStatus.COMPLTE)
					{
						m.sMission.MissionStatus[i] = (byte)eMissionStatus.COMPLTE_RECEIVE;
						given[i] = (byte)(types[i] + 1);
						amounts[i] = values[i];
					}
				return m;
			});
			for (int i = 0; i < 3; i++)
				if (given[i] != 0)
					GiveReward(link, types[i], values[i]);
			Send(link, MSG_COMMAND.SC_MISSION_REWARD_ALL, new SC_MissionRewardAll { match_id = req.match_id, reward_type = given, reward_value = amounts });
		}

		// ---- extra match entries ----

		/// <summary>A market row's offer: the entries of its match's chapter (chapter_reset_count) for the
		/// match row's gold each.</summary>
		BasicMatchMakret MarketOffer(User user, MatchMarket market)
		{
			SMatch match = (SMatch)MatchRow(market.market_match_id);
			SChapter chapter = Table<SChapter>("SChapters").Find(c => c.chapter_id == match.chapter_id);
			int count = Math.Max(1, chapter.chapter_reset_count);
			return new BasicMatchMakret { index = market.market_id, match_id = match.match_id, count = (byte)count, price_type = 1, price = match.match_gold * count, remain_count = (byte)EntriesLeft(user, chapter) };
		}

		[Answers(MSG_COMMAND.CS_SHOP_MATCH_LIST)]
		void ShopMatchList(Link link, CS_ShopMatch_List req)
		{
			List<object> offers = Table<MatchMarket>("MatchMarkets").Where(m => MatchRow(m.market_match_id) is SMatch).Select(m => (object)MarketOffer(link.User, m)).ToList();
			Send(link, MSG_COMMAND.SC_SHOP_MATCH_LIST, new SC_ShopMatch_List { count = offers.Count }, offers.ToArray());
		}

		// SC_ShopMatch results as the client shows them: 0 bought, 4 not enough gold.
		[Answers(MSG_COMMAND.CS_SHOP_MATCH)]
		void ShopMatch(Link link, CS_ShopMatch req)
		{
			User user = link.User;
			MatchMarket market = Table<MatchMarket>("MatchMarkets").Find(m => m.market_id == req.index);
			BasicMatchMakret offer = MarketOffer(user, market);
			SMatch match = (SMatch)MatchRow(offer.match_id);
			if (user.Account.iGold < offer.price)
			{
				Send(link, MSG_COMMAND.SC_SHOP_MATCH, new SC_ShopMatch { chapter_id = match.chapter_id, match_id = match.match_id, result = 4 });
				return;
			}
			SChapter chapter = Table<SChapter>("SChapters").Find(c => c.chapter_id == match.chapter_id);
			user.Account.iGold -= offer.price;
			user.SpecialEntries[chapter.chapter_id] = EntriesLeft(user, chapter) + offer.count;
			SendMoney(link);
			Send(link, MSG_COMMAND.SC_SPECIAL_MATCH, new SC_SpecialMatch { updated_match = SpecialRecord(user, chapter, match.match_id) });
			Send(link, MSG_COMMAND.SC_SHOP_MATCH, new SC_ShopMatch { chapter_id = match.chapter_id, match_id = match.match_id, result = 0 });
		}
	
		// ---- colosseum ----

		// SC_ColosseumStart results as the client shows them (match_id -1): 1 the run is over, 2 not enough spirit.
		const byte ColoRunOver = 1, ColoNoSpirit = 2;
		/// <summary>The colosseum's run of matches (season A's rows, CMatchAs), by their match_open links.</summary>
		List<CMatch> ColosseumRows()
		{
			return Table<CMatchA>("CMatchAs").Cast<CMatch>().ToList();
		}

		/// <summary>The match the account plays next in its run (the run's first, match_number 1, to begin with).</summary>
		CMatch ColosseumMatch(User user)
		{
			List<CMatch> rows = ColosseumRows();
			return rows.Find(r => r.match_id == user.ColoMatch) ?? rows.Where(r => r.match_number > 0).OrderBy(r => r.match_number).First();
		}

		/// <summary>A new day's free resets (the Propertys arena_free_reset_count).</summary>
		void ColosseumNewDay(User user)
		{
			if (user.ColoResetDay != DateTime.Today)
			{
				user.ColoResetDay = DateTime.Today;
				user.ColoFreeResets = ShopProperty("arena_free_reset_count", 0);
			}
		}

		/// <summary>The accounts ranked this season (a match won), best run first, then best score.</summary>
		List<User> ColosseumRanking()
		{
			return m_World.Users.Where(u => u.ColoHighMatch > 0).OrderByDescending(u => u.ColoHighMatch).ThenByDescending(u => u.ColoHighScore).ToList();
		}

		BasicColosseumRank ColosseumRank(User user, int rank)
		{
			Team team = user.Teams.Find(t => t.iTeamId == user.MainTeam);
			long ace = team.iCardHandle != null && team.iAceIndex >= 0 && team.iAceIndex < team.iCardHandle.Length ? team.iCardHandle[team.iAceIndex] : 0;
			return new BasicColosseumRank
			{
				sid = user.Handle, card_id = user.Cards.Find(c => c.iHandle == ace).iId, strNickName = Fixed(user.NickName, 40), rank = rank,
				match = user.ColoHighMatch, score = user.ColoHighScore, country = Fixed(m_Settings.Country, 3),
				club_name = Fixed(user.Club != null ? user.Club.Name : "", 60)
			};
		}

		/// <summary>A page (five) of the season's ranking, empty places with sid 0.</summary>
		BasicColosseumRank[] ColosseumRankPage(int page)
		{
			List<User> ranking = ColosseumRanking();
			return Enumerable.Range(page * 5, 5).Select(i => i < ranking.Count ? ColosseumRank(ranking[i], i + 1)
				: new BasicColosseumRank { strNickName = new byte[40], country = new byte[3], club_name = new byte[60] }).ToArray();
		}

		/// <summary>The season's end passed: the season is over (see EndColosseumSeason).</summary>
		void ColosseumSeason()
		{
			if (m_World.ColoSeasonEnd == default(DateTime))
				m_World.ColoSeasonEnd = SeasonEnd();
			else if (DateTime.Now >= m_World.ColoSeasonEnd)
				EndColosseumSeason();
		}

		/// <summary>The colosseum's season over (at its end, Monday): each account keeps its rank for the
		/// season's reward, every run and record starts again, and the next season runs to the next Monday.</summary>
		public void EndColosseumSeason()
		{
			List<User> ranking = ColosseumRanking();
			foreach (User u in m_World.Users)
			{
				u.ColoLastRank = ranking.IndexOf(u) + 1;
				u.ColoMatch = u.ColoScore = u.ColoHighMatch = u.ColoHighScore = 0;
			}
			m_World.ColoSeason++;
			m_World.ColoSeasonEnd = SeasonEnd();
		}

		/// <summary>The shipped CRewards row of the account's last season's rank (min -1: that rank only), or null.</summary>
		CReward ColosseumSeasonReward(User user)
		{
			int rank = user.ColoLastRank;
			return rank == 0 ? null : Table<CReward>("CRewards").Find(r => r.creward_min == -1 ? rank == r.creward_max : r.creward_min <= rank && rank <= r.creward_max);
		}

		// The season (a week, to Monday) left, then the account's run, its rank, the ranking's first page and
		// its friends' (and its own) records for the friend ranking.
		[Answers(MSG_COMMAND.CS_COLOSSEUM_INFO)]
		void ColosseumInfo(Link link, CS_ColosseumInfo req)
		{
			User user = link.User;
			ColosseumSeason();
			ColosseumNewDay(user);
			Send(link, MSG_COMMAND.SC_COLOSSEUM_REMAIN_COUNT, new SC_Colosseum_RemainCount { remain_second = (int)(m_World.ColoSeasonEnd - DateTime.Now).TotalSeconds });
			List<User> ranking = ColosseumRanking();
			List<object> friends = new[] { user }.Concat(user.Friends).Select(u => (object)ColosseumRank(u, ranking.IndexOf(u) + 1)).ToList();
			Send(link, MSG_COMMAND.SC_COLOSSEUM_INFO, new SC_ColosseumInfo
			{
				free_reset = user.ColoFreeResets, now_rank = ranking.IndexOf(user) + 1, now_match = ColosseumMatch(user).match_id, now_score = user.ColoScore,
				high_match = user.ColoHighMatch, high_score = user.ColoHighScore, season = m_World.ColoSeason, max_list = ranking.Count,
				Rank = ColosseumRankPage(0), reward_type = ColosseumSeasonReward(user) != null ? 1 : 0, friend_rank_count = friends.Count
			}, friends.ToArray());
		}

		// A page of the season's ranking (the world's; the client pages the friends' itself).
		[Answers(MSG_COMMAND.CS_COLOSSEUM_CHANGE_RANK_PAGE)]
		void ColosseumChangeRankPage(Link link, CS_ColosseumChangeRankPage req)
		{
			Send(link, MSG_COMMAND.SC_COLOSSEUM_CHANGE_RANK_PAGE, new SC_ColosseumChangeRankPage
			{
				Rank = ColosseumRankPage(Math.Max(0, req.page)), type = req.type, page = Math.Max(0, req.page), max_list = ColosseumRanking().Count
			});
		}

		// The run's next match, for its row's spirit (match_req_bp); refused when the run is over (its last row
		// opens none) or the spirit is short.
		[Answers(MSG_COMMAND.CS_COLOSSEUM_START)]
		void ColosseumStart(Link link, CS_ColosseumStart req)
		{
			User user = link.User;
			CMatch match = ColosseumMatch(user);
			RefillStaminaSpirit(user);
			byte refusal = match.match_open == 0 ? ColoRunOver : user.Account.iSpirit < match.match_req_bp ? ColoNoSpirit : (byte)0;
			if (refusal != 0)
			{
				Send(link, MSG_COMMAND.SC_COLOSSEUM_START, new SC_ColosseumStart { match_id = -1, result = refusal });
				return;
			}
			user.Account.iSpirit -= match.match_req_bp;
			user.ColoPlaying = match.match_id;
			SendStaminaSpirit(link);
			Send(link, MSG_COMMAND.SC_COLOSSEUM_START, new SC_ColosseumStart { match_id = match.match_id });
		}

		// The reported result of the run's match: a win adds its score to the run's, moves the run to the match
		// its row opens and gives its GP (match_reward), the exp (the account's match_player_exp, the team's
		// cards' match_exp; half unless won); a loss leaves the run where it was.
		[Answers(MSG_COMMAND.CS_COLOSSEUM_COMPLETE)]
		void ColosseumComplete(Link link, CS_ColosseumComplete req)
		{
			User user = link.User;
			CMatch match = ColosseumRows().Find(r => r.match_id == req.match_id);
			if (match == null || user.ColoPlaying != req.match_id)
			{
				Send(link, MSG_COMMAND.SC_COLOSSEUM_COMPLETE, new SC_ColosseumComplete { match_id = -1 });
				return;
			}
			user.ColoPlaying = 0;
			bool win = req.point > req.lose_point;
			int exp = win ? match.match_player_exp : match.match_player_exp / 2, cardExp = win ? match.match_exp : match.match_exp / 2;
			if (win)
			{
				user.ColoScore += req.score;
				user.ColoMatch = match.match_open;
				user.ColoHighMatch = Math.Max(user.ColoHighMatch, match.match_number);
				user.ColoHighScore = Math.Max(user.ColoHighScore, user.ColoScore);
				user.Account.iGP += match.match_reward;
				Send(link, MSG_COMMAND.SC_UPDATE_GP, new SC_UpdateGP { GP = user.Account.iGP });
			}
			AddExp(link, exp);
			TeamCardExp(user, req.team_id, cardExp);
			Send(link, MSG_COMMAND.SC_COLOSSEUM_COMPLETE, new SC_ColosseumComplete
			{
				match_id = req.match_id, result = (byte)(win ? 1 : 0), get_exp = (ushort)cardExp, get_player_exp = (ushort)exp,
				now_score = user.ColoScore, high_score = user.ColoHighScore
			});
		}

		// The run back to its first match and score 0: the day's free reset, or one for the Propertys
		// arena_reset_price crystals; 1 when neither.
		[Answers(MSG_COMMAND.CS_COLOSSEUM_RESET)]
		void ColosseumReset(Link link, CS_ColosseumReset req)
		{
			User user = link.User;
			ColosseumNewDay(user);
			int price = ShopProperty("arena_reset_price", 0);
			if (user.ColoFreeResets == 0 && user.Account.iStone < price)
			{
				Send(link, MSG_COMMAND.SC_COLOSSEUM_RESET, new SC_ColosseumReset { result = 1 });
				return;
			}
			if (user.ColoFreeResets > 0)
				user.ColoFreeResets--;
			else
			{
				user.Account.iStone -= price;
				SendMoney(link);
			}
			user.ColoMatch = 0;
			user.ColoScore = 0;
			Send(link, MSG_COMMAND.SC_COLOSSEUM_RESET, new SC_ColosseumReset { result = 0 });
		}

		// The last season's reward, its rank's CRewards row (type: the row's kind + 1), once; type 0 and value
		// 0 when there is none (no last season, or no rank in it).
		[Answers(MSG_COMMAND.CS_COLOSSEUM_REWARD)]
		void ColosseumReward(Link link, CS_ColosseumReward req)
		{
			ColosseumSeason();
			CReward reward = ColosseumSeasonReward(link.User);
			if (reward == null)
			{
				Send(link, MSG_COMMAND.SC_COLOSSEUM_REWARD, new SC_ColosseumReward());
				return;
			}
			link.User.ColoLastRank = 0;
			GiveReward(link, reward.creward_content, reward.creward_value);
			Send(link, MSG_COMMAND.SC_COLOSSEUM_REWARD, new SC_ColosseumReward { type = (int)reward.creward_content + 1, value = reward.creward_value });
		}
	
		// ---- trial colosseum ----

		// SC_Hope_Fail's error the client shows its box for.
		const int TrialRefused = 100;

		/// <summary>The trial colosseum's season: its fifty matches (season A's rows, C2MatchAs, ten a difficulty).</summary>
		List<C2Match> TrialRows()
		{
			return Table<C2MatchA>("C2MatchAs").Cast<C2Match>().OrderBy(m => m.match_difficulty).ThenBy(m => m.match_id).Take(50).ToList();
		}

		/// <summary>The end of the week (Monday), when the colosseum's and the trial colosseum's seasons end.</summary>
		static DateTime SeasonEnd()
		{
			int days = ((int)DayOfWeek.Monday - (int)DateTime.Today.DayOfWeek + 7) % 7;
			return DateTime.Today.AddDays(days == 0 ? 7 : days);
		}

		// The season's matches and which the account cleared.
		[Answers(MSG_COMMAND.CS_HOPE_INFO)]
		void HopeInfo(Link link, CS_Hope_Info req)
		{
			List<C2Match> rows = TrialRows();
			SC_Hope_Info info = new SC_Hope_Info
			{
				season_id = 1, season_type = 0, match_id = new int[50], is_match_complete = new byte[50],
				remain_second = (int)(SeasonEnd() - DateTime.Now).TotalSeconds, total_second = 7 * 24 * 3600
			};
			for (int i = 0; i < rows.Count; i++)
			{
				info.match_id[i] = rows[i].match_id;
				info.is_match_complete[i] = (byte)(link.User.TrialCleared.Contains(rows[i].match_id) ? 1 : 0);
			}
			Send(link, MSG_COMMAND.SC_HOPE_INFO, info);
		}

		// A match of the season for its row's spirit (the client checks its entry conditions and the spirit first).
		[Answers(MSG_COMMAND.CS_HOPE_START)]
		void HopeStart(Link link, CS_Hope_Start req)
		{
			User user = link.User;
			C2Match match = TrialRows().Find(m => m.match_id == req.match_id);
			RefillStaminaSpirit(user);
			if (match == null || user.Account.iSpirit < match.match_req_bp)
			{
				Send(link, MSG_COMMAND.SC_HOPE_FAIL, new SC_Hope_Fail { type = (int)eMatchType.MAT, match_id = req.match_id, err_code = TrialRefused });
				return;
			}
			user.Account.iSpirit -= match.match_req_bp;
			user.TrialPlaying = match.match_id;
			SendStaminaSpirit(link);
			HelperPoints(link, req.friend_sid);
			Send(link, MSG_COMMAND.SC_HOPE_START, new SC_Hope_Start { match_id = match.match_id });
		}

		// The reported result: the match's conditions all met (is_complete_condition) clear it and give its row's
		// gold; the exp (the account's match_player_exp, the cards' match_exp) either way, half unless met. A clear
		// count reaching a reward tier (C2MatchItems' Match_Last_Clear) gives the tier's reward (reward_cnt).
		[Answers(MSG_COMMAND.CS_HOPE_COMPLETE)]
		void HopeComplete(Link link, CS_Hope_Complete req)
		{
			User user = link.User;
			C2Match match = TrialRows().Find(m => m.match_id == req.match_id);
			if (match == null || user.TrialPlaying != req.match_id)
			{
				Send(link, MSG_COMMAND.SC_HOPE_FAIL, new SC_Hope_Fail { type = (int)eMatchType.MAT, match_id = req.match_id, err_code = TrialRefused });
				return;
			}
			user.TrialPlaying = 0;
			bool met = req.is_complete_condition == 1;
			int exp = met ? match.match_player_exp : match.match_player_exp / 2, cardExp = met ? match.match_exp : match.match_exp / 2;
			int gold = met && !user.TrialCleared.Contains(match.match_id) ? match.match_gold : 0;
			byte tier = 0;
			if (met && user.TrialCleared.Add(match.match_id))
			{
				C2MatchItem reward = Table<C2MatchItem>("C2MatchItems").Find(r => r.Match_Last_Clear == user.TrialCleared.Count);
				if (reward != null)
				{
					tier = (byte)reward.Match_Last_Clear;
					if (reward.Match_Item_Type == eRewardType.GOLD) gold += reward.Match_Item_Value;
					else if (reward.Match_Item_Type == eRewardType.CASH) user.Account.iStone += reward.Match_Item_Value;
				}
			}
			user.Account.iGold += gold;
			SendMoney(link);
			AddExp(link, exp);
			Send(link, MSG_COMMAND.SC_HOPE_COMPLETE, new SC_Hope_Complete
			{
				match_id = match.match_id, is_complete_condition = req.is_complete_condition, is_condition_info = req.is_condition_info ?? new byte[5],
				player_exp = exp, card_exp = TeamCardExp(user, req.team_id, cardExp), get_gold = gold, reward_cnt = tier, friend_cnt = user.Friends.Count
			});
		}
	
		// ---- match forum (its boards in GameServer.Forum.cs) ----

		[Answers(MSG_COMMAND.CS_MATCH_BBS_LIST_BEST)]
		void MatchForumBestList(Link link, CS_Match_BBS_List_Best req)
		{
			ForumPost[] best = BestPosts(m_World.MatchPosts, req.match_id);
			SendPosts(link, MSG_COMMAND.SC_MATCH_BBS_LIST_BEST, new SC_Match_BBS_List_Best { count = best.Length }, best, p => p.MatchRecord());
		}

		// Sort 1: the newest first; sort 0: the most recommended first.
		[Answers(MSG_COMMAND.CS_MATCH_BBS_LIST)]
		void MatchForumList(Link link, CS_Match_BBS_List req)
		{
			ForumPost[] page = PostsPage(m_World.MatchPosts, req.match_id, req.sort == 0, req.sort_value);
			SendPosts(link, MSG_COMMAND.SC_MATCH_BBS_LIST, new SC_Match_BBS_List { count = page.Length }, page, p => p.MatchRecord());
		}

		// A post with the team it attached (if any).
		[Answers(MSG_COMMAND.CS_MATCH_BBS_ADD)]
		void MatchForumAdd(Link link, CS_Match_BBS_Add req)
		{
			byte result = AddPost(m_World.MatchPosts, req.match_id, link.User, req.message, req.team_ace_index, req.info ?? new Card_Preview_Info[11]);
			Send(link, MSG_COMMAND.SC_MATCH_BBS_ADD, new SC_Match_BBS_Add { result = result });
		}

		[Answers(MSG_COMMAND.CS_MATCH_BBS_DEL)]
		void MatchForumDelete(Link link, CS_Match_BBS_Del req)
		{
			Send(link, MSG_COMMAND.SC_MATCH_BBS_DEL, new SC_Match_BBS_Del { result = DeletePost(m_World.MatchPosts, req.bbs_sid, link.User) });
		}

		// For (0) or against (1).
		[Answers(MSG_COMMAND.CS_MATCH_BBS_RECOMMEND)]
		void MatchForumRecommend(Link link, CS_Match_BBS_Recommend req)
		{
			byte result = RecommendPost(m_World.MatchPosts, req.bbs_sid, link.User, req.recommend_type == 0);
			Send(link, MSG_COMMAND.SC_MATCH_BBS_RECOMMEND, new SC_Match_BBS_Recommend { result = result, recommend_type = req.recommend_type });
		}

		// The team a post's writer attached.
		[Answers(MSG_COMMAND.CS_MATCH_BBS_DECK_VIEW)]
		void MatchForumDeckView(Link link, CS_Match_BBS_Deck_View req)
		{
			ForumPost post = m_World.MatchPosts.Find(p => p.Record.bbs_sid == req.bbs_sid);
			Send(link, MSG_COMMAND.SC_MATCH_BBS_DECK_VIEW, post == null
				? new SC_Match_BBS_Deck_View { result = ForumGone, info = new Card_Preview_Info[11] }
				: new SC_Match_BBS_Deck_View { result = ForumDone, team_ace_index = post.TeamAceIndex, info = post.Team });
		}
	}
}
