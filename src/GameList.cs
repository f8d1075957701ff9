/*
 * Drives a drill-down menu list that moves from chapters to a chapter's matches, then to a
 * match-info sub scene, then to friend selection and finally to the battle team formation view.
 * The level shown depends only on the held state: CreateItemList checks FriendInfo, ChapterInfo,
 * MatchInfo and LoadedMainMatchInfo in that order. Clicks fill that state and call CreateItemList.
 * ClearItemList slides the current rows out with staggered tweens and attaches the next builder to
 * the finish of one row's tween, so the new list is built after the old one has left.
 * MainBackBtnClick clears one level of state at a time and rebuilds; at the top level it closes
 * the list and restores the main menu.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;

public class GameList : MonoBehaviour
{
	// 리스트 포지션 상수
	public const float c_fStartPosX = 760f;

	// 해당 스크롤 리스트 포지션 사이즈
	public const float c_fGameItemSizeY = 100f;
    public const float c_fFriendItemSizeY = 110f;

	// 애니메이션 딜레이
	public const float c_fMoveDefaultDelay = 0.1f;
	/// <summary>
	/// c_fMoveDelay is the per-row stagger for both slide-in and slide-out, and c_fMoveOutDuration
	/// is how long one row's slide-out tween runs.
	/// </summary>
	public const float c_fMoveDelay = 0.05f;
	public const float c_fMoveOutDuration = 0.12f;

	/// <summary>
	/// Rows built by the ListInsert methods; DeleteItemList destroys them and empties this list
	/// before each rebuild.
	/// </summary>
	protected List<GameObject> m_ItemList = new List<GameObject>();
	protected Transform m_transform;

	// 스크롤 관련 컴포넌트
	public GameObject PanelObject;
	public GameObject GameListInfoObject;

	public EndlessScrollerManager ScrollManager;
	public UIDraggablePanel2 DragPanel;

	// 클릭한 인포 정보
	protected Chapter ChapterInfo;
	protected Match MatchInfo;
	/// <summary>
	/// When a match is chosen and this is false, CreateItemList loads the match-info scene; when it
	/// is true, CreateItemList moves on to the friend picker.
	/// </summary>
	public bool LoadedMainMatchInfo = false;
    protected FriendInfo FriendInfo;
	protected eCHAPTER ChapterType;
	protected eNORMALMATCH MatchType;
	protected bool NewChapter = false;
	public bool BackBtnClick = false;

	// 클릭한 ListItem 정보
	protected MenuMatchListItem MatchListItem;

	// 배경음악 선언
	protected string Background;

	// 마지막 플레이입력된 인덱스
	protected int LastPlayFindIndex;

	/// <summary>
	/// Panel position and clip range that each rebuild restores so a new list starts at the top; a
	/// subclass Awake captures them, as GameListALLSTAR does.
	/// </summary>
	protected Vector3 m_PanelOriginPos;
	protected Vector4 m_PanelOriginClipRange;
	
    /// <summary>
    /// Content kind passed to the database, the match manager and the info header; subclasses
    /// override it.
    /// </summary>
    protected virtual eCONTENT ContentType { get { return eCONTENT.NORMAL; } }

    /// <summary>
    /// Destroys every row this list created and then runs the draggable panel's own cleanup, so
    /// nothing from the previous level stays under the grid.
    /// </summary>
    public virtual void DeleteItemList()
    {
        for (int i = 0; i < m_ItemList.Count; i++)
        {
            Destroy(m_ItemList[i]);
        }

        m_ItemList.Clear();

		if (DragPanel != null)
		{
			DragPanel.OnDestroy();
		}
    }

    /// <summary>
    /// Clears the selected chapter, match and friend so the next CreateItemList starts again at the
    /// chapter list; ChapterType, MatchListItem and Background keep their values.
    /// </summary>
    public virtual void InitGameList()
    {
        ChapterInfo = null;
        MatchInfo = null;
        FriendInfo = null;
        LoadedMainMatchInfo = false;
    }

	/// <summary>
	/// Stores the chapter and its type and refreshes the header; CreateItemList then picks the
	/// level from the existing MatchInfo and FriendInfo.
	/// </summary>
	public virtual void SetGameList(Chapter ChapterData, eCHAPTER eChapterType, bool bNewChapter = false)
	{
		ChapterInfo = ChapterData;
		ChapterType = eChapterType;
		NewChapter = bNewChapter;
		
		DeleteItemList();
		SetGameListInfo();
		CreateItemList();
	}

    /// <summary>
    /// The first matching case wins. A chosen friend goes straight to battle, no chapter shows the
    /// chapters, and no match shows the chapter's matches. A match whose info is not loaded yet
    /// loads the match-info scene; otherwise the friend picker opens. Every case except the friend
    /// case builds its level only after the current rows finish sliding out.
    /// </summary>
    public virtual void CreateItemList()
    {
        if(FriendInfo != null)
        {
			// Closes the friend picker and shows the list before the battle view opens, and
			// ShowBattleMatch then hides the list again.
			ShowFriendList(false);

            ShowBattleMatch(null, Background);
        }
		else if (ChapterInfo == null)
		{
            // Chapter 생성
            ClearItemList(new UITweener.OnFinished(ListInsertChapterItem), c_fGameItemSizeY);
		}
        else if (MatchInfo == null)
        {
            // Match Item 생성
            ClearItemList(new UITweener.OnFinished(ListInsertMatchItem), c_fGameItemSizeY);
        }
		else if (LoadedMainMatchInfo == false)
		{
			ClearItemList(new UITweener.OnFinished(LoadMainMatchInfo), c_fGameItemSizeY);
		}
        else
		{
			ClearItemList(new UITweener.OnFinished((tween) => { ShowFriendList(true); }), c_fGameItemSizeY);
		}

    }

	/// <summary>
	/// Match row click: takes both chapter and match from the row, so the next level is the
	/// match-info scene, or the match list again if the row carries no match.
	/// </summary>
	public virtual void ItemClick(MenuMatchListItem ListItem, string _Background = "")
	{
		ChapterInfo = ListItem.m_ChapterInfo;
        MatchInfo = ListItem.m_MatchInfo; 
		MatchListItem = ListItem;
		Background = _Background;

        CreateItemList();
	} 

	/// <summary>
	/// Chapter row click: clears any match and gets the chapter type from the match manager, so the
	/// next level is that chapter's match list.
	/// </summary>
	public virtual void ItemClick(MenuChapterListItem ListItem, string _Background = "")
	{
		ChapterInfo = ListItem.m_ChapterInfo;
		MatchInfo = null;
		ChapterType = Singleton<MatchManager>.Instance.GetChapterType(ChapterInfo, ContentType);
		Background = _Background;
		
		CreateItemList();
	}

	/// <summary>
	/// Storing the friend sends CreateItemList straight to the battle view; the tutorial advances
	/// afterwards, and only while it is waiting on STEP_MATCH7.
	/// </summary>
	public virtual void FriendClick(MenuFriendListItem FriendItem)
	{
        FriendInfo = FriendItem.FriendInfo;

        CreateItemList();

        if (SingletonBehaviour<TutorialManager>.Instance.IsNormalState(eTutorialStep.STEP_MATCH7))
        {
            SingletonBehaviour<TutorialManager>.Instance.SetNextStep();
        }
	}

	/// <summary>
	/// Base lists have no end time; subclasses can return one, which is passed to chapter rows and
	/// to the match-info scene.
	/// </summary>
	protected virtual System.DateTime? GetEndTime(int chpaterID)
	{
		return null;
	}

    /// <summary>
    /// Refreshes the header for this content and slides it in; Reset follows Play so the forward
    /// slide begins from its start position.
    /// </summary>
    protected virtual void SetGameListInfo()
    {
        // 베이스 UI 처리
        GameListInfoObject.GetComponent<GameListInfo>().SetGameListInfo(ContentType);

        // 탑의 서브 컨텐츠 정보
        TweenPosition Tween = GameListInfoObject.GetComponent<TweenPosition>();

        Tween.Play(true);
        Tween.Reset();
    }

	/// <summary>
	/// Steps back one level, undoing the deepest state first: friend, then loaded match info, then
	/// match, then chapter. With nothing selected it leaves the content and returns to the main
	/// menu. BackBtnClick is set on every call.
	/// </summary>
	public virtual void MainBackBtnClick()
	{
		BackBtnClick = true;

		if (FriendInfo != null)
		{
            DeleteItemList();
            gameObject.SetActive(true);
			
			// FriendInfo must be cleared before CreateItemList, otherwise the rebuild would open
			// the battle view again.
			FriendInfo = null;
			MainBattleTeamFormationViewExt.setCloseSafe(MenuMain.instance.teamformationView);

            CreateItemList();

            MenuMain.instance.SetShowParentBackGround(true);
            MenuMain.instance.subContentsMenuBg.SetActive(true);
		}
        else if (LoadedMainMatchInfo)
        {
            DeleteItemList();

            ShowFriendList(false);

			// 정보 호출
			LoadedMainMatchInfo = false;
			// With the flag cleared and MatchInfo still set, the rebuild loads the match-info
			// scene again.
			CreateItemList();
        }
		else if (MatchInfo != null)
		{
            DeleteItemList(); 
			// Unloads the match-info scene before clearing MatchInfo, so the rebuild returns to
			// the chapter's match list.
			SubSceneManager.Instance.UnloadSubScene(eSUBSCENE.MATCHINFO, true);

			// 제거
			MatchInfo = null;
			CreateItemList();
        }
		else if (ChapterInfo != null)
        {
            ChapterInfo = null;
            // With no chapter left, the rebuild shows the chapter list.
            CreateItemList();
        }
        else
        {
            // 다이렉트로 무조건 처리
            ClearItemList(null, c_fGameItemSizeY);

            // 탑의 서브 컨텐츠 정보
            TweenPosition Tween = GameListInfoObject.GetComponent<TweenPosition>();

            // Plays the header slide backwards to hide it.
            Tween.Play(false);

			// The slide-out tweens started above carry no callback, and the rows are destroyed
			// right away.
			DeleteItemList();
			gameObject.SetActive(false);

			// 메인 화면으로 돌아가기.
			MenuMain.instance.eGameContent = eCONTENT.NOTHING;
			MenuMain.instance.subContentsMenuBg.GetComponent<SubContentsMenuBackground>().setClose();
            MenuMain.instance.eventBanner.GetComponent<EventBanner>().setClose();
            MenuMain.instance.gameContents.GetComponent<MenuContents>().init();
			MenuMain.instance.background.GetComponent<MainBackground>().isLock = false;
            MenuMain.instance.leftMenus.GetComponent<MainMenus>().setUp();
			ExcuteContentNothing ();
            // Unregisters from the app back-button handler when the content closes.
            AppBackButtonManager.Instance.RemoveObject(this);
        }
	}

	/// <summary>
	/// Slide-out callback that builds the chapter rows, highest chapter ID first; the Tween
	/// argument is not read, so the null passed for an empty list has no effect.
	/// </summary>
	protected virtual void ListInsertChapterItem(UITweener Tween)
	{
		AppBackButtonManager.Instance.Waiting = false;
		DeleteItemList();
		
		// With a clip height of 450, the window counts 450 / 100 = 4 rows plus one, giving 5,
		// which caps the slide-in stagger.
		float ListSizeY	= PanelObject.GetComponent<UIPanel>().clipRange.w;

        // 보여지는 만큼 + 1 
        int MaxItemCountClippingRect = (int)(ListSizeY / c_fGameItemSizeY) + 1;

        // Chapter IDs come from the normal story-mode chapter table for this content.
        List<int> ChapterIDs = SingletonBehaviour<DBManager>.Instance.GetChapterDic(ContentType, eSTORYMODE.NORMAL).Keys.ToList();

        ChapterIDs.Sort(DescendingChapter);

        int idx = 0;
        foreach (int ChapterID in ChapterIDs)
        {
            Chapter chapter = SingletonBehaviour<DBManager>.Instance.GetGameChapter(ChapterID, ContentType, eSTORYMODE.NORMAL);

            // 튜토리얼이면 통과
            if (chapter.chapter_id == TutorialManager.st_nEventChapterId)
                continue;
            
            // 마지막 챕터면 통과
			if(chapter.chapter_id == SingletonBehaviour<DBManager>.Instance.arLastChapterId[0])
				continue;

            {
                // A chapter gets a row only if at least one of its matches has info in the match
                // manager. Matches without info keep status 0 in AreadyEncount, and the chapter
                // type is derived from all of these statuses.
                bool bEncheck = false;
                int[] MatchIDs = chapter.matchs;
                int[] AreadyEncount = new int[MatchIDs.Length];

                // 챕터 매치의 카운트 반복문
                for(int i=0; i<MatchIDs.Length; i++)
                {
                    BasicMatch? macthData = Singleton<MatchManager>.Instance.GetMatchInfo(MatchIDs[i]);

                    if (macthData != null)
                    {
                        AreadyEncount[i] = macthData.Value.MatchStatus;

                        bEncheck = true;
                    }
                }

                eCHAPTER eChapterType = Singleton<MatchManager>.Instance.GetChapterType(AreadyEncount, ContentType);

                if (bEncheck)
                {
                    GameObject NewChapterObject = null;
                    
					// idx counts only the rows that were added, so skipped chapters leave no gap
					// in position or stagger.
					NewChapterObject = CreateChapterItemObject(idx, PanelObject.transform.Find("Grid"), ContentType, eChapterType, chapter, MaxItemCountClippingRect, GetEndTime(ChapterID));

                    m_ItemList.Add(NewChapterObject);
                    idx++;
                }
            }
        }
        
		// Restores the panel to its original scroll before any last-played adjustment.
		PanelObject.transform.localPosition = m_PanelOriginPos;
		PanelObject.GetComponent<UIPanel>().clipRange = m_PanelOriginClipRange;
		
		// 마지막 플레이 인덱스를 찾아서 패널 위치를 처리하는 곳임
		SetLastPlayFindIndex();
		// Scrolls to the last played chapter only when the match manager reports a non-zero one
		// for the current mode; SetLastPlayFindIndex itself looks up NORMAL mode.
		if(Singleton<MatchManager>.Instance.GetLastPlayChapter(Singleton<MatchManager>.Instance.CurrentMode) != 0)
			UpdatePanelLastPlayPosition();	
    }
    /// <summary>
    /// Chooses the first row index for the slide position and pulls it back so the window never
    /// runs past the end. For example, with 20 rows, a 5-row window and a last played index of 17,
    /// 17 + 5 &gt;= 20 gives 20 - 5 = 15.
    /// </summary>
    protected void SetChapterItemSlideMove()
    {
        float ListSizeY = PanelObject.GetComponent<UIPanel>().clipRange.w;
        int MaxItemCountClippingRect = (int)(ListSizeY / c_fGameItemSizeY) + 1;

        int LastPlayIndex;

        if ((LastPlayFindIndex + MaxItemCountClippingRect) >= DragPanel.DataObjectList.Count)
        {
        	LastPlayIndex = DragPanel.DataObjectList.Count - MaxItemCountClippingRect;
        }
        else
        {
			LastPlayIndex = LastPlayFindIndex;
        }
        
        for(int i=0; i<DragPanel.mList.Count; i++)
        {
            // Every row in DragPanel.mList must be a MenuChapterListItem, or this cast throws.
            MenuChapterListItem MenuChapterListItem = (MenuChapterListItem)DragPanel.mList[i];
			MenuChapterListItem.SetSlideMovePos(LastPlayIndex);
        }
    }
    
    /// <summary>
    /// Finds the row of the last played normal-mode chapter. If that chapter appears more than
    /// once, the last row wins; if it is absent, the index stays 0. Every row must carry a
    /// MenuChapterListItem.
    /// </summary>
    protected virtual void SetLastPlayFindIndex()
    {
        LastPlayFindIndex = 0;
        int nLastChapter = Singleton<MatchManager>.Instance.GetLastPlayChapter(eSTORYMODE.NORMAL);
        
        //find last play index
        for(int i = 0; i<m_ItemList.Count; i++) {
        	MenuChapterListItem item =  m_ItemList[i].GetComponent<MenuChapterListItem>(); 
        	if(item.m_ChapterInfo.chapter_id == nLastChapter) {
        		LastPlayFindIndex = i;
			}
        }
    }

	/// <summary>
	/// Slides every row in DragPanel.mList out to the right, with rows lower in the visible window
	/// leaving later. DelegateEndMove is attached to one row's tween so the caller's next step runs
	/// when the slide finishes. Without a DragPanel it returns and the callback does not run; with
	/// no rows the callback runs at once with a null tween.
	/// </summary>
	protected virtual void ClearItemList(UITweener.OnFinished DelegateEndMove, float DelelteItemSizeY)
	{
		// 리스트 컨텐츠 정리 슬라이딩 처리해서 사라지게 만들어 주고 end event에 리스트 생성함수를 만들어서 등록해주는 방식
		if (DragPanel == null)
			return;

        // 전체 리스트 범위 
		Bounds panelBounds = PanelObject.GetComponent<UIDraggablePanel>().bounds;
		
		// Share of the content already scrolled, combined with the bounds to find the first
		// visible row index, which is then clamped to 0.
		float panelBoundsPercent	= Mathf.Abs(PanelObject.GetComponent<UIPanel>().clipRange.y) / Mathf.Abs(panelBounds.min.y + panelBounds.max.y);

		float ListSizeY		= PanelObject.GetComponent<UIPanel>().clipRange.w;

        // Visible rows plus one, using the row height supplied by the caller.
        int MaxItemCountClippingRect = (int)(ListSizeY / DelelteItemSizeY) + 1;

        // 첫 양위치 Index
        int nIndex = UIUtil.GetDragPanelIndex(panelBounds, panelBoundsPercent, DelelteItemSizeY);
        nIndex = System.Math.Max( 0 , nIndex );

        // 보여지는 만큼 + 1 
        int nLastIndex = Mathf.Min(DragPanel.DataObjectList.Count, nIndex + MaxItemCountClippingRect);
		
		for (int idx = 0; idx < DragPanel.mList.Count; idx++)
		{
			GameObject go = DragPanel.mList[idx].gameObject;
			UIScrollListItemBase item = DragPanel.mList[idx];
			
			float _iDelayObj = 0f;
			// Each row's data must be GameListNORMALData, and its nIndex sets the delay. At or
			// above the first visible row it leaves at once; past the window's end it waits 0.25
			// s; otherwise it waits 0.05 s per row below the first. With first index 2, row 5
			// waits 0.15 s.
			GameListNORMALData _cListNORMALData = item.dataObject as GameListNORMALData;
			
			// 보였던 클리핑 내에서 모션
			if (_cListNORMALData.nIndex <= nIndex)	
				_iDelayObj = 0f;
			else if (_cListNORMALData.nIndex > nLastIndex)	// 모든 아이템 모션 종료보다 크면 모션 처리하지 않음
				_iDelayObj = 0.25f;
			else							
				_iDelayObj = (_cListNORMALData.nIndex - nIndex) * GameList.c_fMoveDelay;

			// The end point is the row's current position moved 760 to the right; each slide lasts
			// 0.12 s.
			Vector3 EndPos = new Vector3(
				go.transform.localPosition.x + c_fStartPosX,
				go.transform.localPosition.y,
				go.transform.localPosition.z);

			TweenPosition cTween = TweenPosition.Begin(item.gameObject, c_fMoveOutDuration, EndPos);

            cTween.delay = _iDelayObj;
            // Clears any callback an earlier tween left on this row, so only the row chosen below
            // triggers the next step.
            cTween.onFinished = null;

			// item lastIndex = (DragPanel.Count - 1)
			if (item.Index == (nLastIndex - 1))
			{
				// The callback goes on the row whose Index equals nLastIndex - 1, the last row
				// counted in the visible window.
				cTween.onFinished = DelegateEndMove;
			}
		}
		
		// 아이템이 없어다면, 강제 슬라이드 OUT
		if(DragPanel.mList.Count == 0)
		{
			if(DelegateEndMove != null)
				DelegateEndMove(null);
		}
    }

    /// <summary>
    /// Builds a row for each match of ChapterInfo that exists in the database, is not the tutorial
    /// event match and has info in the match manager; ChapterInfo must be set. Rows are placed and
    /// staggered by the match's index in the chapter's match array.
    /// </summary>
    protected void ListInsertMatchItem(UITweener Tween)
	{
		AppBackButtonManager.Instance.Waiting = false;
		DeleteItemList();
		
        float ListSizeY		= PanelObject.GetComponent<UIPanel>().clipRange.w;

        // 보여지는 만큼 + 1 
        int MaxItemCountClippingRect = (int)(ListSizeY / c_fGameItemSizeY) + 1;

		Chapter Chapter = ChapterInfo;
		// 해당 페이지에 표시할 매치 제작
		
        int[] MatchIDs = Chapter.matchs;


        for(int i=0; i<MatchIDs.Length; i++)
        {
			Match Match = SingletonBehaviour<DBManager>.Instance.GetGameMatch(MatchIDs[i]);

			if (Match == null)
				continue;
            
			// 튜토리얼이면 통과
			if (Match.match_id == TutorialManager.st_nEventMatchId)
				continue;

			BasicMatch? values = Singleton<MatchManager>.Instance.GetMatchInfo(Match.match_id);
            
			if(values == null)
			    continue;

            BasicMatch macthData = values.Value;

			{
				
    			// Here the chapter type and match type come from this single match's info, unlike
    			// the chapter list, which uses the statuses of all of a chapter's matches.
    			eCHAPTER eChapterType = Singleton<MatchManager>.Instance.GetChapterType(macthData, ContentType);
                eNORMALMATCH eNorMatchType = Singleton<MatchManager>.Instance.GetNorMatchType(macthData);
				
				GameObject NewMatchObject = CreateMatchItemObject(i, PanelObject.transform.Find("Grid"), ContentType, Chapter, Match, eChapterType, eNorMatchType, MaxItemCountClippingRect, macthData.MatchStatus);
				
				m_ItemList.Add(NewMatchObject);
			}
		}
        
        PanelObject.transform.localPosition = m_PanelOriginPos;
        PanelObject.GetComponent<UIPanel>().clipRange = m_PanelOriginClipRange;
	}
    
	/// <summary>
	/// Runs as the slide-out callback; the scene is loaded under m_transform, which a subclass sets
	/// in Awake.
	/// </summary>
	protected virtual void LoadMainMatchInfo(UITweener tween)
	{
		SubSceneManager.Instance.LoadSubScene(eSUBSCENE.MATCHINFO, m_transform, MainMatchInfoLoadComplete, null);
	}
	
	/// <summary>
	/// The explicit cast throws if a different sub scene type arrives, so only a null result is
	/// skipped; ChapterInfo and MatchInfo must both still be set.
	/// </summary>
	protected virtual void MainMatchInfoLoadComplete(SubScene SubSceneData)
	{
		SubScene_MatchInfo MainMatchInfo = (SubScene_MatchInfo)SubSceneData;

		if (MainMatchInfo != null)
		{
			MainMatchInfo.SetMainMatchInfo(this, MatchListItem, ContentType, ChapterType, ChapterInfo.chapter_id, MatchInfo.match_id, GetEndTime(ChapterInfo.chapter_id));
		}
	}

	// 배틀 정보에 관한 팀 정보가 나오기까지 연출
	// 다른 컨텐츠에서도 사용 가능하니 일단 만들어둠
	protected virtual void ShowBattleMatch(UITweener Tween, string _Background)
	{
        string _Background2 = _Background;

		// Opens the team formation view with the chosen chapter, match, friend and background and
		// no prebuilt team, then hides this list.
		MainBattleTeamFormationViewExt.SetViewSafe(MenuMain.instance.teamformationView, ContentType, ChapterType, ChapterInfo, MatchInfo, FriendInfo, null, false, _Background2);
		gameObject.SetActive(false);
    }

	/// <summary>
	/// A true flag opens the friend picker and hides this list, the header and the top user info; a
	/// false flag closes the picker and brings them back. The picker opens only after the friend
	/// list request completes, and for the extended colosseum chapter the request passes true as
	/// its last argument.
	/// </summary>
	protected virtual void ShowFriendList(bool flag)
	{
        AppBackButtonManager.Instance.Waiting = false;
        DeleteItemList();

        if (GameListInfoObject != null)
			GameListInfoObject.GetComponent<TweenPosition>().Play(!flag);

		EventBanner eventBanner = MenuMain.instance.eventBanner.GetComponent<EventBanner>();

		if (flag)	// 친구 선택 창을 띄울 때
        {
			eventBanner.setClose();
			bool isColosseumExtend = this.ContentType == eCONTENT.COLOSSEUM && ChapterType == eCHAPTER.COLOSSEUMEXT;
			Singleton<FriendListManager>.Instance.ReqFriendList(true, () => FriendListPanelExt.OpenSafe(MenuMain.instance.FriendListPanel, true, FriendListPanel.FriendListState.SELECTION, FriendListPanel.FriendListSubState.NONE), isColosseumExtend);
		}
        else       // 무조건 친구 창 내림
        {
			eventBanner.setOpen();
			FriendListPanelExt.OpenSafe(MenuMain.instance.FriendListPanel, false, FriendListPanel.FriendListState.SELECTION, FriendListPanel.FriendListSubState.NONE);
        }

		TweenPosition tweenPosition = MenuMain.instance.MainTopUserInfo.GetComponent<TweenPosition>();
		tweenPosition.Play(!flag);

		gameObject.SetActive(!flag);
	}
    
	/// <summary>
	/// Creates a chapter row under the grid and slides it from 760 right of its slot at y = -idx *
	/// 100 into the slot. The start is delayed 0.05 s per row, capped at the window size: with a
	/// 5-row window, row 2 waits 0.1 s and row 7 waits 0.25 s.
	/// </summary>
	protected GameObject CreateChapterItemObject(int idx, Transform parent, eCONTENT ContentType, eCHAPTER ChapterType, Chapter chapter, int nMaxItemCountClippingRect, System.DateTime? endTime = null)
	{
		GameObject NewChapterObject = GameObject.Instantiate(MenuMain.instance.GameChapterListItem) as GameObject;

		NewChapterObject.transform.parent = parent;
		NewChapterObject.name = "ChapterItem_" + idx;

        Vector3 StartSpot = Vector3.right * GameList.c_fStartPosX + Vector3.down * idx * GameList.c_fGameItemSizeY;

        NewChapterObject.transform.localScale = Vector3.one;

		MenuChapterListItem ChapterListItem = NewChapterObject.GetComponent<MenuChapterListItem>();
		ChapterListItem.InitChapterListItem(ContentType, ChapterType, chapter, endTime);

        TweenPosition Tween = NewChapterObject.GetComponent<TweenPosition>();

		// 보였던 클리핑 내에서 모션
		if (idx < nMaxItemCountClippingRect)
			Tween.delay = idx * GameList.c_fMoveDelay;
		else							
			Tween.delay = nMaxItemCountClippingRect * GameList.c_fMoveDelay;      

		Tween.from	= StartSpot;
		Tween.to	= StartSpot + Vector3.left * c_fStartPosX;
		Tween.enabled = true;

        return NewChapterObject;
	}

	/// <summary>
	/// Same row as CreateChapterItemObject, but placed in its final slot at once without enabling
	/// the slide-in tween.
	/// </summary>
	protected GameObject CreateNewChapterItemObject(int idx, Transform Parent, eCONTENT ContentType, eCHAPTER ChapterType, Chapter chapter, System.DateTime? endTime = null)
    {
        GameObject NewChapterObject = GameObject.Instantiate(MenuMain.instance.GameChapterListItem) as GameObject;
        
        NewChapterObject.transform.parent		= Parent;
        NewChapterObject.name			    = "ChapterItem_" + idx;

        Vector3 StartSpot = Vector3.right * GameList.c_fStartPosX + Vector3.down * idx * GameList.c_fGameItemSizeY;

        NewChapterObject.transform.localScale = Vector3.one;

        MenuChapterListItem ChapterListItem = NewChapterObject.GetComponent<MenuChapterListItem>();
        
		ChapterListItem.InitChapterListItem(ContentType, ChapterType, chapter , endTime);

        TweenPosition Tween = NewChapterObject.GetComponent<TweenPosition>();

        Tween.from = StartSpot;
		Tween.to = StartSpot + Vector3.left * c_fStartPosX;

		NewChapterObject.transform.localPosition = Tween.to;
		
        return NewChapterObject;
    }
    
	/// <summary>
	/// Match-row version of CreateChapterItemObject, with the same positions and stagger; nStatus
	/// is the match status from the match manager.
	/// </summary>
	public GameObject CreateMatchItemObject(int idx, Transform parent, eCONTENT ContentType, Chapter chapter, Match match, eCHAPTER ChapterType, eNORMALMATCH MatchType, int nMaxItemCountClippingRect, int nStatus)
	{
		GameObject NewMatchObject = GameObject.Instantiate(MenuMain.instance.GameMatchListItem) as GameObject;
		
		NewMatchObject.transform.parent = parent;
		NewMatchObject.name = "MatchItem_" + idx;

        Vector3 StartSpot = Vector3.right * GameList.c_fStartPosX + Vector3.down * idx * GameList.c_fGameItemSizeY; 

        NewMatchObject.transform.localScale = Vector3.one;
        
		MenuMatchListItem MatchListItem = NewMatchObject.GetComponent<MenuMatchListItem>();

		MatchListItem.InitMatchListItem(ContentType, chapter, match, ChapterType, MatchType, nStatus);

        TweenPosition Tween = NewMatchObject.GetComponent<TweenPosition>();

        // 보였던 클리핑 내에서 모션
        if (idx < nMaxItemCountClippingRect)
            Tween.delay = idx * GameList.c_fMoveDelay;
        else
            Tween.delay = nMaxItemCountClippingRect * GameList.c_fMoveDelay;

        Tween.from = StartSpot;
		Tween.to = StartSpot + Vector3.left * c_fStartPosX;
		Tween.enabled = true;

        return NewMatchObject;
	}

    /// <summary>
    /// Comparison for Sort that puts the larger chapter ID first.
    /// </summary>
    protected int DescendingChapter(int a, int b)
    {
        return (a > b) ? -1 : 1;
    }

	/// <summary>
	/// Needs a chapter to be selected; returns that chapter's Key.
	/// </summary>
	public int GetChapterId()
	{
		return ChapterInfo.Key;
	}

    /// <summary>
    /// Hook run when leaving the content; it does nothing in the base list.
    /// </summary>
    protected virtual void ExcuteContentNothing()
    {
       
    }

	/// <summary>
	/// Scrolls so the last played row sits at the top of the window, clamped so the window stays
	/// within the rows. The panel rises and the clip centre drops by the same amount, so the
	/// visible area stays in place on screen. With 100-high cells, a 450 clip (4 rows), 10 rows and
	/// index 8, the index clamps to 6, the panel rises 600 and the clip y becomes -600.
	/// </summary>
	protected virtual void UpdatePanelLastPlayPosition()
	{
		SetLastPlayFindIndex();
		float ItemHeight = PanelObject.transform.Find("Grid").GetComponent<UIGrid>().cellHeight;
		float ListSizeY	= m_PanelOriginClipRange.w;

		int nShowItemCount = (int)(ListSizeY/ItemHeight);
		int nIndex = Mathf.Clamp(LastPlayFindIndex, 0, Mathf.Max(0, m_ItemList.Count - nShowItemCount));
		
		float PanelPosY = nIndex * ItemHeight + m_PanelOriginPos.y;
		float ClipOffsetY = -PanelPosY + m_PanelOriginPos.y;		
		
		Debug.Log(PanelPosY);
		Debug.Log(ClipOffsetY);
		PanelObject.transform.localPosition =  new Vector3(PanelObject.transform.localPosition.x, PanelPosY, PanelObject.transform.localPosition.z);
		Vector4 ClipOffsetClipRange = new Vector4(m_PanelOriginClipRange.x, ClipOffsetY, m_PanelOriginClipRange.z, m_PanelOriginClipRange.w);
		PanelObject.GetComponent<UIPanel>().clipRange = ClipOffsetClipRange;
	}
}
