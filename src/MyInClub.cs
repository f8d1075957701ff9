/*
 * Drives the own-club home screen. On enable it sets the leader-only reset button, invest points,
 * attendance button and emblem, then the build panel list, and FixedUpdate keeps the attendance
 * button and countdown current. Button handlers register for the reply before sending network
 * requests, and the replies update ClubManager and PlayerAssetManager. The headquarters reset goes
 * through a confirm box, a local gold check, the reset request, and then a club info request. That
 * last reply replaces MyClub.Club and redraws the build list and invest points.
 */
using System;
using UnityEngine;

public class MyInClub : MonoBehaviour
{
    public ClubBuildPanel m_ClubBuildPanel = null;

    public GameObject BtnClubUsersObject = null;
    public GameObject BtnClubBattleObject = null;

    public GameObject PossibleBtnAttendRewardObject = null;
    public GameObject ImpossibleBtnAttendRewardObject = null;

    public GameObject BtnClubResetObject = null;

    public Transform ParentPointInfo = null;

    public EmblemBehaviour m_BtnBattleEmblem;

    private void OnEnable()
    {
        SetMyInClub();

        #region ClubRenew 클럽 본부능력 보드
        
        m_ClubBuildPanel.SetBuildItemList();

        #endregion
    }

    public void SetMyInClub()
    {
        // Without a club nothing here is set, though OnEnable still calls SetBuildItemList.
        if (false == Singleton<ClubManager>.Instance.IsMyClubExist)
            return;

        bool isClubLeader = Singleton<ClubManager>.Instance.IsClubLeader(Singleton<ClubManager>.Instance.MyClub.Club);
        BtnClubResetObject.SetActive(isClubLeader);

        // 클럽 투자포인트
        SetInvestPoint();
        // 클럽 출석체크
        SetAttendReward();
        // 배틀버튼 엠블럼 설정
        SetBattleBtnEmblem();
    }

    private void FixedUpdate()
    {
        SetAttendReward();
    }

    public void SetInvestPoint()
    {
        // The label is found by child name on each call.
        UILabel LabelPoint = ParentPointInfo.Find("LabelPoint").GetComponent<UILabel>();

        BasicClub basicClub = Singleton<ClubManager>.Instance.MyClub.Club;

        LabelPoint.text = basicClub.invest_point.ToString();
    }

    private void SetAttendReward()
    {
        TimeSpan timespan = Singleton<ClubManager>.Instance.CheckInPossibleTime - DateTime.Now;

        // Check-in is possible only once the time is in the past; exactly now, with TotalSeconds
        // at 0, still counts as waiting.
        bool isPossibleTime = timespan.TotalSeconds < 0;

        PossibleBtnAttendRewardObject.SetActive(isPossibleTime);
        ImpossibleBtnAttendRewardObject.SetActive(!isPossibleTime);

        if (!isPossibleTime)
        {
            UILabel LabelRemainTime = ImpossibleBtnAttendRewardObject.transform.Find("LabelRemainTime").GetComponent<UILabel>();
            LabelRemainTime.text = UIUtil.ConvertToCoolTimeStr2(ref timespan);
        }
    }

    void SetBattleBtnEmblem()
    {
        m_BtnBattleEmblem.SetData(Singleton<ClubManager>.Instance.MyClub.Club);
    }

    #region OnClick

    private void ClubUsersBtnClick()
    {
        if (ClubMainPanel.Instance != null)
            ClubMainPanel.Instance.OnClickClubMemberHis(Singleton<ClubManager>.Instance.MyClub.Club);
    }

    private void ClubBoardBtnClick()
    {
        if (ClubMainPanel.Instance != null)
            ClubMainPanel.Instance.OnClickClubBoard(Singleton<ClubManager>.Instance.MyClub.Club);
    }

    private void ClubBattleBtnClick()
    {
        MsgBoxManager.Instance.MsgBoxNotice.Open(null, "ui_club_war_button", "ui_club_war_dev_content");
    }

    private void AttendRewardBtnClick()
    {
        CS_Club_Mem_CheckIn sendMsg = new CS_Club_Mem_CheckIn();
        sendMsg.club_sid = Singleton<ClubManager>.Instance.MyClub.Club.club_sid;

        SingletonBehaviour<NetworkManager>.Instance.RegMsgReceiver(MSG_COMMAND.SC_CLUB_MEM_CHECKIN, this);
        SingletonBehaviour<NetworkManager>.Instance.ReqSendMsg(sendMsg);
    }

