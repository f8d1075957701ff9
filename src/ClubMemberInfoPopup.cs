/*
 * Shows one club member and offers actions on them: profile view, friend request, withdraw or
 * dismantle, deport, leader handover, and editing one's own introduction. SetClubMemberInfo stores
 * the member and decides which buttons show or are dimmed, based on whether the viewer is in that
 * club, leads it, or is that member. Each action registers this object for its reply command and
 * then sends a request. The matching OnRecv handler deregisters, shows a notice chosen by result
 * code, and in most cases closes and reloads the parent ClubMemeberHisPanel found through
 * transform.parent.
 */
using System.Collections.Generic;
using UnityEngine;
using System;

public class ClubMemberInfoPopup : MonoBehaviour
{
    /// <summary>
    /// Alpha for dimmed buttons. SetAlphaGroup pairs it with disabling the group's UIButtonMessage,
    /// so dimmed buttons also send no click message.
    /// </summary>
    private const float c_Disable_alpha = 0.6f;
    private const float c_Enable_alpha = 1f;

    public GameObject m_BackCover;
    public UILabel m_ClubUserLabel;
    public UISprite m_UserIcon;
    public UILabel m_Introduce;
    public UIInput m_IntroduceInput;
    public GameObject m_MasterMandate;
    public GameObject m_Intro;
    public GameObject m_UserInfo;
    public GameObject m_Friend;
    public GameObject m_Withdraw;
    public GameObject m_Deport;

    /// <summary>
    /// Member currently shown. Only SetClubMemberInfo sets it, and the request senders read it, so
    /// they need Open(true, member) to have run first.
    /// </summary>
    private ClubMember m_ClubMember = null;

    /// <summary>
    /// Registered with the back-button manager only while enabled. AppBackButtonClick closes the
    /// popup the same way the close button does.
    /// </summary>
    void OnEnable()
    {
        AppBackButtonManager.Instance.AddObject(this);
    }

    void OnDisable()
    {
        AppBackButtonManager.Instance.RemoveObject(this);
    }

    void Awake()
    {
        // Pressing submit in the introduction input routes the typed text to OnSubmitIntro.
        m_IntroduceInput.onSubmit = OnSubmitIntro;
    }

    /// <summary>
    /// With flag true the cover is shown and the member is loaded; SetClubMemberInfo itself
    /// activates this object. With flag false both the cover and the popup are hidden, and msg is
    /// not read.
    /// </summary>
    public void Open(bool flag, ClubMember msg = null)
    {
        if (flag)
        {
            m_BackCover.SetActive(true);
            SetClubMemberInfo(msg);
        }
        else
        {
            m_BackCover.SetActive(false);
            gameObject.SetActive(false);
        }
    }

    // Target 게임오브젝트 하위 위젯의 알파를 조정하고 UIButtonMessage를 켜거나 끈다.
    void SetAlphaGroup(GameObject obj, bool enableF)
    {
        // GetComponentsInChildren includes obj's own widget as well as its children, and by
        // default skips inactive children.
        List<UIWidget> btnList = new List<UIWidget>(obj.GetComponentsInChildren<UIWidget>());

        foreach (var item in btnList)
        {
            item.alpha = enableF ? c_Enable_alpha : c_Disable_alpha;
        }

        // GetComponent returns null here if obj has no UIButtonMessage, so every group passed in
        // must carry one on its root.
        obj.GetComponent<UIButtonMessage>().enabled = enableF;
    }

    void OnClickCloseBtn()
    {
        Open(false);
    }

    void OnClickUserViewBtn()
    {
        // Only the request is sent here; this class has no handler for the profile reply.
        CS_Profile sendMsg = new CS_Profile();
        sendMsg.target_sid = m_ClubMember.AccoutSid;
        NetworkManager.Instance.ReqSendMsg(sendMsg);
    }

    void OnClickUserReqBtn()
    {
        if (MsgBoxManager.Instance != null)
        {
            // SendReqFriend is passed as the yes/no box's callback, so the request goes out from
            // there rather than directly.
            MsgBoxManager.Instance.MsgBoxYN.Open(SendReqFriend, "ch_chat_user_friend", "ch_chat_friend_apply_confirm"
                                                , "ch_chat_apply", null);
        }
    }

