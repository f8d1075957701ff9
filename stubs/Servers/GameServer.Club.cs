// The club's answers (see GameServer.cs): a club is made by an account (its master) and held by its
// members' accounts (User.Club; World.Clubs() lists them; a club lives while it has members). Others
// join at once or ask (join type 1: the master accepts or refuses); the master hands the club on, expels,
// writes the notice and introduction, invests the points the members' check-ins bring; members write on
// the board and their introduction; the history keeps joins, leaves, expulsions, master and notice
// changes. Results: 0 done, otherwise the number the client turns into its own error text.
using System;
using System.Collections.Generic;
using System.Linq;

namespace Servers
{
	/// <summary>A club, as the stand-in keeps it.</summary>
	public partial class Club
	{
		public int Sid;
		public string Name;
		public int Emblem;
		/// <summary>0 anyone joins at once, 1 the master accepts requests, 2 closed.</summary>
		public byte JoinType;
		public string Introduce = "", Notice = "";
		public User Master;
		public readonly List<User> Members = new List<User>();
		/// <summary>Accounts that asked to join (join type 1).</summary>
		public readonly List<User> Requests = new List<User>();
		/// <summary>The club's experience: one a check-in.</summary>
		public int Exp;
		/// <summary>The buildings' levels (ClubManager.c_MinLevel .. c_MaxLevel), and the points left to raise them.</summary>
		public readonly byte[] Invest = { 1, 1, 1, 1, 1 };
		public ushort InvestPoint;
		public readonly List<Club_History> History = new List<Club_History>();
		public readonly List<Club_BBS_List> Board = new List<Club_BBS_List>();
		public long NextSid = 1;
		/// <summary>When the master last renamed the club.</summary>
		public DateTime NameChanged = DateTime.MinValue;
	}

	public partial class User
	{
		/// <summary>The club the account is a member of (null: none).</summary>
		public Club Club;
		public int ClubPointDay, ClubPointTotal;
		public string ClubIntroduce = "";
		public DateTime ClubCheckIn = DateTime.MinValue;
	}

	public static class Clubs
	{
		/// <summary>Every club: those the accounts are members of.</summary>
		public static IEnumerable<Club> All(this World world) { return world.Users.Select(u => u.Club).Where(c => c != null).Distinct(); }
	}

	public partial class GameServer
	{
		/// <summary>The client's own wait between check-ins (MyInClub: 82800 s).</summary>
		static readonly TimeSpan CheckInWait = TimeSpan.FromSeconds(82800);
		/// <summary>The client's own price of a building reset (MyInClub.OKClubSkillReset).</summary>
		const long InvestResetGold = 300000;
		const byte Done = 0, Refused = 2, AskedToJoin = 8, AlreadyCheckedIn = 3;

		static string Now() { return DateTime.UtcNow.AddHours(9).ToString("yyyy-MM-dd HH:mm:ss"); }

		/// <summary>A number the client reads from the shipped Texts table (ui_club_create_rank, ui_club_creation_popup_gold).</summary>
		int TextNumber(string id)
		{
			Text text = Table<Text>("Texts").Find(t => t.Text_ID == id);
			return text != null && int.TryParse(text.Text_Content, out int value) ? value : 0;
		}

		static void AddHistory(Club club, User user, ushort type, int param = 0)
		{
			club.History.Add(new Club_History { club_history_sid = club.NextSid++, nickname = user.Account.strNickName, his_type = type, his_param = param, create_date = Fixed(Now(), 20) });
		}

		static int ClubRank(Club club, List<ClubRank> ranks)
		{
			return ranks.Where(r => club.Exp >= r.Club_exp).Select(r => r.Club_rank).DefaultIfEmpty(1).Max();
		}

