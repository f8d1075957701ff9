// The servers' stand-in's missions, rewards and events (see GameServer.cs): the sponsors' missions (the
// daily sponsor, the shipped SMissions table's first row, its missions new each day; the season sponsor
// the player picks, for the calendar month), the chain missions (the shipped CMissions table: those that
// open with nothing before them, then each one opened by the one whose reward was taken), their
// progress as the requests report what the player did, and their rewards from the same tables; the
// login's events (the daily calendar, the return event, the welcome gift and the ranks' rewards, the
// buffs) and the main page's notices (the notice setting).
using System;
using System.Collections.Generic;
using System.Linq;

namespace Servers
{
	public partial class User
	{
		/// <summary>The daily sponsor's missions (for MissionDay) and the season sponsor's (sponsor 0: none chosen).</summary>
		public BasicSponsorMission DailySponsor, SeasonSponsor;
		public DateTime MissionDay;
		public readonly List<BasicChainMission> ChainMissions = new List<BasicChainMission>();
		/// <summary>The return event's day (0: none); the buffs held, by buff id, till when.</summary>
		public int QuietTurn;
		public readonly Dictionary<int, DateTime> Buffs = new Dictionary<int, DateTime>();
	}

	public partial class GameServer
	{
		const int SponsorSlots = 18;

		static BasicSponsorMission Sponsor(int id)
		{
			return new BasicSponsorMission { sponsor_id = id, status = new byte[SponsorSlots], val = new int[SponsorSlots] };
		}

		/// <summary>The account's missions as of today: made at the first look, the daily sponsor's anew each day.</summary>
		User Missions(User user)
		{
			if (user.DailySponsor.status == null)
			{
				user.SeasonSponsor = Sponsor(0);
				user.ChainMissions.AddRange(Table<CMission>("CMissions").Where(m => m.cmission_open == 0).Select(m => new BasicChainMission { mission_id = m.cmission_id }));
			}
			if (user.MissionDay != DateTime.Today)
			{
				user.MissionDay = DateTime.Today;
				user.DailySponsor = Sponsor(Table<SMission>("SMissions")[0].mission_id);
			}
			return user;
		}

		void SendChainMissions(Link link)
		{
			List<BasicChainMission> missions = Missions(link.User).ChainMissions;
			Send(link, MSG_COMMAND.SC_CHAIN_MISSION_LIST, new SC_ChainMissionList { chain_mission_count = missions.Count }, missions.Cast<object>().ToArray());
		}

		// The season is the calendar month.
		[Answers(MSG_COMMAND.CS_SPONSOR_LIST)]
		void SponsorList(Link link, CS_SponsorList req)
		{
			User user = Missions(link.User);
			DateTime month = new DateTime(DateTime.Today.Year, DateTime.Today.Month, 1), next = month.AddMonths(1);
			Send(link, MSG_COMMAND.SC_SPONSOR_LIST, new SC_SponsorList
			{
				daily = user.DailySponsor,
				season = user.SeasonSponsor,
				season_remain_second = (int)(next - DateTime.Now).TotalSeconds,
				season_total_second = (int)(next - month).TotalSeconds
			});
		}

		// The season sponsor: one of the table's sponsors, not the one already held (1) nor an unknown one (2).
		// Its missions start anew; the list, then the change, tell the client.
		[Answers(MSG_COMMAND.CS_SPONSOR_ADD)]
		void SponsorAdd(Link link, CS_SponsorAdd req)
		{
			User user = Missions(link.User);
			byte code = req.sponsor_id == user.SeasonSponsor.sponsor_id || req.sponsor_id == user.DailySponsor.sponsor_id ? (byte)1
				: Table<SMission>("SMissions").Any(m => m.mission_id == req.sponsor_id) ? (byte)0 : (byte)2;
			Send(link, MSG_COMMAND.SC_SPONSOR_ADD, new SC_SponsorAdd { return_code = code });
			if (code != 0)
				return;
			user.SeasonSponsor = Sponsor(req.sponsor_id);
			SponsorList(link, null);
			Send(link, MSG_COMMAND.SC_SPONSOR_CHANGE, new SC_SponsorChange { using_sponsor = user.SeasonSponsor });
		}

