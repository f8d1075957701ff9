/*
 * Shows a club's member list or its history and introduction in a scrolling table, loading the
 * data from the server. Open registers the network receivers and ticks one of two radio buttons.
 * The radio's handler clears the table and sends a request. The receive handlers fill the content
 * lists and set m_LoadedList, and Update builds the rows once both m_Waiting and m_LoadedList are
 * set. For the player's own club, every tab change and every leader action (introduction, join
 * type, accepting or rejecting applicants) goes through ReloadAll, which fetches fresh club info
 * before the list is requested again. OnDisable deregisters the receivers and destroys the rows.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class ClubMemeberHisPanel : MonoBehaviour
{
	/// <summary>
	/// Ensures Init assigns the UI callbacks only once, however many times Open is called.
	/// </summary>
	private bool m_IsInit = false;
	public List<SimpleComeOutBehaviour> m_ComeOutObjList;
	public UICheckbox m_ClubMemberRadioBtn;
	public UICheckbox m_ClubHistoryRadioBtn;
	public UICheckbox m_MasterObject;
	public List<UICheckbox> m_JoinTypeMaster;
	public UITable m_DragTable;
	public GameObject m_MemberItemPrefab;
	public GameObject m_HistoryItemPrefab;
	public UILabel m_ClubIntroLabel;
	public UIInput m_ClubIntroWrite;
	public EmblemBehaviour m_MsgEmblem;
	public GameObject m_JoinTypeMsgBox;
	public GameObject m_JoinTypeWarning;
	public UICheckbox m_JoinFree;
	public UICheckbox m_JoinInvite;
	public GameObject m_MyClub;
	public ClubMemberInfoPopup m_MemberInfoPopup;
	public GameObject m_LinePrefab;
	public UILabel m_ClubHistoryRadioLabel;
	public UILabel m_ClubMemberRadioLabel;
	
	/// <summary>
	/// Pending applicants, filled only for a leader of a club with join_type 1; ReloadMemberList
	/// lists them above the members.
	/// </summary>
	private List<ClubMember> m_ClubJoinContents = new List<ClubMember>();
	private List<ClubMember> m_ClubMemberContents = new List<ClubMember>();
	private List<ClubHistory> m_ClubHistoryContents = new List<ClubHistory>();
	/// <summary>
	/// Reused as the trailing row of the history list; ReloadHistoryList sets its HasMore and
	/// Message on each rebuild.
	/// </summary>
	private ClubHistory m_more = new ClubHistory();
	private BasicClub m_ClubInfo;
	/// <summary>
	/// m_Waiting is set when a list request goes out and m_LoadedList when its reply has been fully
	/// parsed; Update rebuilds only when both are true, then clears m_Waiting.
	/// </summary>
	private bool m_Waiting = false;
	private bool m_LoadedList = false;
	/// <summary>
	/// Content count taken just before a request; history uses it to tell whether the reply added
	/// entries and to cap the list at this count plus 10.
	/// </summary>
	private int m_ContentCnt = 0;
	private CS_Club_Mst_JoinType_Update m_JoinTypeMsg;
	/// <summary>
	/// Row objects keyed by 1-based display index and reused across rebuilds; it must be cleared
	/// whenever the rows are destroyed, or it would hold destroyed objects.
	/// </summary>
	private Dictionary<int, GameObject> m_ContectItems = new Dictionary<int, GameObject>();
	/// <summary>
	/// True when the shown club is the player's own; this sends tab changes through ReloadAll
	/// instead of a direct request.
	/// </summary>
	private bool m_MyClubF = false;

	void OnEnable()
	{
		AppBackButtonManager.Instance.AddObject(this);
	}

	void OnDisable()
	{
		AppBackButtonManager.Instance.RemoveObject(this);

		// Cleared together with the destroyed rows so the next rebuild creates fresh rows instead
		// of reusing dead references.
		m_ContectItems.Clear();

		ClubMemberListItem[] child1 = m_DragTable.GetComponentsInChildren<ClubMemberListItem>(true);
		foreach (ClubMemberListItem obj in child1)
		{
			DestroyImmediate(obj.gameObject);
		}
		ClubHistoryListItem[] child2 = m_DragTable.GetComponentsInChildren<ClubHistoryListItem>(true);
		foreach (ClubHistoryListItem obj in child2)
		{
			DestroyImmediate(obj.gameObject);
		}
		//메세지 핸들러에서 제거
		SingletonBehaviour<NetworkManager>.Instance.DeregMsgReceiver(MSG_COMMAND.SC_CLUB_MEM_LIST, this);
		SingletonBehaviour<NetworkManager>.Instance.DeregMsgReceiver(MSG_COMMAND.SC_CLUB_HISTORY_LIST, this);
		SingletonBehaviour<NetworkManager>.Instance.DeregMsgReceiver(MSG_COMMAND.SC_CLUB_MST_JOIN_LIST, this);
		SingletonBehaviour<NetworkManager>.Instance.DeregMsgReceiver(MSG_COMMAND.SC_CLUB_MST_INTRODUCE_UPDATE, this);
		SingletonBehaviour<NetworkManager>.Instance.DeregMsgReceiver(MSG_COMMAND.SC_CLUB_MST_JOINTYPE_UPDATE, this);
		SingletonBehaviour<NetworkManager>.Instance.DeregMsgReceiver(MSG_COMMAND.SC_CLUB_MST_JOIN_REFUSAL, this);
		SingletonBehaviour<NetworkManager>.Instance.DeregMsgReceiver(MSG_COMMAND.SC_CLUB_MST_JOIN_ACCEPT, this);
	}

	private void Init()
	{
		if(!m_IsInit)
		{
			// Open(false) only starts the close animation; the panel is deactivated when the first
			// come-out object finishes closing.
			m_ComeOutObjList[0].OnEndCloseFunc = delegate(){
				this.gameObject.SetActive(false);
			};

			m_ClubMemberRadioBtn.onStateChange = delegate(bool state)
			{
				OnStateChangeMember(state);
			};

			m_ClubHistoryRadioBtn.onStateChange = delegate(bool state)
			{
				OnStateChangeHistory(state);
			};

			m_ClubIntroWrite.onSubmit = OnSubmitIntro;

			m_JoinFree.onStateChange = OnStateJoinFree;
			m_JoinInvite.onStateChange = OnStateJoinInvite;

			m_IsInit = true;
		}
	}

	/// <summary>
	/// Acts only when the tab becomes checked; for the own club, ReloadAll refreshes the club info
	/// first, and its reply clears the table and requests members.
	/// </summary>
	private void OnStateChangeMember(bool state)
	{
		if(state)
		{
			if(m_MyClubF)
			{
				ReloadAll();
			}
			else
			{
				ClearList();
				ReqMemberItem();
			}
		}
	}

	/// <summary>
	/// For another club, this tab shows the introduction text as a single line and sends no
	/// request, so Update has nothing to rebuild.
	/// </summary>
	private void OnStateChangeHistory(bool state)
	{
		if(state)
		{
			if(m_MyClubF)
			{
				ReloadAll();
			}
			else
			{
				ClearList();
				ShowIntroduce();
			}
		}
	}


	public void Open(bool flag,BasicClub? club = null, bool memberF = false)
	{
		Init();

		if(flag && club.HasValue)
		{
			m_JoinTypeMsgBox.SetActive(false);

			m_ClubInfo = club.Value;
			// Requires both that the player has a club and that its sid matches the club being
			// opened.
			m_MyClubF = Singleton<ClubManager>.Instance.IsMyClubExist && Singleton<ClubManager>.Instance.MyClub.Club.club_sid==m_ClubInfo.club_sid;

			// Reset so that a reply still pending from an earlier open cannot start a rebuild
			// before this open sends its own request.
			m_LoadedList = false;
			m_Waiting = false;
			
			this.gameObject.SetActive(true);
			foreach(SimpleComeOutBehaviour behaviour in m_ComeOutObjList)
			{
				behaviour.setOpen();
			}
			//메세지 핸들러에 추가
			SingletonBehaviour<NetworkManager>.Instance.RegMsgReceiver(MSG_COMMAND.SC_CLUB_MEM_LIST, this);
			SingletonBehaviour<NetworkManager>.Instance.RegMsgReceiver(MSG_COMMAND.SC_CLUB_HISTORY_LIST, this);
			SingletonBehaviour<NetworkManager>.Instance.RegMsgReceiver(MSG_COMMAND.SC_CLUB_MST_JOIN_LIST, this);
			SingletonBehaviour<NetworkManager>.Instance.RegMsgReceiver(MSG_COMMAND.SC_CLUB_MST_INTRODUCE_UPDATE, this);
			SingletonBehaviour<NetworkManager>.Instance.RegMsgReceiver(MSG_COMMAND.SC_CLUB_MST_JOINTYPE_UPDATE, this);
			SingletonBehaviour<NetworkManager>.Instance.RegMsgReceiver(MSG_COMMAND.SC_CLUB_MST_JOIN_REFUSAL, this);
			SingletonBehaviour<NetworkManager>.Instance.RegMsgReceiver(MSG_COMMAND.SC_CLUB_MST_JOIN_ACCEPT, this);

			// Resets the clip offset and the panel position so the scroll view starts at the top.
			UIPanel panel = m_DragTable.transform.parent.GetComponent<UIPanel>();
			Vector4 clip = panel.clipRange;
			clip.y = 0f;
			panel.clipRange=clip;
			panel.transform.localPosition = new Vector3(0f,0f,-1f);

			// Ticking a radio runs its state-change handler from Init, which clears the table and
			// loads that tab.
			if(m_MyClubF || memberF)
				m_ClubMemberRadioBtn.isChecked=true;
			else
				m_ClubHistoryRadioBtn.isChecked=true;

			// The own club gets SetTitle later, from the club info reply that ReloadAll requests.
			if(!m_MyClubF)
			{
				SetTitle();
			}
		}
		else
		{
			CloseAllSubPopup();

			// optionCanBeNone is allowed briefly so both radios can be unchecked, then restored;
			// with both left unchecked, the next Open's tick counts as a change.
			m_ClubMemberRadioBtn.optionCanBeNone = true;
			m_ClubHistoryRadioBtn.optionCanBeNone = true;
			m_ClubMemberRadioBtn.isChecked=false;
			m_ClubHistoryRadioBtn.isChecked=false;
			m_ClubMemberRadioBtn.optionCanBeNone = false;
			m_ClubHistoryRadioBtn.optionCanBeNone = false;

			foreach( SimpleComeOutBehaviour behaviour in m_ComeOutObjList)
			{
				behaviour.setClose();
			}
		}
	}

	void Update()
	{
		// Picks the builder from the current tab, so a reply that lands after a tab switch is
		// drawn under the newer tab.
		if(m_Waiting && m_LoadedList)
		{
			if(m_ClubMemberRadioBtn.isChecked)
				ReloadMemberList();
			else
				ReloadHistoryList();

			m_Waiting = false;
		}
	}

	void SetTitle()
	{
		m_MyClub.SetActive(m_MyClubF);

		if(m_MyClubF)
		{
			m_ClubHistoryRadioLabel.text = SingletonBehaviour<DBManager>.Instance.GetText("ui_club_history_title");
		}
		else
		{
			m_ClubHistoryRadioLabel.text = SingletonBehaviour<DBManager>.Instance.GetText("ui_club_info_intro_title");
		}

		bool isMasterF = Singleton<ClubManager>.Instance.IsClubLeader(m_ClubInfo);

		m_MasterObject.isChecked = isMasterF;

		// Only the entry at index join_type stays visible, so join_type must be a valid index into
		// m_JoinTypeMaster.
		for(int i=0;i<m_JoinTypeMaster.Count;i++)
		{
			m_JoinTypeMaster[i].gameObject.SetActive(i==m_ClubInfo.join_type);
		}

		m_JoinTypeMaster[(int)m_ClubInfo.join_type].isChecked = isMasterF;

		//포인트
		GetComponent<ClubInfoBehaviour>().SetData(m_ClubInfo);

		m_ClubMemberRadioLabel.text = string.Format("{0}({1}/{2})",
			SingletonBehaviour<DBManager>.Instance.GetText("ui_club_info_member_title"),
			m_ClubInfo.member_now_count,m_ClubInfo.member_max_count);

		// Seeds the edit field with the current introduction so that an unchanged submit is
		// detected and reverted in OnSubmitIntro.
		m_ClubIntroWrite.text = m_ClubIntroLabel.text;
	}

	void ReqMemberItem()
	{
		m_Waiting = true;
		m_LoadedList = false;
		// The member reply clears and refills the list, so this snapshot matters mainly for
		// history paging.
		m_ContentCnt = m_ClubMemberContents.Count;
		
		CS_Club_Mem_List clubmsg = new CS_Club_Mem_List();
		clubmsg.club_sid = m_ClubInfo.club_sid;
		SingletonBehaviour<NetworkManager>.Instance.ReqSendMsg(clubmsg);
	}

	void ReqHistoryItem()
	{
		m_Waiting = true;
		m_LoadedList = false;
		m_ContentCnt = m_ClubHistoryContents.Count;
		
		CS_Club_History_List clubmsg = new CS_Club_History_List();
		clubmsg.club_sid = m_ClubInfo.club_sid;
		// Paging: sort_sid 0 asks for the first page; otherwise the Sid of the last entry held is
		// sent, which is the oldest after SortByNew.
		if(m_ClubHistoryContents.Count == 0)
		{
			clubmsg.sort_sid = 0;
		}
		else
		{
			clubmsg.sort_sid = m_ClubHistoryContents[m_ClubHistoryContents.Count-1].Sid;
		}

		SingletonBehaviour<NetworkManager>.Instance.ReqSendMsg(clubmsg);
	}

	void ShowIntroduce()
	{
		string introduce = Util.GetStringTrimNull(m_ClubInfo.club_introduce);

		GameObject line = CreateNewIntroduceItem(0);
		line.GetComponent<ChatNoticeLine>().SetData(introduce,false);

		m_DragTable.Reposition();
	}

	GameObject CreateNewIntroduceItem(int index)
	{
		GameObject go = Instantiate(m_LinePrefab) as GameObject;
		go.transform.parent = m_DragTable.transform;
		go.transform.localPosition = Vector3.zero;
		go.transform.localScale = Vector3.one;
		
		// Single fixed line named "0000" by index.
		go.name = string.Format("{0:d4}",index);

		return go;
	}

	/// <summary>
	/// Destroys the rows of all three kinds (member, history, introduction line) and resets the
	/// scroll position before new content arrives.
	/// </summary>
	void ClearList()
	{
		m_ClubHistoryContents.Clear();
		m_ClubJoinContents.Clear();
		m_ClubMemberContents.Clear();
		m_ContectItems.Clear();

		UIDraggablePanel draggable = m_DragTable.transform.parent.GetComponent<UIDraggablePanel>();
		draggable.ResetPosition();
		
		ClubMemberListItem[] child1 = m_DragTable.GetComponentsInChildren<ClubMemberListItem>(true);
		foreach (ClubMemberListItem obj in child1)
		{
			DestroyImmediate(obj.gameObject);
		}
		ClubHistoryListItem[] child2 = m_DragTable.GetComponentsInChildren<ClubHistoryListItem>(true);
		foreach (ClubHistoryListItem obj in child2)
		{
			DestroyImmediate(obj.gameObject);
		}

		ChatNoticeLine[] child3 = m_DragTable.GetComponentsInChildren<ChatNoticeLine>(true);
		foreach (ChatNoticeLine obj in child3)
		{
			DestroyImmediate(obj.gameObject);
		}
	}

	/// <summary>
	/// Each of msg.count records is a fixed-size struct in RecvBuf; with a 40-byte size, record 2
	/// is read at attachedInfoStartOffset + 80.
	/// </summary>
	void OnRecv_SC_Club_Mem_List(SC_Club_Mem_List msg, int attachedInfoStartOffset)
	{
		int i;
		BasicClubMember member;
		int totalStructSize = CNetConverter.GetSize<BasicClubMember>();

		m_ClubMemberContents.Clear();

		for(i=0;i<msg.count;i++)
		{
			member = CNetConverter.ByteArrayToObject<BasicClubMember>(SingletonBehaviour<NetworkManager>.Instance.RecvBuf, attachedInfoStartOffset + i * totalStructSize);
			m_ClubMemberContents.Add(new ClubMember(m_ClubInfo,member));
		}

		bool isMasterF = Singleton<ClubManager>.Instance.IsClubLeader(m_ClubInfo);
		
		//멤버리스트를 받은 후 가입대기 리스트도 받아온다.
		if(isMasterF && m_ClubInfo.join_type == 1)
		{
			CS_Club_Mst_Join_List clubmsg = new CS_Club_Mst_Join_List();
			clubmsg.club_sid = m_ClubInfo.club_sid;
			SingletonBehaviour<NetworkManager>.Instance.ReqSendMsg(clubmsg);
		}
		else
		{
			m_LoadedList = true;
		}
	}

	void OnRecv_SC_Club_Mst_Join_List(SC_Club_Mst_Join_List msg, int attachedInfoStartOffset)
	{
		int i;
		ClubJoinList member;
		int totalStructSize = CNetConverter.GetSize<ClubJoinList>();

		m_ClubJoinContents.Clear();
		
		for(i=0;i<msg.count;i++)
		{
			member = CNetConverter.ByteArrayToObject<ClubJoinList>(SingletonBehaviour<NetworkManager>.Instance.RecvBuf, attachedInfoStartOffset + i * totalStructSize);
			m_ClubJoinContents.Add(new ClubMember(m_ClubInfo,member));
		}

		m_LoadedList = true;
	}

	void OnRecv_SC_Club_History_List(SC_Club_History_List msg, int attachedInfoStartOffset)
	{
		int i;
		Club_History hisotry;
		int totalStructSize = CNetConverter.GetSize<Club_History>();
		
		// Appends instead of clearing, so each page adds to the earlier ones;
		// ArrangeHistoryContentList removes duplicates afterwards.
		for(i=0;i<msg.count;i++)
		{
			hisotry = CNetConverter.ByteArrayToObject<Club_History>(SingletonBehaviour<NetworkManager>.Instance.RecvBuf, attachedInfoStartOffset + i * totalStructSize);
			m_ClubHistoryContents.Add(new ClubHistory(hisotry));
		}

		m_LoadedList = true;
	}

	GameObject CreateNewMemberItem(int index)
	{
		GameObject go = Instantiate(m_MemberItemPrefab) as GameObject;
		go.transform.parent = m_DragTable.transform;
		go.transform.localPosition = Vector3.zero;
		go.transform.localScale = Vector3.one;
		
		go.GetComponent<UIButtonMessage>().target = gameObject;
		// Names are the zero-padded display index, for example "07".
		go.name = string.Format("{0:d2}",index);
		
		return go;
	}

	GameObject CreateNewHistoryItem(int index)
	{
		GameObject go = Instantiate(m_HistoryItemPrefab) as GameObject;
		go.transform.parent = m_DragTable.transform;
		go.transform.localPosition = Vector3.zero;
		go.transform.localScale = Vector3.one;
		
		go.GetComponent<UIButtonMessage>().target = gameObject;
		go.name = string.Format("{0:d2}",index);
		
		return go;
	}

	void ReloadMemberList()
	{
		ArrangeMemberContentList();
		
		// index is incremented before the row lookup, so keys start at 1, while the Sun/Sat
		// shading uses the value before the increment: the first row is Sun, the second Sat.
		int index = 0;
		//가입 대기자를 상단에 표시
		for(int i = 0;i<m_ClubJoinContents.Count;i++)
		{
			// Applicants and members share one running index, so the shading keeps alternating
			// across the two groups.
			m_ClubJoinContents[i].ListType = (index++ % 2 == 0) ? eBBSListType.Sun : eBBSListType.Sat;
			
			if(!m_ContectItems.ContainsKey(index))
				m_ContectItems[index] = CreateNewMemberItem(index);
			
			GameObject item = m_ContectItems[index];
			item.GetComponent<ClubMemberListItem>().ClubMember = m_ClubJoinContents[i];
		}

		for(int i = 0;i<m_ClubMemberContents.Count;i++)
		{
			m_ClubMemberContents[i].ListType = (index++ % 2 == 0) ? eBBSListType.Sun : eBBSListType.Sat;
			
			if(!m_ContectItems.ContainsKey(index))
				m_ContectItems[index] = CreateNewMemberItem(index);
			
			GameObject item = m_ContectItems[index];
			item.GetComponent<ClubMemberListItem>().ClubMember = m_ClubMemberContents[i];
		}
		
		m_DragTable.Reposition();
	}

	void ReloadHistoryList()
	{
		ArrangeHistoryContentList();
		
		int index = 0;
		for(int i = 0;i<m_ClubHistoryContents.Count;i++)
		{
			m_ClubHistoryContents[i].ListType = (index++ % 2 == 0) ? eBBSListType.Sun : eBBSListType.Sat;

			if(!m_ContectItems.ContainsKey(index))
				m_ContectItems[index] = CreateNewHistoryItem(index);
			
			GameObject item = m_ContectItems[index];
			item.GetComponent<ClubHistoryListItem>().ClubHistory = m_ClubHistoryContents[i];
		}

		// The trailing row takes the next index after the last history entry.
		m_more.ListType = (index++ % 2 == 0) ? eBBSListType.Sun : eBBSListType.Sat;
		// When a request added nothing (10 entries held before, 10 after), the row reads as "none"
		// and HasMore is false, so clicking it does nothing.
		if(m_ClubHistoryContents.Count == m_ContentCnt)
		{
			m_more.HasMore = false;
			m_more.Message = SingletonBehaviour<DBManager>.Instance.GetText("ui_forum_list_none");
		}
		else
		{
			m_more.HasMore = true;
			m_more.Message = SingletonBehaviour<DBManager>.Instance.GetText("ui_forum_list_see");
		}
		
		if(!m_ContectItems.ContainsKey(index))
			m_ContectItems[index] = CreateNewHistoryItem(index);
		
		{
			GameObject item = m_ContectItems[index];
			item.GetComponent<ClubHistoryListItem>().ClubHistory = m_more;
		}
		
		m_DragTable.Reposition();
	}

	void ArrangeMemberContentList()
	{
		List<ClubMember> contents = new List<ClubMember>();
		// Removes duplicates by AccoutSid, keeping the first occurrence.
		Dictionary<int,ClubMember> dic = new Dictionary<int,ClubMember>();
		
		//중복 제거
		foreach(ClubMember info in m_ClubMemberContents)
		{
			if(!dic.ContainsKey(info.AccoutSid))
			{
				dic[info.AccoutSid] = info;
			}
		}
		
		foreach(ClubMember value in dic.Values)
		{
			contents.Add(value);
		}
		
		//정렬
		contents.Sort(SortByPoint);
		
		//랭킹 정하기
		for(int i=0;i<contents.Count;i++)
		{
			// Rankings start at 1; ranks 1 to 5 are cast directly to eClubMemberHigrade and the
			// rest become NONE, then the club master is overridden to HIGRADE0 whatever the
			// master's rank.
			contents[i].Ranking = i+1;
			if(contents[i].Ranking<6)
				contents[i].MemberHigrade = (eClubMemberHigrade) contents[i].Ranking;
			else
				contents[i].MemberHigrade = eClubMemberHigrade.NONE;
			
			//리더 커스터마이징
			if(contents[i].AccoutSid == m_ClubInfo.master_sid)
				contents[i].MemberHigrade = eClubMemberHigrade.HIGRADE0;
			
			contents[i].MemberGrade = Singleton<ClubManager>.Instance.GetMemberGrade(contents[i].PointTotal);
		}
		
		// Marks only the final entry, and only when the list is not empty.
		if(contents.Count>0)
			contents[contents.Count-1].IsLast = true;
		
		m_ClubMemberContents.Clear();
		m_ClubMemberContents.AddRange(contents);
	}
	
	void ArrangeHistoryContentList()
	{
		List<ClubHistory> contents = new List<ClubHistory>();
		Dictionary<long,ClubHistory> dic = new Dictionary<long,ClubHistory>();
		
		//중복 제거
		foreach(ClubHistory info in m_ClubHistoryContents)
		{
			if(!dic.ContainsKey(info.Sid))
			{
				dic[info.Sid] = info;
			}
		}
		
		foreach(ClubHistory value in dic.Values)
		{
			contents.Add(value);
		}
		
		//정렬
		contents.Sort(SortByNew);
		
		//갯수 맞추기
		int maxCnt = m_ContentCnt+10;
		if(contents.Count>maxCnt)
		{
			contents.RemoveRange(maxCnt, contents.Count-maxCnt);
		}
		
		m_ClubHistoryContents.Clear();
		m_ClubHistoryContents.AddRange(contents);
	}

	/// <summary>
	/// Comparator for members: a higher total comes first, and ties fall through to SortByTP.
	/// </summary>
	public static int SortByPoint(ClubMember a, ClubMember b)
	{
		if (a.PointTotal == b.PointTotal)
			return SortByTP(a, b);

		return (a.PointTotal > b.PointTotal) ? -1 : 1;
	}

	/// <summary>
	/// Tie-breaker: a higher daily points value comes first, then a higher level; 0 only when all
	/// three values match.
	/// </summary>
	public static int SortByTP(ClubMember a, ClubMember b)
	{
		if (a.PointDay == b.PointDay)
			return (a.Level == b.Level) ? 0 : ((a.Level > b.Level) ? -1 : 1);
		
		return (a.PointDay > b.PointDay) ? -1 : 1;
	}

	public static int SortByNew(ClubHistory a, ClubHistory b)
	{
		// Negating string.Compare puts the greater CreateDate string first.
		return string.Compare(a.CreateDate, b.CreateDate) * -1;
	}

	void OnClickHistory(GameObject obj)
	{
		ClubHistory history = obj.GetComponent<ClubHistoryListItem>().ClubHistory;
		
		//더보기면 리스트 갱신
		if(history.Sid == -1 && history.HasMore)
		{
			ReqHistoryItem();
		}
	}

	//클럽 소개작성
	//편집
	void OnClickIntroWriteBtn()
	{
		CloseAllSubPopup();

		m_ClubIntroWrite.selected = true;
	}

	void OnSubmitIntro(string chatMsg)
	{
		// Symbols are stripped first, so the checks below test the text that would actually be
		// sent.
		chatMsg = NGUITools.StripSymbols(chatMsg);

		//공백,작성안함
		if(string.IsNullOrEmpty(chatMsg.Trim()) || m_ClubIntroLabel.text.Equals(chatMsg.Trim()))
		{
			//input 을 초기화
			m_ClubIntroWrite.text = m_ClubIntroLabel.text;
		}
		//비속어
		else if(SingletonBehaviour<DBManager>.Instance.IsProhibited(chatMsg))
		{
			//비속어는 *로 치환
			m_ClubIntroWrite.text = SingletonBehaviour<DBManager>.Instance.RemoveProhibited(chatMsg);
			// The filtered text stays in the field for editing, but nothing is sent.
			MsgBoxManager.Instance.MsgBoxNotice.Open(null, "ui_club_info_intro_title","ui_forum_popup_impossible");
		}
		//내용없음
		else if(string.IsNullOrEmpty(chatMsg.Replace("*",string.Empty).Trim()))
		{
			m_ClubIntroWrite.text = m_ClubIntroLabel.text;
		}
		else
		{
			CS_Club_Mst_Introduce_Update clubmsg = new CS_Club_Mst_Introduce_Update();
			// The introduction is copied as bytes into the message's fixed buffer.
			CNetConverter.ByteCopy(chatMsg,clubmsg.introduce);
			clubmsg.club_sid = m_ClubInfo.club_sid;
			SingletonBehaviour<NetworkManager>.Instance.ReqSendMsg(clubmsg);
		}
	}

	void OnRecv_SC_Club_Mst_Introduce_Update(SC_Club_Mst_Introduce_Update msg)
	{
		// A nonzero result is ignored silently, and the screen keeps the old data.
		if(msg.result != 0)
		{
			return;
		}

		//마스터 정보 리로딩
		ReloadAll();
	}

	//클럽 가입경로 선택
	void OnClickJoinType()
	{
		CloseAllSubPopup();

		// A new message is made each time the popup opens; its join_type is set by the checkbox
		// handlers below.
		m_JoinTypeMsg = new CS_Club_Mst_JoinType_Update();
		m_JoinTypeMsg.club_sid = m_ClubInfo.club_sid;
		//팝업에 셋팅정보 보내기
		m_JoinTypeMsgBox.SetActive(true);
		
		// Ticking the checkbox runs OnStateJoinFree or OnStateJoinInvite, which copies the choice
		// into m_JoinTypeMsg.
		if(m_ClubInfo.join_type == 0)
		{
			m_JoinFree.isChecked = true;
		}
		else
		{
			m_JoinInvite.isChecked = true;
		}
		
		m_MsgEmblem.SetData(m_ClubInfo.emblem);
	}

	void OnStateJoinFree(bool state)
	{
		if(state)
		{
			m_JoinTypeMsg.join_type = 0;
			// The warning shows only when the chosen type is 0 and the club's current type is 1.
			m_JoinTypeWarning.SetActive(m_ClubInfo.join_type==1);
		}
	}

	void OnStateJoinInvite(bool state)
	{
		if(state)
		{
			m_JoinTypeMsg.join_type = 1;
			m_JoinTypeWarning.SetActive(false);
		}
	}

	void OnClickNoBtn()
	{
		m_JoinTypeMsgBox.SetActive(false);
	}

	void OnClickYesBtn()
	{
		m_JoinTypeMsgBox.SetActive(false);
		// Sends the message built in OnClickJoinType, so that popup must have been opened first.
		SingletonBehaviour<NetworkManager>.Instance.ReqSendMsg(m_JoinTypeMsg);
	}

	void OnRecv_SC_Club_Mst_JoinType_Update(SC_Club_Mst_JoinType_Update msg)
	{
		if(msg.result != 0)
		{
			return;
		}

		//마스터 정보 리로딩
		ReloadAll();
	}

	void CloseAllSubPopup()
	{
		m_MemberInfoPopup.Open(false);
	}

	void OnClickMember(GameObject obj)
	{
		CloseAllSubPopup();

		ClubMember member = obj.GetComponent<ClubMemberListItem>().ClubMember;

		m_MemberInfoPopup.Open(true,member);
	}

	//가입 거부
	public void OnClickRejectBtn(ClubMember obj)
	{
		// Nothing happens when ClubMainPanel has no instance; otherwise the request is sent only
		// after the player confirms in its dialog.
		if(ClubMainPanel.Instance!=null)
		{
			ClubMainPanel.Instance.m_ClubMsg.OpenClubMsg(()=>SendJoinReject(obj),
			                                             obj.Club,
			                                             "ui_club_join_reject_title",
			                                             string.Format(SingletonBehaviour<DBManager>.Instance.GetText("ui_club_join_reject_content"),obj.Nickname),
			                                             null,
			                                             true,
			                                             null);
		}
	}

	void SendJoinReject(ClubMember club)
	{
		CS_Club_Mst_Join_Refusal clubmsg = new CS_Club_Mst_Join_Refusal();
		clubmsg.club_sid = club.Club.club_sid;
		clubmsg.account_sid = club.AccoutSid;
		
		SingletonBehaviour<NetworkManager>.Instance.ReqSendMsg(clubmsg);
	}

	void OnRecv_SC_Club_Mst_Join_Refusal(SC_Club_Mst_Join_Refusal msg)
	{
		// Result 1 shows a database error; any other nonzero result picks a text key with the code
		// appended. The list is reloaded in every case.
		if(msg.result == 1)
		{
			if(MsgBoxManager.Instance!=null)
			{
				MsgBoxManager.Instance.MsgBoxNotice.Open(null, "ui_club_join_reject_title","ui_forum_error_db_error");
			}
		}
		else if (msg.result != 0)
		{
			if(MsgBoxManager.Instance!=null)
			{
				MsgBoxManager.Instance.MsgBoxNotice.Open(null, "ui_club_join_reject_title","ui_club_join_reject_error"+msg.result);
			}
		}

		//목록 리로딩
		ReloadAll();
	}

	//가입 허가
	public void OnClickConfirmBtn(ClubMember obj)
	{
		if(ClubMainPanel.Instance!=null)
		{
			// Same confirm-then-send flow as rejection, with a custom confirm button key.
			ClubMainPanel.Instance.m_ClubMsg.OpenClubMsg(()=>SendJoinConfirm(obj),
			                                             obj.Club,
			                                             "ui_club_join_confirm_title",
			                                             string.Format(SingletonBehaviour<DBManager>.Instance.GetText("ui_club_join_confirm_content"),obj.Nickname),
			                                             null,
			                                             true,
			                                             "ui_club_join_confirm_button");
		}
	}

	void SendJoinConfirm(ClubMember club)
	{
		CS_Club_Mst_Join_Accept clubmsg = new CS_Club_Mst_Join_Accept();
		clubmsg.club_sid = club.Club.club_sid;
		clubmsg.account_sid = club.AccoutSid;
		
		SingletonBehaviour<NetworkManager>.Instance.ReqSendMsg(clubmsg);
	}

	void OnRecv_SC_Club_Mst_Join_Accept(SC_Club_Mst_Join_Accept msg)
	{
		// Same result handling as OnRecv_SC_Club_Mst_Join_Refusal.
		if(msg.result == 1)
		{
			if(MsgBoxManager.Instance!=null)
			{
				MsgBoxManager.Instance.MsgBoxNotice.Open(null, "ui_club_join_confirm_title","ui_forum_error_db_error");
			}
		}
		else if (msg.result != 0)
		{
			if(MsgBoxManager.Instance!=null)
			{
				MsgBoxManager.Instance.MsgBoxNotice.Open(null, "ui_club_join_confirm_title","ui_club_join_confirm_error"+msg.result);
			}
		}
		
		//목록 리로딩
		ReloadAll();
	}

	/// <summary>
	/// The receiver is registered only for this one round trip; the reply handler deregisters it.
	/// The request sets no fields.
	/// </summary>
	public void ReloadAll()
	{
		//메세지 핸들러에 추가
		SingletonBehaviour<NetworkManager>.Instance.RegMsgReceiver(MSG_COMMAND.SC_CLUB_MEM_CLUBINFO, this);

		CS_Club_Mem_ClubInfo clubmsg = new CS_Club_Mem_ClubInfo();
		
		SingletonBehaviour<NetworkManager>.Instance.ReqSendMsg(clubmsg);
	}

	void OnRecv_SC_Club_Mem_ClubInfo(SC_Club_Mem_ClubInfo msg)
	{
		// Deregisters first, so the same club info message arriving later is not handled here.
		SingletonBehaviour<NetworkManager>.Instance.DeregMsgReceiver(MSG_COMMAND.SC_CLUB_MEM_CLUBINFO, this);

		//내정보를 열었을 때만 갱신
		if(m_MyClubF)
		{
			//넘어온 정보가 다른클럽에 대한 정보면 갱신하지 않음
			if(m_ClubInfo.club_sid == msg.club_info.club_sid)
			{
				// Replaces the club info, redraws the title, then reloads whichever tab is
				// checked.
				m_ClubInfo = msg.club_info;
				SetTitle();

				if(m_ClubMemberRadioBtn.isChecked)
				{
					ClearList();
					ReqMemberItem();
				}
				else
				{
					ClearList();
					ReqHistoryItem();
				}
			}
			else
			{
				if(MsgBoxManager.Instance!=null)
				{
					// The club shown no longer matches the reply, so a notice opens whose callback
					// closes the panel.
					MsgBoxManager.Instance.MsgBoxNotice.Open(AppBackButtonClick, "ui_club_update_popup_title","ui_club_update_popup_content", null, null, true);
				}
			}
		}
	}

	/// <summary>
	/// Closing goes through Open(false), which closes any sub-popup, unchecks both tabs and plays
	/// the close animation.
	/// </summary>
	public void AppBackButtonClick()
	{
		//팝업닫기 등 처리
		Open(false);
	}
}
