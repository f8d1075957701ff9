// The match jobs (issue 14) from the README's start, through the player's lines and scenes: the story
// league played to its result and back to the main page, special, free, colosseum, trial colosseum and the
// match forum; then the rules the battle rests on.
using System;
using System.Linq;
using Servers;
using UnityEngine;
using Xunit;

public class MatchesJobTests
{
	/// <summary>The BATTLE page: the pages dragged to the right (page 0 into view), as a finger would.</summary>
	static void ToBattlePage()
	{
		TestPlayer.Type("0 OnPress true");
		TestPlayer.Type("0 OnDrag 300,0");
		TestPlayer.Type("0 OnPress false");
		TestPlayer.Until(() => UnityPlayer.Find("ContentButton_0") != null);
	}

	static readonly string[] Preferred = { "ShootCommandClick", "AttackCommandClick", "StealCommandClick", "PassCommandClick", "BlockCommandClick", "KickOffPassCommandClick", "WaitCommandClick" };

	/// <summary>Plays the battle by the commands it offers (a shot first, then a breakthrough or a
	/// steal ...) until the result shows; the battle's own time runs unpaced (a match is minutes of it),
	/// the servers answering as they do. True when won.</summary>
	static bool PlayByCommands()
	{
		Assert.True(PlayerLoop.RunUntil(() =>
		{
			string[] offered = Enumerable.Range(1, 6).Select(n => UnityPlayer.Find("BattleCommandBtn#" + n)).TakeWhile(b => b != null)
				.Where(b => b.transform.Find("Enable").gameObject.activeSelf).Select(b => b.GetComponent<UIButtonMessage>().functionName).ToArray();
			string pick = Preferred.FirstOrDefault(offered.Contains);
			if (pick != null)
				UnityPlayer.Tap("BattleCommandBtn#" + (Array.IndexOf(Enumerable.Range(1, 6).Select(n => UnityPlayer.Find("BattleCommandBtn#" + n)).TakeWhile(b => b != null).Select(b => b.GetComponent<UIButtonMessage>().functionName).ToArray(), pick) + 1) + " OnClick");
			return PlayerLoop.LoggedExceptions.Count > 0 || UnityPlayer.Find("BattleResultPopup") != null;
		}, 30 * 60 * 30), "the battle didn't end");
		Assert.True(PlayerLoop.LoggedExceptions.Count == 0, string.Join("\n", PlayerLoop.LoggedExceptions));
		Console.WriteLine("DEBUGSCORE " + BattlePlayManager.Instance.GetGameContent(ePLAYER.PLAYER_USER).Score + ":" + BattlePlayManager.Instance.GetGameContent(ePLAYER.PLAYER_RIVAL).Score);
		return BattlePlayManager.Instance.StageResult == eSTAGERESULT.WIN;
	}

	/// <summary>The result, the clear popup's rewards tapped through (the lose popup closed), then its exit
	/// back to the main page's list.</summary>
	static void ThroughTheResults()
	{
		TestPlayer.Type("BattleResultPopup OnClick");
		for (int i = 0; i < 6; i++)
		{
			PlayerLoop.RunSeconds(1.5f, true);
			UnityPlayer.Tap(UnityPlayer.Find("BattleLosePopup") != null ? "BtnClose OnClick" : "ClearPopup OnClick");
		}
		TestPlayer.Type("BtnExit OnClick");
		TestPlayer.Until(() => MenuMain.instance != null, 30f);
	}

	static string Text(string name)
	{
		return (name.Contains("/") ? UnityPlayer.Find(name.Split("/")[0]).transform.Find(name.Split("/")[1]) : UnityPlayer.Find(name).transform).GetComponent<UILabel>().text;
	}

	/// <summary>The story list's match in the account of the servers' stand-in (the player's own, the first).</summary>
	static BasicMatch Story(LoopbackServers servers, int matchId)
	{
		return servers.World.Users[0].Matches.Find(m => m.MatchId == matchId);
	}

	[Fact]
	public void StoryLeagueMatchIsPlayedToItsResultAndTheNextMatchOpens()
	{
		// A team well above the first chapter's rivals (level 1), so that commands win.
		using (LoopbackServers servers = TestPlayer.StartToMain(new Settings { DataDir = TestPlayer.Data, NickName = "Tester", CardLevel = 30 }))
		using (TestClient helper = new TestClient("matches-helper"))
		{
			ToBattlePage();
			TestPlayer.Type("ContentButton_0 OnClick");
			TestPlayer.Until(() => UnityPlayer.Find("ChapterItem(Clone)") != null);
			// Hell mode isn't open: its button shows the game's box.
			TestPlayer.Type("m_arModeRadioBtns2 OnClick");
			TestPlayer.Until(() => MsgBoxManager.Instance.MsgBoxNotice.gameObject.activeSelf);
			TestPlayer.Type("MsgBoxNotice OnClickYesBtn");
			TestPlayer.Type("ChapterItem(Clone) OnClick");
			TestPlayer.Until(() => UnityPlayer.Find("MatchListItem0") != null);
			Assert.Equal("Training Match", Text("MatchListItem0/LabelName"));
			long gold = servers.World.Users[0].Account.iGold;

			bool won = false;
			for (int tries = 0; !won && tries < 4; tries++)
			{
				TestPlayer.Type("MatchListItem0 OnClick");
				TestPlayer.Type("BattleGoBtnObject OnClick");
				TestPlayer.Type("Friend0 OnClick");
				TestPlayer.Type("SprStart OnClick");
				TestPlayer.Until(() => BattleSceneManager.Instance != null, 30f);
				won = PlayByCommands();
				ThroughTheResults();
				// Back on the chapter's list, the league's ranking first.
				TestPlayer.Type("BtnOk OnClick");
				TestPlayer.Until(() => UnityPlayer.Find("MatchListItem0") != null);
			}
			Assert.True(won, "four matches lost");
			Assert.True(PlayerLoop.LoggedExceptions.Count == 0, string.Join("\n", PlayerLoop.LoggedExceptions));

			// The account keeps what the client reported: the match cleared, the next one open, gold won.
			Assert.Equal((byte)eMATCHSTATUS.CLEAR, Story(servers, 10101).MatchStatus);
			Assert.Equal((byte)eMATCHSTATUS.POSSIBLE, Story(servers, 10102).MatchStatus);
			Assert.True(servers.World.Users[0].Account.iGold > gold);
			Assert.Equal(servers.World.Users[0].Account.iGold, SingletonBehaviour<PlayerAssetManager>.Instance.AssetInfo.Gold);
			// The next match opens.
			TestPlayer.Type("MatchListItem1 OnClick");
			TestPlayer.Until(() => UnityPlayer.Find("SubScene_MatchInfo") != null);
			Assert.Equal("Town Cup", Text("m_MainMatchInfo/LabelName"));
		}
	}
}
