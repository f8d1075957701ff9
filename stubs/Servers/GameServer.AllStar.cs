// The servers' stand-in's All-Star raid rooms (see GameServer.cs). An account that looks for rooms meets a
// powerful enemy: the shipped RMatchs table's raid at the level of its row's players, flagged (_AS_OPEN,
// _RaidLevel) until it makes a room for it. A room is its owner's ace on a place of the team; the other accounts
// that logged in see it in their list, take a free place (held for them while they pick a card) and
// join it with a card of theirs; the owner then plays the raid with the cards joined, and the result its
// client reports settles the room (won: the raid's gold to everyone in it). Rooms last the day.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading;

namespace Servers
{
	public partial class User
	{
		/// <summary>The raid this account may make a room for (none once it has).</summary>
		public bool RaidOpen = true;
		public readonly List<AllStarRoom> Rooms = new List<AllStarRoom>();
	}

	/// <summary>A raid room: its raid, its places (the server's team index, 0-9) with the account and card
	/// on each, the places held for accounts picking a card, and its state (0 open, 1 playing, 2 won, 3 lost).</summary>
	public class AllStarRoom
	{
		static long s_LastSid;
		public readonly long Sid = Interlocked.Increment(ref s_LastSid);
		public User Owner;
		public int MatchId;
		public byte RaidLevel, Status;
		public DateTime Expires = DateTime.Today.AddDays(1);
		public readonly Dictionary<int, KeyValuePair<User, long>> Places = new Dictionary<int, KeyValuePair<User, long>>();
		public readonly Dictionary<User, int> Held = new Dictionary<User, int>();
		public bool Open { get { return Status == 0 && DateTime.Now < Expires; } }
	}

	public partial class GameServer
	{
		const string RaidFlag = "_AS_OPEN", RaidLevelFlag = "_RaidLevel";

		RMatch Raid() { return Table<RMatch>("RMatchs").First(); }

		/// <summary>The raid's level: its row's players' (RMatch.SetRaidLv gives them all one).</summary>
		byte RaidLevel() { return (byte)Raid().match_player_f1_lv; }

		/// <summary>The account's powerful enemy, while it has made no room for it.</summary>
		void SendRaid(Link link)
		{
			if (!link.User.RaidOpen)
				return;
			SendFlag(link, RaidFlag, Raid().match_id.ToString());
			SendFlag(link, RaidLevelFlag, RaidLevel().ToString());
		}

		void SendFlag(Link link, string id, string value)
		{
			byte[] bytes = value == null ? new byte[0] : Encoding.UTF8.GetBytes(value);
			Send(link, MSG_COMMAND.SC_FLAG, new SC_Flag { szFlagId = Fixed(id, 20), isRemove = value == null, ValueSize = bytes.Length }, bytes);
		}

		AllStarRoom OpenRoom(User owner) { return owner.Rooms.LastOrDefault(r => r.Open); }

		IEnumerable<AllStarRoom> AllRooms() { return m_World.Users.SelectMany(u => u.Rooms); }

		AllStarRoom Room(long sid) { return AllRooms().FirstOrDefault(r => r.Sid == sid); }

		BasicAllStarRoomInfo RoomInfo(AllStarRoom room, User viewer)
		{
			KeyValuePair<User, long> mine = room.Places.Values.FirstOrDefault(p => p.Key == viewer);
			return new BasicAllStarRoomInfo
			{
				room_sid = room.Sid, join_count = room.Places.Count, match_id = room.MatchId, room_status = room.Status,
				expire_remain_time = (uint)Math.Max(0, (room.Expires - DateTime.Now).TotalSeconds),
				my_card_id = mine.Key == null ? 0 : CardOf(viewer, mine.Value).iId, my_join_status = (byte)(mine.Key == null ? 0 : 1)
			};
		}

		[Answers(MSG_COMMAND.CS_MY_ALLSTAR)]
		void MyAllStar(Link link, CS_MyAllStar req)
		{
			SendMyAllStar(link);
		}

