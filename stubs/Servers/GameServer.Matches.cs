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
	public partial class User
	{
		/// <summary>The match started and not yet reported, and the goal reward cards picked at its start.</summary>
		public int PlayingMatch;
		public int[] GoalRewards = new int[5];
		/// <summary>The chapter each story mode's league record (Account.i*League_Result_*) is about.</summary>
		public int[] LeagueChapter = new int[3];
		/// <summary>The rounds of each mode's league played so far (a bit a round).</summary>
		public int[] LeagueRounds = new int[3];
		/// <summary>The special matches played, the entries left in limited special chapters, the boss and event mileage.</summary>
		public readonly List<BasicMatch> SpecialMatches = new List<BasicMatch>();
		public readonly Dictionary<int, int> SpecialEntries = new Dictionary<int, int>();
		public int BossMileage, EventMileage;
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

		/// <summary>The story chapters of a mode (normal, challenge, hell), in order.</summary>
		List<Chapter> StoryChapters(int mode)
		{
			IEnumerable<Chapter> chapters = mode == 0 ? Table<Chapter>("Chapters") : mode == 1 ? Table<HChapter>("HChapters") : Table<H2Chapter>("H2Chapters");
			return chapters.OrderBy(c => c.chapter_id).ToList();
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

		void SendStaminaSpirit(Link link)
		{
			Account a = link.User.Account;
			Send(link, MSG_COMMAND.SC_UPDATE_STSP, new SC_UpdateSTSP { max_stamina = a.iMaxStamina, stamina = a.iStamina, max_spirit = a.iMaxSpirit, spirit = a.iSpirit });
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

		/// <summary>Exp for the account: its level follows the shipped Ranks table (the level's Pl_Req_Exp to the next),
		/// and a new level raises the maximum stamina and spirit to its row's and fills them.</summary>
		void AddExp(Link link, int exp)
		{
			User user = link.User;
			int level = user.Account.iHomeLv;
			long have = user.Account.iHomeExp + exp;
			List<Rank> ranks = Table<Rank>("Ranks");
			Rank rank;
			while ((rank = ranks.Find(r => r.Pl_Level == level)) != null && have >= rank.Pl_Req_Exp && ranks.Exists(r => r.Pl_Level == level + 1))
			{
				have -= rank.Pl_Req_Exp;
				level++;
			}
			rank = ranks.Find(r => r.Pl_Level == level);
			bool levelUp = level != user.Account.iHomeLv;
			user.Account.iHomeLv = (ushort)level;
			user.Account.iHomeExp = (uint)have;
			user.Account.iHomeMaxExp = (uint)rank.Pl_Req_Exp;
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
			}
			Send(link, MSG_COMMAND.SC_UPDATE_USER_EXP, new SC_UpdateUserExp { current_exp = (int)have, current_level = level, max_exp = rank.Pl_Req_Exp, earned_exp = exp });
		}

		// ---- story and special matches ----

		// A match the account has open (a special match of an open chapter), with the stamina its row asks.
		[Answers(MSG_COMMAND.CS_MATCH_START)]
		void MatchStart(Link link, CS_MatchStart req)
		{
			User user = link.User;
			Match match = MatchRow(req.match_id);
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

		static byte[] NewCardFlags(User user, int[] cards)
		{
			return cards.Select(id => (byte)(id != 0 && !user.Cards.Exists(c => c.iId == id) ? 1 : 0)).ToArray();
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

		/// <summary>The account's entries left in a limited special chapter (its chapter_reset_count to start with).</summary>
		static int EntriesLeft(User user, SChapter chapter)
		{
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
			DateTime end = boss != null && boss.chapter_end_day != 0 ? Util.GetDateTime(boss.chapter_end_day.ToString(), boss.chapter_end_time) : DateTime.Today.AddDays(1);
			Send(link, MSG_COMMAND.SC_UPDATE_BOSSMILEAGE, new SC_UpdateBossMileage
			{
				remain_second = (int)(end - DateTime.Now).TotalSeconds, isOpen = boss != null, value = link.User.BossMileage
			});
		}

		[Answers(MSG_COMMAND.CS_REQUEST_BOSSMILEAGE)]
		void RequestBossMileage(Link link, CS_RequestBossMileage req)
		{
			SendBossMileage(link);
		}

		// The event mileage's reply carries nothing (the client keeps no value from it).
		[Answers(MSG_COMMAND.CS_REQUEST_EVENT_MILEAGE)]
		void RequestEventMileage(Link link, CS_RequestEventMileage req)
		{
			Send(link, MSG_COMMAND.SC_UPDATE_EVENT_MILEAGE, new SC_UpdateEventMileage());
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
	}
}
