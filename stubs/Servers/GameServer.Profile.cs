// The profile's answers (see GameServer.cs): an account's profile (its main team's ace card, rank, team
// strength, club and memo, the play counts the account holds) for itself or another account, the memo,
// the nickname change (priced by the shipped Propertys table) and the renames' cooldowns the store's function
// page asks for.
using System;
using System.Linq;

namespace Servers
{
	public partial class User
	{
		/// <summary>The profile's memo, as the account last wrote it.</summary>
		public byte[] Memo = new byte[100];
		/// <summary>When the account last changed its nickname.</summary>
		public DateTime NickNameChanged = DateTime.MinValue;
	}

	public partial class GameServer
	{
		/// <summary>SC_Profile_Fail's code for an account that isn't there (the client's ui_n_error_profile).</summary>
		const int ProfileNotFound = 10000;

		[Answers(MSG_COMMAND.CS_PROFILE)]
		void Profile(Link link, CS_Profile req)
		{
			User user = m_World.Find((int)req.target_sid);
			if (user == null)
			{
				Send(link, MSG_COMMAND.SC_PROFILE_FAIL, new SC_Profile_Fail { order_sid = req.order_sid, err_code = ProfileNotFound });
				return;
			}
			Send(link, MSG_COMMAND.SC_PROFILE, new SC_Profile { order_sid = req.order_sid, info = ProfileOf(user) });
			// The own profile also reports the account's score to the platform's leaderboard.
			if (user == link.User)
				Send(link, MSG_COMMAND.SC_PROFILE_LEADER_BOARD, new SC_Profile_LeaderBoard { value = new long[] { user.Account.iPvpScore, user.Account.iHomeLv, user.Account.iMaxScore, 0, 0 } });
		}

		BasicProfile ProfileOf(User user)
		{
			Team team = user.Teams.Find(t => t.iTeamId == user.MainTeam);
			long aceHandle = team.iCardHandle[Math.Max((int)team.iAceIndex, 0)];
			BasicCard ace = user.Cards.Find(c => c.iHandle == aceHandle);
			ulong[] values = new ulong[20];
			values[(int)ePROFILE.GOLD] = (ulong)user.Account.iGold;
			values[(int)ePROFILE.HONOR] = (ulong)user.Account.iGP;
			values[(int)ePROFILE.MATCH] = (ulong)user.Matches.Count(m => m.MatchStatus == (byte)eMATCHSTATUS.CLEAR);
			// The card group's rows: the players' cards held (CARD) apart from the managers' (MANAGER), as the
			// client's own lists keep managers out of the cards.
			int managers = user.Cards.Count(c => Table<Character>("Characters").Any(ch => ch.Ch_ID == c.iId && ch.Ch_Position.IsManager()));
			values[(int)ePROFILE.CARD] = (ulong)(user.Cards.Count - managers);
			values[(int)ePROFILE.MANAGER] = (ulong)managers;
			Club club = user.Club;
			return new BasicProfile
			{
				accountinfo = new BasicProfileAccount
				{
					sid = user.Handle,
					nickname = user.Account.strNickName,
					card_id = ace.iId, card_lv = ace.iLv, skillLv = ace.iSkillLv, passiveLv = ace.iPassiveLv,
					plus_pow = ace.iPOWplusCnt, plus_tec = ace.iTECplusCnt, plus_phy = ace.iPHYplusCnt, plus_spd = ace.iSPDplusCnt,
					iClover = ace.iClover, special_enchant_lv = ace.iSpecialEnchantLv, overdrive_lv = ace.iOverdriveLv,
					rank = user.Account.iHomeLv,
					country = Fixed(m_Settings.Country, 3),
					pvp_score = user.Account.iPvpScore,
					ability = user.TeamAbility[user.MainTeam],
					club_name = Fixed(club != null ? club.Name : "", 60),
					emblem = club != null ? club.Emblem : 0,
					club_sid = club != null ? club.Sid : 0,
				},
				history = new BasicHistory[50],
				value = values,
				memo = user.Memo,
			};
		}

		// The memo is the account's own (order_sid); its reply has no text, the client keeps what it sent.
		[Answers(MSG_COMMAND.CS_MEMO_UPDATE)]
		void MemoUpdate(Link link, CS_MemoUpdate req)
		{
			bool own = req.order_sid == link.User.Handle;
			if (own)
				link.User.Memo = Fixed(Text(req.memo), 100);
			Send(link, MSG_COMMAND.SC_MEMO_UPDATE, new SC_MemoUpdate { order_sid = req.order_sid, result = own ? 0 : 1 });
		}

		/// <summary>A shipped Propertys value (the client's GetIntProperty), or the client's default.</summary>
		int IntProperty(string id, int defaultValue)
		{
			Property p = Table<Property>("Propertys").Find(r => r.Property_tag_id == id);
			return p != null && int.TryParse(p.Property_value, out int value) ? value : defaultValue;
		}

		// A new nickname costs the stones the shipped shop_feature_rename says; one that another account has is refused.
		[Answers(MSG_COMMAND.CS_CHANGE_NICKNAME)]
		void ChangeNickName(Link link, CS_Change_NickName req)
		{
			string name = Text(req.nickname);
			int cost = IntProperty("shop_feature_rename", 1000);
			SC_GameCommon.E_ERROR_GAME result = name.Length == 0 ? SC_GameCommon.E_ERROR_GAME.IMPROPER_NICKNAME
				: m_World.Users.Any(u => u != link.User && u.NickName == name) ? SC_GameCommon.E_ERROR_GAME.OVERLAP_NICKNAME
				: link.User.Account.iStone < cost ? SC_GameCommon.E_ERROR_GAME.NOT_ENOUGH_MONEY : SC_GameCommon.E_ERROR_GAME.NONE;
			if (result == SC_GameCommon.E_ERROR_GAME.NONE)
			{
				link.User.Account.iStone -= cost;
				link.User.NickName = name;
				link.User.NickNameChanged = DateTime.Now;
			}
			Send(link, MSG_COMMAND.SC_CHANGE_NICKNAME, new SC_Change_NickName { result = (int)result, remain_cost = link.User.Account.iStone, nickname = link.User.Account.strNickName });
		}

		// The renames' cooldowns still running (the store's function page asks for the list eSCHEDULE.CHANGE_NAME_COOLTIME):
		// the nickname's a week from its change, the account's club's name's four weeks, as the client counts them.
		BasicEventDate[] NameCooldowns(User user)
		{
			return new[] {
				Cooldown(eSCHEDULE.CHANGE_NICKNAME_COOLTIME, user.NickNameChanged, FunctionListItem_ChangeName.NickNameChangeCooTimeSec),
				Cooldown(eSCHEDULE.CHANGE_CLUBNAME_COOLTIME, user.Club != null ? user.Club.NameChanged : DateTime.MinValue, FunctionListItem_ChangeName.ClubNameChangeCooTimeSec),
			}.Where(d => d.list_num != 0).ToArray();
		}

		static BasicEventDate Cooldown(eSCHEDULE schedule, DateTime start, uint seconds)
		{
			DateTime end = start == DateTime.MinValue ? start : start.AddSeconds(seconds);
			return end <= DateTime.Now ? new BasicEventDate() : new BasicEventDate
			{
				list_num = (int)schedule, param = new int[6],
				start_date = Fixed(start.ToString("yyyy-MM-dd HH:mm:ss"), 20), end_date = Fixed(end.ToString("yyyy-MM-dd HH:mm:ss"), 20),
			};
		}
	}
}
