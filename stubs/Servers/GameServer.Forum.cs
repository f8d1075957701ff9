// The character forum's answers (see GameServer.cs): each character's board holds the posts the accounts
// wrote on it (World.Posts); the newest first a page at a time, or the most recommended first; the best
// (most recommended) on top; an account recommends or objects to another's post once, and deletes its own.
using System;
using System.Collections.Generic;
using System.Linq;

namespace Servers
{
	/// <summary>A post on a character's board, as the stand-in keeps it.</summary>
	public class ForumPost
	{
		public int CharId;
		public BBS Record;
		/// <summary>The accounts that recommended it or objected to it.</summary>
		public readonly HashSet<int> Voters = new HashSet<int>();
	}

	public partial class World
	{
		public readonly List<ForumPost> Posts = new List<ForumPost>();
	}

	public partial class GameServer
	{
		/// <summary>A page of a board (the client keeps ten more a page) and the best posts on top of it.</summary>
		const int ForumPage = 10, ForumBest = 3;
		const byte ForumDone = 0, ForumNoRight = 2, ForumGone = 3, ForumSame = 4, ForumVoted = 2;

		IEnumerable<ForumPost> Board(int charId) { return m_World.Posts.Where(p => p.CharId == charId); }

		void SendPosts(Link link, MSG_COMMAND cmd, object msg, IEnumerable<ForumPost> posts)
		{
			Send(link, cmd, msg, posts.Select(p => (object)p.Record).ToArray());
		}

		// The most recommended posts (one recommendation at least).
		[Answers(MSG_COMMAND.CS_BBS_LIST_BEST)]
		void ForumBestList(Link link, CS_BBS_List_Best req)
		{
			ForumPost[] best = Board(req.player_id).Where(p => p.Record.recomm > 0).OrderByDescending(p => p.Record.recomm).ThenByDescending(p => p.Record.bbs_sid).Take(ForumBest).ToArray();
			SendPosts(link, MSG_COMMAND.SC_BBS_LIST_BEST, new SC_BBS_List_Best { count = best.Length }, best);
		}

		// NEW: the newest first, those older than sort_value (0: from the newest); RECOMMEND: the most
		// recommended first, from the sort_value-th on.
		[Answers(MSG_COMMAND.CS_BBS_LIST)]
		void ForumList(Link link, CS_BBS_List req)
		{
			IEnumerable<ForumPost> posts = Board(req.player_id);
			ForumPost[] page = (req.sort == (byte)eBBS_SORT.RECOMMEND
				? posts.OrderByDescending(p => p.Record.recomm).ThenByDescending(p => p.Record.bbs_sid).Skip((int)req.sort_value)
				: posts.Where(p => req.sort_value == 0 || p.Record.bbs_sid < req.sort_value).OrderByDescending(p => p.Record.bbs_sid)).Take(ForumPage).ToArray();
			SendPosts(link, MSG_COMMAND.SC_BBS_LIST, new SC_BBS_List { count = page.Length }, page);
		}

		// A post by the account; the same words as its last post on that board are refused.
		[Answers(MSG_COMMAND.CS_BBS_ADD)]
		void ForumAdd(Link link, CS_BBS_Add req)
		{
			User user = link.User;
			string message = Text(req.message);
			ForumPost last = Board(req.player_id).Where(p => p.Record.account_sid == user.Handle).OrderBy(p => p.Record.bbs_sid).LastOrDefault();
			byte result = last != null && Text(last.Record.message) == message ? ForumSame : ForumDone;
			if (result == ForumDone)
				m_World.Posts.Add(new ForumPost
				{
					CharId = req.player_id,
					Record = new BBS
					{
						bbs_sid = m_World.Posts.Select(p => p.Record.bbs_sid).DefaultIfEmpty(0).Max() + 1,
						nickname = Fixed(user.Account.strNickName, 40), account_sid = user.Handle, home_lv = (ushort)user.Account.iHomeLv,
						ace_player_id = AceId(user), message = Fixed(message, 600), regist_date = Fixed(Now(), 20),
					},
				});
			Send(link, MSG_COMMAND.SC_BBS_ADD, new SC_BBS_Add { result = result });
		}

		// The writer's own post only.
		[Answers(MSG_COMMAND.CS_BBS_DEL)]
		void ForumDelete(Link link, CS_BBS_Del req)
		{
			ForumPost post = m_World.Posts.Find(p => p.Record.bbs_sid == req.bbs_sid);
			byte result = post == null ? ForumGone : post.Record.account_sid != link.User.Handle ? ForumNoRight : ForumDone;
			if (result == ForumDone)
				m_World.Posts.Remove(post);
			Send(link, MSG_COMMAND.SC_BBS_DEL, new SC_BBS_Del { result = result });
		}

		// Once an account, for or against.
		[Answers(MSG_COMMAND.CS_BBS_RECOMMEND)]
		void ForumRecommend(Link link, CS_BBS_Recommend req)
		{
			ForumPost post = m_World.Posts.Find(p => p.Record.bbs_sid == req.bbs_sid);
			byte result = post == null ? ForumGone : !post.Voters.Add(link.User.Handle) ? ForumVoted : ForumDone;
			if (result == ForumDone && req.recommend_type == (byte)eBBS_RECOMMEND.POSITIVE)
				post.Record.recomm++;
			else if (result == ForumDone)
				post.Record.nonrecomm++;
			Send(link, MSG_COMMAND.SC_BBS_RECOMMEND, new SC_BBS_Recommend { result = result, recommend_type = req.recommend_type });
		}
	}
}
