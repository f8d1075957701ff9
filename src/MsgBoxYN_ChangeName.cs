/*
 * Runs a multi-step popup for renaming the player's nickname or club. Open picks the category and
 * the first step. OnClickYesBtn then advances through the steps: cost check at step 0, name entry
 * at step 1, and confirmation with the cost at step 2, which sends the request. Step 3 is the
 * club-less view with no yes or no buttons. SetStep owns CurStep and swaps the visible step object
 * and labels. The server reply arrives in an OnRecv handler registered just before sending, which
 * updates cash and the name or reports the error.
 */
using UnityEngine;
using System;
using System.Text;

public class MsgBoxYN_ChangeName : MonoBehaviour
{
    public UISprite m_TopIcon;
    public UISprite m_TopSpinEff;
    public GameObject m_NameObj;
    public UILabel m_NameLabel;
    public UILabel m_TitleLabel;
    public UIInput m_Input;

    public GameObject[] m_StepObjs;

    public GameObject m_YBtnObj;
    public GameObject m_NBtnObj;
    public UILabel m_YBtnLabel;
    public UILabel m_NBtnLabel;


    /// <summary>
    /// The cost is read from DBManager on every access rather than cached.
    /// </summary>
    public static int NickNameChangeCost
    {
        get
        {
            return DBManager.Instance.GetNickNameChangeCost();
        }
    }

    public static int ClubNameChangeCost
    {
        get
        {
            return DBManager.Instance.GetClubNameChangeCost();
        }
    }

    public eNameCategory CurCategory { get; private set; }
    /// <summary>
    /// The index into m_StepObjs of the step currently shown; it starts at 0, and SetStep hides
    /// that object before switching.
    /// </summary>
    public int CurStep { get; private set; }


    /// <summary>
    /// The box stays registered with AppBackButtonManager exactly while it is enabled, so the back
    /// button closes it only then.
    /// </summary>
    void OnEnable()
    {
        AppBackButtonManager.Instance.AddObject(this);
    }

    void OnDisable()
    {
        AppBackButtonManager.Instance.RemoveObject(this);
    }

    void AppBackButtonClick()
    {
        OnClickCloseBtn();
    }

    void Awake()
    {
        // The validator runs for each typed character; returning (char)0 rejects the character and
        // returning c accepts it.
        m_Input.validator = OnValidateName;
    }

    char OnValidateName(string currentText, char c)
    {
        // The adjusted length adds half the surplus of bytes over characters. For example, 12
        // bytes from an 8-character text give (12 - 8) / 2 + 8 = 10, which with maxChars 10
        // rejects the next character.
        byte[] buf = Util.GetBytes(currentText);

        if (buf.Length >= m_Input.maxChars)
        {
            int length = (buf.Length - currentText.Length) / 2 + currentText.Length;
            if (length >= m_Input.maxChars)
                return (char)0;
        }

        return c;
    }

    /// <summary>
    /// Clears the input and returns to step 1. With no ids it stops there, as after a server retry;
    /// otherwise it shows a notice, using the category's title when titleId is null.
    /// </summary>
    void ReInput(string titleId = null, string contId = null)
    {
        m_Input.text = string.Empty;

        if (CurStep != 1)
            SetStep(1);

        if(titleId == null && contId == null)
            return;

        if (titleId == null)
            titleId = (CurCategory == eNameCategory.NICKNAME) ? "ui_cashshop_change_nickname_title" : "ui_cashshop_change_clubname_title";

        if (MsgBoxManager.Instance != null)
            MsgBoxManager.Instance.MsgBoxNotice.Open(null, titleId, contId);
    }