		// fail_reason: 0 no such sponsor or slot, 1 not cleared, 2 already taken.
		[Answers(MSG_COMMAND.CS_SPONSOR_MISSION_REWARD)]
		void SponsorMissionReward(Link link, CS_SponsorMissionReward req)
		{
			User user = Missions(link.User);
			BasicSponsorMission? held = HeldSponsor(user, req.sponsor_id);
			SMission row = Table<SMission>("SMissions").Find(m => m.mission_id == req.sponsor_id);
			int fail = held == null || row == null || req.index < 0 || req.index >= SponsorSlots || row.arMissionType[req.index] == eMissionType.NONE ? 0
				: held.Value.status[req.index] == (byte)eMissionStatus.PROGRESS ? 1 : held.Value.status[req.index] == (byte)eMissionStatus.COMPLTE_RECEIVE ? 2 : -1;
			if (fail >= 0)
			{
				Send(link, MSG_COMMAND.SC_SPONSOR_MISSION_REWARD_FAIL, new SC_SponsorMissionRewardFail { sponsor_id = req.sponsor_id, index = req.index, fail_reason = fail });
				return;
			}
			held.Value.status[req.index] = (byte)eMissionStatus.COMPLTE_RECEIVE;
			Send(link, MSG_COMMAND.SC_SPONSOR_MISSION_REWARD, new SC_SponsorMissionReward
			{
				sponsor_id = req.sponsor_id, index = req.index,
				reward_type = (byte)(row.arMissionRewardType[req.index] + 1), reward_value = row.arMissionRewardRate[req.index]
			});
			Grant(link, row.arMissionRewardType[req.index], row.arMissionRewardRate[req.index]);
		}

		// Every cleared mission of the sponsor; none cleared is reason 1.
		[Answers(MSG_COMMAND.CS_SPONSOR_MISSION_REWARD_ALL)]
		void SponsorMissionRewardAll(Link link, CS_SponsorMissionRewardAll req)
		{
			User user = Missions(link.User);
			BasicSponsorMission? held = HeldSponsor(user, req.sponsor_id);
			SMission row = Table<SMission>("SMissions").Find(m => m.mission_id == req.sponsor_id);
			if (held == null || row == null || !held.Value.status.Contains((byte)eMissionStatus.COMPLTE))
			{
				Send(link, MSG_COMMAND.SC_SPONSOR_MISSION_REWARD_FAIL, new SC_SponsorMissionRewardFail { sponsor_id = req.sponsor_id, fail_reason = held == null || row == null ? 0 : 1 });
				return;
			}
			SC_SponsorMissionRewardAll reply = new SC_SponsorMissionRewardAll { sponsor_id = req.sponsor_id, reward_type = new byte[SponsorSlots], reward_value = new int[SponsorSlots] };
			for (int i = 0; i < SponsorSlots; i++)
			{
				if (held.Value.status[i] != (byte)eMissionStatus.COMPLTE)
					continue;
				held.Value.status[i] = (byte)eMissionStatus.COMPLTE_RECEIVE;
				reply.reward_type[i] = (byte)(row.arMissionRewardType[i] + 1);
				reply.reward_value[i] = row.arMissionRewardRate[i];
			}
			Send(link, MSG_COMMAND.SC_SPONSOR_MISSION_REWARD_ALL, reply);
			for (int i = 0; i < SponsorSlots; i++)
				if (reply.reward_type[i] != 0)
					Grant(link, row.arMissionRewardType[i], row.arMissionRewardRate[i]);
		}

		static BasicSponsorMission? HeldSponsor(User user, int id)
		{
			if (id != 0 && user.DailySponsor.sponsor_id == id) return user.DailySponsor;
			if (id != 0 && user.SeasonSponsor.sponsor_id == id) return user.SeasonSponsor;
			return null;
		}