		BasicClub ClubInfo(Club club)
		{
			if (club == null)
				return new BasicClub();
			return new BasicClub
			{
				club_sid = club.Sid, club_name = Fixed(club.Name, 60), club_exp = club.Exp, club_rank = ClubRank(club, Table<ClubRank>("ClubRanks")),
				master_nickname = club.Master.Account.strNickName, country = Fixed(m_Settings.Country, 2), master_sid = club.Master.Handle,
				emblem = club.Emblem, join_type = club.JoinType, club_introduce = Fixed(club.Introduce, 600),
				member_now_count = (byte)club.Members.Count, member_max_count = (byte)IntProperty("club_member_max", 0),
				last_login = Fixed(Now(), 20), invest = (byte[])club.Invest.Clone(), invest_point = club.InvestPoint,
				club_notice = Fixed(club.Notice, 1500),
			};
		}

		static BasicClubOther OtherInfo(BasicClub c)
		{
			return new BasicClubOther
			{
				club_sid = c.club_sid, club_name = c.club_name, club_exp = c.club_exp, club_rank = c.club_rank, master_nickname = c.master_nickname,
				country = c.country, master_sid = c.master_sid, emblem = c.emblem, join_type = c.join_type, club_introduce = c.club_introduce,
				member_now_count = c.member_now_count, member_max_count = c.member_max_count, last_login = c.last_login, invest = c.invest,
				invest_point = c.invest_point, weather = c.weather,
			};
		}

		void SendClubs(Link link, MSG_COMMAND cmd, object msg, IEnumerable<Club> clubs)
		{
			Send(link, cmd, msg, clubs.Select(c => (object)OtherInfo(ClubInfo(c))).ToArray());
		}

		int AceId(User user)
		{
			Team team = user.Teams.Find(t => t.iTeamId == user.MainTeam);
			long handle = team.iCardHandle[Math.Max((int)team.iAceIndex, 0)];
			return user.Cards.Find(c => c.iHandle == handle).iId;
		}

		ClubJoinList JoinEntry(User user)
		{
			return new ClubJoinList { account_sid = user.Handle, nickname = user.Account.strNickName, home_lv = user.Account.iHomeLv, ace_player_id = AceId(user), country = Fixed(m_Settings.Country, 2) };
		}

		// The account's club and its own part in it (SC_Club_Mem_ClubInfo), to every link of the account.
		void SendClubInfo(User user)
		{
			foreach (Link l in m_World.LinksOf(user))
				SendClubInfo(l);
		}

		void SendClubInfo(Link link)
		{
			User user = link.User;
			TimeSpan wait = user.ClubCheckIn + CheckInWait - DateTime.Now;
			Send(link, MSG_COMMAND.SC_CLUB_MEM_CLUBINFO, new SC_Club_Mem_ClubInfo
			{
				club_info = ClubInfo(user.Club),
				my_info = new BasicClubMyInfo { point_day = user.ClubPointDay, point_total = user.ClubPointTotal, introduce = Fixed(user.ClubIntroduce, 600), checkin_cooltime = Math.Max(0, (int)wait.TotalSeconds) },
			});
		}

		void Join(Club club, User user)
		{
			foreach (Club asked in m_World.All())
				asked.Requests.Remove(user);
			club.Members.Add(user);
			user.Club = club;
			// The login's account record names the club (the client asks its info at login when it does).
			user.Account.Club_Short_Info.iClub_sid = club.Sid;
			user.ClubPointDay = user.ClubPointTotal = 0;
			user.ClubIntroduce = "";
			AddHistory(club, user, 11);
		}

		static void Leave(Club club, User user, ushort historyType)
		{
			club.Members.Remove(user);
			user.Club = null;
			user.Account.Club_Short_Info.iClub_sid = 0;
			AddHistory(club, user, historyType);
		}

		Club MasteredClub(Link link, int sid)
		{
			Club club = link.User.Club;
			return club != null && club.Sid == sid && club.Master == link.User ? club : null;
		}

		[Answers(MSG_COMMAND.CS_CLUB_MEM_CLUBINFO)]
		void ClubMemInfo(Link link, CS_Club_Mem_ClubInfo req) { SendClubInfo(link); }

