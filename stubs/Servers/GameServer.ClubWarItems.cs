// The servers' stand-in's club war items (see GameServer.cs): the club war's scout sells, a season
// (ClubScoutPanel.SeasonTermSec from the club war's start; the shipped ClubWarScouts row of that number),
// the club war items of the row's slots, each for its price in club points: the member's own (the
// check-ins' points) on the normal tab, the club's (its experience) on the master's; the Propertys
// clubwar_scout_count of each slot an account a season. What is bought is kept in the account and
// listed by the club war's item box; the megaphone (BROADCAST) is used up by a line that goes to every
// chat link with world talk on, in every channel (C2C_Talk GLOBAL_NOTICE, under the account's nickname).
using System;
using System.Collections.Generic;
using System.Linq;

namespace Servers
{
	public partial class User
	{
		/// <summary>The club war items held, by type (eClubWarItemType).</summary>
		public readonly Dictionary<int, int> ClubItems = new Dictionary<int, int>();
		/// <summary>The scout's season these counts are of, the slots bought in it (normal, master), and the
		/// member's club points spent there.</summary>
		public int ScoutSeason;
		public readonly int[][] ScoutBought = { new int[6], new int[6] };
		public int ScoutSpent;
	}

	public partial class Club
	{
		/// <summary>The club's points its masters spent at the scout.</summary>
		public int ScoutSpent;
	}

	public partial class GameServer
	{
		// The scout's season now (0: none, its row missing) and its seconds left.
		ClubWarScout ScoutSeason(out int remain)
		{
			double elapsed = (DateTime.Now - s_ClubSeasonStart).TotalSeconds;
			int season = 1 + (int)(elapsed / ClubScoutPanel.SeasonTermSec);
			remain = (int)(ClubScoutPanel.SeasonTermSec * season - elapsed);
			return Table<ClubWarScout>("ClubWarScouts").Find(r => r.ClubWar_Scout_id == season);
		}

		// The account's counts of the season (a new season starts them again).
		static int[] Bought(User user, ClubWarScout row, bool master)
		{
			if (user.ScoutSeason != row.ClubWar_Scout_id)
			{
				user.ScoutSeason = row.ClubWar_Scout_id;
				foreach (int[] counts in user.ScoutBought)
					Array.Clear(counts, 0, counts.Length);
			}
			return user.ScoutBought[master ? 1 : 0];
		}

		static int ScoutPoint(User user, bool master)
		{
			return master ? user.Club.Exp - user.Club.ScoutSpent : user.ClubPointTotal - user.ScoutSpent;
		}

		int[] ScoutRemain(User user, ClubWarScout row, bool master)
		{
			int count = IntProperty("clubwar_scout_count", 0);
			return Bought(user, row, master).Select(n => Math.Max(0, count - n)).ToArray();
		}

		// id 0: not a member of that club, or no season.
		[Answers(MSG_COMMAND.CS_CLUB_SCOUT_INFO)]
		void ClubScoutInfo(Link link, CS_ClubScout_Info req)
		{
			User user = link.User;
			ClubWarScout row = ScoutSeason(out int remain);
			bool ok = row != null && user.Club != null && user.Club.Sid == req.club_sid;
			Send(link, MSG_COMMAND.SC_CLUB_SCOUT_INFO, new SC_ClubScout_Info
			{
				master = req.master, id = ok ? row.ClubWar_Scout_id : 0, item_remain = ok ? ScoutRemain(user, row, req.master) : new int[6],
				point = ok ? ScoutPoint(user, req.master) : 0, remain_second = ok ? remain : 0,
			});
		}

		// The slot's item (its value's count of it) for its price. 1: no season, 4: short of points,
		// 2: not a member of that club (the master's tab: not its master), no such slot or item, none left.
		[Answers(MSG_COMMAND.CS_CLUB_SCOUT_BUY)]
		void ClubScoutBuy(Link link, CS_ClubScout_Buy req)
		{
			User user = link.User;
			ClubWarScout row = ScoutSeason(out int remain);
			bool member = user.Club != null && user.Club.Sid == req.club_sid && (!req.master || user.Club.Master == user);
			bool slot = row != null && req.index >= 0 && req.index < 6 && Enum.TryParse(row.GetTypes(req.master)[req.index], out eClubWarItemType type)
				&& Enum.IsDefined(typeof(eClubWarItemType), type) && type != eClubWarItemType.MAX;
			int price = slot ? row.GetPrices(req.master)[req.index] : 0;
			byte result = row == null ? (byte)1 : !member || !slot || ScoutRemain(user, row, req.master)[req.index] == 0 ? (byte)2
				: ScoutPoint(user, req.master) < price ? (byte)4 : (byte)0;
			if (result == 0)
			{
				int id = (int)Enum.Parse<eClubWarItemType>(row.GetTypes(req.master)[req.index]);
				user.ClubItems[id] = user.ClubItems.GetValueOrDefault(id) + row.GetValues(req.master)[req.index];
				Bought(user, row, req.master)[req.index]++;
				if (req.master)
					user.Club.ScoutSpent += price;
				else
					user.ScoutSpent += price;
			}
			bool season = row != null && member;
			Send(link, MSG_COMMAND.SC_CLUB_SCOUT_BUY, new SC_ClubScout_Buy
			{
				result = result, master = req.master, id = row?.ClubWar_Scout_id ?? 0, item_remain = season ? ScoutRemain(user, row, req.master) : new int[6],
				point = season ? ScoutPoint(user, req.master) : 0,
			});
		}

		// The items held of the master's kind, or of the others.
		[Answers(MSG_COMMAND.CS_CLUB_ITEM_LIST)]
		void ClubItemList(Link link, CS_Club_Item_List req)
		{
			Club_Item[] items = link.User.ClubItems.Where(i => i.Value > 0 && (((eClubWarItemType)i.Key).ToCType() == eClubWarItemCType.MASTER) == req.master)
				.OrderBy(i => i.Key).Select(i => new Club_Item { id = i.Key, count = i.Value }).ToArray();
			Send(link, MSG_COMMAND.SC_CLUB_ITEM_LIST, new SC_Club_Item_List { master = req.master, count = items.Length }, items.Cast<object>().ToArray());
		}

		// The megaphone: one used up, its line to every chat link with world talk on. 2: none held (or not
		// the megaphone, or not the account's club).
		[Answers(MSG_COMMAND.CS_CLUB_ITEM_USE_MEGAPHONE)]
		void ClubItemMegaphone(Link link, CS_Club_Item_Use_Megaphone req)
		{
			User user = link.User;
			bool ok = req.item_id == (int)eClubWarItemType.BROADCAST && user.Club != null && user.Club.Sid == req.club_sid && user.ClubItems.GetValueOrDefault(req.item_id) > 0;
			if (ok)
			{
				user.ClubItems[req.item_id]--;
				foreach (ChatMember to in m_World.ChatMembers().Where(m => m.Normal))
					Send(to.Link, MSG_COMMAND.C2C_TALK, new C2C_Talk { type = (byte)Message.TALK_TYPE.GLOBAL_NOTICE, nickname = user.Account.strNickName, chat = req.chat });
			}
			Send(link, MSG_COMMAND.SC_CLUB_ITEM_USE_MEGAPHONE, new SC_Club_Item_Use_Megaphone { result = (byte)(ok ? 0 : 2) });
		}
	}
}