		// error_code: 0 not held or not cleared, 1 already taken. The chain missions it opens come after it, then
		// the mission done (the client's list shown again with them).
		[Answers(MSG_COMMAND.CS_CHAIN_MISSION_REWARD)]
		void ChainMissionReward(Link link, CS_ChainMissionReward req)
		{
			User user = Missions(link.User);
			int i = user.ChainMissions.FindIndex(m => m.mission_id == req.chain_mission_id);
			CMission row = Table<CMission>("CMissions").Find(m => m.cmission_id == req.chain_mission_id);
			if (i < 0 || row == null || user.ChainMissions[i].status != (byte)eMissionStatus.COMPLTE)
			{
				byte code = i >= 0 && user.ChainMissions[i].status == (byte)eMissionStatus.COMPLTE_RECEIVE ? (byte)1 : (byte)0;
				Send(link, MSG_COMMAND.SC_CHAIN_MISSION_REWARD_FAIL, new SC_ChainMissionRewardFail { chain_mission_id = req.chain_mission_id, error_code = code });
				return;
			}
			BasicChainMission mission = user.ChainMissions[i];
			mission.status = (byte)eMissionStatus.COMPLTE_RECEIVE;
			user.ChainMissions[i] = mission;
			Send(link, MSG_COMMAND.SC_CHAIN_MISSION_REWARD, new SC_ChainMissionReward
			{
				chain_mission_id = req.chain_mission_id, reward_type = (byte)(row.cmission_reword1 + 1), reward_value = row.cmission_rewordrate1
			});
			Grant(link, row.cmission_reword1, row.cmission_rewordrate1);
			foreach (CMission next in Table<CMission>("CMissions").Where(m => m.cmission_open == row.cmission_id))
			{
				BasicChainMission added = new BasicChainMission { mission_id = next.cmission_id };
				user.ChainMissions.Add(added);
				Send(link, MSG_COMMAND.SC_ADD_CHAIN_MISSION, new SC_AddChainMission { added_mission = added });
			}
			Send(link, MSG_COMMAND.SC_CLEAR_CHAIN_MISSION, new SC_ClearChainMission { cleared_mission = mission });
		}

		// A new day logged in. The first: the welcome gift of the day (the shipped WelcomeGiftDBs row) and the
		// rewards of the ranks reached (NewUsers). After as long away as the return event lasts (the shipped
		// ReturnUsers table, a row a day), the return event: its day's reward while it runs; else the daily
		// calendar's next day (list A, the one SC_PrepareDailyEvent names).
		void NewLoginDay(Link link)
		{
			User user = link.User;
			List<ReturnUser> returnDays = Table<ReturnUser>("ReturnUsers");
			bool first = user.LastLoginDay == default(DateTime);
			if (!first && (DateTime.Today - user.LastLoginDay).TotalDays >= returnDays.Count)
				user.QuietTurn = 1;
			else if (user.QuietTurn > 0)
				user.QuietTurn = user.QuietTurn < returnDays.Count ? user.QuietTurn + 1 : 0;
			user.LastLoginDay = DateTime.Today;
			if (first)
			{
				WelcomeGift welcome = Table<WelcomeGiftDB>("WelcomeGiftDBs").Select(w => new WelcomeGift(w)).FirstOrDefault(w => w.Start <= DateTime.Today && DateTime.Today < w.End);
				if (welcome != null)
					foreach (int[] reward in welcome.Rewards)
						GrantRankReward(link, (eRankupRewardType)reward[0], reward[1], reward[2]);
				foreach (NewUser rank in Table<NewUser>("NewUsers").Where(r => r.new_rank_value <= user.Account.iHomeLv))
					foreach (int[] reward in new[] { new[] { rank.new_reward_value1, rank.new_reward_id1, rank.new_reward_number1 }, new[] { rank.new_reward_value2, rank.new_reward_id2, rank.new_reward_number2 },
						new[] { rank.new_reward_value3, rank.new_reward_id3, rank.new_reward_number3 }, new[] { rank.new_reward_value4, rank.new_reward_id4, rank.new_reward_number4 } })
						GrantRankReward(link, (eRankupRewardType)reward[0], reward[1], reward[2]);
			}
			ReturnUser returnDay = returnDays.Find(d => d.Index == user.QuietTurn);
			if (returnDay != null)
			{
				Grant(link, returnDay.Content, returnDay.Value);
				return;
			}
			user.DailyTurn++;
			DailyeventA day = Table<DailyeventA>("DailyeventAs").Find(d => d.Index == user.DailyTurn);
			if (day != null)
				Grant(link, day.Content, day.Value);
		}

