/// <summary>
/// Opens the All-Star room for joining or creating whether or not its panel exists yet. If the
/// panel exists, the call goes to it directly. Otherwise the same call is stored in
/// SubScene_AllStar.OpenFunc and the ALLSTAR sub-scene is loaded under the main scene root.
/// </summary>
public static class AllStarRoomPanelExt
{
	#region Global Extension Methods

	public static void OpenForJoinRoomSafe(this AllStarRoomPanel panel, BasicAllStarRoomInfo roomInfo)
	{
		if (panel != null)
		{
			panel.OpenForJoinRoom(roomInfo);
		}
		else
		{
			// Captures roomInfo, so the stored call opens the same room later.
			SubScene_AllStar.OpenFunc = (rPanel) =>
			{
				rPanel.OpenForJoinRoom(roomInfo);
			};

			SubSceneManager.Instance.LoadSubScene(eSUBSCENE.ALLSTAR, MenuMain.instance.MainSceneRootTrans);
		}
	}

	public static void OpenForCreateRoomSafe(this AllStarRoomPanel panel, int matchID, int raidLv, bool isHero)
	{
		if (panel != null)
		{
			panel.OpenForCreateRoom(matchID, raidLv, isHero);
		}
		else
		{
			// Only one pending open is kept; a later call replaces this lambda.
			SubScene_AllStar.OpenFunc = (rPanel) =>
			{
				rPanel.OpenForCreateRoom(matchID, raidLv, isHero);
			};

			SubSceneManager.Instance.LoadSubScene(eSUBSCENE.ALLSTAR, MenuMain.instance.MainSceneRootTrans);
		}
	}

	#endregion
}
