/*
 * Shows a per-character forum board. While open it listens for the board's network replies, asks
 * the server for a "best" list and a paged post list, and waits in Update until both replies have
 * arrived. It then merges, dedupes, sorts and draws the rows into a draggable table. Switching
 * between the newest and recommended sort buttons clears the rows and fetches again, and the last
 * row is a footer that pages in more posts. Writing, deleting and recommending send requests whose
 * success replies clear and reload the whole board, with m_Waiting, the two loaded flags and
 * m_ContentCnt tying each request to its rebuild.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class ForumPanel : MonoBehaviour
{

	/// <summary>
	/// Element 0's close callback hides the panel, so this list must hold at least one entry when
	/// Init runs.
	/// </summary>
	public List<SimpleComeOutBehaviour> m_ComeOutObjList;
	public UICheckbox m_SortNewRadioBtn;
	public UICheckbox m_SortRecommendRadioBtn;
	public UITable m_DragTable;
	public GameObject m_ListItemPrefab;
	public UILabel m_CharNameLabel;
	public UISprite m_CharIcon;
	public UIInput m_Write;
    public UILabel m_WriteInput;

	public GameObject m_NonRecPopup;
	public UILabel m_NonRecTitle;
	public UILabel m_NonRecDesc;
	public UILabel m_NonRecBtnY;
	public UILabel m_NonRecBtnN;
    protected bool m_IsInit = false;
    protected int m_CharID = 0;

	/// <summary>
	/// Set while a request is out; Update rebuilds only once this and both loaded flags are true.
	/// </summary>
	protected bool m_Waiting = false;
	protected bool m_LoadedBestList = false;
	protected bool m_LoadedList = false;
	/// <summary>
	/// Post count held when the last list request was sent; ReloadList compares against it to
	/// choose the footer type, and ArrangeContentList keeps at most this many plus 10.
	/// </summary>
	protected int m_ContentCnt = 0;

	protected List<BBSData> m_BestContents = new List<BBSData>();
	protected List<BBSData> m_Contents = new List<BBSData>();
	protected BBSData m_Blinded = null;
	/// <summary>
	/// One reused footer row whose type and text are rewritten on each rebuild.
	/// </summary>
	protected BBSData m_more = new BBSData(new BBS(), eBBSDataType.MORE);

	/// <summary>
	/// Row objects keyed by line number starting at 1, reused across rebuilds so paging only
	/// instantiates the new lines.
	/// </summary>
	protected Dictionary<int, GameObject> m_ContectItems = new Dictionary<int, GameObject>();

	void OnEnable()
	{
		AppBackButtonManager.Instance.AddObject( this );
	}

	/// <summary>
	/// Undoes what Open and OnEnable set up: drops the row map, destroys every row including
	/// inactive ones, and stops listening for board replies so a hidden panel does not react to
	/// them.
	/// </summary>
	protected virtual void OnDisable()
	{
		AppBackButtonManager.Instance.RemoveObject( this );
		m_ContectItems.Clear ();
		ForumListItem[] items = m_DragTable.GetComponentsInChildren<ForumListItem> (true);
		foreach( ForumListItem item in items )
		{
			DestroyImmediate( item.gameObject );
		}
		NetworkManager.Instance.DeregMsgReceiver( MSG_COMMAND.SC_BBS_LIST_BEST, this );
		NetworkManager.Instance.DeregMsgReceiver( MSG_COMMAND.SC_BBS_LIST, this );
		NetworkManager.Instance.DeregMsgReceiver( MSG_COMMAND.SC_BBS_ADD, this );
		NetworkManager.Instance.DeregMsgReceiver( MSG_COMMAND.SC_BBS_DEL, this );
		NetworkManager.Instance.DeregMsgReceiver( MSG_COMMAND.SC_BBS_RECOMMEND, this );
	}

	/// <summary>
	/// The m_IsInit guard assigns the callbacks once, so repeated Open calls do not stack handlers.
	/// </summary>
	protected void Init()
	{
		if(!m_IsInit)
		{
			m_ComeOutObjList[0].OnEndCloseFunc = () => {
				gameObject.SetActive(false);
			};
			m_SortRecommendRadioBtn.onStateChange = (bool state) => {
				OnStateChange(state);
			};
			m_SortNewRadioBtn.onStateChange = (bool state) => {
				OnStateChange(state);
			};

			m_IsInit = true;
		}
	}

	/// <summary>
	/// Both radio buttons report changes; the one being unchecked reports false and is ignored, so
	/// one switch causes one refetch.
	/// </summary>
	void OnStateChange(bool state)
	{
		if(!state) return;
		ClearList();
		ReqBoardItem();
	}

	/// <summary>
	/// With flag true, resets the load state, input box and scroll position, registers receivers
	/// and checks the newest sort, whose state change starts the first fetch. With flag false,
	/// plays the close animations, and the panel is deactivated by the close callback set in Init.
	/// </summary>
	public virtual void Open(bool flag, int charId=0)
	{
		Init();
		if(flag)
		{
			UnityEngine.Debug.Log(charId);
			SetCharId(charId);
			m_LoadedBestList = false;
			m_LoadedList = false;
			m_Waiting = false;
			gameObject.SetActive(true);
			m_Write.text = string.Empty;
			m_Write.defaultText = DBManager.Instance.GetText("ui_forum_input_opinion");
			m_Write.validator = OnValidateForumContents;

			SetTitle();
			foreach( SimpleComeOutBehaviour obj in m_ComeOutObjList)
			{
				obj.setOpen();
			}

			NetworkManager.Instance.RegMsgReceiver( MSG_COMMAND.SC_BBS_LIST_BEST, this );
			NetworkManager.Instance.RegMsgReceiver( MSG_COMMAND.SC_BBS_LIST, this );
			NetworkManager.Instance.RegMsgReceiver( MSG_COMMAND.SC_BBS_ADD, this );
			NetworkManager.Instance.RegMsgReceiver( MSG_COMMAND.SC_BBS_DEL, this );
			NetworkManager.Instance.RegMsgReceiver( MSG_COMMAND.SC_BBS_RECOMMEND, this );

			// Resets the clip range and panel offset so a reopened board starts scrolled to the
			// top.
			var scroll = m_DragTable.transform.parent.GetComponent<UIPanel>();
			var range = scroll.clipRange;
			range.y = 0;
			scroll.clipRange = range;
			scroll.transform.localPosition = new Vector3(0,0,-1);

			m_SortNewRadioBtn.isChecked = true;
		}
		else
		{
			// Both boxes are briefly allowed to be unchecked so they can be cleared; the next
			// Open's isChecked = true is then a real change and fires the fetch.
			m_SortRecommendRadioBtn.optionCanBeNone= true;
			m_SortNewRadioBtn.optionCanBeNone = true;
			m_SortRecommendRadioBtn.isChecked = false;
			m_SortNewRadioBtn.isChecked = false;
			m_SortRecommendRadioBtn.optionCanBeNone= false;
			m_SortNewRadioBtn.optionCanBeNone = false;
			foreach( SimpleComeOutBehaviour obj in m_ComeOutObjList)
			{
				obj.setClose();
			}
		}
	}

    /// <summary>
    /// When the character's final evolution matches that of the entry named by its Ch_Number, the
    /// board uses that base entry's ID, so related forms share one board; otherwise the given ID is
    /// used.
    /// </summary>
    protected virtual void SetCharId(int charId)
    {
        Character charInfo = DBManager.Instance.GetCharacter( charId );
        Character baseCharInfo = DBManager.Instance.GetCharacter(DBManager.Instance.GetCharacter(charId).Ch_Number);
        
        if(charInfo.GetLastEvolCharId() == baseCharInfo.GetLastEvolCharId())
        {          
            m_CharID = baseCharInfo.Ch_ID;
        }
        else 
        {
            m_CharID = charId;
        }
    }

	/// <summary>
	/// Rebuilds only after both the best and the normal list replies are in, in whichever order
	/// they arrive.
	/// </summary>
	void Update()
	{
		if( m_Waiting && m_LoadedBestList && m_LoadedList )
		{
			ReloadList();
			m_Waiting = false;
		}
	}
    
    protected virtual void SetTitle()
    {
        int evolCharId =  DBManager.Instance.GetCharacter( m_CharID ).GetLastEvolCharId();
        // A throwaway card for the final evolution is built only to feed the thumbnail and name
        // lookups.
        InvenCard dummy = new InvenCard(0, evolCharId, 1, 0, 0,0,0,0,0, 0, null, null, 0, 0, 0);
        Singleton<ResourceManager>.Instance.SetCharThumbnailImgSpr(m_CharIcon, dummy);
        m_CharNameLabel.text = DBManager.Instance.GetText(dummy.CharInfo.Ch_Name_ID);
    }

	/// <summary>
	/// Snapshots the post count before requesting both lists, so ReloadList can tell whether the
	/// list reply added anything.
	/// </summary>
	protected void ReqBoardItem()
	{
		m_Waiting = true;
		m_LoadedBestList = false;
		m_LoadedList = false;
		m_ContentCnt = m_Contents.Count;

		ReqBest();
		ReqList();
	}

	protected virtual void ReqBest()
	{
		CS_BBS_List_Best msg = new CS_BBS_List_Best();
        msg.player_id = m_CharID;
		NetworkManager.Instance.ReqSendMsg( msg );
	}

	/// <summary>
	/// The paging cursor depends on the sort: recommended sends an offset backed off by 5, e.g. 12
	/// loaded posts send 7; newest sends the sid of the last loaded post, or 0 when none are
	/// loaded.
	/// </summary>
	protected virtual void ReqList()
	{
		CS_BBS_List msg = new CS_BBS_List();
        msg.player_id = m_CharID;

		bool isRecom = m_SortRecommendRadioBtn.isChecked;
		if( isRecom )
		{
            msg.sort = (byte)eBBS_SORT.RECOMMEND;
            msg.sort_value = Mathf.Max( m_Contents.Count-5, 0);
		}
		else
		{
			msg.sort = (byte)eBBS_SORT.NEW;
			msg.sort_value = m_Contents.Count == 0? 0 : m_Contents[m_Contents.Count-1].BBS_sid;
		}
		NetworkManager.Instance.ReqSendMsg( msg );
	}

	protected virtual void ClearList()
	{
		m_BestContents.Clear();
		m_Contents.Clear();
		m_ContectItems.Clear();
		m_DragTable.transform.parent.GetComponent<UIDraggablePanel>().ResetPosition();

		ForumListItem[] items = m_DragTable.GetComponentsInChildren<ForumListItem> (true);
		foreach( ForumListItem item in items )
		{
			DestroyImmediate( item.gameObject );
		}
	}

	/// <summary>
	/// Replaces the best list. Records sit back to back after the header, record i at
	/// attachedInfoStartOffset + i * record size; a count of 0 leaves the list empty but still
	/// marks it loaded.
	/// </summary>
	void OnRecv_SC_BBS_List_Best( SC_BBS_List_Best msg, int attachedInfoStartOffset)
	{
		int BBStructSize = CNetConverter.GetSize<BBS> ();
		m_BestContents.Clear ();
		for(int i=0;i<msg.count;i++)
		{
			BBS NewData = CNetConverter.ByteArrayToObject<BBS>( NetworkManager.Instance.RecvBuf, attachedInfoStartOffset + (i*BBStructSize));
			m_BestContents.Add(new BBSData(NewData, eBBSDataType.BEST));
		}
		m_LoadedBestList = true;
	}

	/// <summary>
	/// Appends rather than replaces because list replies are pages; overlap with earlier pages is
	/// collapsed in ArrangeContentList.
	/// </summary>
	void OnRecv_SC_BBS_List( SC_BBS_List msg, int attachedInfoStartOffset)
	{
		int BBStructSize = CNetConverter.GetSize<BBS> ();
		for(int i=0;i<msg.count;i++)
		{
			BBS NewData = CNetConverter.ByteArrayToObject<BBS>( NetworkManager.Instance.RecvBuf, attachedInfoStartOffset + (i*BBStructSize));
			m_Contents.Add (new BBSData(NewData, eBBSDataType.NORM));
		}
		m_LoadedList = true;
	}

	/// <summary>
	/// Parents a new row under the table, points its UIButtonMessage at this panel so its clicks
	/// reach it, and names it by its zero-padded line, e.g. 7 becomes "07".
	/// </summary>
	protected GameObject CreateNewItem( int index)
	{
		GameObject newItem = Instantiate( m_ListItemPrefab ) as GameObject;
		newItem.transform.parent = m_DragTable.transform;
		newItem.transform.localPosition = Vector3.zero;
		newItem.transform.localScale = Vector3.one;
		newItem.GetComponent<UIButtonMessage>().target = this.gameObject;
		newItem.name = string.Format("{0:d2}", index);
		return newItem;
	}

	protected virtual void ReloadList()
	{
		ArrangeContentList();
		ApplyBestWithContents();

		int iLine=0;
		for(int i =0; i < m_BestContents.Count; i++ )
		{

			m_BestContents[i].ListType = (eBBSListType)(iLine++%2 == 0? 0:1);
			if( m_ContectItems.ContainsKey(iLine) == false)
			{
				m_ContectItems[iLine] = CreateNewItem(iLine);
			}

			GameObject obj = m_ContectItems[iLine];
			obj.GetComponent<ForumListItem>().BBSData = m_BestContents[i];
		}

		for( int i = 0; i < m_Contents.Count; i++ )
		{
			m_Contents[i].ListType = (eBBSListType)(iLine++%2 == 0? 0:1);
			if( m_ContectItems.ContainsKey(iLine) == false)
			{
				m_ContectItems[iLine] = CreateNewItem(iLine);
			}

			GameObject obj = m_ContectItems[iLine];
			obj.GetComponent<ForumListItem>().BBSData = m_Contents[i];
		}

		m_more.ListType = (eBBSListType)(iLine++%2 == 0? 0:1);

		// No new posts since the request snapshot means the end was reached, so the footer becomes
		// a no-more row.
		if( m_Contents.Count == m_ContentCnt )
		{
			m_more.DataType = eBBSDataType.NOMORE;	
			m_more.Message = DBManager.Instance.GetText("ui_forum_list_none");
		}
		else
		{
			m_more.DataType = eBBSDataType.MORE;
			m_more.Message = DBManager.Instance.GetText("ui_forum_list_see");
		}

		if( m_ContectItems.ContainsKey( iLine ) == false )
		{
			m_ContectItems[iLine] = CreateNewItem( iLine );
		}
		GameObject moreObj = m_ContectItems[iLine];
		moreObj.GetComponent<ForumListItem>().BBSData = m_more;

		m_DragTable.Reposition ();
	}

	/// <summary>
	/// Collapses posts with the same BBS_sid into one entry that keeps the highest recommend count
	/// seen, sorts by the active order, then trims to m_ContentCnt + 10, e.g. 10 posts before the
	/// request allow up to 20.
	/// </summary>
	protected void ArrangeContentList()
	{
		bool isRecom = m_SortRecommendRadioBtn.isChecked;
		List<BBSData> data = new List<BBSData> ();
		Dictionary<long, BBSData> dictionary = new Dictionary<long, BBSData>();
		foreach(var cur in m_Contents) 
		{
			if(dictionary.ContainsKey(cur.BBS_sid))
			{
				dictionary[cur.BBS_sid].ReccomendCnt = Math.Max(dictionary[cur.BBS_sid].ReccomendCnt, cur.ReccomendCnt);
			}
			else
			{
				dictionary[cur.BBS_sid] = cur;
			}
		}
		foreach(var cur in dictionary.Values)
		{
			data.Add(cur);
		}
		if( isRecom )
		{
			data.Sort( SortByRec );
		}
		else
		{
			data.Sort( SortByNew );
		}
		int count = m_ContentCnt + 10;
		if ( data.Count > count)
		{
			data.RemoveRange(count, data.Count-count);	
		}

		m_Contents.Clear();
		m_Contents.AddRange(data);
	}

	/// <summary>
	/// Copies recommend counts from normal posts onto best posts with the same sid, so both rows of
	/// one post show the same count; best posts absent from the normal list keep their own count.
	/// </summary>
	protected void ApplyBestWithContents()
	{
		Dictionary<long, BBSData> bestContents = new Dictionary<long, BBSData> ();
		foreach(BBSData bestData in m_BestContents )
		{
			bestContents[bestData.BBS_sid] = bestData;
		}
		foreach( BBSData data in m_Contents )
		{
			if( bestContents.ContainsKey(data.BBS_sid) )
			{
				bestContents[data.BBS_sid].ReccomendCnt = data.ReccomendCnt;
			}
		}
	}

	/// <summary>
	/// Higher recommend count first; ties fall back to newest first.
	/// </summary>
	public static int SortByRec(BBSData a, BBSData b)
	{
		if( a.ReccomendCnt == b.ReccomendCnt )
		{
			return SortByNew( a, b );
		}
		return a.ReccomendCnt > b.ReccomendCnt? -1 : 1;
	}

	/// <summary>
	/// The negated string comparison puts RegistDate values that sort later as text first, so the
	/// order is newest first only while dates are stored in a text form that sorts chronologically.
	/// </summary>
	public static int SortByNew(BBSData a, BBSData b)
	{
		int result = string.Compare (a.RegistDate, b.RegistDate)*-1;
		return result;
	}

	/// <summary>
	/// Only the more row loads anything. The best list is not requested again and m_LoadedBestList
	/// keeps its earlier value, so Update rebuilds as soon as the next page arrives.
	/// </summary>
	protected virtual void OnClickBody(GameObject obj)
	{
		if( obj.GetComponent<ForumListItem>().BBSData.DataType == eBBSDataType.MORE)
		{
			m_Waiting = true;
			m_LoadedList = false;
			m_ContentCnt = m_Contents.Count;

			ReqList();
		}
	}

	/// <summary>
	/// Asks for confirmation first; the delete request is sent only from the yes callback.
	/// </summary>
	public virtual void OnClickDelBtn(BBSData bbs)
	{
		MsgBoxManager.Instance.MsgBoxYN.Open(
			()=>{SendBBSDel(bbs);}, 
			"ui_forum_button_characterforum",
			"ui_forum_popup_delete"
				);
	}

	protected virtual void SendBBSDel(BBSData bbs)
	{
		CS_BBS_Del msg = new CS_BBS_Del();
		msg.bbs_sid = bbs.BBS_sid;
		NetworkManager.Instance.ReqSendMsg(msg);
	}

	/// <summary>
	/// Success clears and refetches the whole board; results 1 to 3 each show their own notice, and
	/// any other value is ignored.
	/// </summary>
	void OnRecv_SC_BBS_Del(SC_BBS_Del msg)
	{
		if(msg.result == 0) // Sucess
		{
			ClearList();
			ReqBoardItem();
		}

		if( msg.result == 1 ) //Failure
		{
			MsgBoxManager.Instance.MsgBoxNotice.Open(
				null, 
				"ui_forum_button_characterforum",
				"ui_forum_error_db_error"
			);
		}
		else if ( msg.result == 2 ) //delete fail. no authority
		{
			MsgBoxManager.Instance.MsgBoxNotice.Open(
				null, 
				"ui_forum_button_characterforum",
				"ui_forum_error_authority_delete"
			);
		}
		else if ( msg.result == 3  ) //already deleted
		{
			MsgBoxManager.Instance.MsgBoxNotice.Open(
				null, 
				"ui_forum_button_characterforum",
				"ui_forum_error_already_delete"
			);
		}
	}

	public virtual void OnClickDeckInfoBtn( BBSData bbs )
	{
	}

	public virtual void OnClickReccomendBtn( BBSData bbs )
	{
		CS_BBS_Recommend msg = new CS_BBS_Recommend ();
		msg.bbs_sid = bbs.BBS_sid;
		msg.recommend_type = (byte)eBBS_RECOMMEND.POSITIVE;
		NetworkManager.Instance.ReqSendMsg (msg);
	}

	public virtual void OnClickNonReccomendBtn( BBSData bbs )
	{
		CS_BBS_Recommend msg = new CS_BBS_Recommend ();
		msg.bbs_sid = bbs.BBS_sid;
		msg.recommend_type = (byte)eBBS_RECOMMEND.NEGATIVE;
		NetworkManager.Instance.ReqSendMsg (msg);
	}

	/// <summary>
	/// Keeps the post so OnClickUnblind can act on it, and fills the shared popup's texts before
	/// showing it.
	/// </summary>
	public void OnClickBlindedBtn( BBSData bbs )
	{
		m_Blinded = bbs;
		m_NonRecTitle.text = DBManager.Instance.GetText("ui_forum_popup_blind_title");
		m_NonRecDesc.text = DBManager.Instance.GetText("ui_forum_popup_blind_content");
		m_NonRecBtnY.text = DBManager.Instance.GetText("ui_forum_popup_blind_button");
		m_NonRecBtnN.text = DBManager.Instance.GetText("ui_mail_close");
		m_NonRecPopup.SetActive (true);
	}

	protected void OnClickCloseBlinded()
	{
		m_NonRecPopup.SetActive (false);
		m_Blinded = null;
	}

	/// <summary>
	/// Clears the post's hidden flag and assigns it back to the first row with the same sid; the
	/// popup is closed and m_Blinded reset even when nothing was stored.
	/// </summary>
	void OnClickUnblind()
	{
		if( m_Blinded != null )
		{
			m_Blinded.Blinded = false;

			foreach( GameObject item in m_ContectItems.Values )
			{
				if( item.GetComponent<ForumListItem>().BBSData.BBS_sid == m_Blinded.BBS_sid )
				{
					item.GetComponent<ForumListItem>().BBSData = m_Blinded;
					break;
				}
			}
		}
		OnClickCloseBlinded ();
	}

	/// <summary>
	/// The reply's recommend type picks between recommend and blind-objection texts for both the
	/// success and the already-done notices; only success reloads the board.
	/// </summary>
	void OnRecv_SC_BBS_Recommend(SC_BBS_Recommend msg)
	{
		if ( msg.result == 0 ) // response result is success.
		{
			MsgBoxManager.Instance.MsgBoxNotice.Open(
				null, 
				"ui_forum_button_characterforum",
				( msg.recommend_type == (int)eBBS_RECOMMEND.POSITIVE
				  ? "ui_forum_popup_recommend" 
				  : "ui_forum_popup_blind_objection"
				)
			);
			ClearList();
			ReqBoardItem();
		}

		if ( msg.result == 1  ) // response result is fail.
		{
			MsgBoxManager.Instance.MsgBoxNotice.Open(
				null, 
				"ui_forum_button_characterforum",
				"ui_forum_error_db_error"
			);
		}
		else if ( msg.result == 2 ) // already recommend ( response result is already exist.)
		{
			MsgBoxManager.Instance.MsgBoxNotice.Open(
				null, 
				"ui_forum_button_characterforum",
				( msg.recommend_type == (int)eBBS_RECOMMEND.POSITIVE
				  ? "ui_forum_popup_overlap" 
				  : "ui_forum_popup_blind_overlap"
				)
			);
		}
		else if ( msg.result == 3 )
		{
			MsgBoxManager.Instance.MsgBoxNotice.Open(
				null, 
				"ui_forum_button_characterforum",
				"ui_forum_error_already_delete"
			);
		}
	}

	/// <summary>
	/// Input validator that refuses the typed character, by returning '\0', once the byte length
	/// has reached maxChars and so has a weighted length counting half the extra bytes over the
	/// character count. E.g. 10 characters taking 30 bytes weigh (30-10)/2+10 = 20, so with
	/// maxChars 20 no more input is accepted.
	/// </summary>
	protected char OnValidateForumContents(string currentText, char c)
	{
		var textByteArr = Util.GetBytes (currentText);
		if ((textByteArr.Length >= m_Write.maxChars)
		    &&		    (((textByteArr.Length - currentText.Length) / 2) + currentText.Length >= m_Write.maxChars))
			return '\0';
		return c;
	}

	/// <summary>
	/// Checks in order: symbols stripped, blank text, prohibited words, text made only of '*', and
	/// byte length against the fixed message buffer; each failure returns before anything is sent.
	/// </summary>
	void OnClickWriteBtn()
	{
		//special character check
		string message = NGUITools.StripSymbols (m_Write.text);
		
		if(string.IsNullOrEmpty(message.Trim()))
		{
			m_Write.text = string.Empty;
			m_Write.defaultText = DBManager.Instance.GetText("ui_forum_input_opinion");
			return;
		}
		
		//Profanation
		if( DBManager.Instance.IsProhibited(message, false, true) )
		{
			// The input is replaced with the filtered text so the writer can see and edit it.
			m_Write.text = DBManager.Instance.RemoveProhibited(message, false, true);
			MsgBoxManager.Instance.MsgBoxNotice.Open(
				null, 
				"ui_forum_button_characterforum",
				"ui_forum_popup_impossible"
			);
			return;
		}
		
		//includes only "*"
		if( string.IsNullOrEmpty(message.Replace("*",string.Empty).Trim()) )
		{			
			m_Write.text = string.Empty;
			m_Write.defaultText = DBManager.Instance.GetText("ui_forum_input_opinion");
			return;
		}
		
		CS_BBS_Add msg = new CS_BBS_Add ();
		byte[] msgByte = Util.GetBytes( message );
		// The message field has a fixed length, so a longer post is refused rather than cut.
		if(msg.message.Length < msgByte.Length)
		{			
			//description is too long
			MsgBoxManager.Instance.MsgBoxNotice.Open(
				null, 
				"ui_forum_button_characterforum",
				"ui_forum_input_opinion"
			);
			return;
		}
		
		CNetConverter.ByteCopy(msgByte, msg.message, msgByte.Length );
		msg.player_id = m_CharID;
		NetworkManager.Instance.ReqSendMsg (msg);
	}

	/// <summary>
	/// The input box is cleared whatever the result; only success reloads the board.
	/// </summary>
	void OnRecv_SC_BBS_Add(SC_BBS_Add msg)
	{
		m_Write.text = string.Empty;
		m_Write.defaultText = DBManager.Instance.GetText("ui_forum_input_opinion");
		if( msg.result == 0 ) //Sucess
		{
			MsgBoxManager.Instance.MsgBoxNotice.Open(
				null, 
				"ui_forum_button_characterforum",
				"ui_forum_popup_complete" 
			);
			ClearList();
			ReqBoardItem();
		}
		if ( msg.result == 1 )  //Failure
		{
			MsgBoxManager.Instance.MsgBoxNotice.Open(
				null, 
				"ui_forum_button_characterforum",
				"ui_forum_error_db_error" 
			);
		}		
		else if ( msg.result == 2) //to register the same opinion ( duplicate error. )
		{
			MsgBoxManager.Instance.MsgBoxNotice.Open(
				null, 
				"ui_forum_button_characterforum",
				"ui_forum_popup_repeat_error" 
			);
		}
		//post register restriction error. => not sanction-time-expiration
		else if ( msg.result == 3 )
		{
			MsgBoxManager.Instance.MsgBoxNotice.Open(
				null, 
				"ui_forum_popup_sanctions_title",
				"ui_forum_popup_sanctions" 
			);
		}
		else if (msg.result == 4)
		{
			MsgBoxManager.Instance.MsgBoxNotice.Open(
				null, 
				"ui_forum_button_characterforum",
				"ui_forum_error_equal" 
				);
		}
	}

	/// <summary>
	/// Closes the blind popup first so it is not left open, then runs the normal close.
	/// </summary>
	public void AppBackButtonClick ()
	{
		OnClickCloseBlinded();
		Open(false);
	}
}
