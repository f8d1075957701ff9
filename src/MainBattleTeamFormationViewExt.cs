/*
 * Extension methods that let callers drive a team-formation view that may not exist yet. Each
 * method takes one of two paths. If the view is present, it calls the view directly. If it is
 * null, it stores a delegate in SubScene_TeamPreview.OpenFunc and then loads the TEAM_PREVIEW
 * subscene. setCloseSafe and ResetMovThumbDragObjectSafe never load anything and simply skip a
 * null view.
 */
using System;

public static class MainBattleTeamFormationViewExt
{
	private static Action<MainBattleTeamFormationView> pendingOpenAction;

	/// <summary>
	/// The delegate captures every argument, including the defaults of team and Background. The
	/// deferred call therefore receives the same values as the direct call.
	/// </summary>
	public static void SetViewSafe(this MainBattleTeamFormationView view, eCONTENT gameType, eCHAPTER ChapterType, Chapter chapter, Match match, FriendInfo friend, TeamFormation team = null, bool isForCreateAllStarMatch = false, string Background = "")
	{
		if (view != null)
		{
			view.SetView(gameType, ChapterType, chapter, match, friend, team, isForCreateAllStarMatch, Background);
			return;
		}
		SubScene_TeamPreview.OpenFunc = delegate(MainBattleTeamFormationView v)
		{
			v.SetView(gameType, ChapterType, chapter, match, friend, team, isForCreateAllStarMatch, Background);
		};
		// The subscene goes under MenuMain's main scene root transform. OpenFunc is set before
		// this load starts.
		SubSceneManager.Instance.LoadSubScene(eSUBSCENE.TEAM_PREVIEW, MenuMain.instance.MainSceneRootTrans, null, null);
	}

	public static void SetPVPViewSafe(this MainBattleTeamFormationView view, string Background)
	{
		if (view != null)
		{
			view.SetPVPView(Background);
			return;
		}
		SubScene_TeamPreview.OpenFunc = delegate(MainBattleTeamFormationView v)
		{
			v.SetPVPView(Background);
		};
		SubSceneManager.Instance.LoadSubScene(eSUBSCENE.TEAM_PREVIEW, MenuMain.instance.MainSceneRootTrans, null, null);
	}

	public static void SetClubPVPViewSafe(this MainBattleTeamFormationView view, string Background)
	{
		if (view != null)
		{
			view.SetClubPVPView(Background);
			return;
		}
		SubScene_TeamPreview.OpenFunc = delegate(MainBattleTeamFormationView v)
		{
			v.SetClubPVPView(Background);
		};
		// Unlike the other two loaders, this one parents the subscene under the club match list's
		// transform. That transform is reached through ClubMainPanel.Instance.
		SubSceneManager.Instance.LoadSubScene(eSUBSCENE.TEAM_PREVIEW, ClubMainPanel.Instance.m_ClubMatchContentsObj.GetComponent<ClubMatchContents>().m_GameListClub.transform, null, null);
	}

	public static void setCloseSafe(this MainBattleTeamFormationView view)
	{
		// A view that is null or not open is left alone. No subscene is loaded to close it.
		if (view != null && view.IsOpen)
		{
			view.setClose();
		}
	}

	public static void OnGameStartSafe(this MainBattleTeamFormationView view)
	{
		if (view != null)
		{
			view.OnGameStart();
			return;
		}
		SubScene_TeamPreview.OpenFunc = delegate(MainBattleTeamFormationView v)
		{
			// Loaded only to start the game, never set: it stays hidden (its team checkbox would show no team).
			v.gameObject.SetActive(false);
			v.OnGameStart();
		};
		SubSceneManager.Instance.LoadSubScene(eSUBSCENE.TEAM_PREVIEW, MenuMain.instance.MainSceneRootTrans, null, null);
	}

	public static void ResetMovThumbDragObjectSafe(this MainBattleTeamFormationView view)
	{
		// A null view is skipped without loading the subscene.
		if (view != null)
		{
			view.ResetMovThumbDragObject();
		}
	}
}
