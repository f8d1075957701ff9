using UnityEngine;

/// <summary>
/// The PVP entry of the game lists. The PVP info it asked for (arena or league, GameMenuPVP)
/// opens the PVP screen (GameListLEAGUEInfo in the PVP sub scene); a match target it asked for
/// opens the team view against that target, and back from there returns to the PVP screen.
/// </summary>
public class GameListLEAGUE : GameList
{
	protected override eCONTENT ContentType { get { return eCONTENT.PVP; } }

	void OnRecv_SC_ArenaInfo(SC_ArenaInfo msg, int attachedInfoStartOffset)
	{
		SingletonBehaviour<NetworkManager>.Instance.DeregMsgReceiver(MSG_COMMAND.SC_ARENA_INFO, this);
		MenuMain.instance.SetGameList(eCONTENT.PVP);
	}

	void OnRecv_SC_GalaxyInfo(SC_GalaxyInfo msg)
	{
		SingletonBehaviour<NetworkManager>.Instance.DeregMsgReceiver(MSG_COMMAND.SC_GALAXY_INFO, this);
		MenuMain.instance.SetGameList(eCONTENT.PVP);
	}

	/// <summary>
	/// Receivers run before NetworkManager's own handler, so the target is stored here before the
	/// team view reads it.
	/// </summary>
	void OnRecv_SC_ArenaTargetInfo(SC_ArenaTargetInfo msg)
	{
		SingletonBehaviour<NetworkManager>.Instance.DeregMsgReceiver(MSG_COMMAND.SC_ARENA_TARGET_INFO, this);
		Singleton<PVPArenaManager>.Instance.SetPVPArenaTargetInfo(msg);
		ShowBattleMatch(null, Background);
	}

	void OnRecv_SC_GalaxyMatchTarget(SC_GalaxyMatchTarget msg)
	{
		SingletonBehaviour<NetworkManager>.Instance.DeregMsgReceiver(MSG_COMMAND.SC_GALAXY_MATCH_TARGET, this);
		Singleton<PVPLeagueManager>.Instance.SetPVPLeagueTargetInfo(msg);
		ShowBattleMatch(null, Background);
	}

	/// <summary>
	/// Opens (or refreshes) the PVP screen, with this list as its parent.
	/// </summary>
	public override void SetGameList(Chapter ChapterData, eCHAPTER eChapterType, bool bNewChapter = false)
	{
		SubSceneManager.Instance.LoadSubScene(eSUBSCENE.PVP, MenuMain.instance.MainSceneRootTrans, subScene =>
		{
			((SubScene_PVP)subScene).SetPVPLeagueInfoScene(this);
		});
	}

	protected override void ShowBattleMatch(UITweener tween, string _Background)
	{
		MenuMain.instance.teamformationView.SetPVPViewSafe(_Background);
	}

	/// <summary>
	/// From the team view back to the PVP screen; from the PVP screen back to the main page.
	/// </summary>
	public override void MainBackBtnClick()
	{
		if (MenuMain.instance.teamformationView != null)
		{
			MenuMain.instance.teamformationView.setCloseSafe();
		}
		else
		{
			SubScene_PVP pvpScene = (SubScene_PVP)SubSceneManager.Instance.GetLoadedSubScene(eSUBSCENE.PVP);
			if (pvpScene != null)
				pvpScene.PVPLeagueInfo.BackBtnClick();
		}
	}
}
