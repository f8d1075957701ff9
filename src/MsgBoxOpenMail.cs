/*
 * Shows one mail on the two-button base class and handles its deletion. Open stores the mail and
 * its erasable flag, uses the sender nickname as the title and writes the date as yyyy.MM.dd.
 * Deleting first asks for confirmation through MsgBoxYN. Only after the player agrees does
 * SendMailDeleteMsg check the flag, showing a notice when the mail cannot be erased and otherwise
 * sending CS_MailDelete with the mail's Handle.
 */
using UnityEngine;

/// <summary>
/// 우편 열기 팝업
/// </summary>
public class MsgBoxOpenMail : MsgBox2BtnBehaviour
{
    #region 변수 선언

    /// <summary>
    /// 날짜 라벨
    /// </summary>
    public UILabel              m_DateLabel;


    #endregion // 변수 선언

    #region 속성
    private MailData            m_Mail;
    private bool                m_IsErasable;
    #endregion // 속성

    #region UI 이벤트
    /// <summary>
    /// 알림 팝업 표시
    /// </summary>
    /// <param name="mail"></param>
    /// <param name="IsErasable"></param>
    /// <param name="desc"></param>
    public void Open(MailData mail, bool IsErasable, string desc)
    {
        m_Mail = mail;
        m_IsErasable = IsErasable;

        Open(mail.Nickname, desc, 
            SingletonBehaviour<DBManager>.Instance.GetText("ui_mail_mail_delete"), SingletonBehaviour<DBManager>.Instance.GetText("ui_ch_array_confirm"), OnClickDeleteBtn);
        m_DateLabel.text = mail.Date.ToString("yyyy.MM.dd");
    }

    private void OnClickDeleteBtn()
    {
        MsgBoxManager.Instance.MsgBoxYN.Open(SendMailDeleteMsg, "ui_mail_delete_check_title", "ui_mail_delete_check");
    }

    private void SendMailDeleteMsg()
    {
        // The erasable check runs after confirmation, so a non-erasable mail still gets the
        // confirm prompt before the failure notice.
        if (!m_IsErasable)
        {
            // 삭제가 불가능임
            // 「アイテム付きのメールは削除できません。」
            MsgBoxManager.Instance.MsgBoxNotice.Open(null, "ui_mail_item_delete_fail_title", "ui_mail_item_delete_fail_content");
        }
        else
        {
            CS_MailDelete cs = new CS_MailDelete();
            {
                cs.mail_sid = m_Mail.Handle;
            }
            SingletonBehaviour<NetworkManager>.Instance.ReqSendMsg(cs);
        }
    }
    #endregion // UI 이벤트
}