    public void Open(eNameCategory category)
    {
        CurCategory = category;

        gameObject.SetActive(true);

        // All step objects are hidden first, so that only the step chosen below is visible.
        for(int i = 0; i < m_StepObjs.Length; ++i)
        {
            m_StepObjs[i].SetActive(false);
        }

        if (category == eNameCategory.NICKNAME)
        {
            m_TopIcon.spriteName = "ticket_nickname";
            m_TopSpinEff.spriteName = "EF_arrow_violet";
            m_NameLabel.text = PlayerAssetManager.Instance.NickName;
            m_TitleLabel.text = DBManager.Instance.GetText("ui_cashshop_change_nickname_title");
        }
        else
        {
            m_TopIcon.spriteName = "ticket_clubtitle";
            m_TopSpinEff.spriteName = "EF_arrow_green";
            m_NameLabel.text = Singleton<ClubManager>.Instance.GetClubName();
            m_TitleLabel.text = DBManager.Instance.GetText("ui_cashshop_change_clubname_title");

            // A player with no club name skips the cost step and goes to step 3 with the
            // current-name display hidden.
            if (string.IsNullOrEmpty(m_NameLabel.text))
            {
                m_NameObj.SetActive(false);
                SetStep(3);
                return;
            }
            m_NameObj.SetActive(true);
        }

        SetStep(0);
    }

    public void SetStep(int step)
    {
        // The previous step's object is hidden before CurStep changes, because CurStep is the only
        // record of which object is shown.
        m_StepObjs[CurStep].SetActive(false);
        CurStep = step;

        GameObject parentObj = m_StepObjs[step];
        parentObj.SetActive(true);

        UILabel label0 = null;
        UILabel label1 = null;
        // Only steps 0 to 2 have child objects named NoticeLabel0 and NoticeLabel1; step 3 never
        // looks them up, and its yes and no buttons are hidden.
        if (step != 3)
        {
            label0 = parentObj.transform.Find("NoticeLabel0").GetComponent<UILabel>();
            label1 = parentObj.transform.Find("NoticeLabel1").GetComponent<UILabel>();
        }

        m_YBtnObj.SetActive(!(step == 3));
        m_NBtnObj.SetActive(!(step == 3));

        switch (step)
        {
            case 0:
                m_Input.gameObject.SetActive(false);

                m_YBtnLabel.text = DBManager.Instance.GetText("ui_friend_yes");
                m_NBtnLabel.text = DBManager.Instance.GetText("ui_friend_no");

                if (CurCategory == eNameCategory.NICKNAME)
                {
                    label0.text = DBManager.Instance.GetText("ui_cashshop_change_nickname_info1");
                    label1.text = DBManager.Instance.GetText("ui_cashshop_change_nickname_info2");
                }
                else
                {
                    label0.text = DBManager.Instance.GetText("ui_cashshop_change_clubname_info1");
                    label1.text = DBManager.Instance.GetText("ui_cashshop_change_clubname_info2");
                }

                break;
            // Step 1 makes the input editable and empties it for a fresh entry.
            case 1:
                m_Input.gameObject.SetActive(true);
                m_Input.enabled = true;
                m_Input.collider.enabled = true;
                m_Input.text = string.Empty;

                m_YBtnLabel.text = DBManager.Instance.GetText("ui_button_confirm");
                m_NBtnLabel.text = DBManager.Instance.GetText("ui_ch_button_cancel");

                if (CurCategory == eNameCategory.NICKNAME)
                {
                    label0.text = DBManager.Instance.GetText("ui_cashshop_change_nickname_info3");
                    label1.text = DBManager.Instance.GetText("ui_cashshop_change_nickname_info4");
                }
                else
                {
                    label0.text = DBManager.Instance.GetText("ui_cashshop_change_clubname_info3");
                    label1.text = DBManager.Instance.GetText("ui_cashshop_change_clubname_info4");
                }
                break;
            // Step 2 keeps the typed name visible but locks the input and its collider, and shows
            // the cost with thousands separators.
            case 2:
                m_Input.gameObject.SetActive(true);
                m_Input.enabled = false;
                m_Input.collider.enabled = false;

                m_YBtnLabel.text = DBManager.Instance.GetText("ui_button_confirm");
                m_NBtnLabel.text = DBManager.Instance.GetText("ui_ch_button_cancel");

                if (CurCategory == eNameCategory.NICKNAME)
                {
                    label0.text = string.Format(DBManager.Instance.GetText("ui_cashshop_change_nickname_info5"),
                        UIUtil.ConvertToNumStrWithComma(NickNameChangeCost));
                    label1.text = DBManager.Instance.GetText("ui_cashshop_change_nickname_info6");
                }
                else
                {
                    label0.text = string.Format(DBManager.Instance.GetText("ui_cashshop_change_clubname_info5"),
                        UIUtil.ConvertToNumStrWithComma(ClubNameChangeCost));
                    label1.text = DBManager.Instance.GetText("ui_cashshop_change_clubname_info6");
                }
                break;
            case 3:
                m_Input.gameObject.SetActive(false);
                break;

        }
    }