    void OnClickUserWithdrawBtn()
    {
        if (MsgBoxManager.Instance != null)
        {
            if (Singleton<ClubManager>.Instance.IsClubLeader(m_ClubMember.Club))      // 운영진일 때만 해체
            {
                // A leader may dismantle only while they are the sole member (member_now_count ==
                // 1); otherwise a notice refuses and nothing is sent. This reads MyClub, which
                // matches m_ClubMember.Club whenever the withdraw button is visible, because
                // SetClubMemberInfo requires isMyClub to show it.
                bool isContinue = Singleton<ClubManager>.Instance.MyClub.Club.member_now_count == 1;
                if (!isContinue)
                {
                    MsgBoxManager.Instance.MsgBoxNotice.Open(null, "ui_club_dismantle_title", "ui_club_mandate_fail_content");
                }
                else
                {
                    MsgBoxManager.Instance.MsgBoxYN.Open(SendClubDelete, "ui_club_dismantle_title", "ui_club_dismantle_content");
                }
            }
            else
            {
                // Non-leaders get a plain leave confirmation whose callback is SendClubLeave.
                MsgBoxManager.Instance.MsgBoxYN.Open(SendClubLeave, "ui_club_withdraw_title", "ui_club_withdraw_content", "ui_club_withdraw_button");
            }
        }
    }

    void SendClubLeave()
    {
        // The reply receiver is registered before the request goes out, and
        // OnRecv_SC_Club_Mem_Leave removes it again.
        NetworkManager.Instance.RegMsgReceiver(MSG_COMMAND.SC_CLUB_MEM_LEAVE, this);

        CS_Club_Mem_Leave sendMsg = new CS_Club_Mem_Leave();
        sendMsg.club_sid = m_ClubMember.Club.club_sid;
        NetworkManager.Instance.ReqSendMsg(sendMsg);
    }

    void SendClubDelete()
    {
        NetworkManager.Instance.RegMsgReceiver(MSG_COMMAND.SC_CLUB_DELETE, this);

        CS_Club_Delete sendMsg = new CS_Club_Delete();
        sendMsg.club_sid = m_ClubMember.Club.club_sid;
        NetworkManager.Instance.ReqSendMsg(sendMsg);
    }

    void OnRecv_SC_Club_Mem_Leave(SC_Club_Mem_Leave msg)
    {
        NetworkManager.Instance.DeregMsgReceiver(MSG_COMMAND.SC_CLUB_MEM_LEAVE, this);

        // Results 1, 2 and 3 each have their own failure notice. Any other nonzero code builds its
        // key by appending the number, e.g. 5 gives ui_club_withdraw_error5. Every failure closes
        // the popup and reloads the parent list.
        if (msg.result == 1)
        {
            if (MsgBoxManager.Instance != null)
            {
                MsgBoxManager.Instance.MsgBoxNotice.Open(null, "ui_club_withdraw_title", "ui_forum_error_db_error");
            }
            Open(false);
            transform.parent.GetComponent<ClubMemeberHisPanel>().ReloadAll();
        }
        else if (msg.result == 2)
        {
            if (MsgBoxManager.Instance != null)
            {
                MsgBoxManager.Instance.MsgBoxNotice.Open(null, "ui_club_withdraw_fail_title", "ui_club_withdraw_fail_content");
            }
            Open(false);
            transform.parent.GetComponent<ClubMemeberHisPanel>().ReloadAll();
        }
        else if (msg.result == 3)
        {
            if (MsgBoxManager.Instance != null)
            {
                MsgBoxManager.Instance.MsgBoxNotice.Open(null, "ui_club_withdraw_fail_title", "ui_club_withdraw_fail_mastercontent");
            }
            Open(false);
            transform.parent.GetComponent<ClubMemeberHisPanel>().ReloadAll();
        }
        else if (msg.result != 0)
        {
            if (MsgBoxManager.Instance != null)
            {
                MsgBoxManager.Instance.MsgBoxNotice.Open(null, "ui_club_withdraw_fail_title", "ui_club_withdraw_error" + msg.result);
            }
            Open(false);
            transform.parent.GetComponent<ClubMemeberHisPanel>().ReloadAll();
        }
        else
        {
            // On success (0) nothing closes here. CloseAll is passed as the notice's callback and
            // does the closing and refresh.
            if (MsgBoxManager.Instance != null)
            {
                MsgBoxManager.Instance.MsgBoxNotice.Open(CloseAll, "ui_club_withdraw_success_title", "ui_club_withdraw_success_content", null, null, true);
            }
        }
    }

