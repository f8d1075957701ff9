// Stands in for the game server (TCP 16230) and the chat server (TCP 9700), which are not rebuilt: one
// small account, held in memory. It speaks the game's framing with the client's own message classes
// (MsgBase: u16 command, i32 whole size, the class's Marshal image, then any attached records) and, on
// the game link, its cipher: SC_ENCRYPTION goes out in plain first, then both directions are XORed with
// the key, each from position 0. It answers what the login and the way to the main scene need and logs
// every other request by command id and name.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Security.Cryptography;
using System.Text;
using System.Threading;

namespace Servers
{
	public class GameServer
	{
		readonly Settings m_Settings;
		readonly bool m_Chat;
		readonly TcpListener m_Listener;
		readonly List<TcpClient> m_Clients = new List<TcpClient>();

		// One link's state: its stream, the key (none on the chat link) and the running positions.
		class Link
		{
			public NetworkStream Stream;
			public byte[] Key;
			public int SendPos, RecvPos;
			public string Seed;
		}

		public GameServer(Settings settings, int port, bool chat)
		{
			m_Settings = settings;
			m_Chat = chat;
			m_Listener = new TcpListener(IPAddress.Loopback, port);
		}

		public void Start()
		{
			m_Listener.Start();
			new Thread(() =>
			{
				try
				{
					while (true)
					{
						TcpClient client = m_Listener.AcceptTcpClient();
						lock (m_Clients) m_Clients.Add(client);
						new Thread(() => Serve(client)) { IsBackground = true }.Start();
					}
				}
				catch (SocketException) { }
			}) { IsBackground = true }.Start();
		}

		public void Stop()
		{
			m_Listener.Stop();
			lock (m_Clients) foreach (TcpClient client in m_Clients) client.Close();
		}

		void Serve(TcpClient client)
		{
			Link link = new Link { Stream = client.GetStream() };
			byte[] buf = new byte[65536];
			int have = 0, n;
			try
			{
				if (!m_Chat)
				{
					byte[] key = RandomNumberGenerator.GetBytes(16);
					byte[] keyText = Encoding.ASCII.GetBytes(Convert.ToBase64String(key));
					Send(link, MSG_COMMAND.SC_ENCRYPTION, new SC_Encryption { key_length = keyText.Length }, keyText);
					link.Key = key;
				}
				while ((n = link.Stream.Read(buf, have, buf.Length - have)) > 0)
				{
					Xor(link.Key, buf, have, n, ref link.RecvPos);
					have += n;
					int pos = 0;
					while (have - pos >= 6 && have - pos >= BitConverter.ToInt32(buf, pos + 2))
					{
						int size = BitConverter.ToInt32(buf, pos + 2);
						if (size < 6) return;
						byte[] msg = new byte[size];
						Buffer.BlockCopy(buf, pos, msg, 0, size);
						Handle(link, (MSG_COMMAND)BitConverter.ToUInt16(msg, 0), msg);
						pos += size;
					}
					Buffer.BlockCopy(buf, pos, buf, 0, have - pos);
					have -= pos;
				}
			}
			catch (IOException) { }
			catch (ObjectDisposedException) { }
			finally { client.Close(); }
		}

		void Handle(Link link, MSG_COMMAND cmd, byte[] msg)
		{
			Console.WriteLine("{0} <- {1} {2}", m_Chat ? "chat" : "game", (int)cmd, cmd);
			switch (cmd)
			{
			case MSG_COMMAND.CS_PING:
				Send(link, MSG_COMMAND.SC_PING, new SC_Ping { timestamp = Read<CS_Ping>(msg).timestamp });
				break;
			case MSG_COMMAND.CS_XIGNCODE_SEED:
				link.Seed = Convert.ToHexString(RandomNumberGenerator.GetBytes(8));
				byte[] seed = Encoding.ASCII.GetBytes(link.Seed);
				Send(link, MSG_COMMAND.SC_XIGNCODE_SEED, new SC_XignCodeSeed { xigncode_seed_length = seed.Length }, seed);
				break;
			case MSG_COMMAND.CS_XIGNCODE_LOGIN:
				Login(link, Read<CS_XignCodeLogin>(msg));
				break;
			case MSG_COMMAND.CS_DUMMY_LOGIN:
				Send(link, MSG_COMMAND.SC_DUMMY_LOGIN, new SC_DummyLogin { szID = Read<CS_DummyLogin>(msg).szID, result = 1 });
				SendServerDate(link);
				break;
			case MSG_COMMAND.CS_SPONSOR_LIST:
				// The shipped SMissions table's sponsor 1 as the daily sponsor, no season sponsor.
				Send(link, MSG_COMMAND.SC_SPONSOR_LIST, new SC_SponsorList
				{
					daily = new BasicSponsorMission { sponsor_id = 1 },
					season_remain_second = 7 * 86400,
					season_total_second = 28 * 86400
				});
				break;
			case MSG_COMMAND.CS_SET_NICKNAME:
				CS_SetNickName req = Read<CS_SetNickName>(msg);
				m_Settings.NickName = Text(req.nickname);
				Send(link, MSG_COMMAND.SC_SET_NICKNAME, new SC_SetNickName { nickname = req.nickname, result = 0 });
				break;
			case MSG_COMMAND.CS_SET_PLAYER:
				Send(link, MSG_COMMAND.SC_SET_PLAYER, new SC_Set_Player
				{
					account_sid = Read<CS_Set_Player>(msg).account_sid,
					nickname = Fixed(Encoding.UTF8.GetBytes(m_Settings.NickName), 40)
				});
				break;
			default:
				Console.WriteLine("{0}    {1} {2} not answered", m_Chat ? "chat" : "game", (int)cmd, cmd);
				break;
			}
		}

