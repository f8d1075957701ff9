// The servers' stand-in's accounts (see GameServer.cs): every player that logs in (a guest id, as the
// login hub gave it) gets an account in memory, made at its first login; the login, the nickname and
// what the login sends. Each area's file adds its own state to User (partial class) and answers its own
// requests from it; other players are the other accounts in the World.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace Servers
{
	/// <summary>All accounts and the game links they are logged in on, shared by the game and chat servers.</summary>
	public partial class World
	{
		public readonly List<User> Users = new List<User>();
		public readonly List<GameServer.Link> Links = new List<GameServer.Link>();

		public User Find(int handle) { return Users.Find(u => u.Handle == handle); }
		public User Find(string nickname) { return Users.Find(u => u.NickName == nickname); }

		/// <summary>The game links the account is logged in on (to push what another account did to it).</summary>
		public IEnumerable<GameServer.Link> LinksOf(User user) { return Links.Where(l => l.User == user).ToArray(); }
	}

	/// <summary>An account: the login's Account record as the client gets it, and what the areas keep.</summary>
	public partial class User
	{
		public string Id;
		public Account Account;
		public readonly List<BasicCard> Cards = new List<BasicCard>();
		public readonly List<Team> Teams = new List<Team>();
		public int MainTeam;
		public readonly List<BasicMatch> Matches = new List<BasicMatch>();
		/// <summary>The teams' strength as the client last reported it (CS_TEAM_ABILITY), by team.</summary>
		public int[] TeamAbility = new int[6];
		/// <summary>The daily login event: the days logged in (the calendar's day), the last of them.</summary>
		public int DailyTurn;
		public DateTime LastLoginDay;

		public int Handle { get { return Account.iUserHandle; } }
		public string NickName
		{
			get { return GameServer.Text(Account.strNickName); }
			set { Account.strNickName = GameServer.Fixed(value, 40); }
		}
		public long NextCardHandle() { return Cards.Count == 0 ? 1 : Cards.Max(c => c.iHandle) + 1; }
	}

	public partial class GameServer
	{
		// A new account: characters 1001-1010 of the shipped tables, a full team in formation order (FW, MF,
		// DF, GK), and 1011; rank 1 of the shipped Ranks table (or the level setting's row); the tutorial at
		// the tutorial setting's step (done: TutorialManager.c_nCompleteStep; before it, the tutorial's event match open); the first normal chapter's first match open, the next two
		// locked. The first account takes the nickname setting, the others that name with their handle (""
		// leaves it to the game to ask).
		User NewUser(string id)
		{
			int handle = m_World.Users.Count + 1;
			User user = new User { Id = id };
			user.Account = new Account
			{
				strAccountId = Fixed(id, 20),
				iUserHandle = handle,
				iMaxStamina = 31, iStamina = 31, iMaxSpirit = 11, iSpirit = 11,
				iStone = m_Settings.Crystals, iGold = 10000, iGP = m_Settings.Gp,
				iHomeLv = 1, iHomeMaxExp = 100,
				iMaxInven = 100, iMaxItemInven = 100, iCost = 105, iMaxFriend = 21,
				iTutorial = (ushort)m_Settings.TutorialStep,
				// No PvP globes yet, the first refilling (GameServer.Pvp.cs).
				globe_remain_next_refill_time = PlayerAssetManager.c_nGlobeRefillTime
			};
			if (m_Settings.Level > 1)
				SetLevel(user, m_Settings.Level);
			user.NickName = m_Settings.NickName.Length == 0 || handle == 1 ? m_Settings.NickName : m_Settings.NickName + handle;
			long[] handles = new long[11];
			for (int i = 0; i < 10; i++)
			{
				handles[i] = i + 1;
				user.Cards.Add(new BasicCard { iHandle = i + 1, iId = 1001 + i, iLv = (ushort)m_Settings.CardLevel, iMaxExp = 100, iSkillLv = 1, iPassiveLv = new byte[] { 1, 0, 0, 0 }, iCreate_Date = i + 1 });
			}
			// One card more, outside the team: the PvP team's eleventh (its support place).
			user.Cards.Add(new BasicCard { iHandle = 11, iId = 1011, iLv = 1, iMaxExp = 100, iSkillLv = 1, iPassiveLv = new byte[] { 1, 0, 0, 0 }, iCreate_Date = 11 });
			user.Teams.Add(new Team { iTeamId = 0, iCardHandle = handles, iAceIndex = 1 });
			CardsNewAccount(user);
			user.Matches.Add(Match(10101, eMATCHSTATUS.POSSIBLE));
			user.Matches.Add(Match(10102, eMATCHSTATUS.IMPOSSIBLE));
			user.Matches.Add(Match(10103, eMATCHSTATUS.IMPOSSIBLE));
			if (m_Settings.TutorialStep != TutorialManager.c_nCompleteStep)
				user.Matches.Add(Match(TutorialManager.st_nEventMatchId, eMATCHSTATUS.POSSIBLE));
			m_World.Users.Add(user);
			return user;
		}

		// The limits of that level's row of the shipped Ranks table, stamina and spirit full; the exp the level starts at.
		void SetLevel(User user, int level)
		{
			Rank rank = Table<Rank>("Ranks").Find(r => r.Pl_Level == level);
			user.Account.iHomeLv = (ushort)level;
			user.Account.iMaxStamina = user.Account.iStamina = rank.Pl_Max_St;
			user.Account.iMaxSpirit = user.Account.iSpirit = rank.Pl_Max_Sp;
			user.Account.iCost = (ushort)rank.Pl_Max_Cost;
			user.Account.iMaxFriend = (ushort)rank.Pl_Max_Friend;
			user.Account.iHomeExp = (uint)TotalExp(level);
			user.Account.iHomeMaxExp = (uint)TotalExp(level + 1);
		}

		static BasicMatch Match(int id, eMATCHSTATUS status)
		{
			return new BasicMatch { MatchId = id, MatchStatus = (byte)status, sMission = new BasicMission { MissionId = id } };
		}

		[Answers(MSG_COMMAND.CS_XIGNCODE_SEED)]
		void XignCodeSeed(Link link, CS_XignCodeSeed req)
		{
			link.Seed = Convert.ToHexString(System.Security.Cryptography.RandomNumberGenerator.GetBytes(8));
			byte[] seed = Encoding.ASCII.GetBytes(link.Seed);
			Send(link, MSG_COMMAND.SC_XIGNCODE_SEED, new SC_XignCodeSeed { xigncode_seed_length = seed.Length }, seed);
		}

		// The cookie the Xigncode client made from the seed must carry that seed back (error 103 else); then
		// the eight messages the login waits for, the chain missions after the basic data; the skins worn too.
		[Answers(MSG_COMMAND.CS_XIGNCODE_LOGIN)]
		void Login(Link link, CS_XignCodeLogin req)
		{
			string cookie = Encoding.UTF8.GetString(Convert.FromBase64String(Text(req.xigncode_key_string)));
			bool ok = link.Seed != null && cookie.StartsWith(link.Seed + "\t");
			Send(link, MSG_COMMAND.SC_LOGIN, new SC_Login { szID = req.szID, error_code = (byte)(ok ? 0 : 103), result = (byte)(ok ? 1 : 0) });
			if (!ok)
				return;
			string id = Text(req.szID);
			link.User = m_World.Users.Find(u => u.Id == id) ?? NewUser(id);
			m_World.Links.Add(link);

			User user = link.User;
			RefillClubBalls(user);
			int[] next = RefillStaminaSpirit(user);
			user.Account.stamimna_remain_next_refill_time = next[0];
			user.Account.spirit_remain_next_refill_time = next[1];
			Send(link, MSG_COMMAND.SC_ALL_BASIC_DATA, new SC_AllBasicData { accountInfo = user.Account, card_count = user.Cards.Count }, user.Cards.Cast<object>().ToArray());
			Send(link, MSG_COMMAND.SC_ALL_TEAM_DATA, new SC_AllTeamData { main_team_index = (byte)user.MainTeam, TeamCount = (byte)user.Teams.Count }, user.Teams.Cast<object>().ToArray());
			Send(link, MSG_COMMAND.SC_ALL_NORMAL_MATCH, new SC_AllNormalMatch { match_count = user.Matches.Count }, user.Matches.Cast<object>().ToArray());
			Send(link, MSG_COMMAND.SC_UPDATE_MANAGER, CardsManagers(user));
			Send(link, MSG_COMMAND.SC_ALL_EQUIPED_SKIN, new SC_AllEquipedSkinData { count = user.Skins.Count }, user.Skins.Values.Cast<object>().ToArray());
			ShopSendCashList(link);
			SendRecallInfo(link);
			SendChainMissions(link);
			SendCharacterChains(link);
			SendServerDate(link);
			SendDailyEvent(link);
			SendEvents(link);
		}

		// The daily login calendar (list A): a new day logged in is its next day; the event day ends at midnight.
		void SendDailyEvent(Link link)
		{
			User user = link.User;
			if (user.LastLoginDay != DateTime.Today)
				NewLoginDay(link);
			Send(link, MSG_COMMAND.SC_PREPARE_DAILY_EVENT, new SC_PrepareDailyEvent
			{
				using_resource = 0, turn = user.DailyTurn,
				remain_this_event = (int)(DateTime.Today.AddDays(1) - DateTime.Now).TotalSeconds
			});
		}

		[Answers(MSG_COMMAND.CS_DUMMY_LOGIN)]
		void DummyLogin(Link link, CS_DummyLogin req)
		{
			Send(link, MSG_COMMAND.SC_DUMMY_LOGIN, new SC_DummyLogin { szID = req.szID, result = 1 });
			SendServerDate(link);
		}

		// Asked before a list that depends on the date (the story list, the shop's sale dates): the reply names
		// the list asked for (no sale dates; the renames' cooldowns for the store's function page).
		[Answers(MSG_COMMAND.CS_SERVERDATE)]
		void ServerDate(Link link, CS_ServerDate req)
		{
			SendServerDate(link, req.list_num);
		}

		void SendServerDate(Link link, int listNum = 0)
		{
			DateTime now = DateTime.Now;
			BasicEventDate[] dates = listNum == (int)eSCHEDULE.CHANGE_NAME_COOLTIME ? NameCooldowns(link.User) : new BasicEventDate[0];
			Send(link, MSG_COMMAND.SC_SERVERDATE, new SC_ServerDate
			{
				list_num = listNum,
				year = (short)now.Year, month = (short)now.Month, day = (short)now.Day,
				hour = (short)now.Hour, minute = (short)now.Minute, second = (short)now.Second, count = dates.Length
			}, dates.Cast<object>().ToArray());
		}

		// A name another account has is refused, as the rename refuses it (GameServer.Profile.cs).
		[Answers(MSG_COMMAND.CS_SET_NICKNAME)]
		void SetNickName(Link link, CS_SetNickName req)
		{
			string name = Text(req.nickname);
			bool taken = m_World.Users.Any(u => u != link.User && u.NickName == name);
			if (!taken)
			{
				link.User.NickName = name;
				Recommended(link.User, Text(req.recommend));
			}
			Send(link, MSG_COMMAND.SC_SET_NICKNAME, new SC_SetNickName { nickname = req.nickname, result = taken ? (int)SC_GameCommon.E_ERROR_GAME.OVERLAP_NICKNAME : 0 });
		}

		// Sent after every login with each team's strength; no reply.
		[Answers(MSG_COMMAND.CS_TEAM_ABILITY)]
		void TeamAbility(Link link, CS_TeamAbility req)
		{
			link.User.TeamAbility = req.ability;
		}
	}
}