    void OnRecv_SC_Club_Delete(SC_Club_Delete msg)
    {
        NetworkManager.Instance.DeregMsgReceiver(MSG_COMMAND.SC_CLUB_DELETE, this);

        // Same pattern as leave: 1 and any other nonzero code close and reload, while 0 hands off
        // to CloseAll through the notice.
        if (msg.result == 1)
        {
            if (MsgBoxManager.Instance != null)
            {
                MsgBoxManager.Instance.MsgBoxNotice.Open(null, "ui_club_dismantle_success_title", "ui_forum_error_db_error");
            }
            Open(false);
            transform.parent.GetComponent<ClubMemeberHisPanel>().ReloadAll();
        }
        else if (msg.result != 0)
        {
            if (MsgBoxManager.Instance != null)
            {
                MsgBoxManager.Instance.MsgBoxNotice.Open(null, "ui_club_dismantle_success_title", "ui_club_withdraw_error" + msg.result);
            }
            Open(false);
            transform.parent.GetComponent<ClubMemeberHisPanel>().ReloadAll();
        }
        else
        {
            if (MsgBoxManager.Instance != null)
            {
                MsgBoxManager.Instance.MsgBoxNotice.Open(CloseAll, "ui_club_dismantle_success_title", "ui_club_dismantle_success_content", null, null, true);
            }
        }
    }

    void CloseAll()
    {
        // After a leave, dismantle or handover, this requests fresh club info for the player. It
        // then hides this popup and closes the parent panel instead of only reloading it.
        CS_Club_Mem_ClubInfo sendMsg = new CS_Club_Mem_ClubInfo();
        NetworkManager.Instance.ReqSendMsg(sendMsg);

        Open(false);
        transform.parent.GetComponent<ClubMemeberHisPanel>().Open(false, null);
    }

    void SendReqFriend()
    {
        // Registered before sending; OnRecv_SC_FriendRequest deregisters it.
        NetworkManager.Instance.RegMsgReceiver(MSG_COMMAND.SC_FRIEND_REQUEST, this);

        CS_FriendRequest msg = new CS_FriendRequest();
        msg.target_account_sid = m_ClubMember.AccoutSid;
        NetworkManager.Instance.ReqSendMsg(msg);
    }

    void OnRecv_SC_FriendRequest(SC_FriendRequest msg)
    {
        NetworkManager.Instance.DeregMsgReceiver(MSG_COMMAND.SC_FRIEND_REQUEST, this);

        // These defaults apply to any result code not listed below: the title stays
        // ui_friend_friend and the text is the server-error key. Only Success changes the title.
        string title = "ui_friend_friend";
        string desc = "ui_friend_server_error";

        switch (msg.result)
        {
            case (byte)eFriendRequestResult.Success:
                {
                    title = "ui_friend_requestnotice2";
                    desc = "ui_friend_requestnotice3";
                }
                break;
            case (byte)eFriendRequestResult.Fail:
                {
                    desc = "Fail";
                }
                break;
            case (byte)eFriendRequestResult.OverLap:
                {
                    desc = "ui_friend_overlap_error";
                }
                break;
            case (byte)eFriendRequestResult.FriendFull:
                {
                    desc = "ui_friend_full_error";
                }
                break;
            case (byte)eFriendRequestResult.ReceiveFull:
                {
                    desc = "ui_friend_full_list_error";
                }
                break;
            case (byte)eFriendRequestResult.RequestFull:
                {
                    desc = "ui_friend_full_apply_error";
                }
                break;
            case (byte)eFriendRequestResult.RequestOverLap:
                {
                    desc = "ch_chat_friend_apply_overlap";
                }
                break;
        }

        if (MsgBoxManager.Instance != null)
        {
            MsgBoxManager.Instance.MsgBoxNotice.Open(null, title, desc);
        }
    }

    void OnClickUserDeportBtn()
    {
        if (MsgBoxManager.Instance != null)
        {
            // OpenByFullStrDesc is given finished text, so the content string is looked up and
            // formatted with the nickname here, unlike the key-based Open calls.
            MsgBoxManager.Instance.MsgBoxYN.OpenByFullStrDesc(SendUserDeport, "ui_club_user_deport_title", string.Format(DBManager.Instance.GetText("ui_club_user_deport_content"), m_ClubMember.Nickname));
        }
    }

