// The servers' stand-in's mail (see GameServer.cs): each account's mailbox in memory. Mails
// come from friends (CS_MAIL_WRITE) or from the game with a reward (SendMail: e.g. the invite rewards of
// GameServer.Friends.cs); the mailbox lists, opens, deletes and pays out rewards to the account, pushing
// the new-mail count to the receiver's game links.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace Servers
{
	/// <summary>A mail in an account's mailbox: its sender (none from the game), text and reward.</summary>
	public class Mail
	{
		public long Handle;
		public User From;
		public string Subject, Content;
		public eRewardType Reward;
		public int Count, Id;
		public eMailSealState Seal = eMailSealState.NEW;
		public DateTime Date = DateTime.Now;
	}

	public partial class User
	{
		public readonly List<Mail> Mails = new List<Mail>();
		public long LastMailHandle;
	}

	public partial class GameServer
	{
		/// <summary>Puts a mail in the account's mailbox and tells its game links the new-mail count.</summary>
		void SendMail(User to, User from, string subject, string content, eRewardType reward = eRewardType.NONE, int count = 0, int id = 0)
		{
			to.Mails.Add(new Mail { Handle = ++to.LastMailHandle, From = from, Subject = subject, Content = content, Reward = reward, Count = count, Id = id });
			foreach (Link other in m_World.LinksOf(to))
				Send(other, MSG_COMMAND.SC_MAIL_COUNT, new SC_MailCount { count = to.Mails.Count(m => m.Seal == eMailSealState.NEW) });
		}

		/// <summary>The shipped Texts table's Japanese text of the id, formatted with the arguments.</summary>
		string TextOf(string id, params object[] args)
		{
			Text text = Table<Text>("Texts").Find(t => t.Text_ID == id);
			return text == null ? id : string.Format(text.Text_Content_ja, args);
		}

		static eRewardType RewardType(eMissionRewardType type)
		{
			eRewardType reward;
			return type == eMissionRewardType.CRY ? eRewardType.CASH : Enum.TryParse(type.ToString(), out reward) ? reward : eRewardType.NONE;
		}

		static BasicMailListNode Node(Mail mail)
		{
			return new BasicMailListNode
			{
				handle = mail.Handle,
				subject = Fixed(Cut(mail.Subject, 100), 100),
				nickname = mail.From != null ? mail.From.Account.strNickName : new byte[40],
				type = (byte)mail.Reward,
				param1 = mail.Count,
				param2 = mail.Id,
				seal = (byte)mail.Seal,
				date = Fixed(mail.Date.ToString("yyyy-MM-dd HH:mm:ss"), 20),
				remain_second = -1
			};
		}

		// The text's first bytes that fit the field whole, leaving room for its end.
		static string Cut(string text, int size)
		{
			while (Encoding.UTF8.GetByteCount(text) > size - 1)
				text = text.Substring(0, text.Length - 1);
			return text;
		}

		static BasicMailUpdate Update(Mail mail) { return new BasicMailUpdate { handle = mail.Handle, seal = (byte)mail.Seal }; }

		[Answers(MSG_COMMAND.CS_MAIL_LOAD)]
		void MailLoad(Link link, CS_MailLoad req)
		{
			link.User.LastPlayed = DateTime.Now;
			List<Mail> mails = link.User.Mails;
			Send(link, MSG_COMMAND.SC_MAIL_LOAD, new SC_MailLoad { count = mails.Count }, mails.Select(m => (object)Node(m)).ToArray());
		}

		// Opening reads it; a mail with nothing to receive is then done with.
		[Answers(MSG_COMMAND.CS_MAIL_OPEN)]
		void MailOpen(Link link, CS_MailOpen req)
		{
			Mail mail = link.User.Mails.Find(m => m.Handle == req.mail_sid);
			byte[] content = Encoding.UTF8.GetBytes(mail != null ? mail.Content : "");
			if (mail != null && mail.Seal == eMailSealState.NEW)
				mail.Seal = mail.Reward == eRewardType.NONE ? eMailSealState.READ_AND_GET : eMailSealState.READ;
			Send(link, MSG_COMMAND.SC_MAIL_OPEN, new SC_MailOpen { handle = req.mail_sid, len_content = (ushort)content.Length }, content);
		}

		// A reward not yet received keeps its mail (result 3); no such mail: result 1.
		[Answers(MSG_COMMAND.CS_MAIL_DELETE)]
		void MailDelete(Link link, CS_MailDelete req)
		{
			Mail mail = link.User.Mails.Find(m => m.Handle == req.mail_sid);
			byte result = (byte)(mail == null ? 1 : Receivable(mail) ? 3 : 0);
			if (result == 0)
			{
				mail.Seal = eMailSealState.DELETE;
				link.User.Mails.Remove(mail);
			}
			Send(link, MSG_COMMAND.SC_MAIL_DELETE, new SC_MailDelete { result = result, info = mail != null ? Update(mail) : new BasicMailUpdate { handle = req.mail_sid } });
		}

		static bool Receivable(Mail mail) { return mail.Reward != eRewardType.NONE && mail.Seal != eMailSealState.READ_AND_GET; }

		/// <summary>Gives the mail's reward to the account (the money it changes pushed to the link); false when the
		/// stand-in holds no such reward for accounts.</summary>
		bool Receive(Link link, Mail mail)
		{
			User user = link.User;
			switch (mail.Reward)
			{
			case eRewardType.GOLD: user.Account.iGold += mail.Count; break;
			case eRewardType.CASH: user.Account.iStone += mail.Count; break;
			case eRewardType.FP: user.Account.iBuddyPoint += mail.Count; break;
			default: return false;
			}
			if (mail.Reward == eRewardType.FP)
				Send(link, MSG_COMMAND.SC_UPDATE_BUDDY_POINT, new SC_UpdateBuddyPoint { buddy_point = user.Account.iBuddyPoint });
			else
				Send(link, MSG_COMMAND.SC_UPDATE_MONEY, new SC_UpdateMoney { gold = user.Account.iGold, stone = user.Account.iStone });
			mail.Seal = eMailSealState.READ_AND_GET;
			return true;
		}

		// v: the reward's type and amount, as the reward box shows them. Nothing to receive: result 2.
		[Answers(MSG_COMMAND.CS_MAIL_ITEM_RECEIVE)]
		void MailItemReceive(Link link, CS_MailItemReceive req)
		{
			Mail mail = link.User.Mails.Find(m => m.Handle == req.mail_sid);
			bool ok = mail != null && Receivable(mail) && Receive(link, mail);
			Send(link, MSG_COMMAND.SC_MAIL_ITEM_RECEIVE, new SC_MailItemReceive
			{
				result = (byte)(ok ? 0 : 2),
				info = mail != null ? Update(mail) : new BasicMailUpdate { handle = req.mail_sid },
				v = ok ? new[] { (int)mail.Reward, mail.Count, mail.Id } : new int[3]
			});
		}

		// Result 0 when every reward was received, 1 when some were left; the mails received follow.
		[Answers(MSG_COMMAND.CS_MAIL_ITEM_RECEIVE_ALL)]
		void MailItemReceiveAll(Link link, CS_MailItemReceiveAll req)
		{
			List<Mail> waiting = link.User.Mails.Where(Receivable).ToList();
			List<Mail> received = waiting.Where(m => Receive(link, m)).ToList();
			Send(link, MSG_COMMAND.SC_MAIL_ITEM_RECEIVE_ALL, new SC_MailItemReceiveAll { result = (byte)(received.Count == waiting.Count ? 0 : 1), count = received.Count },
				received.Select(m => (object)Update(m)).ToArray());
		}

		// Deletes every mail with nothing left to receive.
		[Answers(MSG_COMMAND.CS_MAIL_DELETE_ALL)]
		void MailDeleteAll(Link link, CS_MailDeleteAll req)
		{
			List<Mail> deleted = link.User.Mails.Where(m => !Receivable(m)).ToList();
			foreach (Mail mail in deleted)
			{
				mail.Seal = eMailSealState.DELETE;
				link.User.Mails.Remove(mail);
			}
			Send(link, MSG_COMMAND.SC_MAIL_DELETE_ALL, new SC_MailDeleteAll { count = deleted.Count }, deleted.Select(m => (object)Update(m)).ToArray());
		}

		// Mail goes to friends only (MAIL_SEND_FAIL else); the text's start is its subject.
		[Answers(MSG_COMMAND.CS_MAIL_WRITE)]
		void MailWrite(Link link, CS_MailWrite req)
		{
			User to = m_World.Find(req.friend_sid);
			bool ok = to != null && link.User.Friends.Contains(to) && req.len > 0 && req.len <= req.content.Length;
			if (ok)
			{
				string content = Encoding.UTF8.GetString(req.content, 0, req.len);
				SendMail(to, link.User, content, content);
			}
			Send(link, MSG_COMMAND.SC_MAIL_WRITE, new SC_MailWrite { result = (byte)(ok ? MailResultAck.MAIL_SEND_COMPLETE : MailResultAck.MAIL_SEND_FAIL) });
		}
	}
}
