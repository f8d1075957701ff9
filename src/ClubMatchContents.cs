/*
 * Drives the club match screen. It hides every sub-panel, then either shows the last match result
 * or asks the server for club PVP info, and opens the main panel to match the reply. The reply
 * handler reads member records or the current match info from NetworkManager's receive buffer and
 * updates ClubManager's season fields and the club ball reset count. When the match has no
 * playable player, it reports a forced loss instead. The match-complete reply is stored in
 * ClubManager and Open runs again.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class ClubMatchContents : MonoBehaviour {
    public ClubMatchMain m_ClubMatchMain;
    public ClubMatchMemberSelect m_ClubMatchMemberSelect;
    public ClubMatchVSInfo m_ClubMatchVSInfo;
    public ClubWarVSResult m_ClubWarVSResult;
    public GameListCLUB m_GameListClub;
    public ClubMatchWeatherSelectPopup m_WeatherSelect;
    public ClubWarItemPopup m_ClubWarItemPopup;
    public ClubScoutPanel m_ClubScoutPanel;
    public GameObject m_Bg;

    /// <summary>
    /// Registers for SC_CLUB_PVP_INFO before sending, so the reply reaches OnRecv_SC_Club_Pvp_Info.
    /// The request reads MyClub.Club, so a club must exist.
    /// </summary>
    public void Open() {
        m_Bg.SetActive(true);
        m_ClubMatchMain.gameObject.SetActive(false);
        m_ClubMatchMemberSelect.gameObject.SetActive(false);
        m_ClubMatchVSInfo.gameObject.SetActive(false);
        m_ClubWarVSResult.gameObject.SetActive(false);
        m_ClubScoutPanel.gameObject.SetActive(false);
        if (Singleton<ClubManager>.Instance.ClubPVPMatchCompleteMsg != null && Singleton<ClubManager>.Instance.ClubPVPMatchCompleteMsg.result == 1) {
            m_ClubWarVSResult.Open();
        } else {
            SingletonBehaviour<NetworkManager>.Instance.RegMsgReceiver(MSG_COMMAND.SC_CLUB_PVP_INFO, this);
            CS_Club_Pvp_Info msg = new CS_Club_Pvp_Info();
            msg.club_sid = Singleton<ClubManager>.Instance.MyClub.Club.club_sid;
            SingletonBehaviour<NetworkManager>.Instance.ReqSendMsg(msg, false);
        }
    }

    public void OpenClubMemberSelect(List<ClubMatchMemberData> pvpmembers, DateTime CooltimeFreeEnd) {
        m_ClubMatchMain.gameObject.SetActive(false);
        m_ClubMatchVSInfo.gameObject.SetActive(false);
        m_ClubWarVSResult.gameObject.SetActive(false);
        m_ClubScoutPanel.gameObject.SetActive(false);
        m_ClubMatchMemberSelect.Open(pvpmembers, CooltimeFreeEnd);
    }
    /// <summary>
    /// Passes the given match info to the VS panel; the overload below opens it without arguments.
    /// </summary>
    public void OpenClubMatchVSInfo(Club_Pvp_MatchInfo m_PVPMatchInfo) {
        m_ClubMatchMain.gameObject.SetActive(false);
        m_ClubMatchMemberSelect.gameObject.SetActive(false);
        m_ClubWarVSResult.gameObject.SetActive(false);
        m_ClubScoutPanel.gameObject.SetActive(false); ;
        m_ClubMatchVSInfo.Open(m_PVPMatchInfo);
    }

    public void OpenClubMatchVSInfo() {
        m_ClubMatchMain.gameObject.SetActive(false);
        m_ClubMatchMemberSelect.gameObject.SetActive(false);
        m_ClubWarVSResult.gameObject.SetActive(false);
        m_ClubScoutPanel.gameObject.SetActive(false);
        ;
        m_ClubMatchVSInfo.Open();
    }

    /// <summary>
    /// Also hides the background, unlike the other panel openers.
    /// </summary>
    public void OpenClubScoutPanel() {
        m_ClubMatchMain.gameObject.SetActive(false);
        m_ClubMatchMemberSelect.gameObject.SetActive(false);
        m_ClubWarVSResult.gameObject.SetActive(false);
        m_ClubMatchVSInfo.gameObject.SetActive(false);
        m_Bg.SetActive(false);
        m_ClubScoutPanel.Open(true, ClubScoutPanel.eClubScoutType.NORMAL, true);
    }

    /// <summary>
    /// result_type 1 carries a member list and 2 carries the current match info. Any other value
    /// shows an error notice whose callback runs the app's back action.
    /// </summary>
    void OnRecv_SC_Club_Pvp_Info(SC_Club_Pvp_Info msg, int attachedInfoStartOffset) {
        if (msg.result_type == 1) {
            // Records are fixed-size and sit back to back from attachedInfoStartOffset, with
            // msg.result as their count. If the size were 20, record 2 would start at offset + 40.
            int size = CNetConverter.GetSize<Club_Pvp_Member>();
            List<ClubMatchMemberData> m_PVPMembers = new List<ClubMatchMemberData>();
            for (int i = 0; i < msg.result; i++) {
                ClubMatchMemberData clubPVPMember = new ClubMatchMemberData(CNetConverter.ByteArrayToObject<Club_Pvp_Member>(SingletonBehaviour<NetworkManager>.Instance.RecvBuf, attachedInfoStartOffset + (i * size)));
                m_PVPMembers.Add(clubPVPMember);
            }
            m_PVPMembers.Sort(SortMembers);
            Singleton<ClubManager>.Instance.IsPreSeason = msg.free_season;
            // season_remain is read as seconds from now.
            Singleton<ClubManager>.Instance.SeasonEndTime = DateTime.Now + new TimeSpan(0, 0, msg.season_remain);
            Singleton<ClubManager>.Instance.RewardCk = msg.reward_ck;
            SingletonBehaviour<PlayerAssetManager>.Instance.ClubGlobeResetCount = msg.club_ball_reset_count;
            // A remaining time of 0 or less becomes now minus one second, so the free period
            // counts as already over.
            DateTime cooltimeFreeEnd = DateTime.Now + new TimeSpan(0, 0, msg.mem_select_free_remain_second > 0 ? msg.mem_select_free_remain_second : -1);
            m_ClubMatchMain.Open(msg.rank, m_PVPMembers, cooltimeFreeEnd);
        } else if (msg.result_type == 2) {
            Club_Pvp_MatchInfo m_PVPMatchInfo = CNetConverter.ByteArrayToObject<Club_Pvp_MatchInfo>(SingletonBehaviour<NetworkManager>.Instance.RecvBuf, attachedInfoStartOffset);
            Singleton<ClubManager>.Instance.IsPreSeason = msg.free_season;
            Singleton<ClubManager>.Instance.SeasonEndTime = DateTime.Now + new TimeSpan(0, 0, msg.season_remain);
            Singleton<ClubManager>.Instance.RewardCk = msg.reward_ck;
            SingletonBehaviour<PlayerAssetManager>.Instance.ClubGlobeResetCount = msg.club_ball_reset_count;
            Singleton<ClubManager>.Instance.ClubMatchInfo = m_PVPMatchInfo;
            bool noMatchPlayerCase = true;
            Club_Pvp_Matching_Player my = new Club_Pvp_Matching_Player();
            Club_Pvp_Matching_Player enemy = new Club_Pvp_Matching_Player();
            // my starts at the default vsorder and ends as the player with the highest vsorder
            // above it. enemy starts at 10 and ends as the lowest vsorder below 10 among players
            // whose match_result is not 2.
            enemy.vsorder = 10;
            for (int i = 0; i < m_PVPMatchInfo.match_player.Length; i++) {
                if (my.vsorder < m_PVPMatchInfo.match_player[i].vsorder)
                    my = m_PVPMatchInfo.match_player[i];
                if (enemy.vsorder > m_PVPMatchInfo.match_player[i].vsorder && m_PVPMatchInfo.match_player[i].match_result != 2)
                    enemy = m_PVPMatchInfo.match_player[i];
                // The match counts as unplayable unless some player has camp_sort 0 and a
                // match_result other than 2.
                if (m_PVPMatchInfo.match_player[i].camp_sort == 0 && m_PVPMatchInfo.match_player[i].match_result != 2) noMatchPlayerCase = false;
            }
            if (noMatchPlayerCase) {
                CS_Club_Pvp_Match_Complete msg_n = new CS_Club_Pvp_Match_Complete();
                msg_n.club_sid = Singleton<ClubManager>.Instance.MyClub.Club.club_sid;
                msg_n.enemy_team_account_sid = enemy.account_sid;
                msg_n.point = 0;
                msg_n.lose_point = 1; //패배 강제 처리
                msg_n.my_team_account_sid = my.account_sid;
                // The receiver is registered before sending so the reply is not missed.
                SingletonBehaviour<NetworkManager>.Instance.RegMsgReceiver(MSG_COMMAND.SC_CLUB_PVP_MATCH_COMPLETE, this);
                SingletonBehaviour<NetworkManager>.Instance.ReqSendMsg(msg_n, false); // 패배 처리용 메시지 발송
            } else {
                m_ClubMatchMain.Open(msg.rank, m_PVPMatchInfo);
            }
        } else {
            // 에러 처리 && 팝업 표시
            if (MsgBoxManager.Instance != null)
                MsgBoxManager.Instance.MsgBoxNotice.Open(() => { AppBackButtonManager.Instance.ExecuteBack(); }, "ui_club_info_war_title", "ui_forum_error_db_error", null, null, false);
            return;
        }
    }

    /// <summary>
    /// If both refresh times have passed, higher Ability comes first. Otherwise the sort is
    /// ascending by seconds left, so a member at -5 seconds comes before one at 30.
    /// </summary>
    int SortMembers(ClubMatchMemberData x, ClubMatchMemberData y) {
        TimeSpan xTime = x.RefreshAt - System.DateTime.Now;
        TimeSpan yTime = y.RefreshAt - System.DateTime.Now;
        if (xTime.TotalSeconds <= 0 && yTime.TotalSeconds <= 0) {
            return y.Ability.CompareTo(x.Ability);
        } else {
            return xTime.TotalSeconds.CompareTo(yTime.TotalSeconds);
        }
    }

    /// <summary>
    /// Stops listening, stores the reply and reruns Open. If the stored result is 1, Open shows the
    /// result screen instead of requesting info again.
    /// </summary>
    private void OnRecv_SC_Club_Pvp_Match_Complete(SC_Club_Pvp_Match_Complete msg) {
        SingletonBehaviour<NetworkManager>.Instance.DeregMsgReceiver(
            MSG_COMMAND.SC_CLUB_PVP_MATCH_COMPLETE, this);
        Singleton<ClubManager>.Instance.ClubPVPMatchCompleteMsg = msg;
        Open();
    }
}