    void SendUserDeport()
    {
        NetworkManager.Instance.RegMsgReceiver(MSG_COMMAND.SC_CLUB_MST_MEMBER_DEPORT, this);

        CS_Club_Mst_Member_Deport sendMsg = new CS_Club_Mst_Member_Deport();
        sendMsg.club_sid = m_ClubMember.Club.club_sid;
        sendMsg.account_sid = m_ClubMember.AccoutSid;
        NetworkManager.Instance.ReqSendMsg(sendMsg);
    }

    void OnRecv_SC_Club_Mst_Member_Deport(SC_Club_Mst_Member_Deport msg)
    {
        NetworkManager.Instance.DeregMsgReceiver(MSG_COMMAND.SC_CLUB_MST_MEMBER_DEPORT, this);

        // Result 1 shows a database-error notice. Results 0 and 2 show nothing, and any other code
        // shows ui_club_user_deport_error plus the number. In every case the popup then closes and
        // the list reloads.
        if (msg.result == 1)
        {
            if (MsgBoxManager.Instance != null)
            {
                MsgBoxManager.Instance.MsgBoxNotice.Open(null, "ui_club_user_deport_title", "ui_forum_error_db_error");
            }
        }
        else if (msg.result != 0 && msg.result != 2)
        {
            if (MsgBoxManager.Instance != null)
            {
                MsgBoxManager.Instance.MsgBoxNotice.Open(null, "ui_club_user_deport_title", "ui_club_user_deport_error" + msg.result);
            }
        }

        Open(false);
        transform.parent.GetComponent<ClubMemeberHisPanel>().ReloadAll();
    }

    void OnClickMandateBtn()
    {
        // The minimum level comes from a text-table entry parsed with int.Parse, which throws if
        // the entry is not a number. Example: with an entry of 20, a member at level 19 gets the
        // limit notice and no request is made.
        int minLevel = int.Parse(DBManager.Instance.GetText("ui_club_create_rank"));
        if (m_ClubMember.Level < minLevel)
        {
            if (MsgBoxManager.Instance != null)
            {
                MsgBoxManager.Instance.MsgBoxNotice.Open(null, "ui_club_mandate_fail_limit_title", "ui_club_mandate_fail_limit_content");
            }
            return;
        }

        if (ClubMainPanel.Instance != null)
        {
            // SendMasterMandate is handed to the club message box as its callback, so the handover
            // request is sent from that box.
            ClubMainPanel.Instance.m_ClubMsg.OpenClubMsg(SendMasterMandate, m_ClubMember.Club, "ui_club_user_information_mandate", String.Format(DBManager.Instance.GetText("ui_club_mandate_content"), m_ClubMember.Nickname));
        }
    }

    void SendMasterMandate()
    {
        NetworkManager.Instance.RegMsgReceiver(MSG_COMMAND.SC_CLUB_MST_AUTHORIZE, this);

        CS_Club_Mst_Authorize sendMsg = new CS_Club_Mst_Authorize();
        sendMsg.club_sid = m_ClubMember.Club.club_sid;
        sendMsg.new_account_sid = m_ClubMember.AccoutSid;
        NetworkManager.Instance.ReqSendMsg(sendMsg);
    }

