// The README's start: from the first scene through the login to the main page, which opens
// with no logged exception; a new account's name, refused when another account has it.
using System.IO;
using System.Linq;
using Servers;
using UnityEngine;
using Xunit;

public class StartTests
{
	[Fact]
	public void StartReachesTheMainPageWithNoLoggedException()
	{
		using (TestPlayer.StartToMain())
		{
			Assert.Empty(PlayerLoop.LoggedExceptions);
		}
	}

	// The movie already in the data folder while the patch scene hasn't recorded it (SaveVideo 0): no movie box,
	// and the scene goes on to the login.
	[Fact]
	public void AMovieAlreadyStoredGoesOnToTheLogin()
	{
		TestGame.Reset();
		using (LoopbackServers servers = LoopbackServers.Start(new Settings { DataDir = TestPlayer.Data }))
		{
			TestPlayer.NewDevice();
			File.WriteAllBytes(Application.persistentDataPath + "/SC_Trailer_JP_90.mp4", new byte[0]);
			PlayerLoop.SceneLoader = UnityPlayer.LoadScene;
			Application.LoadLevel("patch");
			TestPlayer.Until(() => UnityPlayer.Find("LoginManager") != null, 60f);
			Assert.Empty(PlayerLoop.LoggedExceptions);
		}
	}

	// A new account (servers' --nickname "") names itself at the login: a name another account has gets the
	// game's box for a taken name, and the name is asked again.
	[Fact]
	public void ANewAccountsNameTakenIsAskedAgain()
	{
		TestGame.Reset();
		using (LoopbackServers servers = LoopbackServers.Start(new Settings { DataDir = TestPlayer.Data, NickName = "" }))
		using (TestClient other = new TestClient("other-guest"))
		{
			CS_SetNickName name = new CS_SetNickName();
			Util.GetBytes("Alice").CopyTo(name.nickname, 0);
			other.Send(name);
			Assert.Equal(0, other.Receive<SC_SetNickName>().result);
			TestPlayer.ToGuestLogin();
			TestPlayer.Type("NicknameInput OnSelect true");
			TestPlayer.Type("NicknameInput OnInput Alice\\n");
			TestPlayer.Type("m_InputBox OnClickYesBtn");
			TestPlayer.Until(() => LoginManager.Instance.m_ErrorBox.gameObject.activeSelf);
			Assert.Equal("That name is taken. Try another.", LoginManager.Instance.m_ErrorBox.m_DescLabel.text);
			TestPlayer.Type("m_ErrorBox OnClickYesBtn");
			TestPlayer.Until(() => LoginManager.Instance.m_InputBox.gameObject.activeSelf);
			Assert.Single(servers.World.Users, u => u.NickName == "Alice");
			Assert.Empty(PlayerLoop.LoggedExceptions);
		}
	}
}