		// The cookie the Xigncode client made from the seed must carry that seed back (error 103 else); then
		// the eight messages the login waits for, the chain missions after the basic data.
		void Login(Link link, CS_XignCodeLogin req)
		{
			string cookie = Encoding.UTF8.GetString(Convert.FromBase64String(Text(req.xigncode_key_string)));
			bool ok = link.Seed != null && cookie.StartsWith(link.Seed + "\t");
			Send(link, MSG_COMMAND.SC_LOGIN, new SC_Login { szID = req.szID, error_code = (byte)(ok ? 0 : 103), result = (byte)(ok ? 1 : 0) });
			if (!ok)
				return;

			// Characters 1001-1010 of the shipped tables, a full team in formation order (FW, MF, DF, GK).
			List<object> cards = new List<object>();
			long[] handles = new long[11];
			for (int i = 0; i < 10; i++)
			{
				handles[i] = i + 1;
				cards.Add(new BasicCard { iHandle = i + 1, iId = 1001 + i, iLv = 1, iMaxExp = 100, iSkillLv = 1, iPassiveLv = new byte[] { 1, 0, 0, 0 }, iCreate_Date = i + 1 });
			}
			// Rank 1 of the shipped Ranks table; tutorial done (TutorialManager.c_nCompleteStep).
			Account account = new Account
			{
				strAccountId = Fixed(req.szID, 20),
				strNickName = Fixed(Encoding.UTF8.GetBytes(m_Settings.NickName), 40),
				iUserHandle = 1,
				iMaxStamina = 31, iStamina = 31, iMaxSpirit = 11, iSpirit = 11,
				iStone = 100, iGold = 10000,
				iHomeLv = 1, iHomeMaxExp = 100,
				iMaxInven = 100, iMaxItemInven = 100, iCost = 105, iMaxFriend = 21,
				iTutorial = (ushort)TutorialManager.c_nCompleteStep
			};
			Send(link, MSG_COMMAND.SC_ALL_BASIC_DATA, new SC_AllBasicData { accountInfo = account, card_count = cards.Count }, cards.ToArray());
			Send(link, MSG_COMMAND.SC_ALL_TEAM_DATA, new SC_AllTeamData { main_team_index = 0, TeamCount = 1 },
				new Team { iTeamId = 0, iCardHandle = handles, iAceIndex = 1 });
			// Normal chapter 1: its first match open, the next two locked.
			Send(link, MSG_COMMAND.SC_ALL_NORMAL_MATCH, new SC_AllNormalMatch { match_count = 3 },
				Match(10101, eMATCHSTATUS.POSSIBLE), Match(10102, eMATCHSTATUS.IMPOSSIBLE), Match(10103, eMATCHSTATUS.IMPOSSIBLE));
			Send(link, MSG_COMMAND.SC_UPDATE_MANAGER, new SC_UpdateManager());
			Send(link, MSG_COMMAND.SC_CASH_LIST, new SC_CashList());
			Send(link, MSG_COMMAND.SC_CHAIN_MISSION_LIST, new SC_ChainMissionList { chain_mission_count = 1 }, new BasicChainMission { mission_id = 1 });
			SendServerDate(link);
		}

		static BasicMatch Match(int id, eMATCHSTATUS status)
		{
			return new BasicMatch { MatchId = id, MatchStatus = (byte)status, sMission = new BasicMission { MissionId = id } };
		}

		void SendServerDate(Link link)
		{
			DateTime now = DateTime.Now;
			Send(link, MSG_COMMAND.SC_SERVERDATE, new SC_ServerDate
			{
				year = (short)now.Year, month = (short)now.Month, day = (short)now.Day,
				hour = (short)now.Hour, minute = (short)now.Minute, second = (short)now.Second
			});
		}

		// The message's Marshal image with the attached records (structs, or raw bytes) after it; the
		// header's command and whole size are written here, then the link's cipher is applied.
		void Send(Link link, MSG_COMMAND cmd, object msg, params object[] attached)
		{
			MemoryStream ms = new MemoryStream();
			ms.Write(CNetConverter.ObjectToByteArray(msg));
			foreach (object record in attached)
				ms.Write(record as byte[] ?? CNetConverter.ObjectToByteArray(record));
			byte[] bytes = ms.ToArray();
			BitConverter.TryWriteBytes(new Span<byte>(bytes, 0, 2), (ushort)cmd);
			BitConverter.TryWriteBytes(new Span<byte>(bytes, 2, 4), bytes.Length);
			Xor(link.Key, bytes, 0, bytes.Length, ref link.SendPos);
			link.Stream.Write(bytes, 0, bytes.Length);
		}

		static void Xor(byte[] key, byte[] buf, int offset, int size, ref int pos)
		{
			if (key == null)
				return;
			for (int i = offset; i < offset + size; i++)
			{
				buf[i] ^= key[pos];
				pos = (pos + 1) % key.Length;
			}
		}

		static T Read<T>(byte[] msg) { return CNetConverter.ByteArrayToObject<T>(msg); }

		static string Text(byte[] field)
		{
			int end = Array.IndexOf(field, (byte)0);
			return Encoding.UTF8.GetString(field, 0, end < 0 ? field.Length : end);
		}

		static byte[] Fixed(byte[] src, int size)
		{
			byte[] dst = new byte[size];
			Array.Copy(src, dst, Math.Min(src.Length, size));
			return dst;
		}
	}
}
