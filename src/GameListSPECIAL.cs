/*
 * Runs the special-content game list as a chain of slide-out and rebuild steps. CreateItemList
 * reads FriendInfo, ChapterInfo, MatchInfo and LoadedMainMatchInfo to pick the next screen.
 * ClearItemList slides the current rows out and then calls a delegate that builds the next view.
 * ListInsertChapterItem fills the scroll panel with chapters, sorted open-first, then by
 * type_order, then by key. ListInsertSpecialMatchItem fills m_ParentGroupGrid with the matches of
 * the selected chapter. OnRefreshChapter clears the selection state so the chain restarts at the
 * chapter list.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Linq;

public class GameListSPECIAL : GameList
{
    /// <summary>
    /// Serves two uses: the delay for rows below the visible window when they slide out, and the
    /// duration of the grid tween in MoveGridByMCNewLeague.
    /// </summary>
    const float c_fGridMoveTime = 0.25f;

    public Transform m_ParentGroupSpecial;
    public Transform m_ParentGroupGrid;
    private Vector3 m_GridOriginPos;

    /// <summary>
    /// Sort rank by SChapter.chapter_type. A type not in this list gets rank 7, the list count, so
    /// it sorts after every listed type.
    /// </summary>
    private static List<eSPECIALCHAPTER> type_order = new List<eSPECIALCHAPTER>()
    {
        eSPECIALCHAPTER.QUEST,
        eSPECIALCHAPTER.BOSS,
        eSPECIALCHAPTER.SPECIAL,
        eSPECIALCHAPTER.LIMIT,
        eSPECIALCHAPTER.EXP,
        eSPECIALCHAPTER.RIVAL,
        eSPECIALCHAPTER.DAILY,
    };

    new void Awake()
    {
        m_transform = transform;
        // The cached position and clip range are restored each time the chapter list is rebuilt,
        // so the list starts at the top.
        m_PanelOriginPos = PanelObject.transform.localPosition;
        m_PanelOriginClipRange = PanelObject.GetComponent<UIPanel>().clipRange;

        //보드가 삭제된 것들은 안 보이게 한다.
        m_ParentGroupSpecial.gameObject.SetActive(false);

        // Kept so MoveGridByMCNewLeague can tween the grid back after the new-chapter branch has
        // raised it by one cell.
        m_GridOriginPos = PanelObject.transform.Find("Grid").localPosition;
    }

    public override void SetGameList(Chapter ChapterData, eCHAPTER eChapterType, bool bNewChapter)
    {
        base.SetGameList(ChapterData, eChapterType, bNewChapter);
        // Registers this list for back-button handling, which is routed to AppBackButtonClick.
        // ExcuteContentNothing removes the registration again.
        AppBackButtonManager.Instance.AddObject(this);
    }

    protected override eCONTENT ContentType { get { return eCONTENT.SPECIAL; } }
    
    protected override DateTime? GetEndTime(int chpaterID)
    {
        DateTime dataTime;
        // Returns null when MatchManager holds no end time for the chapter.
        return Singleton<MatchManager>.Instance.dicChapterEndTimes.TryGetValue(chpaterID, out dataTime) ? dataTime : (DateTime?)null;
    }

    public void OnRefreshChapter()
    {
        // If the friend list is open, it is torn down first. FriendInfo must be nulled before
        // CreateItemList, or that call would reopen the friend list.
        if (FriendInfo != null)
        {
            DeleteItemList();
            gameObject.SetActive(true);

            FriendInfo = null;
            MenuMain.instance.teamformationView.setCloseSafe();
        }

        SubSceneManager.Instance.UnloadSubScene(eSUBSCENE.MATCHINFO, true);
        // With ChapterInfo null, the CreateItemList call below takes the chapter-list branch.
        MatchInfo = null;
        ChapterInfo = null;
        LoadedMainMatchInfo = false;
        CreateItemList();
        MenuMain.instance.SetShowParentBackGround(true);
        MenuMain.instance.subContentsMenuBg.SetActive(true);
    }

    public override void CreateItemList()
    {
        //보드가 삭제된 것들은 안 보이게 한다.
        m_ParentGroupSpecial.gameObject.SetActive(false);

        ClearGroupGridItems();

        // The first field that is set decides the next view: friend list, chapter list, the chosen
        // chapter's matches, loading of main match info, or the friend list after that info is
        // loaded.
        if (FriendInfo != null)
        {
            ShowFriendList(false);
            ShowBattleMatch(null, Background);
        }
        else if (ChapterInfo == null)
        {
            ClearItemList(ListInsertChapterItem, 100f);
        }
        else if (MatchInfo == null)
        {
            //보드에 들어가는 경우 처리
            if (DragPanel.mList.Count == 0)
            {
                // With no rows to slide out, the match view is built after 0.2 seconds. Otherwise
                // it is started with no delay.
                Invoke("InvokeClearAndCreate", 0.2f);
            }
            else
            {
                Invoke("InvokeClearAndCreate", 0f);
            }
        }
        else if (!LoadedMainMatchInfo)
        {
            ClearItemList(LoadMainMatchInfo, 100f);
        }
        else
        {
            ClearItemList(delegate(UITweener tween)
            {
                ShowFriendList(true);
            }, 100f);
        }
    }

    void InvokeClearAndCreate()
    {
        // The chapter rows slide out, and then the match items are built under m_ParentGroupGrid.
        // The panel scrollbar is hidden here and shown again by ListInsertChapterItem.
        ClearItemList(ListInsertSpecialMatchItem, 100f);

        if (DragPanel.verticalScrollBar != null)
        {
            DragPanel.verticalScrollBar.gameObject.SetActive(false);
        }
    }

    protected override void ClearItemList(UITweener.OnFinished DelegateEndMove, float DelelteItemSizeY)
    {
        // With no drag panel, the delegate is never called, so the next view is not built.
        if (DragPanel == null)
        {
            return;
        }

        Bounds panelViewBounds = PanelObject.GetComponent<UIDraggablePanel>().bounds;
        float panelScrollRatio = Mathf.Abs(PanelObject.GetComponent<UIPanel>().clipRange.y) / Mathf.Abs(panelViewBounds.min.y + panelViewBounds.max.y);
        float panelHeight = PanelObject.GetComponent<UIPanel>().clipRange.w;
        // Number of rows that fit in the clip height, plus one for a partly visible row. For
        // example, a height of 450 with 100-unit rows gives 4 + 1 = 5.
        int panelViewItemCnt = (int)(panelHeight / DelelteItemSizeY) + 1;

        // 스크롤 영역 기준 시작 인덱스
        int startIndex = UIUtil.GetDragPanelIndex(panelViewBounds, panelScrollRatio, DelelteItemSizeY);

        startIndex = Math.Max(0, startIndex);

        // 그리드 전체 끝 인덱스 계산
        int listEndIndex = Mathf.Min(DragPanel.DataObjectList.Count, startIndex + panelViewItemCnt);

        for (int i = 0; i < DragPanel.mList.Count; ++i)
        {
            GameObject itemObject = DragPanel.mList[i].gameObject;
            UIScrollListItemBase listItem = DragPanel.mList[i];

            float fMoveDelay = 0f;

            // Every row is read as GameListSPECIALData, so the panel must hold only that type
            // here.
            GameListSPECIALData item = listItem.dataObject as GameListSPECIALData;

            if (item.nIndex <= startIndex)
            {
                fMoveDelay = 0f;
            }
            else if (item.nIndex > listEndIndex)
            {
                fMoveDelay = c_fGridMoveTime;
            }
            else
            {
                // 현재 패널 시작 인덱스를 기준으로 이동 지연 시간 계산
                fMoveDelay = (item.nIndex - startIndex) * c_fMoveDelay;
            }

            // 아이템 사라지는 스태기
            Vector3 vMove = new Vector3(itemObject.transform.localPosition.x + c_fStartPosX, itemObject.transform.localPosition.y, itemObject.transform.localPosition.z);
            TweenPosition tweenPos = TweenPosition.Begin(listItem.gameObject, c_fMoveOutDuration, vMove);
            tweenPos.delay = fMoveDelay;

            // The callback is cleared on every row so a reused tween cannot fire an old delegate.
            // Only the row at listEndIndex - 1 calls DelegateEndMove.
            tweenPos.onFinished = null;
            if (listItem.Index == listEndIndex - 1)
            {
                tweenPos.onFinished = DelegateEndMove;
            }
        }

        // With no rows there is no tween to finish, so the next step is called directly with a
        // null tween.
        if (DragPanel.mList.Count == 0)
        {
            if (DelegateEndMove != null)
                DelegateEndMove(null);
        }
    }

    private void ClearGroupGridItems()
    {
        foreach (Transform child in m_ParentGroupGrid)
        {
            // Destroy runs at the end of the frame, so the old match objects still exist for the
            // rest of this frame.
            UnityEngine.Object.Destroy(child.gameObject);
        }
    }

    protected override void ListInsertChapterItem(UITweener tween)
    {
        AppBackButtonManager.Instance.Waiting = false;

        // Chooses between a plain rebuild and the new-quest intro, in which the list is built
        // hidden and revealed by MoveGridByMCNewLeague and ShowNewChapterByMCNewLeague.
        NewChapter = Singleton<MatchManager>.Instance.IsValidPlayNewQuest();

        if (!NewChapter)    //신규 유저가 아닌 경우
        {
            DeleteItemList();

            float panelHeight = PanelObject.GetComponent<UIPanel>().clipRange.w;
            int panelViewItemCnt = (int)(panelHeight / 100) + 1;

            List<Chapter> list = SingletonBehaviour<DBManager>.Instance.GetChapterDic(ContentType, eSTORYMODE.NORMAL).Values.ToList();
            list.Sort(DescendingUnableChapter);

            uint insertIndex = 0;
            foreach (Chapter chapter in list)
            {
                // The tutorial event chapter is never listed.
                if (chapter.chapter_id == TutorialManager.st_nEventChapterId)
                    continue;

                bool exist = false;
                int[] chapterMatchs = chapter.matchs;
                int[] matchStatus = new int[chapterMatchs.Length];
                for (int i = 0; i < chapterMatchs.Length; ++i)
                {
                    BasicMatch? matchInfo = Singleton<MatchManager>.Instance.GetMatchInfo(chapterMatchs[i]);
                    if (matchInfo != null)
                    {
                        matchStatus[i] = matchInfo.Value.MatchStatus;
                        // A chapter is listed only if MatchManager knows at least one of its
                        // matches. Unknown matches leave status 0 in matchStatus.
                        exist = true;
                    }
                }

                eCHAPTER chapterType = Singleton<MatchManager>.Instance.GetChapterType(matchStatus, ContentType);

                if (exist)
                {
                    GameListSPECIALData itemData = new GameListSPECIALData((int)insertIndex, DragPanel.ParentGrid, ContentType, chapterType, chapter, GetEndTime(chapter.Key));
                    DragPanel.AddDataObject(itemData);
                    // insertIndex counts only the rows that were added, so nIndex runs 0, 1, 2
                    // with no gaps. ClearItemList depends on this.
                    insertIndex++;
                }
            }

            PanelObject.transform.localPosition = m_PanelOriginPos;
            PanelObject.GetComponent<UIPanel>().clipRange = m_PanelOriginClipRange;

            DragPanel.Init(null);

            SetLastPlayFindIndex();

            // A stored chapter of 0 means there is nothing to scroll to, so the list stays at the
            // top.
            if (Singleton<MatchManager>.Instance.GetLastPlaySpecialChapter() != 0)
            {
                UpdatePanelLastPlayPosition();
                DragPanel.UpdateCurrentPosition();
            }

            SetChapterItemSlideMove();
        }
        else                            //신규 유저가 대미지레이스를 하는 경우는 연출을 준비한다.
        {
            // Clears the pending new-quest flag so this intro branch runs once.
            Singleton<MatchManager>.Instance.SetShowNewQuest(0);

            DeleteItemList();

            List<Chapter> list = SingletonBehaviour<DBManager>.Instance.GetChapterDic(ContentType, eSTORYMODE.NORMAL).Values.ToList();
            list.Sort(DescendingUnableChapter);

            int idx = 0;
            uint insertIndex = 0;
            foreach (Chapter chapter in list)
            {
                if (chapter.chapter_id == TutorialManager.st_nEventChapterId)
                    continue;

                bool exist = false;
                int[] chapterMatchs = chapter.matchs;
                int[] matchStatus = new int[chapterMatchs.Length];
                for (int i = 0; i < chapterMatchs.Length; ++i)
                {
                    BasicMatch? matchInfo = Singleton<MatchManager>.Instance.GetMatchInfo(chapterMatchs[i]);
                    if (matchInfo != null)
                    {
                        matchStatus[i] = matchInfo.Value.MatchStatus;
                        exist = true;
                    }
                }

                eCHAPTER chapterType = Singleton<MatchManager>.Instance.GetChapterType(matchStatus, ContentType);

                if (exist)
                {
                    GameListSPECIALData itemData = new GameListSPECIALData((int)insertIndex, DragPanel.ParentGrid, ContentType, chapterType, chapter, GetEndTime(chapter.Key));
                    DragPanel.AddDataObject(itemData);
                    insertIndex++;

                    if(chapterType == eCHAPTER.NORMAL && idx == 0)
                        idx = chapter.Key;
                }
            }

            PanelObject.transform.localPosition = m_PanelOriginPos;
            PanelObject.GetComponent<UIPanel>().clipRange = m_PanelOriginClipRange;

            float lineOneItemHeight = DragPanel.CellHeight;
            // Raises the grid by one row height. MoveGridByMCNewLeague later tweens it back to
            // m_GridOriginPos.
            DragPanel.ParentGrid.localPosition += Vector3.up * lineOneItemHeight;

            MenuMain.instance.StartQuestOpenEffect(this);

            AppBackButtonManager.Instance.Waiting = true;

            Singleton<MatchManager>.Instance.m_PlayStartContent = eCONTENT.NOTHING;
            Singleton<MatchManager>.Instance.m_PlayStartChapterType = eCHAPTER.NOTHING;

            MenuMain.instance.SetScreenCover(true);
            NewChapter = false;
            DragPanel.Init(null);
            // Hides the first row until ShowNewChapterByMCNewLeague shows it. This needs at least
            // one listed chapter after Init.
            DragPanel.mList[0].gameObject.SetActive(false);
        }

        if (DragPanel.verticalScrollBar != null)
        {
            DragPanel.verticalScrollBar.gameObject.SetActive(true);
        }
    }

    protected int DescendingSpecialChapter(Chapter a, Chapter b)
    {
        SChapter A = a as SChapter;
        SChapter B = b as SChapter;

        // For example, BOSS has rank 1 and DAILY has rank 6, so BOSS sorts first.
        int aIdx = type_order.Contains(A.chapter_type) ? type_order.IndexOf(A.chapter_type) : type_order.Count;
        int bIdx = type_order.Contains(B.chapter_type) ? type_order.IndexOf(B.chapter_type) : type_order.Count;

        if (aIdx == bIdx)
        {
            // Within the same rank, the higher key comes first. For example, key 30 sorts before
            // key 12.
            return a.Key > b.Key ? -1 : 1;
        }
        else
        {
            return aIdx < bIdx ? -1 : 1; // acending
        }
    }

    protected int DescendingUnableChapter(Chapter a, Chapter b)
    {
        bool stA = IsChapterClosed(a);
        bool stB = IsChapterClosed(b);

        if (stA == stB)
        {
            return DescendingSpecialChapter(a,b);
        }
        else
        {
            // Closed chapters sort after open ones. Open or closed state is compared before type
            // rank and key.
            return stA == true ? 1 : -1;// acending
        }
    }

    // IsChapterClose를 체크하기 위해서 데이터 테이블에서 보상 수령 제한 횟수를 인식
    // 체크후 참조에 제한했을 경우, 접근 제한을 걸어야 한다.
    public static bool IsChapterClosed(Chapter a)
    {
        SChapter A = a as SChapter;

        // Only the chapter's chapter_1 match decides the state. Without special-match info for it,
        // the chapter counts as open.
        BasicSpecialMatch? specialMatch = Singleton<MatchManager>.Instance.GetSpecialMatchInfo(A.chapter_1);
        bool reset = false;
        // 현재 적용될 보상 횟수
        if (specialMatch != null)
        {
            var info = specialMatch.Value;

            // 도전 횟수 체크
            if (A.chapter_reset_count > 0)
            {
                // The remaining count is checked only when the chapter has a reset limit. A
                // remaining count of 0 closes it.
                reset = (info.remain_count == 0);
            }            

            if (!reset)
            {
                SMatch SMatchData = SingletonBehaviour<DBManager>.Instance.GetGameMatch(A.chapter_1) as SMatch;

                // 스페셜 보드에서 도전 제한이 걸린 경우는 도전 레이스 밖에 없다. (임시)
                if ((SMatchData != null) && (SMatchData.match_limit_type != 0))
                {
                    eRESTRICTMATCH type = (eRESTRICTMATCH)SMatchData.match_limit_type;

                    if (type == eRESTRICTMATCH.RANK_OVER)
                    {
                        // RANK_OVER closes the chapter while HomeLv is below the limit. For
                        // example, level 7 against a limit of 10 is closed.
                        reset = (SingletonBehaviour<PlayerAssetManager>.Instance.AssetInfo.HomeLv < SMatchData.match_limit_value); 
                    }
                    else if (type == eRESTRICTMATCH.RANK_UNDER)
                    {
                        // RANK_UNDER closes the chapter once HomeLv is above the limit.
                        reset = (SingletonBehaviour<PlayerAssetManager>.Instance.AssetInfo.HomeLv > SMatchData.match_limit_value); 
                    }
                }
            }
        }

        return reset;
    }

    protected override void SetLastPlayFindIndex()
    {
        LastPlayFindIndex = 0;
        for (int i = 0; i < DragPanel.DataObjectList.Count; ++i)
        {
            GameListSPECIALData data = DragPanel.DataObjectList[i] as GameListSPECIALData;
            // The loop stops at the first row with the last-played key. That row is used only if
            // its current closed state matches the stored one; otherwise the index stays 0.
            if (Singleton<MatchManager>.Instance.GetLastPlaySpecialChapter() == data.ChapterData.Key)
            {
                if (Singleton<MatchManager>.Instance.GetLastPlaySpecialChapterSt() == IsChapterClosed(data.ChapterData))
                {
                    LastPlayFindIndex = i;
                }
                break;
            }
        }
    }

    protected override void UpdatePanelLastPlayPosition()
    {
        float panelHeight = m_PanelOriginClipRange.w;
        // Counts the rows beyond one screen. For example, 20 rows, a height of 500 and a cell
        // height of 100 give 15, so index 6 gives a drag amount of 0.4. When every row fits, the
        // amount is 0.
        float scrollRows = (float)DragPanel.DataObjectList.Count - panelHeight / DragPanel.CellHeight;
        float amount = scrollRows > 0f ? Mathf.Max(0f, (float)LastPlayFindIndex / scrollRows) : 0f;

        DragPanel.SetDragAmount(0, amount, false);
        DragPanel.SetDragAmount(0, amount, true);
    }

    private void ListInsertSpecialMatchItem(UITweener tween)
    {
        m_ParentGroupSpecial.gameObject.SetActive(true);

        ShowSpecialInfo(ChapterInfo);

        AppBackButtonManager.Instance.Waiting = false;

        DeleteItemList();

        float panelHeight = PanelObject.GetComponent<UIPanel>().clipRange.w;
        int panelViewItemCnt = (int)(panelHeight / 100) + 1;

        // The index passed to CreateMatchItemObject is the match's position in chapter.matchs, so
        // a skipped match leaves a gap in that index.
        Chapter chapterData = ChapterInfo;

        int[] chapterMatchs = chapterData.matchs;
        for (int i = 0; i < chapterMatchs.Length; ++i)
        {
            Match match = SingletonBehaviour<DBManager>.Instance.GetGameMatch(chapterMatchs[i]);
            if (match == null)
            {
                continue;
            }

            // The tutorial event match, and any match unknown to the DB or to MatchManager, is
            // skipped.
            if (match.match_id == TutorialManager.st_nEventMatchId)
            {
                continue;
            }

            BasicMatch? matchInfo = Singleton<MatchManager>.Instance.GetMatchInfo(match.match_id);
            if (matchInfo == null)
            {
                continue;
            }

            BasicMatch matchStatus = matchInfo.Value;

            // 레이스 경기 타입
            eCHAPTER chapterType = Singleton<MatchManager>.Instance.GetChapterType(matchStatus, ContentType);

            // 일반 레이스인 경우 타입
            eNORMALMATCH normalMatchType = Singleton<MatchManager>.Instance.GetNorMatchType(matchStatus);

            GameObject obj = CreateMatchItemObject(   i, m_ParentGroupGrid, ContentType, chapterData, match, chapterType, normalMatchType,
                                                      panelViewItemCnt, matchStatus.MatchStatus);
        }

        // Makes UIGrid lay out the new match objects again.
        m_ParentGroupGrid.GetComponent<UIGrid>().repositionNow = true;
    }

    private void ShowSpecialInfo(Chapter ChapterData){
        SChapter specialChapter = ChapterData as SChapter;

        // Only the child named after the chapter_type enum value stays visible. Such a child must
        // exist for each type shown.
        Transform parentSpecialMatchInfo = m_ParentGroupSpecial.Find("SpecialMatchInfo");
        foreach(Transform child in parentSpecialMatchInfo)
        {
            child.gameObject.SetActive(false);
        }

        Transform ActiveDesc = parentSpecialMatchInfo.Find(specialChapter.chapter_type.ToString());
        ActiveDesc.gameObject.SetActive(true);
        ActiveDesc.Find("LabelDesc").GetComponent<UILabel>().text = SingletonBehaviour<DBManager>.Instance.GetText(specialChapter.chapter_explanation);
    }

    public void MoveGridByMCNewLeague()
    {
        TweenPosition tween = TweenPosition.Begin(DragPanel.ParentGrid.gameObject, c_fGridMoveTime, m_GridOriginPos);
        tween.onFinished = EndGridMove;
    }

    public void ShowNewChapterByMCNewLeague()
    {
        DragPanel.mList[0].gameObject.SetActive(true);
    }

    void EndGridMove(UITweener tween)
    {
        // Removes the finished TweenPosition component from the grid.
        UnityEngine.Object.Destroy(tween);

    }

    protected override void ExcuteContentNothing()
    {
        AppBackButtonManager.Instance.RemoveObject(this);
    }

    public void AppBackButtonClick()
    {
        MainBackBtnClick();
    }
}
