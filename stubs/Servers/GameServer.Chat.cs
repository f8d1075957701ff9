// The chat server's answers (see GameServer.cs): the chat link (no key exchange) names its account; each
// link is in a channel (the first one until it asks for another) and has the world and club talk switched
// on or off; a line goes to every link in its channel with world talk on, or to the links of the same club
// (User.Club) with club talk on, whose channel the client numbers below 0.
using System.Linq;

namespace Servers
{
	/// <summary>A chat link: its channel and what it has switched on.</summary>
	public class ChatMember
	{
		public GameServer.Link Link;
		public long Channel = 1;
		public bool Normal, Club;
	}

	public partial class World
	{
		public readonly System.Collections.Generic.List<ChatMember> Chat = new System.Collections.Generic.List<ChatMember>();

		/// <summary>The chat links still open.</summary>
		public ChatMember[] ChatMembers() { Chat.RemoveAll(m => !m.Link.Stream.CanWrite); return Chat.ToArray(); }
	}

	public partial class GameServer
	{
		ChatMember Member(Link link)
		{
			ChatMember member = m_World.ChatMembers().FirstOrDefault(m => m.Link == link);
			if (member == null)
				m_World.Chat.Add(member = new ChatMember { Link = link });
			return member;
		}

		[Answers(MSG_COMMAND.CS_SET_PLAYER)]
		void SetPlayer(Link link, CS_Set_Player req)
		{
			link.User = m_World.Find(req.account_sid);
			Send(link, MSG_COMMAND.SC_SET_PLAYER, new SC_Set_Player
			{
				account_sid = req.account_sid,
				club_sid = link.User != null && link.User.Club != null ? link.User.Club.Sid : 0,
				nickname = Fixed(link.User != null ? link.User.NickName : "", 40),
				result = link.User != null ? 0 : 1
			});
			if (link.User != null)
				Send(link, MSG_COMMAND.SC_CHANNEL_JOIN, new SC_Channel_Join { channel = Member(link).Channel });
		}

		// type 0 the world talk, 1 the club's.
		[Answers(MSG_COMMAND.CS_TALK_SWITCH)]
		void TalkSwitch(Link link, CS_Talk_Switch req)
		{
			ChatMember member = Member(link);
			if (req.type == 0)
				member.Normal = req.on != 0;
			else
				member.Club = req.on != 0;
			Send(link, MSG_COMMAND.SC_TALK_SWITCH, new SC_Talk_Switch { type = req.type, on = req.on });
			if (req.type == 1 && member.Club && link.User != null && link.User.Club != null)
				Send(link, MSG_COMMAND.SC_CHANNEL_JOIN, new SC_Channel_Join { channel = -link.User.Club.Sid });
		}

		// Channels are numbered from 1.
		[Answers(MSG_COMMAND.CS_CHANNEL_JOIN)]
		void ChannelJoin(Link link, CS_Channel_Join req)
		{
			bool ok = req.channel > 0;
			if (ok)
				Member(link).Channel = req.channel;
			Send(link, MSG_COMMAND.SC_CHANNEL_JOIN, new SC_Channel_Join { channel = req.channel, result = (byte)(ok ? 0 : 1) });
		}

		[Answers(MSG_COMMAND.CS_CHANNEL_DISCONNECT)]
		void ChannelDisconnect(Link link, CS_Channel_Disconnect req)
		{
			Send(link, MSG_COMMAND.SC_CHANNEL_DISCONNECT, new SC_Channel_Disconnect { channel = req.channel });
		}

		// The line goes out under the account's own nickname.
		[Answers(MSG_COMMAND.C2C_TALK)]
		void Talk(Link link, C2C_Talk req)
		{
			if (link.User == null)
				return;
			ChatMember from = Member(link);
			Club club = link.User.Club;
			foreach (ChatMember to in m_World.ChatMembers())
			{
				bool hears = req.type == (byte)Message.TALK_TYPE.NORMAL ? to.Normal && to.Channel == from.Channel
					: req.type == (byte)Message.TALK_TYPE.CLUB && club != null && to.Club && to.Link.User != null && to.Link.User.Club == club;
				if (hears)
					Send(to.Link, MSG_COMMAND.C2C_TALK, new C2C_Talk { type = req.type, nickname = link.User.Account.strNickName, chat = req.chat });
			}
		}
	}
}
