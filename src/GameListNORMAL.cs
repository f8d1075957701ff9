/*
 * Builds the scrolling chapter list for normal league content and, once a chapter is chosen, the
 * three-slot match group for it. SetGameList stores the chapter state, then CreateItemList picks a
 * path. With no chapter, it slides out the current rows and rebuilds the chapter list. With a
 * chapter but no match, it defers to InvokeClearAndCreate, which shows the normal or free match
 * group. ClearItemList tweens the visible rows sideways with staggered delays and runs the next
 * builder when a chosen row finishes. When a new league opens, the grid is shifted and row 0
 * hidden until MoveGridByMCNewLeague and ShowNewChapterByMCNewLeague undo this.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

using System.Linq;

public class GameListNORMAL : GameList {
	private const int c_nMaxListItemCount = 3;
	/// <summary>
	/// Duration of the grid return tween, and also the delay ClearItemList gives to rows past the
	/// visible window.
	/// </summary>
	private const float c_fGridMoveTime = 0.25f;

	/// <summary>
	/// Root of the match group, holding NormalMatchInfo (Free and Normal children) and
	/// ListPanel/Grid with MatchListItem0 to MatchListItem2; it is hidden whenever the chapter list
	/// is shown.
	/// </summary>
	public Transform m_ParentGroupMatch;
	/// <summary>
	/// Grid position captured in Awake; MoveGridByMCNewLeague tweens back to it after the
	/// new-league branch shifts the grid up one cell.
	/// </summary>
	private Vector3 m_GridOriginPos;

	private eSTORYMODE m_eStoryMode;

	protected override eCONTENT ContentType { get { return eCONTENT.NORMAL; } }

	/// <summary>
	/// Captures the panel position and clip range before any scrolling, so every chapter-list
	/// rebuild can reset the panel to them.
	/// </summary>
	void Awake()
	{
		m_transform = transform;

		m_PanelOriginPos = PanelObject.transform.localPosition;
		m_PanelOriginClipRange = PanelObject.GetComponent<UIPanel>().clipRange;

		SetStaticTextNormalMatchInfo();
		m_ParentGroupMatch.gameObject.SetActive(false);

		m_GridOriginPos = DragPanel.ParentGrid.localPosition;
	}

	void SetStaticTextNormalMatchInfo()
	{
		Transform FreeMatchInfo = m_ParentGroupMatch.Find("NormalMatchInfo").Find("Free");
		FreeMatchInfo.Find("LabelDesc").GetComponent<UILabel>().text = SingletonBehaviour<DBManager>.Instance.GetText("ui_match_ui_free_description");

        Transform NormalMatchInfo = m_ParentGroupMatch.Find("NormalMatchInfo").Find("Normal");
		NormalMatchInfo.Find("BtnRank").Find("LabelRank").GetComponent<UILabel>().text = SingletonBehaviour<DBManager>.Instance.GetText("ui_match_ui_ranking_view");
	}

	/// <summary>
	/// The state must be set before CreateItemList, which branches on ChapterInfo and ChapterType;
	/// registration pairs with RemoveObject in ExcuteContentNothing.
	/// </summary>
	public override void SetGameList(Chapter ChapterData, eCHAPTER eChapterType,bool bNewChapter = false)
	{
		ChapterInfo = ChapterData;
		ChapterType = eChapterType;
		NewChapter = bNewChapter;
		
		DeleteItemList();
		SetGameListInfo();
		CreateItemList();

		AppBackButtonManager.Instance.AddObject(this);
	}

	public override void CreateItemList()
	{
		m_ParentGroupMatch.gameObject.SetActive(false);
		
		// The friend path skips the slide-out tween and shows the battle match directly.
		if(FriendInfo != null)
		{
			ShowFriendList(false);
			ShowBattleMatch(null,Background);
		}
		else
		{
			if(ChapterInfo == null)
			{
				// Rows are treated as 100 units tall; when the slide-out finishes,
				// ListInsertChapterItem rebuilds the chapter list.
				ClearItemList(ListInsertChapterItem, 100.0f);
			}
			else
			{
				if(MatchInfo == null)
				{
                    // The switch is deferred through Invoke in both cases, with a 0.2 second wait
                    // only when there are no rows to slide out.
                    if (DragPanel.mList.Count == 0) Invoke("InvokeClearAndCreate", 0.2f);
                    else Invoke("InvokeClearAndCreate", 0);
				}
				else
				{
					if(LoadedMainMatchInfo == false)
					{
						ClearItemList(LoadMainMatchInfo, 100.0f);
					}
					else
					{
						ClearItemList(delegate(UITweener tween) { 
							ShowFriendList(true);
                        }, 100.0f);
					}
				}
			}
		}
	}

	#region MenuChapterListItem
	/// <summary>
	/// Runs as a tween completion callback, and Tween is null when ClearItemList had no rows to
	/// move.
	/// </summary>
	protected override void ListInsertChapterItem(UITweener Tween)
	{
		AppBackButtonManager.Instance.Waiting = false;
		MenuMain.instance.ShowMatchRankingPopup(false, null);

		// MainMatch
        NewChapter = Singleton<MatchManager>.Instance.IsValidPlayMCNewLeague();
		// An ordinary rebuild scrolls to the last played chapter; a new league instead shifts the
		// grid and plays the open effect.
		if(NewChapter == false)
		{
            // app back button
            AppBackButtonManager.Instance.Waiting = false;

			DeleteItemList();

            // 리스트 UI 셋팅.
			float fPanelHeight = PanelObject.GetComponent<UIPanel>().clipRange.w;
			int nMaxLineCount = (int)(fPanelHeight / 100f) + 1; // MenuChapterListItem.spritebutton_playbg.height

            // step Chapter datas sort.
            List<int> ChapterKeys = SingletonBehaviour<DBManager>.Instance.GetChapterDic(ContentType, Singleton<MatchManager>.Instance.CurrentMode).Keys.ToList();
            // ChapterIndex follows this sorted order, so the first kept key after sorting becomes
            // row 0.
            ChapterKeys.Sort(DescendingChapter);
			
            // create chapter item.
            int ChapterIndex = 0;
			foreach(int ChapterKey in ChapterKeys)
			{
                Chapter ChapterData = SingletonBehaviour<DBManager>.Instance.GetGameChapter(ChapterKey, ContentType, Singleton<MatchManager>.Instance.CurrentMode);
                // The event chapter and the mode's last chapter get no row and use up no index.
                if (ChapterData.chapter_id == TutorialManager.st_nEventChapterId) continue;
                if (ChapterData.chapter_id == SingletonBehaviour<DBManager>.Instance.arLastChapterId[(int)Singleton<MatchManager>.Instance.CurrentMode]) continue;

                // Despite its name, bNotExist becomes true when at least one match has player
                // info; only such chapters get a row. Example: matchs {11,12,13} with info only
                // for 11 gives statuses {s,0,0}, and the row is added.
                bool bNotExist = false;
                int[] arMatchId = ChapterData.matchs;
                int[] arMatchStatus = new int[arMatchId.Length];
                for (int i = 0; i < arMatchId.Length; i++)
                {
                    BasicMatch? tmpMatchInfo = Singleton<MatchManager>.Instance.GetMatchInfo(arMatchId[i]);
                    if (tmpMatchInfo != null)
                    {
                        arMatchStatus[i] = tmpMatchInfo.Value.MatchStatus;
                        bNotExist = true;
                    }
                }

                eCHAPTER ChapterType = Singleton<MatchManager>.Instance.GetChapterType(arMatchStatus, ContentType);
                if (bNotExist == true)
                {
                    // Only this branch passes an end time for the chapter.
                    GameListNORMALData SetData = new GameListNORMALData(ChapterIndex, DragPanel.ParentGrid, ContentType, ChapterType, ChapterData, GetEndTime(ChapterKey));
                    DragPanel.AddDataObject(SetData);
                    ++ChapterIndex;
                }
			}

            //add data and base draggablepanel to refresh.
			PanelObject.transform.localPosition = m_PanelOriginPos;
			PanelObject.GetComponent<UIPanel>().clipRange = m_PanelOriginClipRange;
			DragPanel.Init();

            //set now play pos.
            SetLastPlayFindIndex();
            // A zero last-played chapter leaves the list at the top, because LastPlayFindIndex
            // would be 0 anyway.
            if (Singleton<MatchManager>.Instance.GetLastPlayChapter(Singleton<MatchManager>.Instance.CurrentMode) != 0)
            {
                UpdatePanelLastPlayPosition();
                DragPanel.UpdateCurrentPosition();
            }

            SetChapterItemSlideMove();
		}
		else
		{
            //list ui object
			DeleteItemList();

            //step chapter sort
            List<int> ChapterKeys = SingletonBehaviour<DBManager>.Instance.GetChapterDic(ContentType, Singleton<MatchManager>.Instance.CurrentMode).Keys.ToList();
            ChapterKeys.Sort(DescendingChapter);

            //create list item
			int ChapterIndex = 0;
            // Keeps the key of the first NORMAL-type chapter in sorted order, saved later as the
            // newly shown league.
            int NowPlayChapterId = 0;
            foreach (int ChapterKey in ChapterKeys)
            {
                Chapter ChapterData = SingletonBehaviour<DBManager>.Instance.GetGameChapter(ChapterKey, ContentType, Singleton<MatchManager>.Instance.CurrentMode);
                // A null chapter is skipped here; the ordinary branch above has no such check.
                if (ChapterData == null) continue;
                if (ChapterData.chapter_id == TutorialManager.st_nEventChapterId) continue;
                if (ChapterData.chapter_id == SingletonBehaviour<DBManager>.Instance.arLastChapterId[(int)Singleton<MatchManager>.Instance.CurrentMode]) continue;

                bool bNotExist = false;
                int[] arMatchId = ChapterData.matchs;
                int[] arMatchStatus = new int[arMatchId.Length];
                for (int i = 0; i < arMatchId.Length; i++)
                {
                    BasicMatch? tmpMatchInfo = Singleton<MatchManager>.Instance.GetMatchInfo(arMatchId[i]);
                    if (tmpMatchInfo != null)
                    {
                        arMatchStatus[i] = tmpMatchInfo.Value.MatchStatus;
                        bNotExist = true;
                    }
                }

                eCHAPTER ChapterType = Singleton<MatchManager>.Instance.GetChapterType(arMatchStatus, ContentType);
                if (bNotExist == true)
                {
                    GameListNORMALData SetData = new GameListNORMALData(ChapterIndex, DragPanel.ParentGrid, ContentType, ChapterType, ChapterData);
                    DragPanel.AddDataObject(SetData);
                    ++ChapterIndex;

                    if (ChapterType == eCHAPTER.NORMAL && NowPlayChapterId == 0)
                    {
                        NowPlayChapterId = ChapterData.Key;
                    }
                }
            }

            //add data and base draggablepanel to refresh.
            PanelObject.transform.localPosition = m_PanelOriginPos;
            PanelObject.GetComponent<UIPanel>().clipRange = m_PanelOriginClipRange;

            //update last play pos.
            float fCellHeight = DragPanel.CellHeight;
            // Shifts the grid up one cell, for example +100 with a 100-unit cell. Row 0 is hidden
            // below, and the later grid tween back to m_GridOriginPos and
            // ShowNewChapterByMCNewLeague reveal the new chapter.
            DragPanel.ParentGrid.localPosition += Vector3.up * fCellHeight;

            MenuMain.instance.StartLeagueOpenEffect(this);
			
			// app back btn
			AppBackButtonManager.Instance.Waiting = true;

			// Resets the league result, records the new league chapter if one was found, and
			// clears the play-start markers.
			Singleton<MatchManager>.Instance.InitLeagueResult();
			if(NowPlayChapterId != 0)
			{
				Singleton<MatchManager>.Instance.SetSaveShowNewLeagueMC(Singleton<MatchManager>.Instance.CurrentMode, NowPlayChapterId);
			}
			Singleton<MatchManager>.Instance.m_PlayStartContent = eCONTENT.NOTHING;
			Singleton<MatchManager>.Instance.m_PlayStartChapterType = eCHAPTER.NOTHING;

            //game mode cover.
            MenuMain.instance.SetScreenCover(true);

			// Cleared so the next rebuild takes the ordinary branch.
			NewChapter = false;

			DragPanel.Init();
            // The new chapter row stays hidden until ShowNewChapterByMCNewLeague.
            DragPanel.mList[0].gameObject.SetActive(false);

			for(int i = 0 ; i < DragPanel.mList.Count ; ++i)
			{
				MenuChapterListItem MenuListItem = (MenuChapterListItem)DragPanel.mList[i];
				GameListData GameListInfo = MenuListItem.dataObject as GameListData;
				// Places each row at the start X offset without the slide-in animation.
				MenuListItem.StartNoSlideMovePos(GameListInfo,c_fStartPosX);
			}
		}

		// The scrollbar is shown for the chapter list; InvokeClearAndCreate hides it for the match
		// view.
		if(DragPanel.verticalScrollBar != null) 
			DragPanel.verticalScrollBar.gameObject.SetActive(true);
	}

	#endregion

	/// <summary>
	/// A NORMAL chapter gets the ranked match group; any other chapter type gets the free group.
	/// </summary>
	void InvokeClearAndCreate()
	{
        if (ChapterType == eCHAPTER.NORMAL)
        {
            ClearItemList(ListInsertNormalMatchItem, 100.0f);
        }
        else
        {
            ClearItemList(ListInsertFreeMatchItem, 100.0f);
        }
		
		if(DragPanel.verticalScrollBar != null) 
			DragPanel.verticalScrollBar.gameObject.SetActive(false);
	}
	
	#region MenuMatchListItem

	private void ListInsertNormalMatchItem(UITweener tween)
	{
		AppBackButtonManager.Instance.Waiting = false;
	
		// 튜토리얼 중에는 노멀전 보상 팝업 출력 안되게. 전투중 최초 1회 팝업 출력 위해 필요 했음
		bool bTutoTrigger = SingletonBehaviour<TutorialManager>.Instance.IsProgressTutorial(eTutorialType.NORMAL);
		// The ranking popup may show outside the normal tutorial or at its direct-battle step. It
		// also needs no pending back click, a NORMAL chapter and a nonzero league result for the
		// current mode.
		if(bTutoTrigger == false || (bTutoTrigger == true && Singleton<MatchManager>.Instance.IsDirectBattlePageTutorialStep()))
		{
			if(MenuMain.instance != null && BackBtnClick == false)
			{
				// 리그 끝나고 보상 받기 직전 보여 줘야 한다. 넘어질때 UI 에서 보여주면 곤란
				// 프리전 제외
				if(ChapterType == eCHAPTER.NORMAL && Singleton<MatchManager>.Instance.PlayerStoryModeLeagueResult[(int)Singleton<MatchManager>.Instance.CurrentMode] != 0)
				{
					MenuMain.instance.ShowMatchRankingPopup(true, ChapterInfo);
				}
			}
		}

		DeleteItemList();

		// The group is shown with Normal on and Free off; ListInsertFreeMatchItem does the
		// reverse.
		m_ParentGroupMatch.gameObject.SetActive(true);

		m_ParentGroupMatch.Find("NormalMatchInfo").Find("Free").gameObject.SetActive(false);
		m_ParentGroupMatch.Find("NormalMatchInfo").Find("Normal").gameObject.SetActive(true);

		Transform NormalMatchInfo = m_ParentGroupMatch.Find("NormalMatchInfo").Find("Normal");
		NormalMatchInfo.Find("LabelDesc").GetComponent<UILabel>().text = GetLeagueWinRewardString(ChapterInfo.chapter_reword, ChapterInfo.chapter_rewordrate);
        CreateNormalMatchItemList();

        // 보상 UI 셋팅.
        Transform chapterReward = NormalMatchInfo.Find("WinReward").Find("Type");
        // Every reward icon is hidden, then only the child named after the enum value is enabled;
        // a value of 2 enables "Type2".
        int rewardType = (int)ChapterInfo.chapter_reword;
        foreach (Transform child in chapterReward)
            child.gameObject.SetActive(false);
        chapterReward.Find(string.Format("Type{0}", rewardType)).gameObject.SetActive(true);

        // Card rewards also show the thumbnail of the character whose id is stored in
        // chapter_rewordrate.
        if (ChapterInfo.chapter_reword == eMissionRewardType.CARD)
        {
            UISprite cardSprite = chapterReward.Find(string.Format("Type{0}", rewardType)).Find("Card").GetComponent<UISprite>();
            Character characterInfo = SingletonBehaviour<DBManager>.Instance.GetCharacter(ChapterInfo.chapter_rewordrate);
            Singleton<ResourceManager>.Instance.SetCharThumbnailImgSpr(cardSprite, characterInfo);
        }

        // Cleared so a back click suppresses the ranking popup for just this one build.
        BackBtnClick = false;
    }

	/// <summary>
	/// Same as the normal build but without the ranking popup, reward text or reward icon.
	/// </summary>
	private void ListInsertFreeMatchItem(UITweener tween)
	{
		AppBackButtonManager.Instance.Waiting = false;

		DeleteItemList();

		m_ParentGroupMatch.gameObject.SetActive(true);

		m_ParentGroupMatch.Find("NormalMatchInfo").Find("Free").gameObject.SetActive(true);
		m_ParentGroupMatch.Find("NormalMatchInfo").Find("Normal").gameObject.SetActive(false);

		CreateNormalMatchItemList();
	}
	#endregion


	#region DragPanel

	/// <summary>
	/// If the last played chapter is absent, the index stays 0; if it appears more than once, the
	/// last match wins.
	/// </summary>
	protected override void SetLastPlayFindIndex()
	{
		LastPlayFindIndex = 0;

		for(int i = 0 ; i < DragPanel.DataObjectList.Count ; ++i)
		{
			GameListNORMALData GameListNormalData = DragPanel.DataObjectList[i] as GameListNORMALData;

            if (Singleton<MatchManager>.Instance.GetLastPlayChapter(Singleton<MatchManager>.Instance.CurrentMode) == GameListNormalData.ChapterData.Key)
			{
                LastPlayFindIndex = i;
			}
		}
	}

	protected override void UpdatePanelLastPlayPosition()
	{
		float PanelHeight = m_PanelOriginClipRange.w;
		// Example: clip height 400, cell 100, 10 chapters, index 3 gives 3 / (10 - 4) = 0.5. A list
		// no longer than the panel has no rows to scroll and stays at 0.
		float fScrollRows = DragPanel.DataObjectList.Count - PanelHeight / DragPanel.CellHeight;
		float fSetDragAmountY = fScrollRows > 0 ? (float)LastPlayFindIndex / fScrollRows : 0;

        DragPanel.SetDragAmount(0, fSetDragAmountY, false);
        DragPanel.SetDragAmount(0, fSetDragAmountY, true);
    }
	
	#endregion

	/// <summary>
	/// Fills the three fixed MatchListItem slots by position, reading matchsId[0] to matchsId[2],
	/// so the chapter needs at least three match ids. Slots with missing data or the event match
	/// are left as they were.
	/// </summary>
	void CreateNormalMatchItemList()
	{
		if(ChapterInfo == null)
			return;

        Transform Grid = m_ParentGroupMatch.Find("ListPanel").Find("Grid");
        GameObject ObjectItem = null;

        Chapter chapterData = ChapterInfo;
        int[] matchsId = chapterData.matchs;
        for (int i = 0; i < 3; ++i)// MAX 3개.
        {
            Match matchData = SingletonBehaviour<DBManager>.Instance.GetGameMatch(matchsId[i]);
            if (matchData == null) continue;
            if (matchData.match_id == TutorialManager.st_nEventMatchId) continue;

            // Create 3 Item
            BasicMatch? ugMatch = Singleton<MatchManager>.Instance.GetMatchInfo(matchData.match_id);
            // A match without player info is shown as DISABLE, with 3 passed as its status.
            if (ugMatch == null)
            {
                ObjectItem = Grid.Find(string.Format("MatchListItem{0}", i)).gameObject;
                ObjectItem.GetComponent<MenuMatchListItem>().InitMatchListItem(ContentType, chapterData, matchData, eCHAPTER.NORMAL, eNORMALMATCH.DISABLE, 3);
            }
            else
            {
                BasicMatch matchInfo = ugMatch.Value;
                // Otherwise the type and normal-match state come from the player's own match info.
                eCHAPTER chapterType = Singleton<MatchManager>.Instance.GetChapterType(matchInfo, ContentType);
                eNORMALMATCH normatchTye = Singleton<MatchManager>.Instance.GetNorMatchType(matchInfo);

                ObjectItem = Grid.Find(string.Format("MatchListItem{0}", i)).gameObject;
                ObjectItem.GetComponent<MenuMatchListItem>().InitMatchListItem(ContentType, chapterData, matchData, chapterType, normatchTye, matchInfo.MatchStatus);
            }
        }
	}

	void RankBtnClick()
	{
		if(MenuMain.instance != null)
		{
			MenuMain.instance.ShowMatchRankingPopup(true, ChapterInfo);
		}
	}

	/// <summary>
	/// Undoes the one-cell shift applied in the new-league branch of ListInsertChapterItem.
	/// </summary>
	public void MoveGridByMCNewLeague()
	{
		TweenPosition tweenPos = TweenPosition.Begin(DragPanel.ParentGrid.gameObject, c_fGridMoveTime, m_GridOriginPos);
        tweenPos.onFinished = EndGridMove;
	}

    /// <summary>
    /// Removes the finished TweenPosition component from the grid.
    /// </summary>
    private void EndGridMove(UITweener tween)
    {
        Destroy(tween);
    }

	public void ShowNewChapterByMCNewLeague()
	{
		DragPanel.mList[0].gameObject.SetActive(true);
	}

    /// <summary>
    /// Card rewards insert the character's localized name, and CRY and GOLD insert the amount;
    /// reward types not listed return null.
    /// </summary>
    string GetLeagueWinRewardString(eMissionRewardType rewardType, int rewardRate)
    {
        switch (rewardType)
        {
            case eMissionRewardType.CARD:
                Character character = SingletonBehaviour<DBManager>.Instance.GetCharacter(rewardRate);
                string NameString = SingletonBehaviour<DBManager>.Instance.GetText(character.Ch_Name_ID_Symbol);
                return string.Format(SingletonBehaviour<DBManager>.Instance.GetText("league_reward_card"), NameString);
            case eMissionRewardType.CRY:
                return string.Format(SingletonBehaviour<DBManager>.Instance.GetText("league_reward_stone"), rewardRate);
            case eMissionRewardType.EXP:
                return SingletonBehaviour<DBManager>.Instance.GetText(string.Empty);
            case eMissionRewardType.FP:
                return SingletonBehaviour<DBManager>.Instance.GetText(string.Empty);
            case eMissionRewardType.GOLD:
                return string.Format(SingletonBehaviour<DBManager>.Instance.GetText("league_reward_gold"), rewardRate);
            case eMissionRewardType.BP:
                return SingletonBehaviour<DBManager>.Instance.GetText(string.Empty);
            default:
                return null;
        }
    }

    /// <summary>
    /// Only rows near the visible window get staggered delays. Example: clip height 400 and item
    /// size 100 give nMaxLineCount 5. With StartIndex 2 and 20 items, EndIndex is 7, and row 4
    /// waits 2 * c_fMoveDelay. Row 9 waits c_fGridMoveTime, and rows 0 to 2 start at once.
    /// </summary>
    protected override void ClearItemList(UITweener.OnFinished DelegateEndMove, float DelelteItemSizeY)
    {
        if (DragPanel == null) return;

        Bounds InBoundesPanel = PanelObject.GetComponent<UIDraggablePanel>().bounds;
        // Ratio of the scrolled clip offset to the sum of the content bounds' min and max y, used
        // to find the first visible row.
        float fInvisibleRate = Mathf.Abs(PanelObject.GetComponent<UIPanel>().clipRange.y) / Mathf.Abs(InBoundesPanel.min.y + InBoundesPanel.max.y);

        float fPanelHeight = PanelObject.GetComponent<UIPanel>().clipRange.w;
        int nMaxLineCount = (int)(fPanelHeight / DelelteItemSizeY) + 1; // Max : MaxLine

        int StartIndex = UIUtil.GetDragPanelIndex(InBoundesPanel, fInvisibleRate, DelelteItemSizeY);
        StartIndex = Math.Max(0, StartIndex);

        int EndIndex = Mathf.Min(DragPanel.DataObjectList.Count, StartIndex + nMaxLineCount);
        for (int i = 0; i < DragPanel.mList.Count; ++i)
        {
            GameObject mListObject = DragPanel.mList[i].gameObject;
            UIScrollListItemBase mListItem = DragPanel.mList[i];

            float fStartDelay = 0.0f;
            GameListNORMALData GameListNormalData = mListItem.dataObject as GameListNORMALData;
            if (GameListNormalData.nIndex <= StartIndex) 	fStartDelay = 0.0f;
            else if (GameListNormalData.nIndex > EndIndex) 	fStartDelay = c_fGridMoveTime;
            else                                         	fStartDelay = (GameListNormalData.nIndex - StartIndex) * c_fMoveDelay;

            // Each row slides sideways by c_fStartPosX from its current position.
            Vector3 vMovePos = new Vector3(mListObject.transform.localPosition.x + c_fStartPosX, mListObject.transform.localPosition.y, mListObject.transform.localPosition.z);

            TweenPosition TweenPOS = TweenPosition.Begin(mListItem.gameObject, c_fMoveOutDuration, vMovePos);
            TweenPOS.delay = fStartDelay;
            // Clears any callback left from an earlier tween on the same item.
            TweenPOS.onFinished = null;

            // Only the row whose Index is EndIndex - 1 carries the callback, so the next builder
            // runs once, when that row finishes.
            if (mListItem.Index == (EndIndex - 1))
            {
                TweenPOS.onFinished = DelegateEndMove;
            }
        }

        // mList가 비었을 경우 바로 다음 파트로 넘어 갈 수 있도록.
        if (DragPanel.mList.Count == 0 && DelegateEndMove != null)
        {
            // Calls the builder at once with a null tween.
            DelegateEndMove(null);
        }
    }

    /// <summary>
    /// Undoes the AddObject registration from SetGameList.
    /// </summary>
    override protected void ExcuteContentNothing()
    {
        AppBackButtonManager.Instance.RemoveObject(this);
    }

    /// <summary>
    /// Entry point for the back-button manager; it forwards to the shared back handling.
    /// </summary>
    public void AppBackButtonClick()
    {
        MainBackBtnClick();
    }
}
