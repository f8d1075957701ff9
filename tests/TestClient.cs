// A second player in a test: another guest that logs in to the same servers' stand-in over TCP with the
// game's own message classes, framing and cipher (as NetworkManager does), so the game under test has
// another account to meet (the game's NetworkManager, under test, names each reply's class). Send() sends a request; Receive<T>() waits for that reply and reads it.
// Chat() is an account's chat link (plain, no login).
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Sockets;
using System.Text;
using Xunit;

sealed class TestClient : IDisposable
{
	readonly TcpClient m_Tcp;
	readonly NetworkStream m_Stream;
	byte[] m_Key;
	int m_SendPos, m_RecvPos;
	readonly List<byte[]> m_Received = new List<byte[]>();
	public int Handle;

	/// <summary>Logs in as a new guest (its id) and keeps the account's handle.</summary>
	public TestClient(string guestId) : this(16230)
	{
		SC_Encryption encryption = Receive<SC_Encryption>(out byte[] raw);
		m_Key = Convert.FromBase64String(Encoding.ASCII.GetString(raw, raw.Length - encryption.key_length, encryption.key_length));
		Send(new CS_XignCodeSeed());
		int seedLength = Receive<SC_XignCodeSeed>(out raw).xigncode_seed_length;
		string seed = Encoding.ASCII.GetString(raw, raw.Length - seedLength, seedLength);
		CS_XignCodeLogin login = new CS_XignCodeLogin();
		CNetConverter.ByteCopy(Encoding.ASCII.GetBytes(guestId), login.szID, guestId.Length);
		byte[] cookie = Encoding.ASCII.GetBytes(XigncodeClient.GetCookie2(seed));
		CNetConverter.ByteCopy(cookie, login.xigncode_key_string, cookie.Length);
		Send(login);
		Assert.Equal(1, Receive<SC_Login>().result);
		Handle = Receive<SC_AllBasicData>().accountInfo.iUserHandle;
		Receive<SC_ServerDate>();
	}

	TestClient(int port)
	{
		m_Tcp = new TcpClient("127.0.0.1", port);
		m_Stream = m_Tcp.GetStream();
		m_Stream.ReadTimeout = 10000;
	}

	/// <summary>The chat link (plain) of the account with that handle, named with CS_Set_Player.</summary>
	public static TestClient Chat(int handle)
	{
		TestClient chat = new TestClient(9700) { Handle = handle };
		chat.Send(new CS_Set_Player { account_sid = handle });
		Assert.Equal(0, chat.Receive<SC_Set_Player>().result);
		return chat;
	}

	public void Send(object msg)
	{
		byte[] bytes = CNetConverter.ObjectToByteArray(msg);
		Crypt(bytes, ref m_SendPos);
		m_Stream.Write(bytes, 0, bytes.Length);
	}

	public T Receive<T>() { return Receive<T>(out _); }

	/// <summary>Whether a message of that class has come (what has come is read and kept, nothing waited for), so
	/// the game goes on running while a test waits for it.</summary>
	public bool Has<T>()
	{
		while (m_Stream.DataAvailable)
			ReadMessage();
		return m_Received.Exists(m => Is<T>(m));
	}

	static bool Is<T>(byte[] msg) { return SingletonBehaviour<NetworkManager>.Instance.GetMsgType((MSG_COMMAND)BitConverter.ToUInt16(msg, 0)) == typeof(T); }

	/// <summary>The next message of that class (others before it are kept for later), with its raw bytes.</summary>
	public T Receive<T>(out byte[] raw)
	{
		while (true)
		{
			raw = m_Received.Find(m => Is<T>(m));
			if (raw != null) { m_Received.Remove(raw); return CNetConverter.ByteArrayToObject<T>(raw); }
			ReadMessage();
		}
	}

	void ReadMessage()
	{
		byte[] header = Read(6);
		byte[] msg = new byte[BitConverter.ToInt32(header, 2)];
		Buffer.BlockCopy(header, 0, msg, 0, 6);
		Buffer.BlockCopy(Read(msg.Length - 6), 0, msg, 6, msg.Length - 6);
		m_Received.Add(msg);
	}

	byte[] Read(int count)
	{
		byte[] buf = new byte[count];
		for (int have = 0; have < count; )
		{
			int n = m_Stream.Read(buf, have, count - have);
			if (n <= 0) throw new EndOfStreamException();
			have += n;
		}
		Crypt(buf, ref m_RecvPos);
		return buf;
	}

	void Crypt(byte[] buf, ref int pos)
	{
		if (m_Key == null) return;
		for (int i = 0; i < buf.Length; i++) { buf[i] ^= m_Key[pos]; pos = (pos + 1) % m_Key.Length; }
	}

	public void Dispose() { m_Tcp.Close(); }
}