		// A name no other club has; the price and the rank needed are the client's own (the shipped texts).
		[Answers(MSG_COMMAND.CS_CLUB_CREATE)]
		void ClubCreate(Link link, CS_Club_Create req)
		{
			User user = link.User;
			string name = Text(req.name).Trim();
			int gold = TextNumber("ui_club_creation_popup_gold");
			byte result = user.Club != null || name.Length == 0 ? Refused
				: m_World.All().Any(c => c.Name == name) ? (byte)3
				: user.Account.iHomeLv < TextNumber("ui_club_create_rank") ? (byte)5
				: user.Account.iGold < gold ? Refused : Done;
			Club club = null;
			if (result == Done)
			{
				user.Account.iGold -= gold;
				SendMoney(link);
				club = new Club { Sid = m_World.All().Select(c => c.Sid).DefaultIfEmpty(0).Max() + 1, Name = name, Emblem = req.emblem, JoinType = req.join_type, Introduce = Text(req.introduce), Master = user };
				Join(club, user);
			}
			Send(link, MSG_COMMAND.SC_CLUB_CREATE, new SC_Club_Create { result = result, club_sid = club != null ? club.Sid : 0, remain_gold = user.Account.iGold });
		}

		// Clubs named like the text asked for, or the one the sid names (a search from the board).
		[Answers(MSG_COMMAND.CS_CLUB_SEARCH_LIST)]
		void ClubSearch(Link link, CS_Club_Search_List req)
		{
			string name = Text(req.name);
			Club[] found = m_World.All().Where(c => req.club_sid != 0 ? c.Sid == req.club_sid : name.Length > 0 && c.Name.Contains(name)).ToArray();
			SendClubs(link, MSG_COMMAND.SC_CLUB_SEARCH_LIST, new SC_Club_Search_List { count = found.Length }, found);
		}

		// The clubs one can join, but one's own.
		[Answers(MSG_COMMAND.CS_CLUB_RECOMMEND_LIST)]
		void ClubRecommend(Link link, CS_Club_Recommend_List req)
		{
			Club[] open = m_World.All().Where(c => c != link.User.Club && c.JoinType != 2).ToArray();
			SendClubs(link, MSG_COMMAND.SC_CLUB_RECOMMEND_LIST, new SC_Club_Recommend_List { count = open.Length }, open);
		}

		// The clubs the account asked to join.
		[Answers(MSG_COMMAND.CS_CLUB_JOIN_LIST)]
		void ClubJoinList(Link link, CS_Club_Join_List req)
		{
			Club[] asked = m_World.All().Where(c => c.Requests.Contains(link.User)).ToArray();
			SendClubs(link, MSG_COMMAND.SC_CLUB_JOIN_LIST, new SC_Club_Join_List { count = asked.Length }, asked);
		}

		[Answers(MSG_COMMAND.CS_CLUB_JOIN)]
		void ClubJoin(Link link, CS_Club_Join req)
		{
			User user = link.User;
			Club club = m_World.All().FirstOrDefault(c => c.Sid == req.club_sid);
			byte result = club == null || user.Club != null || club.JoinType == 2 || club.Members.Count >= IntProperty("club_member_max", 0) ? Refused
				: club.JoinType == 1 ? AskedToJoin : Done;
			if (result == AskedToJoin && !club.Requests.Contains(user))
				club.Requests.Add(user);
			if (result == Done)
			{
				Join(club, user);
				SendClubInfo(club.Master);
			}
			Send(link, MSG_COMMAND.SC_CLUB_JOIN, new SC_Club_Join { result = result, club_sid = req.club_sid });
		}

		[Answers(MSG_COMMAND.CS_CLUB_JOIN_CANCEL)]
		void ClubJoinCancel(Link link, CS_Club_Join_Cancel req)
		{
			Club club = m_World.All().FirstOrDefault(c => c.Sid == req.club_sid);
			bool asked = club != null && club.Requests.Remove(link.User);
			Send(link, MSG_COMMAND.SC_CLUB_JOIN_CANCEL, new SC_Club_Join_Cancel { result = asked ? Done : Refused, club_sid = req.club_sid });
		}

