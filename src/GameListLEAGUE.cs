using UnityEngine;

/// <summary>
/// The PVP entry of the game lists. The PVP info it asked for (arena or league, GameMenuPVP)
/// opens the PVP screen (GameListLEAGUEInfo in the PVP sub scene); a match target it asked for
/// opens the match info against that target, as GameListCLUB does, whose start opens the team
/// view; back steps from there to the match info, then to the PVP screen.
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
		LoadMainMatchInfo(null);
	}

	void OnRecv_SC_GalaxyMatchTarget(SC_GalaxyMatchTarget msg)
	{
		SingletonBehaviour<NetworkManager>.Instance.DeregMsgReceiver(MSG_COMMAND.SC_GALAXY_MATCH_TARGET, this);
		Singleton<PVPLeagueManager>.Instance.SetPVPLeagueTargetInfo(msg);
		LoadMainMatchInfo(null);
	}

	protected override void LoadMainMatchInfo(UITweener tween)
	{
		SubSceneManager.Instance.LoadSubScene(eSUBSCENE.MATCHINFO, this.transform, MainMatchInfoLoadComplete);
	}

	/// <summary>
	/// The league's match info counts down to the season's end.
	/// </summary>
	protected override void MainMatchInfoLoadComplete(SubScene SubSceneData)
	{
		SubScene_MatchInfo MatchInfo = (SubScene_MatchInfo)SubSceneData;
		if (MatchInfo == null)
			return;

		if (Singleton<PVPManager>.Instance.PVPType == ePVPTYPE.LEAGUE)
			MatchInfo.SetMainMatchInfo(this, null, eCONTENT.PVP, eCHAPTER.LEAGUE, 0, 0, System.DateTime.Now.AddSeconds(Singleton<PVPLeagueManager>.Instance.SeasonResetTime));
		else
			MatchInfo.SetMainMatchInfo(this, null, eCONTENT.PVP, eCHAPTER.ARENA, 0, 0);
	}

	/// <summary>
	/// The match info's start: the team view, with the background the match info chose.
	/// </summary>
	public override void ItemClick(MenuMatchListItem ListItem, string _Background = "")
	{
		Background = _Background;

		ShowBattleMatch(null, Background);

		Singleton<MatchManager>.Instance.m_PlayStartContent = eCONTENT.PVP;
		Singleton<MatchManager>.Instance.m_PlayStartChapterType = Singleton<PVPManager>.Instance.PVPType == ePVPTYPE.LEAGUE ? eCHAPTER.LEAGUE : eCHAPTER.ARENA;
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
		SubSceneManager.Instance.UnloadSubScene(eSUBSCENE.MATCHINFO, true);
	}

	/// <summary>
	/// From the team view back to the match info, from there to the PVP screen, from the PVP screen
	/// back to the main page.
	/// </summary>
	public override void MainBackBtnClick()
	{
		if (MenuMain.instance.teamformationView != null && MenuMain.instance.teamformationView.IsOpen)
		{
			MenuMain.instance.teamformationView.setCloseSafe();
			LoadMainMatchInfo(null);
		}
		else if (SubSceneManager.Instance.GetLoadedSubScene(eSUBSCENE.MATCHINFO) != null)
		{
			SubSceneManager.Instance.UnloadSubScene(eSUBSCENE.MATCHINFO, true);
		}
		else
		{
			SubScene_PVP pvpScene = (SubScene_PVP)SubSceneManager.Instance.GetLoadedSubScene(eSUBSCENE.PVP);
			if (pvpScene != null)
				pvpScene.PVPLeagueInfo.BackBtnClick();
		}
	}
}