    private void OnRecv_SC_Club_Mem_CheckIn(SC_Club_Mem_CheckIn msg)
    {
        if (msg.result == 0)
        {
            // 성공 (출석보상 지급)
            Singleton<ClubManager>.Instance.CheckInPossibleTime = DateTime.Now.AddSeconds(82800);
            MsgBoxManager.Instance.MsgBoxNotice.Open(ReqClubInfo, "ui_club_attendance_button", "ui_club_attendance_content", null, null, true);
            return;
        }

        // Result 3 shows a failure box. Both boxes call ReqClubInfo when closed, and any other
        // result requests club info directly.
        if (msg.result == 3)
        {
            MsgBoxManager.Instance.MsgBoxNotice.Open(ReqClubInfo, "ui_club_attendance_fail_title", "ui_club_attendance_fail_content", null, null, true);
            return;
        }

        ReqClubInfo();
    }

    void ReqClubInfo()
    {
        // No receiver is registered before this send.
        CS_Club_Mem_ClubInfo sendMsg = new CS_Club_Mem_ClubInfo();
        SingletonBehaviour<NetworkManager>.Instance.ReqSendMsg(sendMsg);
    }

    #region ClubSkillRenew 마네지 본부 스킬 초기화 
    
    private void ClubSkillResetBtnClick()
    {
        // When every build is already at its minimum level there is nothing to reset, so only a
        // notice is shown.
        var isAllMostLevel = Singleton<ClubManager>.Instance.IsAllClubBuildMinLevel();

        if (isAllMostLevel)
        {
            MsgBoxManager.Instance.MsgBoxNotice.Open(null, "ui_club_build_reset_fail_title", "ui_club_build_reset_fail_content");
        }
        else
        {
            MsgBoxManager.Instance.MsgBoxYN.Open(OKClubSkillReset, "ui_ch_specialization_reset", "ui_club_build_reset_content", "ui_club_build_reset_button");
        }
    }

    void OKClubSkillReset()
    {
        // 300000 gold is required, checked here before anything is sent.
        if (SingletonBehaviour<PlayerAssetManager>.Instance.Gold < 300000)
        {
            MsgBoxManager.Instance.MsgBoxNotice.Open(null, "ui_ch_specialization_reset", "ui_ch_specialization_reset_fail", null, null, false);
            return;
        }
            
        CS_Club_Mst_Invest_Reset sendMsg = new CS_Club_Mst_Invest_Reset();
        sendMsg.club_sid = Singleton<ClubManager>.Instance.MyClub.Club.club_sid;

        SingletonBehaviour<NetworkManager>.Instance.RegMsgReceiver(MSG_COMMAND.SC_CLUB_MST_INVEST_RESET, this);
        SingletonBehaviour<NetworkManager>.Instance.ReqSendMsg(sendMsg);
    }

    void OnRecv_SC_Club_Mst_Invest_Reset(SC_Club_Mst_Invest_Reset msg)
    {
        // A non-zero result changes nothing.
        if (msg.result == 0)
        {
            // 골드 감소
            SingletonBehaviour<PlayerAssetManager>.Instance.Gold = msg.remain_gold;

            // 클럽 정보 받아옴
            CS_Club_Mem_ClubInfo sendMsg = new CS_Club_Mem_ClubInfo();

            SingletonBehaviour<NetworkManager>.Instance.RegMsgReceiver(MSG_COMMAND.SC_CLUB_MEM_CLUBINFO, this);
            SingletonBehaviour<NetworkManager>.Instance.ReqSendMsg(sendMsg);

            CSoundManager.Instance.PlaySound("snd_cashshop_st", true);
        }   
    }

    void OnRecv_SC_Club_Mem_ClubInfo(SC_Club_Mem_ClubInfo msg)
    {
        // Deregistering first means later club info replies no longer reach this handler.
        SingletonBehaviour<NetworkManager>.Instance.DeregMsgReceiver(MSG_COMMAND.SC_CLUB_MEM_CLUBINFO, this);

        // 클럽정보 셋팅
        Singleton<ClubManager>.Instance.MyClub.Club = msg.club_info;
        
        // 클럽 본부 셋팅
        m_ClubBuildPanel.SetBuildItemList();

        // 클럽 투자 포인트 셋팅
        SetInvestPoint();
    }
    
    #endregion // ClubSkillRenew

    #endregion
}
