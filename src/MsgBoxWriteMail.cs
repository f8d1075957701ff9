/*
 * Mail compose dialog built on a two-button message box. It addresses the mail to a friend, shows
 * today's date and a live character counter, and on send checks that the text is not blank and
 * passes the filter before copying its bytes into a mail write request. On a failed check, a
 * notice is shown whose close brings this dialog back.
 */
using System;
using UnityEngine;

public class MsgBoxWriteMail : MsgBox2BtnBehaviour {

	private const int MaxMailCharCnt = 200;

	public UILabel m_DateLabel;
	public UILabel m_CharCntLabel;
	public UIInput m_Input;

	FriendInfo m_FriendInfo;

	public void Open(FriendInfo friendInfo) {
		m_FriendInfo = friendInfo;
		// Hooks the counter only if no label handler is set yet, so an existing handler is kept.
		if (m_Input.onUpdateLabel == null) {
			m_Input.onUpdateLabel = OnUpdateInput;
		}
		
		Open(
			friendInfo.NickName, 
			string.Empty, 
			SingletonBehaviour<DBManager>.Instance.GetText("ui_mail_mail_send"),
			SingletonBehaviour<DBManager>.Instance.GetText("ui_ch_button_cancel"), 
			OnClickSendBtn,
			null,
			null
		);
		
		// 날짜 설정 
		m_DateLabel.text = DateTime.Now.ToString("yyyy.MM.dd");
		m_Input.text = string.Empty;
		// With empty text, the counter reads 0/200, with the count shown in white.
		OnUpdateInput(string.Empty); // 글자수 초기화를 위해 
	}

	private void OnUpdateInput(string text) {
		m_CharCntLabel.text = string.Format("[FFFFFF]{0}[-]/{1}", text.Length, MaxMailCharCnt);
	}

	private void OnClickSendBtn() {
		if (Util.IsStrNullOrEmptyOrSpace(m_Input.text)) {
			this.OpenWarningPopup("ui_mail_mail_send_error_title", "ui_mail_send_fail");
			return;
		}
		
		// 풀필터링 체크 
		if (SingletonBehaviour<DBManager>.Instance.IsProhibited(m_Input.text, false, true)) {
			this.OpenWarningPopup("ui_mail_mail_send_error_title", "ui_mail_send_fail_filtering");
			return;
		}
		
		// 메일 보내기 
		CS_MailWrite msg = new CS_MailWrite()	;
		msg.friend_sid = m_FriendInfo.SID;
		// The length field carries the byte count of the encoded text, which can differ from its
		// character count.
		var bytes = Util.GetBytes(m_Input.text);
		CNetConverter.ByteCopy(bytes, msg.content, bytes.Length);
		msg.len = (ushort)bytes.Length;
		SingletonBehaviour<NetworkManager>.Instance.ReqSendMsg(msg);
	}

	private void OpenWarningPopup(string title_id, string desc_id) {
		// Closing the notice reactivates this dialog so the user can edit the mail again.
		MsgBoxManager.Instance.MsgBoxNotice.Open(
			()=>{ this.gameObject.SetActive(true); },	// 닫히면 다시 메일보내기 화면을 보여주자 
			title_id,
			desc_id,
			null, 
			null,
			false
		);
	}
}
