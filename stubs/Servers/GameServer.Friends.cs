// The servers' stand-in's friends (see GameServer.cs): the friend list and the recommended players, the
// search by nickname, requests and their answers, deleting a friend, and the invite count (the accounts
// that named this one as their recommender when they chose a nickname). Friends are other accounts that
// logged in; a request waits on the asked account until it accepts or refuses. A helper picked for a match
// gives friend points.
using System;
using System.Collections.Generic;
using System.Linq;

namespace Servers
{
	public partial class User
	{
		/// <summary>The accounts that are friends of this one (both ways).</summary>
		public readonly List<User> Friends = new List<User>();
		/// <summary>The accounts that asked this one to be friends and wait for its answer.</summary>
		public readonly List<User> FriendRequests = new List<User>();
		/// <summary>The account this one named as its recommender, and how many named this one.</summary>
		public User Recommender;
		public int InviteCount;
		/// <summary>When the account last asked something of its friends or mails (for the friend list's last play).</summary>
		public DateTime LastPlayed = DateTime.Now;
	}

	public partial class GameServer
	{
		// SC_FriendRequest and SC_FriendResponse results, as the client's handlers read them.
		const byte FriendOk = 0, FriendFail = 1, FriendDuplicate = 2, FriendFull = 3, FriendTargetFull = 4, FriendAlready = 6;

		/// <summary>The account as another player sees it in a list: its nickname, rank, the main team's ace card, club.</summary>
		BasicRecommendFriendInfo FriendInfo(User user)
		{
			Team team = user.Teams.Find(t => t.iTeamId == user.MainTeam);
			long ace = team.iCardHandle[Math.Max(0, (int)team.iAceIndex)];
			BasicCard card = user.Cards.Find(c => c.iHandle == ace);
			return new BasicRecommendFriendInfo
			{
				friend_nickname = user.Account.strNickName,
				friend_lv = user.Account.iHomeLv,
				friend_sid = user.Handle,
				card_id = card.iId,
				card_lv = card.iLv,
				iPOWplusCnt = card.iPOWplusCnt, iTECplusCnt = card.iTECplusCnt, iPHYplusCnt = card.iPHYplusCnt, iSPDplusCnt = card.iSPDplusCnt,
				iClover = card.iClover,
				iPassiveLv = card.iPassiveLv ?? new byte[4],
				skill_lv = card.iSkillLv,
				special_enchant_lv = card.iSpecialEnchantLv,
				overdrive_lv = card.iOverdriveLv,
				country = Fixed(m_Settings.Country, 3),
				pvp_score = user.Account.iPvpScore,
				ability = user.TeamAbility[Math.Clamp(user.MainTeam, 0, user.TeamAbility.Length - 1)],
				club_name = Fixed(user.Club != null ? user.Club.Name : "", 60),
				club_sid = user.Club != null ? user.Club.Sid : 0,
				emblem = user.Club != null ? user.Club.Emblem : 0,
				iItemInfo = new BasicItemInfo[5]
			};
		}

		/// <summary>A friend list record: agree_ck 1 a friend, 0 a request to the asking account; friend_type 0 a recommended player.</summary>
		BasicFriendInfo FriendRecord(User user, byte agree, byte type)
		{
			bool online = m_World.LinksOf(user).Any();
			return new BasicFriendInfo
			{
				friend_info = FriendInfo(user),
				agree_ck = agree,
				friend_type = type,
				last_play_time = online ? 0 : (uint)(DateTime.Now - user.LastPlayed).TotalMinutes
			};
		}

		/// <summary>The account's friends, then the requests waiting on it.</summary>
		List<BasicFriendInfo> FriendList(User user)
		{
			return user.Friends.Select(f => FriendRecord(f, 1, 1)).Concat(user.FriendRequests.Select(f => FriendRecord(f, 0, 1))).ToList();
		}

		[Answers(MSG_COMMAND.CS_FRIEND)]
		void Friend(Link link, CS_Friend req)
		{
			link.User.LastPlayed = DateTime.Now;
			List<BasicFriendInfo> list = FriendList(link.User);
			Send(link, MSG_COMMAND.SC_FRIEND, new SC_Friend { my_friend_count = list.Count }, list.Cast<object>().ToArray());
		}

		// The helpers to pick from: the friends, then every other account that logged in and isn't one.
		[Answers(MSG_COMMAND.CS_FRIEND_AND_RECOMMEND)]
		void FriendAndRecommend(Link link, CS_FriendAndRecommend req)
		{
			User user = link.User;
			List<BasicFriendInfo> list = user.Friends.Select(f => FriendRecord(f, 1, 1))
				.Concat(m_World.Users.Where(u => u != user && !user.Friends.Contains(u)).Select(u => FriendRecord(u, 0, 0))).ToList();
			Send(link, MSG_COMMAND.SC_FRIEND_AND_RECOMMEND, new SC_FriendAndRecommend { count = list.Count }, list.Cast<object>().ToArray());
		}

