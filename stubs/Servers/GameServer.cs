// Stands in for the game server (TCP 16230) and the chat server (TCP 9700), which are not rebuilt: the
// accounts that log in, held in memory (GameServer.Accounts.cs). It speaks the game's framing with the
// client's own message classes (MsgBase: u16 command, i32 whole size, the class's Marshal image, then
// any attached records) and, on the game link, its cipher: SC_ENCRYPTION goes out in plain first, then
// both directions are XORed with the key, each from position 0. Each area's answers are in its own file
// (GameServer.<Area>.cs): a method marked [Answers(command)] taking (Link, request class) answers that
// request from the link's account, with the replies the client's ResponseMsgInfo.Create waits for; every
// other request is logged by command id and name as not answered.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Security.Cryptography;
using System.Text;
using System.Threading;

namespace Servers
{
	/// <summary>Marks a GameServer method (Link, request) as the answer to that request command.</summary>
	[AttributeUsage(AttributeTargets.Method, AllowMultiple = true)]
	public class AnswersAttribute : Attribute
	{
		public readonly MSG_COMMAND Command;
		public AnswersAttribute(MSG_COMMAND command) { Command = command; }
	}

	public partial class GameServer
	{
		readonly Settings m_Settings;
		readonly World m_World;
		readonly bool m_Chat;
		readonly TcpListener m_Listener;
		readonly List<TcpClient> m_Clients = new List<TcpClient>();

		static readonly Dictionary<MSG_COMMAND, MethodInfo> s_Answers = typeof(GameServer)
			.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
			.SelectMany(m => m.GetCustomAttributes<AnswersAttribute>().Select(a => (a.Command, m)))
			.ToDictionary(p => p.Command, p => p.m);

		/// <summary>One link's state: its stream, the key (none on the chat link), the running positions, and
		/// the account logged in on it (on the chat link: the one CS_SET_PLAYER named).</summary>
		public class Link
		{
			public NetworkStream Stream;
			public byte[] Key;
			public int SendPos, RecvPos;
			public string Seed;
			public User User;
			/// <summary>The request being answered, whole (for the records attached after its fixed part).</summary>
			public byte[] Msg;
		}

		public GameServer(Settings settings, World world, int port, bool chat)
		{
			m_Settings = settings;
			m_World = world;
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
			finally
			{
				client.Close();
				lock (m_World) m_World.Links.Remove(link);
			}
		}

		// One request at a time over all links, so the accounts change as one world.
		void Handle(Link link, MSG_COMMAND cmd, byte[] msg)
		{
			Console.WriteLine("{0} <- {1} {2}", m_Chat ? "chat" : "game", (int)cmd, cmd);
			MethodInfo answer;
			if (!s_Answers.TryGetValue(cmd, out answer))
			{
				Console.WriteLine("{0}    {1} {2} not answered", m_Chat ? "chat" : "game", (int)cmd, cmd);
				return;
			}
			lock (m_World)
			{
				link.Msg = msg;
				Type request = answer.GetParameters()[1].ParameterType;
				try
				{
					object req = CNetConverter.ByteArrayToObject(msg, request);
					answer.Invoke(this, new object[] { link, req });
					CountMissions(link, req);
				}
				catch (TargetInvocationException e) when (!(e.InnerException is IOException)) { Console.WriteLine("{0}    {1} {2}: {3}", m_Chat ? "chat" : "game", (int)cmd, cmd, e.InnerException); }
			}
		}

		[Answers(MSG_COMMAND.CS_PING)]
		void Ping(Link link, CS_Ping req)
		{
			Send(link, MSG_COMMAND.SC_PING, new SC_Ping { timestamp = req.timestamp });
		}

		/// <summary>The records attached after the request's fixed part (T's Marshal size each), count of them.</summary>
		static List<T> Attached<T>(Link link, int offset, int count)
		{
			List<T> records = new List<T>();
			int size = System.Runtime.InteropServices.Marshal.SizeOf(typeof(T));
			for (int i = 0; i < count; i++)
				records.Add((T)CNetConverter.ByteArrayToObject(link.Msg, typeof(T), offset + i * size));
			return records;
		}

		/// <summary>Sends to a link: the message's Marshal image with the attached records (structs, or raw bytes)
		/// after it; the header's command and whole size are written here, then the link's cipher is applied.</summary>
		public static void Send(Link link, MSG_COMMAND cmd, object msg, params object[] attached)
		{
			MemoryStream ms = new MemoryStream();
			ms.Write(CNetConverter.ObjectToByteArray(msg));
			foreach (object record in attached)
				ms.Write(record as byte[] ?? CNetConverter.ObjectToByteArray(record));
			byte[] bytes = ms.ToArray();
			BitConverter.TryWriteBytes(new Span<byte>(bytes, 0, 2), (ushort)cmd);
			BitConverter.TryWriteBytes(new Span<byte>(bytes, 2, 4), bytes.Length);
			lock (link)
			{
				Xor(link.Key, bytes, 0, bytes.Length, ref link.SendPos);
				try { link.Stream.Write(bytes, 0, bytes.Length); }
				catch (IOException) { }
				catch (ObjectDisposedException) { }
			}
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

		public static string Text(byte[] field)
		{
			int end = Array.IndexOf(field, (byte)0);
			return Encoding.UTF8.GetString(field, 0, end < 0 ? field.Length : end);
		}

		public static byte[] Fixed(byte[] src, int size)
		{
			byte[] dst = new byte[size];
			Array.Copy(src, dst, Math.Min(src.Length, size));
			return dst;
		}

		public static byte[] Fixed(string text, int size) { return Fixed(Encoding.UTF8.GetBytes(text ?? ""), size); }

		// ---- the shipped tables, as the client reads them ----

		static readonly Dictionary<string, object> s_Tables = new Dictionary<string, object>();

		/// <summary>The shipped table jp_<name> (data/patch's DB folder), read with the record class's own Read.</summary>
		List<T> Table<T>(string name)
		{
			lock (s_Tables)
			{
				string path = Path.Combine(m_Settings.DataDir, "Android", "JP", "ver" + Settings.Version, "DB", "jp_" + name + ".scab");
				if (s_Tables.TryGetValue(path, out object found)) return (List<T>)found;
				MethodInfo read = typeof(T).GetMethod("Read", BindingFlags.Public | BindingFlags.Static, null, new[] { typeof(BinaryReader) }, null);
				List<T> rows = new List<T>();
				using (BinaryReader br = new BinaryReader(new MemoryStream(File.ReadAllBytes(path))))
					while (br.BaseStream.Position < br.BaseStream.Length)
						rows.Add((T)read.Invoke(null, new object[] { br }));
				s_Tables[path] = rows;
				return rows;
			}
		}
	}
}