		[Answers(MSG_COMMAND.CS_CLUB_MST_JOINTYPE_UPDATE)]
		void ClubJoinType(Link link, CS_Club_Mst_JoinType_Update req)
		{
			Club club = MasteredClub(link, req.club_sid);
			if (club != null)
				club.JoinType = req.join_type;
			Send(link, MSG_COMMAND.SC_CLUB_MST_JOINTYPE_UPDATE, new SC_Club_Mst_JoinType_Update { result = club != null ? Done : Refused, join_type = req.join_type });
		}

		[Answers(MSG_COMMAND.CS_CLUB_MST_JOIN_LIST)]
		void ClubRequests(Link link, CS_Club_Mst_Join_List req)
		{
			Club club = MasteredClub(link, req.club_sid);
			User[] asked = club != null ? club.Requests.ToArray() : new User[0];
			Send(link, MSG_COMMAND.SC_CLUB_MST_JOIN_LIST, new SC_Club_Mst_Join_List { count = asked.Length }, asked.Select(u => (object)JoinEntry(u)).ToArray());
		}

		[Answers(MSG_COMMAND.CS_CLUB_MST_JOIN_ACCEPT)]
		void ClubAccept(Link link, CS_Club_Mst_Join_Accept req)
		{
			Club club = MasteredClub(link, req.club_sid);
			User user = club?.Requests.Find(u => u.Handle == req.account_sid);
			byte result = user == null ? Refused : user.Club != null || club.Members.Count >= IntProperty("club_member_max", 0) ? (byte)3 : Done;
			club?.Requests.Remove(user);
			if (result == Done)
			{
				Join(club, user);
				SendClubInfo(user);
			}
			Send(link, MSG_COMMAND.SC_CLUB_MST_JOIN_ACCEPT, new SC_Club_Mst_Join_Accept { result = result, account_sid = req.account_sid });
		}

		[Answers(MSG_COMMAND.CS_CLUB_MST_JOIN_REFUSAL)]
		void ClubRefuse(Link link, CS_Club_Mst_Join_Refusal req)
		{
			Club club = MasteredClub(link, req.club_sid);
			bool asked = club != null && club.Requests.RemoveAll(u => u.Handle == req.account_sid) > 0;
			Send(link, MSG_COMMAND.SC_CLUB_MST_JOIN_REFUSAL, new SC_Club_Mst_Join_Refusal { result = asked ? Done : Refused, account_sid = req.account_sid });
		}

		[Answers(MSG_COMMAND.CS_CLUB_MEM_LIST)]
		void ClubMembers(Link link, CS_Club_Mem_List req)
		{
			Club club = m_World.All().FirstOrDefault(c => c.Sid == req.club_sid);
			User[] members = club != null ? club.Members.ToArray() : new User[0];
			Send(link, MSG_COMMAND.SC_CLUB_MEM_LIST, new SC_Club_Mem_List { count = members.Length }, members.Select(u =>
			{
				ClubJoinList e = JoinEntry(u);
				return (object)new BasicClubMember
				{
					account_sid = e.account_sid, nickname = e.nickname, home_lv = e.home_lv, ace_player_id = e.ace_player_id, country = e.country,
					point_day = u.ClubPointDay, point_total = u.ClubPointTotal, introduce = Fixed(u.ClubIntroduce, 600), last_login_date = Fixed(Now(), 20),
				};
			}).ToArray());
		}

		// The master hands the club to a member.
		[Answers(MSG_COMMAND.CS_CLUB_MST_AUTHORIZE)]
		void ClubAuthorize(Link link, CS_Club_Mst_Authorize req)
		{
			Club club = MasteredClub(link, req.club_sid);
			User user = club?.Members.Find(u => u.Handle == req.new_account_sid && u != link.User);
			if (user != null)
			{
				club.Master = user;
				AddHistory(club, user, 13);
				SendClubInfo(user);
			}
			Send(link, MSG_COMMAND.SC_CLUB_MST_AUTHORIZE, new SC_Club_Mst_Authorize { result = user != null ? Done : (byte)3, account_sid = req.new_account_sid });
		}

