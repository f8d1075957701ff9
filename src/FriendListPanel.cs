/*
 * Shows a paged friend list with four tabs. It picks a source list from FriendListManager, filters
 * it by the panel state and the active tab, and shows one page at a time in a fixed set of
 * MenuFriendListItem slots. Open is the entry point, and the tab handlers call it again when a tab
 * is checked. The list path ends in OnResponseFriendList, which jumps to page 1 through the
 * CurPage setter; that setter clamps the page and redraws. The find tab sends a name search to the
 * server and passes the single result through the same path, and pages change by arrow buttons or
 * by a horizontal drag of more than 50 units.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

     public class FriendListPanel : MonoBehaviour
     {
         /// <summary>
         /// Who the panel is shown for. MANAGEMENT shows the tabs and the background, SELECTION
         /// lists candidates from the recommended list, and WRITE_MAIL hides the title bar and
         /// lists only existing friends.
         /// </summary>
         public enum FriendListState
         {
             NONE,
             MANAGEMENT,
             SELECTION,
             WRITE_MAIL,
         }
 
         /// <summary>
         /// Active tab inside MANAGEMENT. Passing NONE when opening MANAGEMENT makes Open fall back
         /// to the list tab.
         /// </summary>
         public enum FriendListSubState 
         { 
             NONE,
             LIST,
             REQ,
             FIND,
             INVITE,
         }
     #region Public Members
         public List<SimpleComeOutBehaviour> m_ComeOutObjList;
         public UIGrid m_Grid;
         public UIPanel m_ListPanel;
         private UIDraggablePanel m_ScrollPanel;
         public GameObject m_TitleBarObj;     
         public GameObject m_SelectionTitleObj;
         public GameObject m_PrevSceneBtn;
 
         public GameObject m_BattlePlayAgainExitBtn;
         public Action ActionBattlePlayAgainExit;
 
         public UICheckbox m_FriendListRadioBtn;
         public UICheckbox m_FriendReqRadioBtn;
         public UICheckbox m_FriendFindRadioBtn;
         public UICheckbox m_FriendInviteRadioBtn;
 
         public UICheckbox m_JAFriendListRadioBtn;
         public UICheckbox m_JAFriendReqRadioBtn;
         public UICheckbox m_JAFriendFindRadioBtn;
 
         public GameObject m_ReqCounterObj;
         public GameObject m_FriendCounterObj;
 
         public GameObject m_JAReqCounterObj;
         public GameObject m_JAFriendCounterObj;
 
         public GameObject m_BgObj;
         public GameObject m_FindBoxObj;
         public UIInput m_FindInput;
         public UILabel m_MyNameLabel;
         public GameObject m_InviteObj;
         public GameObject m_NoFriendObject;
         public UIButton m_PrevBtn;
         public UIButton m_NextBtn;
         /// <summary>
         /// Row slots reused for every page; their count is the page size used by MaxPage, StartIdx
         /// and RenderList.
         /// </summary>
         public MenuFriendListItem[] m_FriendListItems;
     #endregion
 
         private FriendListState m_State;
         private FriendListSubState m_SubState;
         /// <summary>
         /// Guards Init so handlers are wired only once per instance.
         /// </summary>
         private bool m_IsInit;
         /// <summary>
         /// Set after the first list is shown and cleared on close, so switching tabs does not
         /// replay the title bar's come-out animation.
         /// </summary>
         private bool m_IsOpened;
         private Vector3 m_ListPanelOriginPos;
         private Vector4 m_ListPanelOriginClipRange;
         /// <summary>
         /// Filtered entries for the current tab; pages index into this list, not into the
         /// manager's list.
         /// </summary>
         private List<FriendInfo> m_FriendInfoList = new List<FriendInfo>();
         private int m_CurPage = 1;
 
         /// <summary>
         /// The setter clamps the value to the range 1..MaxPage, updates both arrows and redraws.
         /// With an empty list MaxPage is 0, so the page stays 1 and both arrows are disabled.
         /// Every assignment redraws, even when the value does not change.
         /// </summary>
         public int CurPage
         {
             get { return m_CurPage; }
             private set
             {
                 int maxPage = MaxPage;
                 m_CurPage = Mathf.Min(maxPage, value);
                 m_CurPage = Mathf.Max(1, m_CurPage); 
                 m_PrevBtn.SetEnableWithOtherWidgets(CurPage > 1);
                 m_NextBtn.SetEnableWithOtherWidgets(CurPage < maxPage);
                 RenderList();
             }
         }
         public int MaxPage
         {
             get
             {
                 // Ceiling division: 11 entries with 5 slots gives 2 + 1 = 3 pages, 10 entries
                 // gives exactly 2, and 0 entries gives 0.
                 return (m_FriendInfoList.Count / FriendCntPerPage) + (m_FriendInfoList.Count % FriendCntPerPage > 0 ? 1 : 0);
             }
         }
         /// <summary>
         /// Index of the first entry on the page; page 3 with 5 slots starts at index 10.
         /// </summary>
         private int StartIdx { get { return (CurPage - 1) * FriendCntPerPage; } }
         public int FriendCntPerPage { get { return m_FriendListItems.Length; } }
 
         public FriendListState CurState
         {
             get { return m_State; }
             private set { m_State = value; }
         }
 
         public FriendListSubState CurSubState
         {
             get { return m_SubState; }
             private set { m_SubState = value; }
         }
 
         private void OnEnable()
         {
             AppBackButtonManager.Instance.AddObject(this);
         }
 
         private void OnDisable()
         {
             AppBackButtonManager.Instance.RemoveObject(this);
         }
 
         private void Awake()
         {
             // Swaps the list, request and find tabs and both counters for their JA counterparts
             // before Init wires the handlers. The invite tab keeps its own reference.
             m_FriendListRadioBtn = m_JAFriendListRadioBtn;
             m_FriendReqRadioBtn = m_JAFriendReqRadioBtn;
             m_FriendFindRadioBtn = m_JAFriendFindRadioBtn;
             m_ReqCounterObj = m_JAReqCounterObj;
             m_FriendCounterObj = m_JAFriendCounterObj;
         }
 
         /// <summary>
         /// Open calls this first, so tab handlers exist before any tab gets checked. The first
         /// come-out object's end-of-close callback is what unloads the FRIEND subscene after
         /// closing.
         /// </summary>
         private void Init()
         {
             if (m_IsInit) { return; }
 
             m_FindInput.validator = new UIInput.Validator(OnValidateName);
             m_FriendListRadioBtn.onStateChange = new UICheckbox.OnStateChange(OnStateChangeFriendList);
             m_FriendReqRadioBtn.onStateChange = new UICheckbox.OnStateChange(OnStateChangeFriendReq);
             m_FriendFindRadioBtn.onStateChange = new UICheckbox.OnStateChange(OnStateChangeFriendFind);
             m_FriendInviteRadioBtn.onStateChange = new UICheckbox.OnStateChange(OnStateChnageFriendInvite);
             m_ComeOutObjList[0].OnEndCloseFunc = () =>
             {
                 SubSceneManager.Instance.UnloadSubScene(eSUBSCENE.FRIEND, false);
             };
             m_IsInit = true;
             m_ScrollPanel = m_ListPanel.GetComponent<UIDraggablePanel>();
             m_ScrollPanel.onDragFinished = new UIDraggablePanel.OnDragFinished(OnDragFinished);
         }
 
         /// <summary>
         /// Rejects the typed character by returning '\0' once a size estimate reaches maxChars.
         /// The estimate counts half of the extra bytes on top of the character count. Example: 5
         /// characters taking 9 bytes give (9-5)/2+5 = 7, so with maxChars 7 the next character is
         /// refused.
         /// </summary>
         private char OnValidateName(string currentText, char c)
         {
             byte[] bytes = Util.GetBytes(currentText);
             if (bytes.Length >= m_FindInput.maxChars && ((bytes.Length - currentText.Length) / 2 + currentText.Length) >= m_FindInput.maxChars)
             {
                 return '\0';
             }
             return c;
         }
 
         /// <summary>
         /// Each tab handler acts only when its tab becomes checked and reopens in the current
         /// state with that tab.
         /// </summary>
         private void OnStateChangeFriendList(bool state)
         {
             if (state) { Open(true, CurState, FriendListSubState.LIST); }
         }
 
         private void OnStateChangeFriendReq(bool state)
         {
             if (state) { Open(true, CurState, FriendListSubState.REQ); }
         }
 
         private void OnStateChangeFriendFind(bool state)
         {
             if (state) { Open(true, CurState, FriendListSubState.FIND); }
         }
 
         private void OnStateChnageFriendInvite(bool state)
         {
             if (state) { Open(true, CurState, FriendListSubState.INVITE); }
         }
 
         /// <summary>
         /// flag true shows the panel and false closes it. The state is stored first so the tab
         /// handlers triggered below reopen in the same state.
         /// </summary>
         public void Open(bool flag, FriendListState state, FriendListSubState subState = FriendListSubState.NONE)
         {
             Init();
             CurState = state;
             m_NoFriendObject.SetActive(false);
 
             if (flag)
             {
                 gameObject.SetActive(true);
                 m_TitleBarObj.SetActive(CurState != FriendListState.WRITE_MAIL);
                 m_FriendListRadioBtn.gameObject.SetActive(CurState == FriendListState.MANAGEMENT);
                 m_FriendReqRadioBtn.gameObject.SetActive(CurState == FriendListState.MANAGEMENT);
                 m_FriendFindRadioBtn.gameObject.SetActive(CurState == FriendListState.MANAGEMENT);
                 m_FriendInviteRadioBtn.gameObject.SetActive(CurState == FriendListState.MANAGEMENT);
                 m_BgObj.SetActive(state == FriendListState.MANAGEMENT);
 
                 // If the list tab is already checked and started, it is used directly. Otherwise
                 // checking it is left to fire OnStateChangeFriendList, which calls Open again
                 // with LIST; this call returns so the work is not done twice.
                 if (state == FriendListState.MANAGEMENT && subState == FriendListSubState.NONE)
                 {
                     if (m_FriendListRadioBtn.isChecked && m_FriendListRadioBtn.isStarted)
                     {
                         subState = FriendListSubState.LIST;
                     }
                     else
                     {
                         m_FriendListRadioBtn.isChecked = true;
                         return;
                     }
                 }
 
                 CurSubState = subState;
                 // Drops the previous tab's rows and hides the arrows before any tab content
                 // appears.
                 ClearListContents();
 
                 // The find tab only prepares an empty search box and a line naming the player;
                 // nothing is listed until a search reply arrives.
                 if (subState == FriendListSubState.FIND)
                 {
                     m_InviteObj.SetActive(false);
                     m_FindBoxObj.SetActive(true);
                     m_FindInput.text = string.Empty;
                     m_MyNameLabel.text = string.Format(SingletonBehaviour<DBManager>.Instance.GetText("ui_friend_searchnotice2"), SingletonBehaviour<PlayerAssetManager>.Instance.NickName);
                     return;
                 }
 
                 if (subState == FriendListSubState.INVITE)
                 {
                     m_FindBoxObj.SetActive(false);
                     m_InviteObj.GetComponent<InvitePageBehaviour>().Open();
                     return;
                 }
 
                 // Every other tab and state loads its rows from FriendListManager.
                 OnResponseFriendList(null);
             }
             else
             {
                 // Closing plays the close animation on every come-out object.
                 foreach (SimpleComeOutBehaviour comeOut in m_ComeOutObjList)
                 {
                     comeOut.setClose();
                 }
                 m_IsOpened = false;
             }
 
             // Back-button registration applies only to MANAGEMENT. It is added on open unless
             // OnEnable already added it, and removed on close.
             if (state == FriendListState.MANAGEMENT && flag)
             {
                 if (!AppBackButtonManager.Instance.IsHaveObject(this))
                 {
                     AppBackButtonManager.Instance.AddObject(this);
                 }
             }
             else if (state == FriendListState.MANAGEMENT && !flag)
             {
                 AppBackButtonManager.Instance.RemoveObject(this);
             }
 
             // During battle the previous-scene button is replaced by the play-again exit button.
             m_PrevSceneBtn.SetActive(SingletonBehaviour<LoadSceneManager>.Instance.eLoadScene != eSCENE.BATTLE);
             m_BattlePlayAgainExitBtn.SetActive(SingletonBehaviour<LoadSceneManager>.Instance.eLoadScene == eSCENE.BATTLE);
         }
 
         private void ResetPage()
         {
             CurPage = 1;
         }
 
         private void OnResponseFriendList(List<FriendInfo> friendList = null)
         {
             m_FindBoxObj.SetActive(false);
             m_InviteObj.SetActive(false);
             m_SelectionTitleObj.SetActive(CurState == FriendListState.SELECTION);
 
             // Null means the manager's list: the recommended list for SELECTION and the friend
             // list for everything else.
             if (friendList == null)
             {
                 friendList = (CurState == FriendListState.SELECTION) ? Singleton<FriendListManager>.Instance.RecommendFriendList : Singleton<FriendListManager>.Instance.FriendList;
             }
 
             int cnt = 0;
             m_FriendInfoList.Clear();
             // Filter rules: SELECTION keeps ADVENTURER and ALREADY_FRIEND, WRITE_MAIL and the
             // list tab keep ALREADY_FRIEND, and the request tab keeps REQUEST. Other tabs keep
             // every entry, so a find result is shown as it is.
             foreach (FriendInfo info in friendList)
             {
                 if (CurState == FriendListState.SELECTION)
                 {
                     if (info.State != FriendInfo.FriendState.ADVENTURER && info.State != FriendInfo.FriendState.ALREADY_FRIEND) { continue; }
                 }
                 else if (CurState == FriendListState.WRITE_MAIL || CurSubState == FriendListSubState.LIST)
                 {
                     if (info.State != FriendInfo.FriendState.ALREADY_FRIEND) { continue; }
                 }
                 else if (CurSubState == FriendListSubState.REQ && info.State != FriendInfo.FriendState.REQUEST)
                 {
                     continue;
                 }
 
                 m_FriendInfoList.Add(info);
                 ++cnt;
             }
 
             // The arrows are shown first, and ResetPage then sets their enabled state and draws
             // page 1. They are hidden again below if nothing matched.
             m_PrevBtn.gameObject.SetActive(true);
             m_NextBtn.gameObject.SetActive(true);
             ResetPage();
 
             foreach (SimpleComeOutBehaviour comeOut in m_ComeOutObjList)
             {
                 // Once the panel is open, the title bar is skipped so only the content animates
                 // on a tab change.
                 if (!m_IsOpened || comeOut.gameObject != m_TitleBarObj)
                 {
                     comeOut.setOpen();
                 }
             }
 
             // Counters are refreshed only on the list and request tabs. The request badge is
             // hidden when there are no requests.
             if (CurSubState == FriendListSubState.LIST || CurSubState == FriendListSubState.REQ)
             {
                 int reqCnt = Singleton<FriendListManager>.Instance.FriendReqCnt;
                 m_ReqCounterObj.SetActive(reqCnt > 0);
                 if (m_ReqCounterObj.activeSelf)
                 {
                     m_ReqCounterObj.GetComponentInChildren<UILabel>().text = reqCnt.ToString();
                 }
             }
 
             if (CurSubState == FriendListSubState.LIST || CurSubState == FriendListSubState.REQ)
             {
                 int friendCnt = Singleton<FriendListManager>.Instance.GetFriendCnt();
                 // The friend count is wrapped in colour markup and shown against the player's
                 // MaxFriend.
                 m_FriendCounterObj.GetComponentInChildren<UILabel>().text = string.Format("[9CD800]{0}[-] / {1}", friendCnt, SingletonBehaviour<PlayerAssetManager>.Instance.AssetInfo.MaxFriend);
             }
 
             m_IsOpened = true;
             m_NoFriendObject.SetActive(false);
 
             // An empty result hides the arrows and shows the no-friend object. Its label is set
             // for other states, the list tab and the request tab; other tabs keep the label's
             // existing text.
             if (cnt == 0)
             {
                 m_PrevBtn.gameObject.SetActive(false);
                 m_NextBtn.gameObject.SetActive(false);
                 m_NoFriendObject.SetActive(true);
                 if (CurState != FriendListState.MANAGEMENT || CurSubState == FriendListSubState.LIST)
                 {
                     m_NoFriendObject.transform.Find("Label").GetComponent<UILabel>().text = SingletonBehaviour<DBManager>.Instance.GetText("ui_friend_none");
                 }
                 else if (CurSubState == FriendListSubState.REQ)
                 {
                     m_NoFriendObject.transform.Find("Label").GetComponent<UILabel>().text = SingletonBehaviour<DBManager>.Instance.GetText("ui_friend_apply_none");
                 }
             }
         }
 
         private void RenderList()
         {
             // When no CardInfoPopup instance exists, all asset bundles are destroyed before the
             // slots reload.
             if (CardInfoPopup.Instance == null)
             {
                 SingletonBehaviour<AssetBundleManager>.Instance.DestroyAllBundles();
             }
 
             int startIdx = StartIdx;
             int idx = 0;
             // Slot i shows entry StartIdx + i. With 7 entries and 5 slots, page 2 fills slots 0
             // and 1 with entries 5 and 6 and hides slots 2 to 4.
             for (int i = 0; i < FriendCntPerPage; ++i)
             {
                 idx = startIdx + i;
                 FriendInfo info = (m_FriendInfoList.Count > idx) ? m_FriendInfoList[idx] : null;
                 MenuFriendListItem item = m_FriendListItems[i];
                 item.gameObject.SetActive(info != null);
                 // Hidden slots still get init, with a null entry.
                 item.init(info, this);
             }
         }
 
         private void OnClickPrevBtn()
         {
             OnChangePage(-1);
         }
 
         private void OnClickNextBtn()
         {
             OnChangePage(1);
         }
 
         /// <summary>
         /// The page goes through the clamping setter, so pressing next on the last page changes
         /// nothing and plays no animation. When the page does change, the slide starts from the
         /// same distance, with its sign set by diff, so the next page enters from one side and the
         /// previous page from the other.
         /// </summary>
         private void OnChangePage(int diff)
         {
             int prevPage = CurPage;
             CurPage += diff;
             if (prevPage != CurPage)
             {
                 TweenPosition tweenPos = m_ScrollPanel.GetComponent<TweenPosition>();
                 TweenAlphaGroup tweenAlpha = m_ScrollPanel.GetComponent<TweenAlphaGroup>();
                 float fromX = Mathf.Abs(tweenPos.from.x);
                 tweenPos.from.x = fromX * diff;
                 tweenPos.Play(true);
                 tweenPos.Reset();
                 tweenAlpha.Play(true);
                 tweenAlpha.Reset();
                 m_ScrollPanel.ResetClipRangeOrigin();
             }
         }
 
         private void OnClickFindBtn()
         {
             string myName = Util.GetStringTrimNull(SingletonBehaviour<PlayerAssetManager>.Instance.AssetInfo.NickName, 0, 0);
             if (m_FindInput.text == myName)
             {
                 MsgBoxManager.Instance.MsgBoxNotice.Open(null, "ui_friend_search", "ui_friend_add_error", null, null, false);
                 return;
             }
 
             if (Util.IsStrNullOrEmptyOrSpace(m_FindInput.text))
             {
                 MsgBoxManager.Instance.MsgBoxNotice.Open(null, "ui_friend_searchnotice4", "ui_nickname_nickname_input", null, null, false);
                 m_FindInput.text = string.Empty;
                 return;
             }
 
             // The receiver is registered before sending so the reply reaches
             // OnRecv_SC_FriendFind.
             SingletonBehaviour<NetworkManager>.Instance.RegMsgReceiver(MSG_COMMAND.SC_FRIEND_FIND, this);
             CS_FriendFind req = new CS_FriendFind();
             byte[] nameBytes = Util.GetBytes(m_FindInput.text);
             // Copies the encoded name into the request's fixed nickname buffer.
             CNetConverter.ByteCopy(nameBytes, req.nickname, nameBytes.Length);
             SingletonBehaviour<NetworkManager>.Instance.ReqSendMsg(req, false);
         }
 
         private void OnRecv_SC_FriendFind(SC_FriendFind msg, int attachedInfoStartOffset)
         {
             // Deregisters at once, so each search handles exactly one reply.
             SingletonBehaviour<NetworkManager>.Instance.DeregMsgReceiver(MSG_COMMAND.SC_FRIEND_FIND, this);
             // A nonzero result shows the not-found notice and clears the input.
             if (msg.result != 0)
             {
                 MsgBoxManager.Instance.MsgBoxNotice.Open(null, "ui_friend_searchnotice4", "ui_friend_searchnotice5", null, null, false);
                 m_FindInput.text = string.Empty;
                 return;
             }
 
             ClearListContents();
             // The found player is read from the receive buffer at the given offset and passed on
             // as a one-item list.
             BasicFriendFindInfo findInfo = CNetConverter.ByteArrayToObject<BasicFriendFindInfo>(SingletonBehaviour<NetworkManager>.Instance.RecvBuf, attachedInfoStartOffset, null);
             List<FriendInfo> list = new List<FriendInfo>();
             list.Add(new FriendInfo(findInfo));
             OnResponseFriendList(list);
         }
 
         /// <summary>
         /// A drag of more than 50 units turns the page: leftward moves to the next page and
         /// rightward to the previous one, if it exists. Otherwise the panel snaps back, so a drag
         /// of -60 on page 1 of 3 opens page 2, while -40 snaps back.
         /// </summary>
         private void OnDragFinished()
         {
             Vector3 delta = m_ScrollPanel.transform.localPosition - m_ScrollPanel.OriginPos;
             if (Mathf.Abs(delta.x) > 50f)
             {
                 if (delta.x < 0f)
                 {
                     if (CurPage < MaxPage)
                     {
                         OnClickNextBtn();
                         return;
                     }
                 }
                 else if (CurPage > 1)
                 {
                     OnClickPrevBtn();
                     return;
                 }
             }
             m_ScrollPanel.ResetPositionOrigin();
         }
 
         /// <summary>
         /// With the list emptied, ResetPage redraws every slot as hidden.
         /// </summary>
         private void ClearListContents()
         {
             m_FriendInfoList.Clear();
             ResetPage();
             m_PrevBtn.gameObject.SetActive(false);
             m_NextBtn.gameObject.SetActive(false);
         }
 
         /// <summary>
         /// Back-button handler used while registered with AppBackButtonManager; it delegates to
         /// MenuMain's back navigation.
         /// </summary>
         public void AppBackButtonClick()
         {
             MenuMain.instance.onGotoBack();
         }
 
         /// <summary>
         /// Runs the battle exit callback only when one is assigned.
         /// </summary>
         private void PlayAgainExitBtnClick()
         {
             if (ActionBattlePlayAgainExit != null)
             {
                 ActionBattlePlayAgainExit();
             }
         }
     }
 
     public static class FriendListPanelExt
     {
         /// <summary>
         /// Opens a panel that already exists directly. Otherwise it stores a callback in
         /// SubScene_Friend.OpenFunc that applies the same arguments to a given panel, then loads
         /// the FRIEND subscene under the main scene root.
         /// </summary>
         public static void OpenSafe(this FriendListPanel panel, bool flag, FriendListPanel.FriendListState state, FriendListPanel.FriendListSubState subState = FriendListPanel.FriendListSubState.NONE)
         {
             if (panel != null)
             {
                 panel.Open(flag, state, subState);
             }
             else
             {
                 SubScene_Friend.OpenFunc = (FriendListPanel p) =>
                 {
                     p.Open(flag, state, subState);
                 };
                 SubSceneManager.Instance.LoadSubScene(eSUBSCENE.FRIEND, MenuMain.instance.MainSceneRootTrans, null, null);
             }
         }
     }