    void OnRecv_SC_Club_Mst_Authorize(SC_Club_Mst_Authorize msg)
    {
        NetworkManager.Instance.DeregMsgReceiver(MSG_COMMAND.SC_CLUB_MST_AUTHORIZE, this);

        // Results 1 to 4 map to fixed notices, and other nonzero codes use
        // ui_club_user_information_mandate_error plus the number. All failures close the popup and
        // reload. Result 3 reuses the same level-limit text as the client-side check in
        // OnClickMandateBtn.
        if (msg.result == 1)
        {
            if (MsgBoxManager.Instance != null)
            {
                MsgBoxManager.Instance.MsgBoxNotice.Open(null, "ui_club_mandate_fail_limit_title", "ui_forum_error_db_error");
            }
            Open(false);
            transform.parent.GetComponent<ClubMemeberHisPanel>().ReloadAll();
        }
        else if (msg.result == 2)
        {
       
            if (MsgBoxManager.Instance != null)
            {
                MsgBoxManager.Instance.MsgBoxNotice.Open(null, "ui_club_mandate_fail_limit_title", "ui_club_withdraw_fail_content");
            }
            Open(false);
            transform.parent.GetComponent<ClubMemeberHisPanel>().ReloadAll();
        }
        else if (msg.result == 3)
        {
            if (MsgBoxManager.Instance != null)
            {
                MsgBoxManager.Instance.MsgBoxNotice.Open(null, "ui_club_mandate_fail_limit_title", "ui_club_mandate_fail_limit_content");
            }
            Open(false);
            transform.parent.GetComponent<ClubMemeberHisPanel>().ReloadAll();
        }
        else if (msg.result == 4)
        {
            if (MsgBoxManager.Instance != null)
            {
                MsgBoxManager.Instance.MsgBoxNotice.Open(null, "ui_club_mandate_fail_limit_title", "ui_club_mandate_member_disconnect_content");
            }
            Open(false);
            transform.parent.GetComponent<ClubMemeberHisPanel>().ReloadAll();
        }
        else if (msg.result != 0)
        {
            if (MsgBoxManager.Instance != null)
            {
                MsgBoxManager.Instance.MsgBoxNotice.Open(null, "ui_club_mandate_fail_limit_title", "ui_club_user_information_mandate_error" + msg.result);
            }
            Open(false);
            transform.parent.GetComponent<ClubMemeberHisPanel>().ReloadAll();
        }
        else
        {
            // On success the message box gets CloseAll as its callback. Closing therefore goes
            // through a fresh club-info request and a full panel close rather than a plain reload.
            if (ClubMainPanel.Instance != null)
            {
                ClubMainPanel.Instance.m_ClubMsg.OpenClubMsg(CloseAll, m_ClubMember.Club, "ui_club_user_information_mandate", String.Format(DBManager.Instance.GetText("ui_club_mandate_success_content"), m_ClubMember.Nickname), null, false);
            }
        }
    }

    void OnClickIntroWriteBtn()
    {
        // Focusing the input lets the player type. The result arrives through OnSubmitIntro when
        // submitted.
        m_IntroduceInput.selected = true;
    }

    void OnSubmitIntro(string chatMsg)
    {
        // Symbols are stripped first, so every later check and the text that is sent use the
        // stripped form.
        chatMsg = NGUITools.StripSymbols(chatMsg);

        // Blank input, or text equal to the current introduction after trimming, restores the old
        // text and sends nothing. The comparison uses the trimmed text, but the untrimmed string
        // is what gets sent.
        if (string.IsNullOrEmpty(chatMsg.Trim()) || m_ClubMember.Introduce.Equals(chatMsg.Trim()))
        {
            m_IntroduceInput.text = m_ClubMember.Introduce;
            return;
        }

        // Text with prohibited words is not sent. The input keeps the text with those words
        // removed so the player can edit it, and a notice explains why.
        if (DBManager.Instance.IsProhibited(chatMsg, false, true))
        {
            m_IntroduceInput.text = DBManager.Instance.RemoveProhibited(chatMsg, false, true);

            MsgBoxManager.Instance.MsgBoxNotice.Open(null, "ui_club_info_intro_title", "ui_forum_popup_impossible");
            return;
        }

        // Catches text made only of asterisks and spaces. For example, " ** " is empty after the
        // replace and trim, so the old introduction is restored.
        if (string.IsNullOrEmpty(chatMsg.Replace("*", string.Empty).Trim()))
        {
            m_IntroduceInput.text = m_ClubMember.Introduce;
            return;
        }

        NetworkManager.Instance.RegMsgReceiver(MSG_COMMAND.SC_CLUB_MEM_INTRODUCE_UPDATE, this);

        CS_Club_Mem_Introduce_Update sendMsg = new CS_Club_Mem_Introduce_Update();
        CNetConverter.ByteCopy(chatMsg, sendMsg.introduce);
        sendMsg.club_sid = m_ClubMember.Club.club_sid;
        NetworkManager.Instance.ReqSendMsg(sendMsg);
    }