    void OnClickCloseBtn()
    {
        gameObject.SetActive(false);
    }

    void OnClickClubListBtn()
    {
        if (MenuMain.instance != null)
        {
            MenuMain.instance.MsgBoxMainStore.CloseSafe();
            MenuMain.instance.ShowClub(true, ClubMainPanel.eClubTabType.LIST);
        }
        OnClickCloseBtn();
    }

    void OnClickClubCreateBtn()
    {
        // The required home level is stored as text and parsed as an integer. Players below it get
        // an error notice instead of the club screen, and the box closes either way.
        int createRank = int.Parse(DBManager.Instance.GetText("ui_club_create_rank"));
        if (PlayerAssetManager.Instance.AssetInfo.HomeLv < createRank)
        {
            if (MsgBoxManager.Instance != null)
                MsgBoxManager.Instance.MsgBoxNotice.Open(null, "ui_club_creation_popup_title", "ui_club_creation_popup_error5");
        }
        else if (MenuMain.instance != null)
        {
            MenuMain.instance.MsgBoxMainStore.CloseSafe();
            MenuMain.instance.ShowClub(true, ClubMainPanel.eClubTabType.MYCLUB);
        }
        OnClickCloseBtn();
    }

    /// <summary>
    /// Each step gates the next. Step 0 checks cash against the category's cost, and a shortfall
    /// closes this box and opens the buy-cash prompt. Step 1 needs CheckName to pass. Step 2 sends
    /// the request.
    /// </summary>
    void OnClickYesBtn()
    {
        switch(CurStep)
        {
            case 0:
                int cost = (CurCategory == eNameCategory.NICKNAME) ? NickNameChangeCost : ClubNameChangeCost;
                if (PlayerAssetManager.Instance.Cash < cost)
                {
                    if (MsgBoxManager.Instance != null)
                        MsgBoxManager.Instance.MsgBoxYN.OpenGotoShopForBuyCash("ui_transfer_chronostone_shortage_title", "ui_cashshop_chrono_shortage");

                    gameObject.SetActive(false);
                }
                else
                {
                    SetStep(1);
                }
                break;
            case 1:
                if (CheckName(m_Input.text))
                    SetStep(2);
                break;
            case 2:
                SendMsg();
                break;            
        }
    }