		[Answers(MSG_COMMAND.CS_CLUB_MST_MEMBER_DEPORT)]
		void ClubExpel(Link link, CS_Club_Mst_Member_Deport req)
		{
			Club club = MasteredClub(link, req.club_sid);
			User user = club?.Members.Find(u => u.Handle == req.account_sid && u != link.User);
			if (user != null)
			{
				Leave(club, user, 12);
				SendClubInfo(user);
			}
			Send(link, MSG_COMMAND.SC_CLUB_MST_MEMBER_DEPORT, new SC_Club_Mst_Member_Deport { result = user != null ? Done : (byte)3, account_sid = req.account_sid });
		}

		// A member leaves; the master can't while others remain (result 2), only disband.
		[Answers(MSG_COMMAND.CS_CLUB_MEM_LEAVE)]
		void ClubLeave(Link link, CS_Club_Mem_Leave req)
		{
			Club club = link.User.Club;
			byte result = club == null || club.Sid != req.club_sid ? (byte)3 : club.Master == link.User ? Refused : Done;
			if (result == Done)
				Leave(club, link.User, 14);
			Send(link, MSG_COMMAND.SC_CLUB_MEM_LEAVE, new SC_Club_Mem_Leave { result = result });
		}

		// The master disbands the club when no one else is left in it.
		[Answers(MSG_COMMAND.CS_CLUB_DELETE)]
		void ClubDelete(Link link, CS_Club_Delete req)
		{
			Club club = MasteredClub(link, req.club_sid);
			byte result = club == null ? (byte)3 : club.Members.Count > 1 ? Refused : Done;
			if (result == Done)
			{
				club.Requests.Clear();
				Leave(club, link.User, 14);
			}
			Send(link, MSG_COMMAND.SC_CLUB_DELETE, new SC_Club_Delete { result = result, club_sid = req.club_sid });
		}

		[Answers(MSG_COMMAND.CS_CLUB_MST_INTRODUCE_UPDATE)]
		void ClubIntroduce(Link link, CS_Club_Mst_Introduce_Update req)
		{
			Club club = MasteredClub(link, req.club_sid);
			if (club != null)
				club.Introduce = Text(req.introduce);
			Send(link, MSG_COMMAND.SC_CLUB_MST_INTRODUCE_UPDATE, new SC_Club_Mst_Introduce_Update { result = club != null ? Done : Refused });
		}

		[Answers(MSG_COMMAND.CS_CLUB_MST_NOTICE_UPDATE)]
		void ClubNotice(Link link, CS_Club_Mst_Notice_Update req)
		{
			Club club = MasteredClub(link, req.club_sid);
			if (club != null)
			{
				club.Notice = Text(req.notice);
				AddHistory(club, link.User, 15);
			}
			Send(link, MSG_COMMAND.SC_CLUB_MST_NOTICE_UPDATE, new SC_Club_Mst_Notice_Update { result = club != null ? Done : Refused });
		}

		[Answers(MSG_COMMAND.CS_CLUB_MEM_INTRODUCE_UPDATE)]
		void ClubMemberIntroduce(Link link, CS_Club_Mem_Introduce_Update req)
		{
			bool member = link.User.Club != null && link.User.Club.Sid == req.club_sid;
			if (member)
				link.User.ClubIntroduce = Text(req.introduce);
			Send(link, MSG_COMMAND.SC_CLUB_MEM_INTRODUCE_UPDATE, new SC_Club_Mem_Introduce_Update { result = member ? Done : Refused });
		}

		// Once in the client's wait: a point to the member, to the club's experience and to its invest points.
		[Answers(MSG_COMMAND.CS_CLUB_MEM_CHECKIN)]
		void ClubCheckIn(Link link, CS_Club_Mem_CheckIn req)
		{
			User user = link.User;
			Club club = user.Club;
			byte result = club == null || club.Sid != req.club_sid ? Refused : DateTime.Now < user.ClubCheckIn + CheckInWait ? AlreadyCheckedIn : Done;
			if (result == Done)
			{
				user.ClubCheckIn = DateTime.Now;
				user.ClubPointDay++;
				user.ClubPointTotal++;
				club.Exp++;
				club.InvestPoint++;
			}
			Send(link, MSG_COMMAND.SC_CLUB_MEM_CHECKIN, new SC_Club_Mem_CheckIn { result = result });
		}