		// relation: 1 found, 2 a friend, 3 already asked by this account, 4 asking this account. No such nickname: result 1.
		[Answers(MSG_COMMAND.CS_FRIEND_FIND)]
		void FriendFind(Link link, CS_FriendFind req)
		{
			User user = link.User, found = m_World.Find(Text(req.nickname));
			if (found == null || found == user)
			{
				Send(link, MSG_COMMAND.SC_FRIEND_FIND, new SC_FriendFind { result = 1 });
				return;
			}
			byte relation = (byte)(user.Friends.Contains(found) ? 2 : found.FriendRequests.Contains(user) ? 3 : user.FriendRequests.Contains(found) ? 4 : 1);
			Send(link, MSG_COMMAND.SC_FRIEND_FIND, new SC_FriendFind { result = 0 }, new BasicFriendFindInfo { friend_info = FriendInfo(found), relation = relation });
		}

		[Answers(MSG_COMMAND.CS_FRIEND_REQUEST)]
		void FriendRequest(Link link, CS_FriendRequest req)
		{
			User user = link.User, target = m_World.Find(req.target_account_sid);
			byte result = target == null || target == user ? FriendFail
				: user.Friends.Contains(target) ? FriendAlready
				: target.FriendRequests.Contains(user) || user.FriendRequests.Contains(target) ? FriendDuplicate
				: user.Friends.Count >= user.Account.iMaxFriend ? FriendFull
				: target.Friends.Count >= target.Account.iMaxFriend ? FriendTargetFull
				: FriendOk;
			if (result == FriendOk)
			{
				target.FriendRequests.Add(user);
				foreach (Link other in m_World.LinksOf(target))
					Send(other, MSG_COMMAND.SC_FRIEND_REQUEST_COUNT, new SC_FriendRequestCount { count = target.FriendRequests.Count });
			}
			Send(link, MSG_COMMAND.SC_FRIEND_REQUEST, new SC_FriendRequest { result = result });
		}

		// agree_ck 1 accepts, 2 refuses the request the target made.
		[Answers(MSG_COMMAND.CS_FRIEND_RESPONSE)]
		void FriendResponse(Link link, CS_FriendResponse req)
		{
			User user = link.User, asker = m_World.Find(req.target_account_sid);
			bool accept = req.agree_ck == 1;
			byte result = asker == null || !user.FriendRequests.Contains(asker) ? FriendFail
				: accept && user.Friends.Count >= user.Account.iMaxFriend ? FriendFull
				: accept && asker.Friends.Count >= asker.Account.iMaxFriend ? FriendTargetFull
				: FriendOk;
			if (result == FriendOk)
			{
				user.FriendRequests.Remove(asker);
				if (accept)
				{
					user.Friends.Add(asker);
					asker.Friends.Add(user);
				}
			}
			Send(link, MSG_COMMAND.SC_FRIEND_RESPONSE, new SC_FriendResponse { result = result });
		}

		[Answers(MSG_COMMAND.CS_FRIEND_DELETE)]
		void FriendDelete(Link link, CS_FriendDelete req)
		{
			User user = link.User, friend = m_World.Find(req.delete_friend_sid);
			bool ok = friend != null && user.Friends.Remove(friend);
			if (ok)
				friend.Friends.Remove(user);
			Send(link, MSG_COMMAND.SC_FRIEND_DELETE, new SC_FriendDelete { result = (byte)(ok ? 0 : 1) });
		}

		/// <summary>A match started with a helper (CS_MatchStart's friend_sid): the friend points the helper list
		/// shows on its slot (PartnerInfoBehaviour: 10 for a friend, 5 for another player; no table names them)
		/// go to the account, which hears its new total and counts them to its missions.</summary>
		void HelperPoints(Link link, int helperSid)
		{
			User user = link.User, helper = m_World.Find(helperSid);
			if (helper == null || helper == user)
				return;
			int points = user.Friends.Contains(helper) ? 10 : 5;
			user.Account.iBuddyPoint += points;
			Send(link, MSG_COMMAND.SC_UPDATE_BUDDY_POINT, new SC_UpdateBuddyPoint { buddy_point = user.Account.iBuddyPoint });
			CountMission(link, eMissionType.GETFP, eCMISSION_TYPE.GETFP, points);
		}

		[Answers(MSG_COMMAND.CS_RECOMMEND_COUNT)]
		void RecommendCount(Link link, CS_RecommendCount req)
		{
			Send(link, MSG_COMMAND.SC_RECOMMEND_COUNT, new SC_RecommendCount { count = link.User.InviteCount });
		}

		/// <summary>A new account named its recommender (CS_SET_NICKNAME): the recommender's invite count goes up, and each
		/// reward of the shipped Vevents table whose count it reaches is sent to it by mail.</summary>
		void Recommended(User user, string recommender)
		{
			User by = m_World.Find(recommender);
			if (by == null || by == user || user.Recommender != null)
				return;
			user.Recommender = by;
			by.InviteCount++;
			foreach (Vevent reward in Table<Vevent>("Vevents").Where(v => v.count == by.InviteCount))
				SendMail(by, null, TextOf("friend_invitation_result", reward.count), "", RewardType(reward.Content), reward.Value);
		}
	}
}