		// The account's open room, else its powerful enemy (the time left to make a room for it: the day).
		void SendMyAllStar(Link link)
		{
			User user = link.User;
			AllStarRoom room = OpenRoom(user);
			SC_MyAllStar reply = new SC_MyAllStar { total_other_room_cnt = AllRooms().Count(r => r.Open && r.Owner != user) };
			if (room != null)
			{
				reply.room_sid = room.Sid;
				reply.my_room_join_cnt = (byte)room.Places.Count;
				reply.remain_time = RoomInfo(room, user).expire_remain_time;
				reply.match_id = room.MatchId;
				reply.raid_level = room.RaidLevel;
			}
			else if (user.RaidOpen)
			{
				reply.remain_time = (uint)(DateTime.Today.AddDays(1) - DateTime.Now).TotalSeconds;
				reply.match_id = Raid().match_id;
				reply.raid_level = RaidLevel();
			}
			Send(link, MSG_COMMAND.SC_MY_ALLSTAR, reply);
		}

		// The owner's ace on its place makes the room; the powerful enemy's flags go. None without the raid
		// or with a card not the account's (room_sid 0).
		[Answers(MSG_COMMAND.CS_ALLSTAR_CREATE)]
		void AllStarCreate(Link link, CS_AllStarCreate req)
		{
			User user = link.User;
			SC_AllStarCreate reply = new SC_AllStarCreate();
			if (user.RaidOpen && req.join_pos < 10 && user.Cards.Exists(c => c.iHandle == req.using_card))
			{
				AllStarRoom room = new AllStarRoom { Owner = user, MatchId = Raid().match_id, RaidLevel = RaidLevel() };
				room.Places[req.join_pos] = new KeyValuePair<User, long>(user, req.using_card);
				user.Rooms.Add(room);
				user.RaidOpen = false;
				SendFlag(link, RaidFlag, null);
				SendFlag(link, RaidLevelFlag, null);
				reply.my_room_info = RoomInfo(room, user);
			}
			Send(link, MSG_COMMAND.SC_ALLSTAR_CREATE, reply);
		}

		// The open rooms of the others, and every room the account is in; first its powerful enemy.
		[Answers(MSG_COMMAND.CS_ALLSTAR_LIST)]
		void AllStarList(Link link, CS_AllStarList req)
		{
			User user = link.User;
			SendRaid(link);
			List<object> rooms = AllRooms().Where(r => (r.Open && r.Owner != user) || r.Places.Values.Any(p => p.Key == user))
				.Select(r => (object)RoomInfo(r, user)).ToList();
			Send(link, MSG_COMMAND.SC_ALLSTAR_LIST, new SC_AllStarList { count = rooms.Count }, rooms.ToArray());
		}

		// flag 0: an account coming to join gets a free place held for it (-1: none, or it is in already);
		// flag 1: the owner's entry before the raid. Both carry the cards on the places.
		[Answers(MSG_COMMAND.CS_ENTER_ROOM)]
		void EnterRoom(Link link, CS_EnterRoom req)
		{
			User user = link.User;
			AllStarRoom room = Room(req.room_sid);
			SC_EnterRoom reply = new SC_EnterRoom { room_sid = req.room_sid, flag = req.flag, my_reservation_index = -1 };
			List<object> places = new List<object>();
			if (room != null && room.Open && (req.flag == 0 || room.Owner == user))
			{
				if (req.flag == 0 && !room.Places.Values.Any(p => p.Key == user))
				{
					int held;
					if (!room.Held.TryGetValue(user, out held))
						held = Enumerable.Range(0, 10).Where(i => !room.Places.ContainsKey(i) && !room.Held.ContainsValue(i)).DefaultIfEmpty(-1).First();
					if (held >= 0)
						room.Held[user] = held;
					reply.my_reservation_index = held;
				}
				reply.match_id = room.MatchId;
				reply.raid_level = room.RaidLevel;
				foreach (KeyValuePair<int, KeyValuePair<User, long>> place in room.Places)
					places.Add(PlaceInfo(room, place.Key));
			}
			reply.count = places.Count;
			Send(link, MSG_COMMAND.SC_ENTER_ROOM, reply, places.ToArray());
		}

