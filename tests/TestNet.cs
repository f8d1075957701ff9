// What the tests need of the game's NetworkManager with no server (its Start makes its wait spinner and
// message boxes from the prefabs in Resources): a server message put through its own receive path
// (ProcMsgs: framing, the handler found by name, attached records read from RecvBuf), and the
// requests it holds back (m_WaitLoginMsgs) while it is not connected.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;

static class TestNet
{
	const BindingFlags Private = BindingFlags.Instance | BindingFlags.NonPublic;

	public static NetworkManager Offline()
	{
		NetworkManager net = SingletonBehaviour<NetworkManager>.Instance;
		PlayerLoop.Run(1);	// its Start
		return net;
	}

	/// <summary>The message as the server sends it: its command, size (with the records), fixed part, records.</summary>
	public static void Receive(NetworkManager net, object msg, params object[] records)
	{
		MSG_COMMAND cmd = Array.Find((MSG_COMMAND[])Enum.GetValues(typeof(MSG_COMMAND)), c => net.GetMsgType(c) == msg.GetType());
		byte[] buf = net.RecvBuf;
		int size = 0;
		foreach (object part in new[] { msg }.Concat(records))
		{
			byte[] bytes = CNetConverter.ObjectToByteArray(part);
			Buffer.BlockCopy(bytes, 0, buf, size, bytes.Length);
			size += bytes.Length;
		}
		BitConverter.GetBytes((ushort)cmd).CopyTo(buf, 0);
		BitConverter.GetBytes(size).CopyTo(buf, 2);
		object[] args = { size, buf, 0 };
		try { typeof(NetworkManager).GetMethod("ProcMsgs", Private).Invoke(net, args); }
		catch (TargetInvocationException e) { throw e.InnerException; }
	}

	public static List<object> Held(NetworkManager net)
	{
		return (List<object>)typeof(NetworkManager).GetField("m_WaitLoginMsgs", Private).GetValue(net);
	}
}
