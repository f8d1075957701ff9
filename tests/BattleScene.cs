// A match started as the player starts one: the README's start (the servers' stand-in, a new device, the
// login) to the main page, a second account logged in as the helper, the BATTLE page, the special list's
// daily chapter, its match's info, the helper picked from the friend list and the team preview's start
// (sub-scenes and layouts of the player's scene table), until the "Battle" scene plays.
using System;
using Servers;
using UnityEngine;

sealed class BattleScene : IDisposable
{
	readonly LoopbackServers m_Servers;
	readonly TestClient m_Helper;

	public LoopbackServers Servers { get { return m_Servers; } }

	BattleScene(LoopbackServers servers, TestClient helper)
	{
		m_Servers = servers;
		m_Helper = helper;
	}

	/// <summary>The daily special match (40101 of chapter 301, auto play allowed) up to its battle's start.</summary>
	public static BattleScene StartSpecialMatch()
	{
		LoopbackServers servers = TestPlayer.StartToMain(new Settings { DataDir = TestPlayer.Data, NickName = "Tester", Level = 10 });
		TestClient helper = null;
		try
		{
			helper = new TestClient("battle-helper");
			TestPlayer.Type("0 OnPress true");
			TestPlayer.Type("0 OnDrag 300,0");
			TestPlayer.Type("0 OnPress false");
			TestPlayer.Type("ContentButton_1 OnClick");
			TestPlayer.Until(() => UnityPlayer.Find("SpecialChapterItem(Clone)#3") != null);
			GameObject daily = null;
			for (int n = 1; n <= 3 && daily == null; n++)
				if (UnityPlayer.Find("SpecialChapterItem(Clone)#" + n).GetComponent<MenuChapterListItem>().m_ChapterInfo.chapter_id == 301)
					daily = UnityPlayer.Find("SpecialChapterItem(Clone)#" + n);
			daily.SendMessage("OnClick");
			TestPlayer.Type("MatchItem_0 OnClick");
			TestPlayer.Type("BattleGoBtnObject OnClick");
			TestPlayer.Type("Friend0 OnClick");
			TestPlayer.Type("SprStart OnClick");
			TestPlayer.Until(() => BattleSceneManager.Instance != null, 30f);
			return new BattleScene(servers, helper);
		}
		catch
		{
			helper?.Dispose();
			servers.Dispose();
			throw;
		}
	}

	public void Dispose()
	{
		m_Helper.Dispose();
		m_Servers.Dispose();
	}
}
