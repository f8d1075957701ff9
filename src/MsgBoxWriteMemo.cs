/*
 * Dialog for editing the profile greeting memo, limited to 98 characters with a live counter. On
 * confirm it rejects filtered text with a notice; otherwise it stores the text as the profile
 * popup's temporary memo and sends a memo update request for the current user.
 */
using UnityEngine;

public class MsgBoxWriteMemo : MsgBox2BtnBehaviour {
	private const int MaxMemoCharCnt = 98;	// 최대 98글자 

	public UILabel m_CharCntLabel;
	public UIInput m_Input;

	public void Open() {
		m_Input.maxChars = MaxMemoCharCnt;
		// Hooks the counter only if no label handler is set yet, so an existing handler is kept.
		if (m_Input.onUpdateLabel == null) {
			m_Input.onUpdateLabel = OnUpdateInput;
		}
		
		Open(
			SingletonBehaviour<DBManager>.Instance.GetText("ui_profile_greeting_modify"), 
			string.Empty, 
			SingletonBehaviour<DBManager>.Instance.GetText("ui_ch_array_confirm"),
			SingletonBehaviour<DBManager>.Instance.GetText("ui_ch_button_cancel"), 
			OnClickSendBtn,
			null,
			null
		);
		
		// Resets the counter to 0 even though the input text is not cleared here.
		OnUpdateInput(string.Empty); // 글자수 초기화를 위해 
	}

	#region app back button event
	public void AppBackButtonClick() {
		OnClickCloseBtn();
	}
	#endregion

	private void OnUpdateInput(string text) {
		m_CharCntLabel.text = string.Format("[FFFFFF]{0}[-]/{1}", text.Length, MaxMemoCharCnt);
	}

	private void OnClickSendBtn() {
		if (SingletonBehaviour<DBManager>.Instance.IsProhibited(m_Input.text, false, true)) {
			MsgBoxManager.Instance.MsgBoxNotice.Open(null, string.Empty,
			                                         "ui_mail_send_fail_filtering", null, null, false);
			return;
		}

		CS_MemoUpdate msg = new CS_MemoUpdate();
		msg.order_sid = SingletonBehaviour<PlayerAssetManager>.Instance.AssetInfo.UserHandle;
		byte[] bytes = Util.GetBytes(m_Input.text);
		CNetConverter.ByteCopy(bytes, msg.memo, bytes.Length);
		// The temporary memo is set before the request is sent, and only when a profile popup
		// exists.
		if (MenuMain.instance.ProfileInfoPopup != null) {
			MenuMain.instance.ProfileInfoPopup.m_TempMemo = m_Input.text;
		}
		SingletonBehaviour<NetworkManager>.Instance.ReqSendMsg(msg);
	}
}
