/*
 * Drives the paged list of extended colosseum matches. Five difficulty checkboxes choose which
 * list from ColosseumExtManager.m_DifficultMatchDic is copied into m_InfoList. The CurPage setter
 * clamps the page, updates the prev/next buttons and calls RenderList to fill the fixed slot
 * items. Page changes come from the buttons or a horizontal drag, and each is saved in the manager
 * as LastVisitDifficultyPage, so a later show restores the last difficulty and page. Turning the
 * colosseum checkbox on requests fresh info from the server; the reply is stored in the manager
 * and then ShowColosseumInfo fills the clear counts and plays the opening animation.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class ColosseumExtListPanel : MonoBehaviour
{
 private const string c_ClearCount = "[FF900E]{0}[-]/{1}";
 public List<SimpleComeOutBehaviour> m_ComeOutObjList;
 public GameObject m_MainParent;
 public UIGrid m_Grid;
 public UIPanel m_ListPanel;
 UIDraggablePanel m_ScrollPanel;
 public GameObject m_BgObj;
 public UIButton m_PrevBtn;
 public UIButton m_NextBtn;
 public UICheckbox BtnColosseumCheck;
 public GameObject ColoExtMatchPrefab;
 public ColoExtMatchListItem[] m_ListItems;
 public ColoExtMatchListItem[] m_TempListItems;
 public UISprite SprColoGrayBar;
 public UISprite SprColoExtGrayBar;
 public UISlider m_ResetRemain;
 public UILabel m_ResetRemainLabel;
 public UILabel m_ClearCount;
 public UICheckbox[] BtnDifficultyCheck;
 public UILabel[] m_DifficultyClear;

 bool m_IsInit = false;
 bool m_IsOpened = false;
 List<C2Match> m_InfoList = new List<C2Match>();

 int m_CurPage = 1;
 /// <summary>
 /// Setting clamps the value to MaxPage first and to 1 last, so an empty list (MaxPage 0) still
 /// gives page 1, and with MaxPage 3 setting 5 gives 3. Every set, even to the same page, refreshes
 /// both buttons and re-renders the slots.
 /// </summary>
 public int CurPage
 {
  get
  {
   return m_CurPage;
  }
  private set
  {
   int maxPage = MaxPage;
   m_CurPage = Mathf.Min(maxPage, value);
   m_CurPage = Mathf.Max(1, m_CurPage);

   m_PrevBtn.SetEnableWithOtherWidgets(m_CurPage > 1, true);
   m_NextBtn.SetEnableWithOtherWidgets(m_CurPage < maxPage, true);

   RenderList();
  }
 }

 public int MaxPage
 {
  get
  {
   // Ceiling division: 12 matches at 5 per page give 12 / 5 = 2, plus 1 for the remainder, so 3
   // pages; an empty list gives 0.
   return (m_InfoList.Count) / CntPerPage + ((m_InfoList.Count) % CntPerPage > 0 ? 1 : 0);
  }
 }

 int StartIdx
 {
  get
  {
   return (CurPage - 1) * CntPerPage;
  }
 }

 /// <summary>
 /// The page size is the number of visible slot items, so it changes only if m_ListItems is
 /// replaced.
 /// </summary>
 public int CntPerPage
 {
  get
  {
   return m_ListItems.Length;
  }
 }

 // 첫 이벤트
 void Awake()
 {
  foreach (var difficultCheck in BtnDifficultyCheck)
  {
   difficultCheck.isChecked = false;
   difficultCheck.onStateChange = OnStateChangeDifficult;
   difficultCheck.optionCanBeNone = false;
  }

  BtnColosseumCheck.onStateChange = OnStateChangeColo;
  // The first come-out object hides the whole list when it finishes closing and checks for a clear
  // reward popup when it finishes opening.
  m_ComeOutObjList[0].OnEndCloseFunc = delegate() { m_MainParent.SetActive(false); };
  m_ComeOutObjList[0].OnEndOpenFunc = OpenClearRewardPopup;
  m_IsInit = true;
  // With no slots assigned in the scene, five visible and five temporary slots are made under the
  // grid, named 00 to 09 in creation order.
  if (m_ListItems.Length == 0)
  {
   m_ListItems = new ColoExtMatchListItem[5];
   for (int i = 0; i < m_ListItems.Length; ++i)
   {
    m_ListItems[i] = CreateNewItem(i).GetComponent<ColoExtMatchListItem>();
   }

   m_TempListItems = new ColoExtMatchListItem[5];
   for (int i = 0; i < m_TempListItems.Length; ++i)
   {
    m_TempListItems[i] = CreateNewItem(i + m_ListItems.Length).GetComponent<ColoExtMatchListItem>();
   }
   m_Grid.Reposition();
  }

  m_ScrollPanel = m_ListPanel.GetComponent<UIDraggablePanel>();
  m_ScrollPanel.onDragFinished = OnDragFinished;
 }

 void OnStateChangeColo(bool state)
 {
  if (state)
  {
   // The receiver is registered before the request is sent; OnRecv_SC_Hope_Info removes it when
   // the reply arrives.
   SingletonBehaviour<NetworkManager>.Instance.RegMsgReceiver(MSG_COMMAND.SC_HOPE_INFO, this);
   var Req = new CS_Hope_Info();
   SingletonBehaviour<NetworkManager>.Instance.ReqSendMsg(Req);
   Singleton<ColosseumManager>.Instance.LastVisitType = eCOLOSSEUMTYPE.EXT;

   SprColoGrayBar.enabled = true;
   SprColoExtGrayBar.enabled = false;

   SprColoGrayBar.GetComponent<TweenAlpha>().Initialize();
   SprColoGrayBar.GetComponent<TweenAlpha>().Play(true);
  }
 }

 void OnStateChangeDifficult(bool state)
 {
  if (state)
  {
   // 난이도들을 갖고 있는 버튼이 바뀔 때,
   for (int i = 1; i <= 5; ++i)
   {
    if (BtnDifficultyCheck[i - 1].isChecked)
    {
     m_InfoList.Clear();
     m_InfoList.AddRange(Singleton<ColosseumExtManager>.Instance.m_DifficultMatchDic[i]);
     // Fills each temporary slot from the start of the list, so the chosen difficulty must hold at
     // least as many matches as there are temporary slots.
     for (int j = 0; j < m_TempListItems.Length; ++j)
      m_TempListItems[j].SetData(m_InfoList[j], this.transform.parent.gameObject.GetComponent<GameListCOLOSSEUM>());

     // Moving to another difficulty drops the saved page, which ShowSlide then turns into page 1;
     // staying on the same difficulty keeps it.
     if (Singleton<ColosseumExtManager>.Instance.LastVisitDifficulty != i)
      Singleton<ColosseumExtManager>.Instance.LastVisitDifficultyPage = 0;

     Singleton<ColosseumExtManager>.Instance.LastVisitDifficulty = i;
     ShowSlide();
     break;
    }
   }
  }
 }

 void ShowSlide()
 {
  var tw = m_Grid.GetComponent<TweenPosition>();
  tw.onFinished = ResetSlidePosition;
  tw.Reset();
  tw.Play(true);

  if (Singleton<ColosseumExtManager>.Instance.LastVisitDifficultyPage == 0)
   Singleton<ColosseumExtManager>.Instance.LastVisitDifficultyPage = 1;

  // The saved page is applied 0.1 seconds later through Invoke, which finds the method by this
  // string, so the string must match the method's name.
  Invoke("ResetSavedPage", 0.1f);
 }

 void ResetSlidePosition(UITweener tw)
 {
  tw.ResetAndStop();
 }

 void ResetPage()
 {
  CurPage = 1;
 }

 void ResetSavedPage()
 {
  CurPage = Singleton<ColosseumExtManager>.Instance.LastVisitDifficultyPage;
 }

 void RenderList()
 {
  int startIdx = StartIdx;

  int targetIdx = 0;
  // Slot i shows entry StartIdx + i, or is hidden and given null once the list runs out; for
  // example, 7 matches on page 2 fill slots 0 and 1 with entries 5 and 6 and hide slots 2 to 4.
  for (int i = 0; i < CntPerPage; ++i)
  {
   targetIdx = startIdx + i;
   C2Match info = m_InfoList.Count > targetIdx ?
    m_InfoList[targetIdx] : null;
   ColoExtMatchListItem item = m_ListItems[i];
   item.gameObject.SetActive(info != null);
   item.SetData(info, this.transform.parent.gameObject.GetComponent<GameListCOLOSSEUM>());
  }
 }

 void OnClickPrevBtn()
 {
  OnChangePage(-1);
 }

 void OnClickNextBtn()
 {
  OnChangePage(+1);
 }

 void OnChangePage(int diff)
 {
  int oldPage = CurPage;
  // The setter clamps, so a step past either end leaves the page unchanged and nothing below runs.
  CurPage += diff;
  if (oldPage != CurPage)
  {
   Singleton<ColosseumExtManager>.Instance.LastVisitDifficultyPage = CurPage;

   TweenPosition twPos = m_ScrollPanel.GetComponent<TweenPosition>();
   TweenAlphaGroup twAlpha = m_ScrollPanel.GetComponent<TweenAlphaGroup>();
   // The tween's start X keeps its size but takes the sign of diff, so the list slides in from the
   // positive side for next and from the negative side for previous.
   float fromX = Mathf.Abs(twPos.from.x);
   twPos.from.x = fromX * diff;
   twPos.Play(true);
   twPos.Reset();
   twAlpha.Play(true);
   twAlpha.Reset();

   m_ScrollPanel.ResetClipRangeOrigin();
  }
 }

 void OnDragFinished()
 {
  var diff = m_ScrollPanel.transform.localPosition - (Vector3)m_ScrollPanel.OriginPos;
  // A drag of more than 12 units turns the page: left (negative X) goes to the next page, right to
  // the previous one. A shorter drag, or one past the first or last page, snaps the list back to
  // its origin.
  if (Mathf.Abs(diff.x) > 12f)
  {
   if (diff.x < 0f)
   {
    if (CurPage < MaxPage)
    {
     OnClickNextBtn();
     return;
    }
   }
   else
   {
    if (CurPage > 1)
    {
     OnClickPrevBtn();
     return;
    }
   }
  }

  m_ScrollPanel.ResetPositionOrigin();
 }

 void ClearListContents()
 {
  // With the list emptied, ResetPage sets page 1 and the setter disables both buttons before they
  // are hidden.
  m_InfoList.Clear();
  ResetPage();

  m_PrevBtn.gameObject.SetActive(false);
  m_NextBtn.gameObject.SetActive(false);
 }

 public void UnShow()
 {
  foreach (SimpleComeOutBehaviour a in m_ComeOutObjList)
  {
   a.setClose();
  }
  // Clearing m_IsOpened lets the next ShowColosseumInfo play the opening animation again.
  m_IsOpened = false;
 }

 void OpenClearRewardPopup()
 {
  // The popup appears only when a reward count is pending and ClearCount has reached it.
  if (Singleton<ColosseumExtManager>.Instance.ClearRewardCount > 0)
  {
   // 클리어보상 팝업
   if (Singleton<ColosseumExtManager>.Instance.ClearCount >= Singleton<ColosseumExtManager>.Instance.ClearRewardCount)
   {
    int i = 0;
    C2MatchItem MatchInfo;
    string strDesc = null;
    // Scans match items from index 0 upward until one's Match_Last_Clear equals the pending reward
    // count. SeasonType 0 reads Match_Item_Term and any other value reads Match_Item_Term2; a
    // positive term picks the text that also shows the term.
    while (true)
    {
     MatchInfo = SingletonBehaviour<DBManager>.Instance.GetC2MatchItem(i++);
     if (MatchInfo.Match_Last_Clear == Singleton<ColosseumExtManager>.Instance.ClearRewardCount)
     {
      int RemainTerm = (Singleton<ColosseumExtManager>.Instance.SeasonType == 0 ? MatchInfo.Match_Item_Term : MatchInfo.Match_Item_Term2);
      if (RemainTerm > 0)
       strDesc = string.Format(SingletonBehaviour<DBManager>.Instance.GetText("ui_trial_colosseum_clear_reward_content2"), Singleton<ColosseumExtManager>.Instance.ClearRewardCount, RemainTerm);
      else
       strDesc = string.Format(SingletonBehaviour<DBManager>.Instance.GetText("ui_trial_colosseum_clear_reward_content"), Singleton<ColosseumExtManager>.Instance.ClearRewardCount);
      break;
     }
    }
    MsgBoxManager.Instance.MsgBoxNotice.OpenByFullStrDesc(null, "ui_trial_colosseum_clear_reward_title", strDesc);
    // Zeroing the pending count keeps the popup from showing again on the next open.
    Singleton<ColosseumExtManager>.Instance.ClearRewardCount = 0;
   }
  }
 }

 GameObject CreateNewItem(int index)
 {
  GameObject obj = Instantiate(ColoExtMatchPrefab) as GameObject;
  obj.transform.parent = m_Grid.transform;
  obj.transform.localPosition = Vector3.zero;
  obj.transform.localScale = Vector3.one;
  // Names are two-digit indices, so 3 becomes 03 and 12 stays 12.
  obj.name = string.Format("{0:d2}", index);
  return obj;
 }

 public void ShowColosseumInfo()
 {
  SetRemainDate();
  m_ClearCount.text = Singleton<ColosseumExtManager>.Instance.ClearCount.ToString();

  bool isShowByLastHappen = false;

  int showIdx = 0;
  for (int i = 1; i <= 5; ++i)
  {
   List<C2Match> infoList = Singleton<ColosseumExtManager>.Instance.m_DifficultMatchDic[i];
   int completeCount = 0;
   foreach (C2Match info in infoList)
   {
    if (info.IsComplete)
     completeCount++;
   }

   // If several boxes are checked, showIdx ends on the highest of them.
   isShowByLastHappen |= BtnDifficultyCheck[i - 1].isChecked;
   if (BtnDifficultyCheck[i - 1].isChecked)
    showIdx = i;

   // Writes completed/total for each difficulty, with the completed count colored by c_ClearCount;
   // 2 of 6 shows an orange 2 followed by /6.
   m_DifficultyClear[i - 1].text = string.Format(c_ClearCount, completeCount, infoList.Count);
  }

  // With no box checked, the last visited difficulty is checked (the first one if none is saved),
  // and its list is left to the checkbox's state-change handler. Otherwise the checked
  // difficulty's list is reloaded and drawn at the current page.
  if (!isShowByLastHappen)
  {
   if (Singleton<ColosseumExtManager>.Instance.LastVisitDifficulty == 0)
    BtnDifficultyCheck[0].isChecked = true;
   else
    BtnDifficultyCheck[Singleton<ColosseumExtManager>.Instance.LastVisitDifficulty - 1].isChecked = true;
  }
  else
  {
   // 정보 리스트가 있다면
   m_InfoList.Clear();
   m_InfoList.AddRange(Singleton<ColosseumExtManager>.Instance.m_DifficultMatchDic[showIdx]);
   RenderList();
  }

  m_MainParent.SetActive(true);
  m_PrevBtn.gameObject.SetActive(true);
  m_NextBtn.gameObject.SetActive(true);
  // Each come-out object opens only on the first show since the last UnShow.
  foreach (SimpleComeOutBehaviour a in m_ComeOutObjList)
  {
   if (!m_IsOpened)
    a.setOpen();
  }
  m_IsOpened = true;
  gameObject.SetActive(true);
 }

 public void SetRemainDate()
 {
  UIUtil.SetRemainTime(m_ResetRemain, Singleton<ColosseumExtManager>.Instance.EndSeason, (uint)Singleton<ColosseumExtManager>.Instance.TotalSeconds);
  // Remaining minutes are EndSeason minus the local clock, truncated to an int.
  m_ResetRemainLabel.text = UIUtil.ConvertToRemainTime("ui_arena_season_end_time", (int)(Singleton<ColosseumExtManager>.Instance.EndSeason - DateTime.Now).TotalMinutes);
 }

 public void OnRecv_SC_Hope_Info(SC_Hope_Info msg)
 {
  // The receiver is removed at once, so only the first reply is handled; the manager is updated
  // before anything is redrawn from it.
  SingletonBehaviour<NetworkManager>.Instance.DeregMsgReceiver(MSG_COMMAND.SC_HOPE_INFO, this);
  Singleton<ColosseumExtManager>.Instance.SetColosseumInfo(msg);

  //update contents by colosseum list
  this.gameObject.GetComponent<GameListColosseumInfo>().UnShow();
  this.gameObject.GetComponent<GameListColosseumInfo>().SetRemainDate();
  ShowColosseumInfo();
 }
}