    bool CheckName(string name)
    {
        // Club names are stripped of symbols and trimmed. A name that becomes empty once '*'
        // characters are also removed is rejected.
        if (CurCategory == eNameCategory.CLUBNAME)
        {
            name = NGUITools.StripSymbols(name).Trim();

            string tempStr = name.Replace("*", string.Empty).Trim();

            if (string.IsNullOrEmpty(tempStr))
            {
                ReInput(null, "ui_cashshop_change_clubname_error1");
                return false;
            }
        }

        // Each character must fall in one of the listed letter, digit or script ranges, or the
        // whole name is rejected and the player returns to entry.
        foreach (char c in name)
        {
            if ((c >= 'a' && c <= 'z') ||   // 영문소문자
                (c >= 'A' && c <= 'Z') ||   // 영문대문자
                (c >= '0' && c <= '9') ||   // 숫자
                (c >= 0xAC00 && c <= 0xD7AF) || // 한글
                (c >= 0xC0 && c <= 0x2AF) ||    // 서양문자              
                (c >= 0x4E00 && c <= 0x9FBF) || // 한문
                (c >= 0x3040 && c <= 0x309f) || // 히라가나
                (c >= 0x30A0 && c <= 0x30ff) || // 가타카나 + 반각카타카나기호 + 반각자모 + 전각영숫자 + 완성형 한글 + 전각약물 + 특수기호 + UniHan 공용한자 + 괘선 + 특수기호
                (c >= 0x4E00 && c <= 0xA000) || // 중국 한문                
                (c >= 0x3400 && c <= 0x4DC0) || // 중국 한문 확장 Ａ
                (c >= 0x20000 && c <= 0x2A6E0) || (c >= 0x2A700 && c <= 0x2B740) || (c >= 0x2B740 && c <= 0x2B820) ||  // 중국 기본 한문및 중국 한문 확장 B
                (c >= 0xF900 && c <= 0xFB00) || // 호환용 한자
                (c >= 0x4E00 && c <= 0xA000) || // 공통 한자                
                (c >= 0x2F800 && c <= 0x2FA20) ||// 호환용 보충 한자                
                (c >= 0x9FA6 && c <= 0x9FCC))
            {
                continue;
            }
            else
            {
                ReInput(null, "ui_forum_popup_impossible");
                return false;
            }
        }
        // The empty check comes after the loop because an empty name passes the loop without any
        // iteration.
        if (string.IsNullOrEmpty(name))
        {
            ReInput(null, (CurCategory == eNameCategory.NICKNAME) ? "ui_nickname_error1" : "ui_cashshop_change_clubname_error1");
            return false;
        }

        // A name that passes the character checks can still be refused by DBManager's
        // prohibited-word check.
        if (DBManager.Instance.IsProhibited(name, true, false))
        {
            ReInput(null, "ui_forum_popup_impossible");
            return false;
        }

        return true;
    }

    void SendMsg()
    {
        if (CurCategory == eNameCategory.NICKNAME)
        {
            // The receiver is registered before the request is sent, so the reply reaches
            // OnRecv_SC_Change_NickName.
            NetworkManager.Instance.RegMsgReceiver(MSG_COMMAND.SC_CHANGE_NICKNAME, this);

            CS_Change_NickName req = new CS_Change_NickName();
            CNetConverter.ByteCopy(m_Input.text, req.nickname);
            NetworkManager.Instance.ReqSendMsg(req);
        }
        else
        {
            NetworkManager.Instance.RegMsgReceiver(MSG_COMMAND.SC_CHANGE_CLUBNAME, this);

            CS_Change_ClubName req = new CS_Change_ClubName();
            // The club name is stripped of symbols and trimmed the same way as in CheckName before
            // it is copied into the request.
            string nickname = NGUITools.StripSymbols(m_Input.text).Trim();            
            CNetConverter.ByteCopy(nickname, req.name);
            NetworkManager.Instance.ReqSendMsg(req);
        }
    }

