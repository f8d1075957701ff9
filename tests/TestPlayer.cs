// The README's start inside the test: the servers' stand-in on loopback (a world of its own), a new device
// (its own UNITY_PERSISTENT_DATA_PATH), the player's scene table from the first scene, and the lines the
// README's start lists, typed as the player takes them, to the main scene logged in. Type() is a line of
// the player (it waits, the loop running, until its object is shown); Until() runs the game until a
// condition holds. Needs the host names on 127.0.0.1 (stubs/Servers/hosts.sh) and the ports free.
using System;
using System.IO;
using Servers;
using UnityEngine;
using Xunit;

static class TestPlayer
{
	public static readonly string Data = Path.Combine(AppContext.BaseDirectory, "../../../../data/patch");

	/// <summary>The servers' stand-in, then a new player through the patch scene and the login to the main page.</summary>
	public static LoopbackServers StartToMain(Settings settings = null)
	{
		TestGame.Reset();
		LoopbackServers servers = LoopbackServers.Start(settings ?? new Settings { DataDir = Data, NickName = "Tester" });
		try
		{
			ToGuestLogin();
			NetworkManager net = SingletonBehaviour<NetworkManager>.Instance;
			Until(() => net.IsFormalLogined && Singleton<SponsorManager>.Instance.SMissionList.Count > 0 && net.GetWaitResponseMsgListCount() == 0);
			Type("LoginManager OnClickScreen");
			Until(() => MenuMain.instance != null);
			PlayerLoop.RunSeconds(2f, true);
			return servers;
		}
		catch
		{
			servers.Dispose();
			throw;
		}
	}

	/// <summary>A new device through the patch scene to the login scene, a guest's login asked for.</summary>
	public static void ToGuestLogin()
	{
		NewDevice();
		PlayerLoop.SceneLoader = UnityPlayer.LoadScene;
		Application.LoadLevel("patch");
		Type("m_MsgBoxNotice OnClickYesBtn");
		Until(() => UnityPlayer.Find("LoginManager") != null, 60f);
		PlayerLoop.RunSeconds(1f);
		Type("LoginManager OnClickGuest");
		Type("m_hubBtnBox OnClick1stBtn");
	}

	/// <summary>A device of its own: a new persistent data folder (PlayerPrefs, downloads, the hub's guest), on
	/// the real host names.</summary>
	public static void NewDevice()
	{
		Environment.SetEnvironmentVariable("UNITY_HOST_MAP", null);
		Environment.SetEnvironmentVariable("UNITY_PERSISTENT_DATA_PATH", Directory.CreateTempSubdirectory("player").FullName);
	}

	/// <summary>A line of the player ("object[#n] message [text]"), once its object is shown.</summary>
	public static void Type(string line, float seconds = 20f)
	{
		string name = line.Split(' ')[0];
		Until(() => UnityPlayer.Find(name) != null, seconds);
		UnityPlayer.Tap(line);
		PlayerLoop.Run(1);
	}

	/// <summary>Runs the game (in real time, as the servers answer) until the condition holds.</summary>
	public static void Until(Func<bool> condition, float seconds = 20f)
	{
		Assert.True(PlayerLoop.RunUntil(condition, Mathf.CeilToInt(seconds / PlayerLoop.FrameTime), true), "the game didn't get there in " + seconds + " s");
	}
}