    void OnRecv_SC_Club_Mem_Introduce_Update(SC_Club_Mem_Introduce_Update msg)
    {
        NetworkManager.Instance.DeregMsgReceiver(MSG_COMMAND.SC_CLUB_MEM_INTRODUCE_UPDATE, this);

        // Club info is re-requested for every result, before the result is checked.
        CS_Club_Mem_ClubInfo sendMsg = new CS_Club_Mem_ClubInfo();
        NetworkManager.Instance.ReqSendMsg(sendMsg);

        if (msg.result == 1)
        {
            if (MsgBoxManager.Instance != null)
            {
                MsgBoxManager.Instance.MsgBoxNotice.Open(null, "ui_club_info_intro_title", "ui_forum_error_db_error");
            }
            Open(false);
            transform.parent.GetComponent<ClubMemeberHisPanel>().ReloadAll();
        }
        else if (msg.result != 0)
        {
            if (MsgBoxManager.Instance != null)
            {
                MsgBoxManager.Instance.MsgBoxNotice.Open(null, "ui_club_info_intro_title", "ui_club_info_intro_error" + msg.result);
            }
            Open(false);
            transform.parent.GetComponent<ClubMemeberHisPanel>().ReloadAll();
        }
        else
        {
            // The label and cached member copy the input field's current text, not the stripped
            // string that was sent.
            transform.parent.GetComponent<ClubMemeberHisPanel>().ReloadAll();
            m_Introduce.text = m_IntroduceInput.text;
            m_ClubMember.Introduce = m_IntroduceInput.text;
        }
    }


    void SetClubMemberInfo(ClubMember Chmsg)
    {
        // A placeholder card with only the ace id and skin indexes set is built so ResourceManager
        // can draw the thumbnail.
        m_ClubMember = Chmsg;

        InvenCard tempCard = new InvenCard(0, m_ClubMember.AceCharId, 1, 0, 0, 0, 0, 0, 0, 0, null, null, 0, 0, 0);
        tempCard.CardOwner = eINVENCARD_OWN.NONE;
        tempCard.EquipBasicSkinIdx = m_ClubMember.BasicSkin;
        tempCard.EquipSpecialSkinIdx = m_ClubMember.SpecialSkin;
        Singleton<ResourceManager>.Instance.
        SetCharThumbnailImgSpr(m_UserIcon, tempCard);

        m_ClubUserLabel.text = string.Format("[{0}] {1}", Chmsg.Level, Chmsg.Nickname);

        gameObject.SetActive(true);

        m_Introduce.text = Chmsg.Introduce;
        m_IntroduceInput.text = Chmsg.Introduce;

        // isMyClub requires the viewer to have a club with the same club_sid. isMe compares the
        // viewer's handle with the member's account sid.
        bool isMyClub = Singleton<ClubManager>.Instance.IsMyClubExist && Singleton<ClubManager>.Instance.MyClub.Club.club_sid == Chmsg.Club.club_sid;
        bool isClubLeader = Singleton<ClubManager>.Instance.IsClubLeader(Chmsg.Club);
		bool isMe = PlayerAssetManager.Instance.AssetInfo.UserHandle == Chmsg.AccoutSid;

        // Examples. A leader viewing another member sees handover and deport, with withdraw
        // hidden. A leader viewing themself sees handover dimmed and withdraw active with the
        // dismantle label. An ordinary member sees withdraw active on themself and dimmed on
        // others. Join-request entries (IsJoin) never show these three buttons.
        m_MasterMandate.SetActive(isMyClub && isClubLeader && !Chmsg.IsJoin);
        SetAlphaGroup(m_MasterMandate, !isMe);
        // Only the member themself sees the introduction edit control.
        m_Intro.SetActive(isMe);
        m_Deport.SetActive(isMyClub && isClubLeader && !isMe && !Chmsg.IsJoin);
        m_Withdraw.SetActive(isMyClub && (!isClubLeader || isMe) && !Chmsg.IsJoin);
        SetAlphaGroup(m_Withdraw, isMe);

        // The label follows IsClubLeader alone, the same check OnClickUserWithdrawBtn uses to
        // choose dismantle over leave.
        if (isClubLeader)
        {
            m_Withdraw.transform.Find("Label").GetComponent<UIStaticLabel>().text = DBManager.Instance.GetText("ui_club_dismantle_title");
        }
        else
        {
            m_Withdraw.transform.Find("Label").GetComponent<UIStaticLabel>().text = DBManager.Instance.GetText("ui_club_withdraw_button");
        }

        // Profile and friend buttons are dimmed and send no click message when viewing oneself.
        SetAlphaGroup(m_UserInfo, !isMe);
        SetAlphaGroup(m_Friend, !isMe);
    }

    /// <summary>
    /// Back-button path; it closes exactly like the close button.
    /// </summary>
    public void AppBackButtonClick()
    {
        OnClickCloseBtn();
    }
}
