// The chat link (ChatNetworkManager): a server message put through its own receive path (ProcMsgs).
using System;
using System.Reflection;
using UnityEngine;
using Xunit;

public class ChatNetworkManagerTests
{
	static void Receive(ChatNetworkManager chat, MSG_COMMAND cmd, object msg)
	{
		byte[] bytes = CNetConverter.ObjectToByteArray(msg);
		BitConverter.GetBytes((ushort)cmd).CopyTo(bytes, 0);
		BitConverter.GetBytes(bytes.Length).CopyTo(bytes, 2);
		Buffer.BlockCopy(bytes, 0, chat.RecvBuf, 0, bytes.Length);
		object[] args = { bytes.Length, chat.RecvBuf, 0 };
		try { typeof(ChatNetworkManager).GetMethod("ProcMsgs", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(chat, args); }
		catch (TargetInvocationException e) { throw e.InnerException; }
	}

	[Fact]
	public void OwnGainNoticeGoesToTheLogButNotToTheMiniChat()
	{
		TestGame.Reset();
		UIAnchor anchor = PlayerLoop.CreateSceneObject<UIAnchor>("Anchor");
		SingletonBehaviour<PlayerAssetManager>.Instance.AssetInfo.NickName = Util.GetBytes("Me");
		ChatNetworkManager chat = SingletonBehaviour<ChatNetworkManager>.Instance;
		byte[] nickname = new byte[40];
		Util.GetBytes("Me").CopyTo(nickname, 0);

		Receive(chat, MSG_COMMAND.SC_SYSTEM_MESSAGE, new SC_System_Message { nickname = nickname, get = 2 });

		Assert.Null(anchor.GetComponentInChildren<ChatElement>());
		Assert.Equal("Me", Assert.Single(chat.PopMessage()).Nickname);
	}
}