    void OnRecv_SC_Change_NickName(SC_Change_NickName msg)
    {
        // The receiver is deregistered first, so that each request is matched with a single reply.
        NetworkManager.Instance.DeregMsgReceiver(MSG_COMMAND.SC_CHANGE_NICKNAME, this);

        if (msg.result == (int)SC_GameCommon.E_ERROR_GAME.NONE)
        {
            // On success the cash balance is replaced by the server's remaining amount, not
            // decremented locally.
            PlayerAssetManager.Instance.Cash = msg.remain_cost;

            PlayerAssetManager.Instance.AssetInfo.NickName = msg.nickname;

            if (MsgBoxManager.Instance != null)
                MsgBoxManager.Instance.MsgBoxNotice.Open(null, "ui_cashshop_change_nickname_title", "ui_cashshop_change_nickname_info7");

            if (MenuMain.instance != null)
            {
                MenuMain.instance.MainTopUserInfo.GetComponent<TopUserInfo>().RefreshName();
                MenuMain.instance.MsgBoxMainStore.RefreshContentsSafe();
            }

            gameObject.SetActive(false);
        }
        else
        {
            bool retry =false;
            string title = "ui_cashshop_change_nickname_title", desc = null;

            switch(msg.result)
            {                
                // Lacking money closes this box and opens the buy-cash prompt, returning early so
                // no extra notice is shown.
                case (int)SC_GameCommon.E_ERROR_GAME.NOT_ENOUGH_MONEY:
                    if (MsgBoxManager.Instance != null)
                        MsgBoxManager.Instance.MsgBoxYN.OpenGotoShopForBuyCash("ui_cashshop_change_nickname", "ui_cashshop_chrono_shortage");
                    gameObject.SetActive(false);
                    return;
                case (int)SC_GameCommon.E_ERROR_GAME.OVERLAP_NICKNAME:
                    desc = "ui_cashshop_change_nickname_error1";
                    // Only a duplicate name sets retry, returning to step 1 input after the
                    // notice; every other error closes the box.
                    retry = true;
                    break;
                case (int)SC_GameCommon.E_ERROR_GAME.IMPROPER_NICKNAME:
                    desc = "ui_cashshop_change_nickname_error3";
                    break;
                default:
                    desc = "ui_forum_error_db_error";
                    break;
            }

            if (MsgBoxManager.Instance != null)
                MsgBoxManager.Instance.MsgBoxNotice.Open(null, title, desc);

            if (retry)
                ReInput();
            else
                gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Mirrors the nickname handler, adding a not-club-owner error. A duplicate club name is the
    /// only case that lets the player retype.
    /// </summary>
    void OnRecv_SC_Change_ClubName(SC_Change_ClubName msg)
    {
        NetworkManager.Instance.DeregMsgReceiver(MSG_COMMAND.SC_CHANGE_CLUBNAME, this);

        if (msg.result == (int)SC_GameCommon.E_ERROR_GAME.NONE)
        {
            PlayerAssetManager.Instance.Cash = msg.remain_cost;

            Singleton<ClubManager>.Instance.SetClubName(msg.name);

            if (MsgBoxManager.Instance != null)
                MsgBoxManager.Instance.MsgBoxNotice.Open(null, "ui_cashshop_change_clubname_title", "ui_cashshop_change_clubname_info7");

            if (MenuMain.instance != null)
            {
                MenuMain.instance.MsgBoxMainStore.RefreshContentsSafe();
            }

            gameObject.SetActive(false);
        }
        else
        {
            bool retry = false;
            string title = "ui_cashshop_change_clubname_title", desc = null;

            switch (msg.result)
            {
                case (int)SC_GameCommon.E_ERROR_GAME.NOT_ENOUGH_MONEY:
                    if (MsgBoxManager.Instance != null)
                        MsgBoxManager.Instance.MsgBoxYN.OpenGotoShopForBuyCash("ui_cashshop_change_clubname", "ui_cashshop_chrono_shortage");
                    gameObject.SetActive(false);
                    return;
                case (int)SC_GameCommon.E_ERROR_GAME.OVERLAP_CLUBNAME:
                    desc = "ui_club_join_search_fail_overlap";
                    retry = true;
                    break;
                case (int)SC_GameCommon.E_ERROR_GAME.NOT_CLUB_OWNER:
                    desc = "ui_cashshop_change_clubname_error3";
                    break;
                case (int)SC_GameCommon.E_ERROR_GAME.IMPROPER_CLUBNAME:
                    desc = "ui_cashshop_change_clubname_error2";
                    break;
                default:
                    desc = "ui_forum_error_db_error";
                    break;
            }
            if (MsgBoxManager.Instance != null)
                MsgBoxManager.Instance.MsgBoxNotice.Open(null, title, desc);

            if (retry)
                ReInput();
            else
                gameObject.SetActive(false);
        }
    }
}