		// A building one level up for the client's own price (ClubManager.GetNextNeedSkillPoint: level × 2 points).
		[Answers(MSG_COMMAND.CS_CLUB_MST_INVEST_UPDATE)]
		void ClubInvest(Link link, CS_Club_Mst_Invest_Update req)
		{
			Club club = MasteredClub(link, req.club_sid);
			int index = req.invest - 1;
			bool ok = club != null && index >= 0 && index < club.Invest.Length && club.Invest[index] < ClubManager.c_MaxLevel
				&& club.InvestPoint >= Singleton<ClubManager>.Instance.GetNextNeedSkillPoint(club.Invest[index]);
			if (ok)
			{
				club.InvestPoint -= (ushort)Singleton<ClubManager>.Instance.GetNextNeedSkillPoint(club.Invest[index]);
				club.Invest[index]++;
			}
			Send(link, MSG_COMMAND.SC_CLUB_MST_INVEST_UPDATE, new SC_Club_Mst_Invest_Update { result = ok ? Done : Refused });
		}

		// All buildings back to their first level, their points back, for the client's own price in gold.
		[Answers(MSG_COMMAND.CS_CLUB_MST_INVEST_RESET)]
		void ClubInvestReset(Link link, CS_Club_Mst_Invest_Reset req)
		{
			Club club = MasteredClub(link, req.club_sid);
			bool ok = club != null && link.User.Account.iGold >= InvestResetGold;
			if (ok)
			{
				link.User.Account.iGold -= InvestResetGold;
				for (int i = 0; i < club.Invest.Length; i++)
					for (; club.Invest[i] > ClubManager.c_MinLevel; club.Invest[i]--)
						club.InvestPoint += (ushort)Singleton<ClubManager>.Instance.GetNextNeedSkillPoint(club.Invest[i] - 1);
			}
			Send(link, MSG_COMMAND.SC_CLUB_MST_INVEST_RESET, new SC_Club_Mst_Invest_Reset { result = ok ? Done : Refused, remain_invest_point = club != null ? club.InvestPoint : (ushort)0, remain_gold = link.User.Account.iGold });
		}

		// The newest first, those older than sort_sid (0: from the newest), a page at a time.
		[Answers(MSG_COMMAND.CS_CLUB_HISTORY_LIST)]
		void ClubHistoryList(Link link, CS_Club_History_List req)
		{
			Club club = m_World.All().FirstOrDefault(c => c.Sid == req.club_sid);
			Club_History[] page = club == null ? new Club_History[0] : club.History.Where(h => req.sort_sid == 0 || h.club_history_sid < req.sort_sid).OrderByDescending(h => h.club_history_sid).Take(20).ToArray();
			Send(link, MSG_COMMAND.SC_CLUB_HISTORY_LIST, new SC_Club_History_List { count = page.Length }, page.Cast<object>().ToArray());
		}

		[Answers(MSG_COMMAND.CS_CLUB_BBS_LIST)]
		void ClubBoardList(Link link, CS_Club_BBS_List req)
		{
			Club club = m_World.All().FirstOrDefault(c => c.Sid == req.club_sid);
			Club_BBS_List[] page = club == null ? new Club_BBS_List[0] : club.Board.Where(p => req.sort_sid == 0 || p.club_bbs_sid < req.sort_sid).OrderByDescending(p => p.club_bbs_sid).Take(20).ToArray();
			Send(link, MSG_COMMAND.SC_CLUB_BBS_LIST, new SC_Club_BBS_List { count = page.Length }, page.Cast<object>().ToArray());
		}

