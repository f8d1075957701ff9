// The forums' answers (see GameServer.cs): the character forum's here, the match forum's in
// GameServer.Matches.cs, both through the board logic here. Each board (a character's: World.Posts; a
// match's: World.MatchPosts) holds the posts the accounts wrote on it; the newest first a page at a time, or
// the most recommended first; the best (most recommended) on top; an account recommends or objects to
// another's post once, and deletes its own.
using System;
using System.Collections.Generic;
using System.Linq;

namespace Servers
{
	/// <summary>A post on a board (a character's or a match's), as the stand-in keeps it: the fields both
	/// forums' records share (the character forum's BBS, sent as it is; the match forum sends it as a
	/// Match_BBS), and on a match's board the team the writer attached (team_ace_index: the ace's place from
	/// 1 and the formation, 0 without a team).</summary>
	public class ForumPost
	{
		/// <summary>The character or the match whose board it is on.</summary>
		public int BoardId;
		public BBS Record;
		public byte TeamAceIndex;
		public Card_Preview_Info[] Team;
		/// <summary>The accounts that recommended it or objected to it.</summary>
		public readonly HashSet<int> Voters = new HashSet<int>();

		/// <summary>The post as the match forum's record (is_deck: a team attached).</summary>
		public Match_BBS MatchRecord()
		{
			return new Match_BBS
			{
				bbs_sid = Record.bbs_sid, nickname = Record.nickname, account_sid = Record.account_sid, home_lv = Record.home_lv,
				ace_player_id = Record.ace_player_id, message = Record.message, regist_date = Record.regist_date,
				recomm = Record.recomm, nonrecomm = Record.nonrecomm, is_deck = (byte)(TeamAceIndex != 0 ? 1 : 0)
			};
		}
	}

	public partial class World
	{
		public readonly List<ForumPost> Posts = new List<ForumPost>(), MatchPosts = new List<ForumPost>();
	}

	public partial class GameServer
	{
		/// <summary>A page of a board (the client keeps ten more a page) and the best posts on top of it.</summary>
		const int ForumPage = 10, ForumBest = 3;
		// Results as both clients show them: 0 done, 2 not the writer's (a delete) or voted already (a
		// recommend), 3 gone, 4 the same words as the writer's last post on the board.
		const byte ForumDone = 0, ForumNoRight = 2, ForumGone = 3, ForumSame = 4, ForumVoted = 2;

		static IEnumerable<ForumPost> Board(List<ForumPost> posts, int boardId) { return posts.Where(p => p.BoardId == boardId); }

		void SendPosts(Link link, MSG_COMMAND cmd, object msg, ForumPost[] posts, Func<ForumPost, object> record)
		{
			Send(link, cmd, msg, posts.Select(record).ToArray());
		}

		// The most recommended posts (one recommendation at least).
		static ForumPost[] BestPosts(List<ForumPost> posts, int boardId)
		{
			return Board(posts, boardId).Where(p => p.Record.recomm > 0).OrderByDescending(p => p.Record.recomm).ThenByDescending(p => p.Record.bbs_sid).Take(ForumBest).ToArray();
		}

		// By recommendations: the most recommended first, from the from-th on; else the newest first, those
		// older than from (0: from the newest).
		static ForumPost[] PostsPage(List<ForumPost> posts, int boardId, bool byRecommend, long from)
		{
			IEnumerable<ForumPost> board = Board(posts, boardId);
			return (byRecommend
				? board.OrderByDescending(p => p.Record.recomm).ThenByDescending(p => p.Record.bbs_sid).Skip((int)from)
				: board.Where(p => from == 0 || p.Record.bbs_sid < from).OrderByDescending(p => p.Record.bbs_sid)).Take(ForumPage).ToArray();
		}

