/*
 * Shows a club's message board: a paged list of posts fetched from the server, a write box, and
 * post deletion. Open registers for list, add and delete replies, then requests the first page;
 * OnDisable deregisters and destroys every row. Each page request sends the oldest loaded post ID
 * as a cursor, and list replies are appended to m_Contents. Update redraws once both the waiting
 * and loaded flags are set. ReloadList deduplicates, sorts newest first and trims the posts, then
 * reuses row objects by position and ends with a more/no-more row.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Linq;

/// <summary>
/// Every alias here equals 0 or 1, so only two distinct row types exist.
/// </summary>
public enum eBBSListType
{
	NORMAL,	// 일반
	ARER,	// 홀수
	ODD = NORMAL,
	EVEN = ARER,
	Sun = NORMAL,
	Sat = ARER,
	// tinted rows are value 0, as ClubBoardListItem reads it
	BEST = NORMAL,
	ME = NORMAL,
	NOTICE = NORMAL
}

/// <summary>
/// MORE and NOMORE mark the trailing message row rather than a post, and the ClubBoardData
/// constructor skips server data for them.
/// </summary>
public enum eBBSDataType
{
	NORM,
	MORE,
	NOMORE,
	BEST
}

/// <summary>
/// A board entry built from a server record, plus the club it belongs to, which deletion reads for
/// its club ID.
/// </summary>
public class ClubBoardData : BBSData
{
	public ClubBoardData(){}
	
	public ClubBoardData(Club_BBS_List info,eBBSDataType type)
	{
		this.DataType = type;
		
		if (type != eBBSDataType.MORE && type != eBBSDataType.NOMORE)
		{
			this.FromServerData(info);
		}
	}
	
	public BasicClub Club { get; set; }
	
	/// <summary>
	/// Copies the server record's fields, passing the text fields through Util.GetStringTrimNull.
	/// </summary>
	public void FromServerData(Club_BBS_List info)
	{
		this.BBS_sid = info.club_bbs_sid;
		this.Nickname = Util.GetStringTrimNull(info.nickname);
        this.AccountSID = info.account_sid;
		this.Rank = info.home_lv;
		this.AceCardID = info.ace_player_id;
		this.BasicSkin = info.basic_skin_equip;
		this.SpecialSkin = info.special_skin_equip;
		this.Message = Util.GetStringTrimNull(info.bbs_msg);
		this.RegistDate = Util.GetStringTrimNull(info.create_date);
	}
}

public class ClubBoardPanel : MonoBehaviour {
	public List<SimpleComeOutBehaviour> m_ComeOutObjList;
	
	public EmblemBehaviour m_Emblem;
	public UITable m_DragTable;
	public GameObject m_ListItemPrefab;
	
	public UIInput m_Write;
	public UILabel m_WriteInput;
	
	/// <summary>
	/// Guards the one-time hookup of the close callback in Init.
	/// </summary>
	bool m_IsInit = false;
	
	BasicClub m_ClubInfo;
	
	/// <summary>
	/// m_Waiting is set when a request goes out and m_LoadedList when a list reply has been parsed.
	/// Update redraws only when both are set.
	/// </summary>
	bool m_Waiting = false;
	bool m_LoadedList = false;
	
	/// <summary>
	/// Post count before the latest request. If the count is unchanged after the reply, the
	/// trailing row reports that there are no more posts.
	/// </summary>
	int m_ContentCnt = 0;
	
	List<ClubBoardData> m_Contents = new List<ClubBoardData>();
	
	// MORE?
	ClubBoardData m_more = new ClubBoardData(new Club_BBS_List(), eBBSDataType.MORE);
	
	/// <summary>
	/// Row objects keyed by 1-based position, created on demand and reused across redraws until the
	/// list is cleared.
	/// </summary>
	Dictionary<int, GameObject> m_ContectItems = new Dictionary<int, GameObject>();
	
	void OnEnable()
	{
		AppBackButtonManager.Instance.AddObject(this);
	}
	
	void OnDisable()
	{
		AppBackButtonManager.Instance.RemoveObject(this);
		
		m_ContectItems.Clear();
		var items = m_DragTable.GetComponentsInChildren<ClubBoardListItem>(true) as ClubBoardListItem[];
		foreach (var item in items)
		{
			DestroyImmediate(item.gameObject);
		}
		
		SingletonBehaviour<NetworkManager>.Instance.DeregMsgReceiver(MSG_COMMAND.SC_CLUB_BBS_LIST, this);
		SingletonBehaviour<NetworkManager>.Instance.DeregMsgReceiver(MSG_COMMAND.SC_CLUB_BBS_DEL, this);
		SingletonBehaviour<NetworkManager>.Instance.DeregMsgReceiver(MSG_COMMAND.SC_CLUB_BBS_ADD, this);
	}
	
	void Init()
	{
		if(!m_IsInit)
		{
			// Only the first come-out object's end-of-close deactivates the panel.
			m_ComeOutObjList[0].OnEndCloseFunc = () => {
				this.gameObject.SetActive(false);
			};
			
			m_IsInit = true;
		}
	}
	
	public void Open(bool flag, BasicClub? club = null)
	{
		Init();

        // Opening needs a club; Open(true) without one falls through to the close path.
        if (flag && club.HasValue)
		{
			m_ClubInfo = club.Value;
			
			m_LoadedList = false;
			m_Waiting = false;
			
			this.gameObject.SetActive(true);
			
			m_Write.text = string.Empty;
			m_Write.defaultText = SingletonBehaviour<DBManager>.Instance.GetText("ui_club_noticeboard_input");
			
			SetTitle();
			
			foreach(var comeout in m_ComeOutObjList)
			{
				comeout.setOpen();
			}
			
			// receiver
			SingletonBehaviour<NetworkManager>.Instance.RegMsgReceiver(MSG_COMMAND.SC_CLUB_BBS_LIST, this);
			SingletonBehaviour<NetworkManager>.Instance.RegMsgReceiver(MSG_COMMAND.SC_CLUB_BBS_DEL, this);
			SingletonBehaviour<NetworkManager>.Instance.RegMsgReceiver(MSG_COMMAND.SC_CLUB_BBS_ADD, this);
			
			var panel = m_DragTable.transform.parent.GetComponent<UIPanel>();
			var clipRange = panel.clipRange;
			
			// Clipping and panel position are reset so the list starts scrolled to the top.
			clipRange.y = 0;
			panel.clipRange = clipRange;
			panel.transform.localPosition = new Vector3(0,0,-1.0f);
			
			// Clearing first makes ReqBoardItem record a count of 0, so the first request uses
			// cursor 0.
			ClearList();
			ReqBoardItem();
		}
		else
		{
			foreach(var comeout in m_ComeOutObjList)
			{
				comeout.setClose();
			}
		}
	}
	
	void Update()
	{
		if (m_Waiting && m_LoadedList)
		{
			this.ReloadList();
			m_Waiting = false;
		}
	}
	
	void SetTitle()
	{
		m_Emblem.SetData(m_ClubInfo);
	}
	
	void ReqBoardItem()
	{
		m_Waiting = true;
		m_LoadedList = false;
		
		m_ContentCnt = m_Contents.Count;
		
		ReqList();
	}
	
	void ReqList()
	{
		// req data
		var req = new CS_Club_BBS_List();
		
		req.club_sid = m_ClubInfo.club_sid;
		// The cursor is the ID of the last post in the current order, which after sorting is the
		// oldest; 0 asks for the first page.
		req.sort_sid = m_Contents.Count == 0 ? 0 : m_Contents[m_Contents.Count-1].BBS_sid;
		
		SingletonBehaviour<NetworkManager>.Instance.ReqSendMsg(req, false);
	}
	
	void ClearList()
	{
		m_Contents.Clear();
		m_ContectItems.Clear();

        m_DragTable.transform.parent.GetComponent<UIDraggablePanel>().ResetPosition();

        var items = m_DragTable.GetComponentsInChildren<ClubBoardListItem>(true) as ClubBoardListItem[];
		foreach (var item in items)
		{
			DestroyImmediate(item.gameObject);
		}
	}
	
	void OnRecv_SC_Club_BBS_List(SC_Club_BBS_List msg, int attachedInfoStartOffset)
	{
		int structSize = CNetConverter.GetSize<Club_BBS_List>();
		
		// Records sit back to back after attachedInfoStartOffset, so record i starts at the offset
		// plus i times the struct size.
		for(int i = 0; i < msg.count; i++)
		{
			Club_BBS_List r = CNetConverter.ByteArrayToObject<Club_BBS_List>(NetworkManager.Instance.RecvBuf, attachedInfoStartOffset + i * structSize);
			
			ClubBoardData item = new ClubBoardData(r, eBBSDataType.NORM);
			item.Club = m_ClubInfo;
			m_Contents.Add(item);
		}
		
		// done
		m_LoadedList = true;
	}

    GameObject CreateNewItem(int index)
    {
        GameObject go = (GameObject)GameObject.Instantiate(m_ListItemPrefab);
        go.transform.parent = m_DragTable.transform;
        go.transform.localPosition = Vector3.zero;
        go.transform.localScale = Vector3.one;
        go.GetComponent<UIButtonMessage>().target = this.gameObject;
        go.name = string.Format("{0:d2}", index);

        return go;
    }

    void ReloadList()
    {
        ArrangeContentList();

        int idx = 0;

        for (int i = 0; i < m_Contents.Count; i++)
        {
            // Types alternate 0, 1, 0… and idx is incremented before it is used as a key, so post
            // rows occupy keys 1..N and the trailing row uses N+1.
            m_Contents[i].ListType = (eBBSListType)(idx++ % 2 == 0 ? 0 : 1);

            if (!m_ContectItems.ContainsKey(idx))
            {
                m_ContectItems[idx] = CreateNewItem(idx);
            }

            GameObject item = m_ContectItems[idx];
            item.GetComponent<ClubBoardListItem>().BBSData = m_Contents[i];
        }

        // more
        m_more.ListType = (eBBSListType)(idx++ % 2 == 0 ? 0 : 1);

        // If the reply added no new unique posts, the trailing row says nothing more exists;
        // otherwise it offers to load more.
        if (m_Contents.Count == m_ContentCnt)
        {
            m_more.DataType = eBBSDataType.NOMORE;
            m_more.Message = SingletonBehaviour<DBManager>.Instance.GetText("ui_forum_list_none");
        }
        else
        {
            m_more.DataType = eBBSDataType.MORE;
            m_more.Message = SingletonBehaviour<DBManager>.Instance.GetText("ui_forum_list_see");
        }

        if (!m_ContectItems.ContainsKey(idx))
        {
            m_ContectItems[idx] = CreateNewItem(idx);
        }

        GameObject obj = m_ContectItems[idx];
        obj.GetComponent<ClubBoardListItem>().BBSData = m_more;

        m_DragTable.Reposition();
    }
	
	void ArrangeContentList()
	{
		// reorder from new so far.
		
		List<ClubBoardData> newOrder = new List<ClubBoardData>();
		
		// Keeps the first entry per post ID, dropping duplicates that overlapping pages may
		// return. Dictionary order does not matter because the sort below sets the final order.
		Dictionary<long, ClubBoardData> filter = new Dictionary<long, ClubBoardData>();
		
		foreach(var c in m_Contents)
		{
			if (!filter.ContainsKey(c.BBS_sid))
			{
				filter[c.BBS_sid] = c;
			}
		}
		
		foreach(var c in filter.Values)
		{
			newOrder.Add(c);
		}
		
		newOrder.Sort(ClubBoardPanel.SortByNew);
		
		// remove from bottom if too long (reload by scrolling down to bottom)
		int MATCH_CNT = m_ContentCnt + 10;
		if (newOrder.Count > MATCH_CNT)
		{
			newOrder.RemoveRange(MATCH_CNT, newOrder.Count - MATCH_CNT);
		}
		
		// update data
		m_Contents.Clear();
		m_Contents.AddRange(newOrder);
	}

    public static int SortByNew(ClubBoardData a, ClubBoardData b)
    {
        // RegistDate is compared as text, which orders correctly for its fixed yyyy-MM-dd HH:mm:ss
        // form, and the result is negated to put the newest first.
        return string.Compare(a.RegistDate, b.RegistDate) * -1;
    }
	
	void OnClickBody(GameObject obj)
	{
		// Only the MORE row requests another page. It uses the same steps as ReqBoardItem without
		// clearing, so the next page is appended.
		if(obj.GetComponent<ClubBoardListItem>().BBSData.DataType == eBBSDataType.MORE)
		{
			m_Waiting = true;
			m_LoadedList = false;
			
			m_ContentCnt = m_Contents.Count;
			
			ReqList();
		}
	}
	
	public void OnClickDelBtn(ClubBoardData bbs)
	{
		// The delete request is sent only after the yes/no box is confirmed.
		MsgBoxManager.Instance.MsgBoxYN.Open( () => {
			SendBBSDel(bbs);
		}
		, "ui_club_noticeboard_title", "ui_forum_popup_delete");
	}
	
	void SendBBSDel(ClubBoardData bbs)
	{
		var req = new CS_Club_BBS_Del();
		
		req.bbs_sid = bbs.BBS_sid;
		req.club_sid = bbs.Club.club_sid;
		
		SingletonBehaviour<NetworkManager>.Instance.ReqSendMsg(req, false);
	}
	
	void OnRecv_SC_Club_BBS_Del(SC_Club_BBS_Del msg)
	{
		// Success clears and reloads at once. Every other result, including unlisted codes, falls
		// through to the same reload after any notice.
		if(msg.result == 0)	// 성공
		{
			// 새로고침
			this.ClearList();
			this.ReqBoardItem();
			return;
		}
		else if(msg.result == 1) // DB Error
		{
			MsgBoxManager.Instance.MsgBoxNotice.Open(null, "ui_club_noticeboard_title", "ui_forum_error_db_error");
		}
		else if(msg.result == 2) // 권한 없는 동맹원 삭제 요청
		{
			MsgBoxManager.Instance.MsgBoxNotice.Open(null, "ui_club_noticeboard_title", "ui_forum_error_authority_delete");
		}
		else if(msg.result == 3) // 이미 삭제된 게시물
		{
			MsgBoxManager.Instance.MsgBoxNotice.Open(null, "ui_club_noticeboard_title", "ui_forum_error_already_delete");
		}
		
		// 새로고침
		this.ClearList();
		this.ReqBoardItem();
	}
	
	void OnClickWriteBtn()
	{
		// sendmsg
		var text = NGUITools.StripSymbols(m_Write.text);

        if (string.IsNullOrEmpty(text.Trim()))
        {
            m_Write.text = string.Empty;
            m_Write.defaultText = SingletonBehaviour<DBManager>.Instance.GetText("ui_club_noticeboard_input");
            return;
        }

        // When prohibited words are found, the input is replaced with the filtered text, a notice
        // is shown and nothing is sent.
        if (SingletonBehaviour<DBManager>.Instance.IsProhibited(text, false, true))
        {
            m_Write.text = SingletonBehaviour<DBManager>.Instance.RemoveProhibited(text, false, true);
            MsgBoxManager.Instance.MsgBoxNotice.Open(null, "ui_club_noticeboard_title", "ui_forum_popup_impossible");
            return;
        }

        // After filtering, text made only of asterisks and whitespace counts as empty.
        if (string.IsNullOrEmpty(text.Replace("*", string.Empty).Trim()))
        {
            m_Write.text = string.Empty;
            m_Write.defaultText = SingletonBehaviour<DBManager>.Instance.GetText("ui_club_noticeboard_input");
            return;
        }

		var req = new CS_Club_BBS_Add();
		
		var arr = Util.GetBytes(text);
		
		// The encoded message must fit the fixed request buffer; longer text gets a notice and is
		// not sent.
		if (req.message.Length < arr.Length)
		{
			MsgBoxManager.Instance.MsgBoxNotice.Open(null, "ui_club_noticeboard_title", "ui_club_noticeboard_input");
			
			return;
		}
		
		// Only arr.Length bytes are copied into the buffer.
		CNetConverter.ByteCopy(arr, req.message, arr.Length);
		
		req.club_sid = m_ClubInfo.club_sid;
		
		SingletonBehaviour<NetworkManager>.Instance.ReqSendMsg(req, false);
	}
	
	void OnRecv_SC_Club_BBS_Add(SC_Club_BBS_Add msg)
	{
		// clear text
		m_Write.text = string.Empty;
		m_Write.defaultText = SingletonBehaviour<DBManager>.Instance.GetText("ui_club_noticeboard_input");
		
		// The input is cleared whatever the result. Only success reloads the list. Result 3 passes
		// CloseAll to its notice.
		if (msg.result == 0)
		{
			// ok
			MsgBoxManager.Instance.MsgBoxNotice.Open(null, "ui_club_noticeboard_title", "ui_forum_popup_complete");
			// reload club boards
			
			// 새로고침
			this.ClearList();
			this.ReqBoardItem();
		}
		else if(msg.result == 1) // DB Error
		{
			MsgBoxManager.Instance.MsgBoxNotice.Open(null, "ui_club_noticeboard_title", "ui_forum_error_db_error");
		}
		else if(msg.result == 2) // 10초 뒤에 가능
		{
			MsgBoxManager.Instance.MsgBoxNotice.Open(null, "ui_club_noticeboard_title", "ui_forum_popup_repeat_error");
		}
		else if(msg.result == 3) // 동맹 없음 해산
		{
			MsgBoxManager.Instance.MsgBoxNotice.Open(CloseAll, "ui_club_noticeboard_title", "ui_club_update_popup_content", null, null, true);
		}
		else if(msg.result == 4) // 이전 내용 동일
		{
			MsgBoxManager.Instance.MsgBoxNotice.Open(null, "ui_club_noticeboard_title", "ui_forum_error_equal");
		}
	}
	
	public void CloseAll()
	{
        // 우호도 정보 새로고침
        var infoReq = new CS_Club_Mem_ClubInfo();
        SingletonBehaviour<NetworkManager>.Instance.ReqSendMsg(infoReq, false);

		this.Open(false);
	}
	
	public void AppBackButtonClick()
	{
		this.Open(false);
	}
}