		// Members write on their club's board.
		[Answers(MSG_COMMAND.CS_CLUB_BBS_ADD)]
		void ClubBoardAdd(Link link, CS_Club_BBS_Add req)
		{
			User user = link.User;
			Club club = user.Club != null && user.Club.Sid == req.club_sid ? user.Club : null;
			if (club != null)
				club.Board.Add(new Club_BBS_List
				{
					club_bbs_sid = club.NextSid++, account_sid = user.Handle, nickname = user.Account.strNickName, ace_player_id = AceId(user),
					home_lv = user.Account.iHomeLv, bbs_msg = Fixed(Text(req.message), 600), create_date = Fixed(Now(), 20),
				});
			Send(link, MSG_COMMAND.SC_CLUB_BBS_ADD, new SC_Club_BBS_Add { result = club != null ? Done : Refused });
		}

		// A post goes by its writer or the club's master.
		[Answers(MSG_COMMAND.CS_CLUB_BBS_DEL)]
		void ClubBoardDelete(Link link, CS_Club_BBS_Del req)
		{
			Club club = link.User.Club != null && link.User.Club.Sid == req.club_sid ? link.User.Club : null;
			int removed = club == null ? 0 : club.Board.RemoveAll(p => p.club_bbs_sid == req.bbs_sid && (p.account_sid == link.User.Handle || club.Master == link.User));
			Send(link, MSG_COMMAND.SC_CLUB_BBS_DEL, new SC_Club_BBS_Del { result = removed > 0 ? Done : Refused });
		}

		// A new name no other club has, for the stones the shipped shop_feature_renameclub says; the master's.
		[Answers(MSG_COMMAND.CS_CHANGE_CLUBNAME)]
		void ChangeClubName(Link link, CS_Change_ClubName req)
		{
			User user = link.User;
			string name = Text(req.name).Trim();
			int cost = IntProperty("shop_feature_renameclub", 1000);
			SC_GameCommon.E_ERROR_GAME result = user.Club == null || user.Club.Master != user ? SC_GameCommon.E_ERROR_GAME.NOT_CLUB_OWNER
				: name.Length == 0 ? SC_GameCommon.E_ERROR_GAME.IMPROPER_CLUBNAME
				: m_World.All().Any(c => c != user.Club && c.Name == name) ? SC_GameCommon.E_ERROR_GAME.OVERLAP_CLUBNAME
				: user.Account.iStone < cost ? SC_GameCommon.E_ERROR_GAME.NOT_ENOUGH_MONEY : SC_GameCommon.E_ERROR_GAME.NONE;
			if (result == SC_GameCommon.E_ERROR_GAME.NONE)
			{
				user.Account.iStone -= cost;
				user.Club.Name = name;
				user.Club.NameChanged = DateTime.Now;
			}
			Send(link, MSG_COMMAND.SC_CHANGE_CLUBNAME, new SC_Change_ClubName { result = (int)result, remain_cost = user.Account.iStone, name = Fixed(user.Club != null ? user.Club.Name : "", 60) });
		}

		// What the club screen asks of the club war when it opens: no war played, so no points and no past season.
		[Answers(MSG_COMMAND.CS_CLUB_PVP_GETPOINT)]
		void ClubWarPoint(Link link, CS_ClubPvp_GetPoint req)
		{
			Send(link, MSG_COMMAND.SC_CLUB_PVP_GETPOINT, new SC_ClubPvp_GetPoint());
		}

		[Answers(MSG_COMMAND.CS_CLUB_PVP_BEFORE_RANK)]
		void ClubWarPastSeason(Link link, CS_Club_Pvp_Before_Rank req)
		{
			Send(link, MSG_COMMAND.SC_CLUB_PVP_BEFORE_RANK, new SC_Club_Pvp_Before_Rank { type = req.type });
		}

		[Answers(MSG_COMMAND.CS_UPDATE_CLUBBALL)]
		void ClubBalls(Link link, CS_Update_ClubBall req)
		{
			RefillClubBalls(link.User);
			Send(link, MSG_COMMAND.SC_UPDATE_CLUBBALL, new SC_Update_ClubBall { remain = link.User.Account.Club_Short_Info.nClubBall, remain_second = link.User.Account.Club_Short_Info.remain_second });
		}
	}
}