		sealed class WelcomeGift
		{
			public readonly DateTime Start, End;
			public readonly int[][] Rewards;
			public WelcomeGift(WelcomeGiftDB w)
			{
				Start = DateTime.ParseExact(w.new_user_start_day, "yyyyMMdd", System.Globalization.CultureInfo.InvariantCulture);
				End = DateTime.ParseExact(w.new_user_end_day, "yyyyMMdd", System.Globalization.CultureInfo.InvariantCulture);
				Rewards = new[] {
					new[] { w.new_user_reward_value1, w.new_user_reward_id1, w.new_user_reward_number1 }, new[] { w.new_user_reward_value2, w.new_user_reward_id2, w.new_user_reward_number2 },
					new[] { w.new_user_reward_value3, w.new_user_reward_id3, w.new_user_reward_number3 }, new[] { w.new_user_reward_value4, w.new_user_reward_id4, w.new_user_reward_number4 },
					new[] { w.new_user_reward_value5, w.new_user_reward_id5, w.new_user_reward_number5 }, new[] { w.new_user_reward_value6, w.new_user_reward_id6, w.new_user_reward_number6 } };
			}
		}

		// A welcome gift's or a rank's reward (the notices show them the same way: a buff's number is its id).
		void GrantRankReward(Link link, eRankupRewardType type, int id, int number)
		{
			switch (type)
			{
			case eRankupRewardType.NONE: break;
			case eRankupRewardType.STONE: Grant(link, eMissionRewardType.CRY, number); break;
			case eRankupRewardType.GOLD: Grant(link, eMissionRewardType.GOLD, number); break;
			case eRankupRewardType.GP: Grant(link, eMissionRewardType.GP, number); break;
			case eRankupRewardType.BUFF: Grant(link, eMissionRewardType.BUFF, number); break;
			default: Console.WriteLine("game    reward {0} {1} x{2} not kept", type, id, number); break;
			}
		}

		// After the login: the return event's day, the buffs still running.
		void SendEvents(Link link)
		{
			User user = link.User;
			Send(link, MSG_COMMAND.SC_QUIE_REWARD, new SC_QuietReward { turn = user.QuietTurn });
			foreach (int id in user.Buffs.Where(b => b.Value <= DateTime.Now).Select(b => b.Key).ToArray())
				user.Buffs.Remove(id);
			Send(link, MSG_COMMAND.SC_BUFF_LIST, new SC_BuffList { buff_count = user.Buffs.Count },
				user.Buffs.Select(b => (object)new BasicBuff { buff_id = b.Key, remain_time = (int)(b.Value - DateTime.Now).TotalSeconds }).ToArray());
		}

		// The notice setting's notices, no news.
		[Answers(MSG_COMMAND.CS_DISPLAY)]
		void Display(Link link, CS_Display req)
		{
			byte[] notice = System.Text.Encoding.UTF8.GetBytes(m_Settings.Notice);
			Send(link, MSG_COMMAND.SC_DISPLAY, new SC_Display { size_notice = notice.Length, size_news = 0, locale_code = req.locale_code }, notice);
		}

		// The game services' achievements taken in (no sender in the code; the sign-in plug-in's part): 0, done.
		[Answers(MSG_COMMAND.CS_GC_COMPLETE)]
		void GameCenterComplete(Link link, CS_GC_Complete req)
		{
			Send(link, MSG_COMMAND.SC_GC_COMPLETE, new SC_GC_Complete { result = 0 });
		}

		/// <summary>A reward of a mission, event or notice into the account, with the update the client shows it by;
		/// gold and friend points count for the missions that ask for them.</summary>
		void Grant(Link link, eMissionRewardType type, int value)
		{
			Account a = link.User.Account;
			switch (type)
			{
			case eMissionRewardType.GOLD:
			case eMissionRewardType.CRY:
				if (type == eMissionRewardType.GOLD) a.iGold += value; else a.iStone += value;
				link.User.Account = a;
				Send(link, MSG_COMMAND.SC_UPDATE_MONEY, new SC_UpdateMoney { gold = a.iGold, stone = a.iStone });
				if (type == eMissionRewardType.GOLD) CountMission(link, eMissionType.GETGD, eCMISSION_TYPE.GETGD, value);
				break;
			case eMissionRewardType.FP:
				a.iBuddyPoint += value;
				link.User.Account = a;
				Send(link, MSG_COMMAND.SC_UPDATE_BUDDY_POINT, new SC_UpdateBuddyPoint { buddy_point = a.iBuddyPoint });
				CountMission(link, eMissionType.GETFP, eCMISSION_TYPE.GETFP, value);
				break;
			case eMissionRewardType.GP:
				a.iGP += value;
				link.User.Account = a;
				Send(link, MSG_COMMAND.SC_UPDATE_GP, new SC_UpdateGP { GP = a.iGP });
				CountMission(link, eMissionType.GETGP, eCMISSION_TYPE.GETGP, value);
				break;
			case eMissionRewardType.BUFF:
				// The shipped BuffItems row's hours, from now or added to a buff still running.
				BuffItem buff = Table<BuffItem>("BuffItems").Find(b => b.buff_id == value);
				bool running = link.User.Buffs.TryGetValue(value, out DateTime end) && end > DateTime.Now;
				link.User.Buffs[value] = (running ? end : DateTime.Now).AddHours(buff.buff_time);
				Send(link, MSG_COMMAND.SC_BUFF, new SC_Buff
				{
					type = (byte)(running ? 1 : 0), buff = new BasicBuff { buff_id = value, remain_time = (int)(link.User.Buffs[value] - DateTime.Now).TotalSeconds }
				});
				break;
			default:
				Console.WriteLine("game    reward {0} {1} not kept", type, value);
				break;
			}
		}