		BasicAllStarSlotInfo PlaceInfo(AllStarRoom room, int place)
		{
			KeyValuePair<User, long> p = room.Places[place];
			BasicCard card = CardOf(p.Key, p.Value);
			return new BasicAllStarSlotInfo
			{
				joined_pos = (byte)place, joined_status = 1, passive_lv = card.iPassiveLv, card_id = card.iId, user_handle = p.Key.Handle,
				card_lv = card.iLv, is_owner_card = (byte)(p.Key == room.Owner ? 1 : 0), nickname = p.Key.Account.strNickName,
				iPOWplusCnt = card.iPOWplusCnt, iTECplusCnt = card.iTECplusCnt, iPHYplusCnt = card.iPHYplusCnt, iSPDplusCnt = card.iSPDplusCnt
			};
		}

		// A card of the account's on the place held for it; the owner's count of joined goes to it.
		// Fail 1: no such place held, or not the account's card.
		[Answers(MSG_COMMAND.CS_ALLSTAR_JOIN)]
		void AllStarJoin(Link link, CS_AllStarJoin req)
		{
			User user = link.User;
			AllStarRoom room = Room(req.room_sid);
			int held;
			if (room == null || !room.Open || !room.Held.TryGetValue(user, out held) || held != req.reserved_join_pos || !user.Cards.Exists(c => c.iHandle == req.card_sid))
			{
				Send(link, MSG_COMMAND.SC_ALLSTAR_JOIN_FAIL, new SC_AllStarJoinFail { error_code = 1 });
				return;
			}
			room.Held.Remove(user);
			room.Places[held] = new KeyValuePair<User, long>(user, req.card_sid);
			Send(link, MSG_COMMAND.SC_ALLSTAR_JOIN, new SC_AllStarJoin { room_sid = room.Sid, joined_info = PlaceInfo(room, held) });
			foreach (Link owner in m_World.LinksOf(room.Owner))
				SendMyAllStar(owner);
		}

		// Leaving the join screen: the place held goes back.
		[Answers(MSG_COMMAND.CS_ALLSTAR_JOIN_CANCEL)]
		void AllStarJoinCancel(Link link, CS_AllStarJoinCancel req)
		{
			AllStarRoom room = Room(req.room_sid);
			if (room != null)
				room.Held.Remove(link.User);
		}

		// The owner's raid on its open room, for the raid's stamina (fail 1: short of it, 2: not its room).
		[Answers(MSG_COMMAND.CS_ALLSTAR_MATCH_START)]
		void AllStarMatchStart(Link link, CS_AllStarMatchStart req)
		{
			User user = link.User;
			AllStarRoom room = Room(req.room_sid);
			byte error = room == null || room.Owner != user || !room.Open || room.MatchId != req.match_id ? (byte)2
				: user.Account.iStamina < Raid().match_req_st ? (byte)1 : (byte)0;
			if (error != 0)
			{
				Send(link, MSG_COMMAND.SC_ALLSTAR_MATCH_START_FAIL, new SC_AllStarMatchStartFail { room_sid = req.room_sid, error_code = error });
				return;
			}
			room.Status = 1;
			user.Account.iStamina -= Raid().match_req_st;
			SendStaminaSpirit(link);
			Send(link, MSG_COMMAND.SC_ALLSTAR_MATCH_START, new SC_AllStarMatchStart { room_sid = room.Sid, match_id = room.MatchId, reward_card_id = new int[5], reward_card_lv = new int[5], isnewcard = new byte[5] });
		}

		// The result the owner's client reports: won (more goals) or lost; a won raid's gold (the RMatchs
		// row's match_gold) to everyone on its places.
		[Answers(MSG_COMMAND.CS_ALLSTAR_MATCH_COMPLETE)]
		void AllStarMatchComplete(Link link, CS_AllStarMatchComplete req)
		{
			User user = link.User;
			AllStarRoom room = Room(req.room_sid);
			SC_AllStarMatchComplete reply = new SC_AllStarMatchComplete { room_sid = req.room_sid, match_id = req.match_id };
			if (room != null && room.Owner == user && room.Status == 1)
			{
				bool won = req.point > req.lose_point;
				room.Status = (byte)(won ? 2 : 3);
				if (won)
				{
					reply.get_gold = (uint)Raid().match_gold;
					foreach (User member in room.Places.Values.Select(p => p.Key).Distinct())
					{
						member.Account.iGold += Raid().match_gold;
						foreach (Link l in m_World.LinksOf(member))
							SendGoldAndCrystals(l);
					}
				}
			}
			Send(link, MSG_COMMAND.SC_ALLSTAR_MATCH_COMPLETE, reply);
		}
	}
}