		// A post by the account, with the team it attached (if any); the same words as its last post on that
		// board are refused.
		byte AddPost(List<ForumPost> posts, int boardId, User user, byte[] words, byte teamAceIndex, Card_Preview_Info[] team)
		{
			string message = Text(words);
			ForumPost last = Board(posts, boardId).Where(p => p.Record.account_sid == user.Handle).OrderBy(p => p.Record.bbs_sid).LastOrDefault();
			if (last != null && Text(last.Record.message) == message)
				return ForumSame;
			posts.Add(new ForumPost
			{
				BoardId = boardId, TeamAceIndex = teamAceIndex, Team = team,
				Record = new BBS
				{
					bbs_sid = posts.Select(p => p.Record.bbs_sid).DefaultIfEmpty(0).Max() + 1,
					nickname = Fixed(user.Account.strNickName, 40), account_sid = user.Handle, home_lv = (ushort)user.Account.iHomeLv,
					ace_player_id = AceId(user), message = Fixed(message, 600), regist_date = Fixed(Now(), 20),
				},
			});
			return ForumDone;
		}

		// The writer's own post only.
		static byte DeletePost(List<ForumPost> posts, long sid, User user)
		{
			ForumPost post = posts.Find(p => p.Record.bbs_sid == sid);
			byte result = post == null ? ForumGone : post.Record.account_sid != user.Handle ? ForumNoRight : ForumDone;
			if (result == ForumDone)
				posts.Remove(post);
			return result;
		}

		// Once an account, for or against.
		static byte RecommendPost(List<ForumPost> posts, long sid, User user, bool positive)
		{
			ForumPost post = posts.Find(p => p.Record.bbs_sid == sid);
			byte result = post == null ? ForumGone : !post.Voters.Add(user.Handle) ? ForumVoted : ForumDone;
			if (result == ForumDone && positive)
				post.Record.recomm++;
			else if (result == ForumDone)
				post.Record.nonrecomm++;
			return result;
		}

		// ---- character forum ----

		[Answers(MSG_COMMAND.CS_BBS_LIST_BEST)]
		void ForumBestList(Link link, CS_BBS_List_Best req)
		{
			ForumPost[] best = BestPosts(m_World.Posts, req.player_id);
			SendPosts(link, MSG_COMMAND.SC_BBS_LIST_BEST, new SC_BBS_List_Best { count = best.Length }, best, p => p.Record);
		}

		// Sorts NEW (the newest first) and RECOMMEND.
		[Answers(MSG_COMMAND.CS_BBS_LIST)]
		void ForumList(Link link, CS_BBS_List req)
		{
			ForumPost[] page = PostsPage(m_World.Posts, req.player_id, req.sort == (byte)eBBS_SORT.RECOMMEND, req.sort_value);
			SendPosts(link, MSG_COMMAND.SC_BBS_LIST, new SC_BBS_List { count = page.Length }, page, p => p.Record);
		}

		[Answers(MSG_COMMAND.CS_BBS_ADD)]
		void ForumAdd(Link link, CS_BBS_Add req)
		{
			Send(link, MSG_COMMAND.SC_BBS_ADD, new SC_BBS_Add { result = AddPost(m_World.Posts, req.player_id, link.User, req.message, 0, null) });
		}

		[Answers(MSG_COMMAND.CS_BBS_DEL)]
		void ForumDelete(Link link, CS_BBS_Del req)
		{
			Send(link, MSG_COMMAND.SC_BBS_DEL, new SC_BBS_Del { result = DeletePost(m_World.Posts, req.bbs_sid, link.User) });
		}

		[Answers(MSG_COMMAND.CS_BBS_RECOMMEND)]
		void ForumRecommend(Link link, CS_BBS_Recommend req)
		{
			byte result = RecommendPost(m_World.Posts, req.bbs_sid, link.User, req.recommend_type == (byte)eBBS_RECOMMEND.POSITIVE);
			Send(link, MSG_COMMAND.SC_BBS_RECOMMEND, new SC_BBS_Recommend { result = result, recommend_type = req.recommend_type });
		}
	}
}