		/// <summary>What a request reports the player did, for the missions that count it (called for every request).</summary>
		void CountMissions(Link link, object req)
		{
			if (link.User == null)
				return;
			CS_MatchComplete match = req as CS_MatchComplete;
			if (match != null)
			{
				CountMission(link, eMissionType.GOAL, eCMISSION_TYPE.CGOAL, match.point);
				CountMission(link, eMissionType.MSCORE, eCMISSION_TYPE.MSCORE, match.point);
				CountMission(link, eMissionType.WIN, eCMISSION_TYPE.CWIN, match.point > match.lose_point ? 1 : 0);
				CountMission(link, eMissionType.NONE, eCMISSION_TYPE.CMATCH, 1);
			}
		}

		/// <summary>Adds to the missions of that type still in progress; those that reach their target are cleared.
		/// The client hears of each change.</summary>
		void CountMission(Link link, eMissionType type, eCMISSION_TYPE chainType, int amount)
		{
			if (amount <= 0)
				return;
			User user = Missions(link.User);
			foreach (BasicSponsorMission sponsor in new[] { user.DailySponsor, user.SeasonSponsor })
			{
				SMission row = Table<SMission>("SMissions").Find(m => m.mission_id == sponsor.sponsor_id);
				if (row == null || type == eMissionType.NONE)
					continue;
				SC_UpdateSponsorMission update = new SC_UpdateSponsorMission
				{
					sponsor_mission_id = sponsor.sponsor_id, status = sponsor.status, apply_index = new sbyte[SponsorSlots], after_value = sponsor.val
				};
				for (int i = 0; i < SponsorSlots; i++)
				{
					if (row.arMissionType[i] != type || sponsor.status[i] != (byte)eMissionStatus.PROGRESS)
						continue;
					sponsor.val[i] = Math.Min(sponsor.val[i] + amount, row.arMissionTarget[i]);
					if (sponsor.val[i] >= row.arMissionTarget[i])
						sponsor.status[i] = (byte)eMissionStatus.COMPLTE;
					update.apply_index[i] = 1;
				}
				if (update.apply_index.Any(a => a != 0))
					Send(link, MSG_COMMAND.SC_UPDATE_SPONSOR_MISSION, update);
			}
			for (int i = 0; i < user.ChainMissions.Count; i++)
			{
				BasicChainMission mission = user.ChainMissions[i];
				CMission row = Table<CMission>("CMissions").Find(m => m.cmission_id == mission.mission_id);
				if (row == null || row.cmission_type1 != chainType || mission.status != (byte)eMissionStatus.PROGRESS)
					continue;
				mission.val = Math.Min(mission.val + amount, row.cmission_target1);
				if (mission.val >= row.cmission_target1)
					mission.status = (byte)eMissionStatus.COMPLTE;
				user.ChainMissions[i] = mission;
				Send(link, MSG_COMMAND.SC_UPDATE_CHAIN_MISSION, new SC_UpdateChainMission { chain_mission_id = mission.mission_id, status = mission.status, after_value = mission.val });
				// The chain missions are the achievements the game services keep too.
				Send(link, MSG_COMMAND.SC_GC_CHANGE_VALUE, new SC_GC_Change_Value { type = mission.mission_id, value = mission.val });
			}
		}
	}
}
