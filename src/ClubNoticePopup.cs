/*
 * Shows the club notice in a popup and lets the club leader edit and submit it. Open builds one
 * notice line under the table, keeps the current notice as the baseline and fills the input with
 * it. OnDisable destroys those lines, so each opening starts with an empty table. Submitting
 * strips symbols and rejects blank, unchanged or prohibited text before sending the update. A
 * successful reply triggers a fresh club info request, and that reply pushes the data to the
 * parent ClubInfoBehaviour and closes the popup.
 */
using UnityEngine;

public class ClubNoticePopup : MonoBehaviour
{
	public GameObject m_NoticeModify;
	public UITable m_Contents;
	public GameObject m_LinePrefab;
	public UIInput m_NoticeInput;

	/// <summary>
	/// Notice text as it was when Open ran. Submissions are compared against it, and the input is
	/// reverted to it on rejection; it is set only in Open, so submitting relies on Open having run
	/// first.
	/// </summary>
	string m_OrgNotice;

	void OnDisable()
	{
		// Passing true includes inactive lines, so hidden ones are removed too; otherwise each
		// Open would add another line beside the old ones.
		ChatNoticeLine[] childs = m_Contents.GetComponentsInChildren<ChatNoticeLine>(true);
		foreach (var child in childs)
		{
			Object.DestroyImmediate(child.gameObject);
		}
	}

	void Awake()
	{
		m_NoticeInput.onSubmit = this.OnSubmitNotice;
	}

	void OnSubmitNotice(string name)
	{
		name = NGUITools.StripSymbols(name);

		// The comparison uses trimmed text, so " abc " against a baseline of "abc" counts as no
		// change and simply restores the input.
		if (string.IsNullOrEmpty(name.Trim())
			|| m_OrgNotice.Equals(name.Trim()))
		{
			m_NoticeInput.text = m_OrgNotice;
			return;
		}

		if (SingletonBehaviour<DBManager>.Instance.IsProhibited(name, false, true))
		{
			// In this case the input is left showing the text with prohibited words removed, not
			// the baseline.
			m_NoticeInput.text = SingletonBehaviour<DBManager>.Instance.RemoveProhibited(name, false, true);

			if (MsgBoxManager.Instance != null)
			{
				MsgBoxManager.Instance.MsgBoxNotice.Open(null, string.Empty, "ui_forum_popup_impossible",
					null,
					null, false);
			}
			return;
		}

		// Rejects text made only of asterisks and spaces, e.g. "** *" becomes empty after removing
		// "*" and trimming.
		if (string.IsNullOrEmpty(name.Replace("*", string.Empty).Trim()))
		{
			m_NoticeInput.text = m_OrgNotice;
			return;
		}

		// Registered just before sending so the reply reaches OnRecv_SC_Club_Mst_Notice_Update,
		// which deregisters it again.
		SingletonBehaviour<NetworkManager>.Instance.RegMsgReceiver(MSG_COMMAND.SC_CLUB_MST_NOTICE_UPDATE, this);

		CS_Club_Mst_Notice_Update clubNoticeModify = new CS_Club_Mst_Notice_Update();
		clubNoticeModify.club_sid = Singleton<ClubManager>.Instance.MyClub.Club.club_sid;
		CNetConverter.ByteCopy(name.Trim(), clubNoticeModify.notice);
		SingletonBehaviour<NetworkManager>.Instance.ReqSendMsg(clubNoticeModify, false);
	}

	void OnRecv_SC_Club_Mst_Notice_Update(SC_Club_Mst_Notice_Update msg)
	{
		SingletonBehaviour<NetworkManager>.Instance.DeregMsgReceiver(MSG_COMMAND.SC_CLUB_MST_NOTICE_UPDATE, this);

		// On a nonzero result the receiver is already deregistered and the popup stays open with
		// the edited text.
		if (msg.result != 0)
		{
			return;
		}

		// 재요청.
		SingletonBehaviour<NetworkManager>.Instance.RegMsgReceiver(MSG_COMMAND.SC_CLUB_MEM_CLUBINFO, this);
		CS_Club_Mem_ClubInfo club_info = new CS_Club_Mem_ClubInfo();
		SingletonBehaviour<NetworkManager>.Instance.ReqSendMsg(club_info, false);
	}

	void OnRecv_SC_Club_Mem_ClubInfo(SC_Club_Mem_ClubInfo msg)
	{
		SingletonBehaviour<NetworkManager>.Instance.DeregMsgReceiver(MSG_COMMAND.SC_CLUB_MEM_CLUBINFO, this);

		// Requires the popup's parent object to carry a ClubInfoBehaviour.
		this.transform.parent.gameObject.GetComponent<ClubInfoBehaviour>().SetData(msg.club_info);

		OnClickCloseBtn();
	}

	public void Open(bool flag)
	{
		if (!Singleton<ClubManager>.Instance.IsMyClubExist)
		{
			return;
		}

		if (flag)
		{
			gameObject.SetActive(true);

			// The edit controls are visible only when the player leads the club.
			m_NoticeModify.SetActive(Singleton<ClubManager>.Instance.IsClubLeader(Singleton<ClubManager>.Instance.MyClub.Club));

			string notice = Util.GetStringTrimNull(Singleton<ClubManager>.Instance.MyClub.Club.club_notice);
			
			GameObject newItem = CreateNewItem(0);
			newItem.GetComponent<ChatNoticeLine>().SetData(notice, true);
			m_Contents.Reposition();
			m_OrgNotice = notice;
			m_NoticeInput.text = m_OrgNotice;
		}
		else
		{
			gameObject.SetActive(false);
		}
	}

	GameObject CreateNewItem(int index)
	{
		GameObject newItem = Instantiate(m_LinePrefab) as GameObject;

		newItem.transform.parent = m_Contents.transform;
		newItem.transform.localPosition = Vector3.zero;
		newItem.transform.localScale = Vector3.one;
		// The line is named by its index padded to four digits, e.g. 0 gives "0000".
		newItem.name = string.Format("{0:d4}", index);

		return newItem;
	}

	void OnClickCloseBtn()
	{
		Open(false);
	}

	void OnClickNoticeModify()
	{
		m_NoticeInput.selected = true;
	}
}
