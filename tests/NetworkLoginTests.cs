// The login through the game's own NetworkManager against the servers' stand-in (stubs/Servers), on the
// real framing and cipher: connect, SC_ENCRYPTION, pings, the seed, CS_XIGNCODE_LOGIN and its eight
// replies. Needs the host names on 127.0.0.1 (stubs/Servers/hosts.sh) and the ports free.
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using Servers;
using UnityEngine;
using Xunit;

public class NetworkLoginTests
{
	[Fact]
	public void GuestLoginCompletes()
	{
		TestGame.Reset();
		string data = Path.Combine(AppContext.BaseDirectory, "../../../../data/patch");
		using (LoopbackServers.Start(new Settings { DataDir = data, NickName = "Tester" }))
		{
			// What the patch scene and the login scene leave behind: the sound manager, the tables, a patch
			// version, a hub guest.
			PlayerLoop.CreateSceneObject<CSoundManager>("SoundManager");
			SingletonBehaviour<DBManager>.Instance.AllLoadResourceXml();
			PlayerPrefs.SetFloat(UpdatePatchManager.c_strSavePatchVersion, 1.001f);
			bool hubDone = false;
			SingletonBehaviour<DRATADEXHubManager>.Instance.GuestLogin(() => hubDone = true, false);
			Assert.True(PlayerLoop.RunUntil(() => hubDone, 10));

			NetworkManager net = SingletonBehaviour<NetworkManager>.Instance;
			// As LoginManager.OnClickGuest joins.
			net.IsActivated = true;
			Singleton<OptionManager>.Instance.Initialize();
			SingletonBehaviour<PlayerAssetManager>.Instance.AssetInfo.IsGuest = true;
			net.InitByName("tester");

			// All eight replies in (the login's wait is gone), then the sponsor list asked for after them.
			Assert.True(PlayerLoop.RunUntil(() => net.IsFormalLogined && Singleton<SponsorManager>.Instance.SMissionList.Count == 2
				&& net.GetWaitResponseMsgListCount() == 0, 300, true));
			Assert.NotNull(Inventory.Instance.GetCardByID(1010));
			Assert.True(MatchManager.Instance.dicMatch.ContainsKey(10101));
			Assert.Equal("Tester", SingletonBehaviour<PlayerAssetManager>.Instance.NickName);
			net.Disconnect(false);
		}
	}

	[Fact]
	public void RefusedConnectGivesNull()
	{
		TestGame.Reset();
		TcpListener closed = new TcpListener(IPAddress.Loopback, 0);
		closed.Start();
		int port = ((IPEndPoint)closed.LocalEndpoint).Port;
		closed.Stop();

		// The connect's callback runs on a pool thread, at times before the refused client is closed: an
		// exception there would end the process.
		for (int i = 0; i < 50; i++)
			Assert.Null(SingletonBehaviour<NetworkManager>.Instance.CreateTcpClient("127.0.0.1", port, 0));
		Thread.Sleep(500);
	}
}
