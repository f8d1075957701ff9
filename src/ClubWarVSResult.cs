/*
 * Builds the club-war result screen from the match-complete message and the match info kept in
 * ClubManager. Open checks the message result and splits the match players into the own camp
 * (camp_sort 0) and the enemy camp. It marks the winner and decides whether the own side won, then
 * fills the two featured member panels, the order lists and the score labels. SetMatchResult reads
 * the message again, so Open clears it only at the very end. The back button reopens the
 * ClubMatchContents on the parent transform.
 */
using System.Collections.Generic;
using System;
using UnityEngine;

public class ClubWarVSResult : MonoBehaviour
{
    public UILabel m_MyClubNameTitle;
    public UILabel m_EnemyClubNameTitle;

    public ClubMatchVSMemberInfo m_MyClubMember;
    public ClubMatchVSMemberInfo m_EnemyClubMember;
    
    public ClubMatchOrderItem[] m_MyMemberOrder;
    public ClubMatchOrderItem[] m_EnemyMemberOrder;

    public UISprite m_ResultIcon;
    public GameObject m_ResultEff;

    public UILabel m_ClubPointTitle;
    public UILabel m_ClubPoint;
    public UILabel m_ClubBPointTitle;
    public UILabel m_ClubBPoint;

    public UIGrid m_MemPointParent;
    public UILabel m_MemPoint;
    public UILabel m_MemBPoint;
    public UILabel m_MemMPoint;

    private Club_Pvp_MatchInfo m_MatchInfo;

    private List<Club_Pvp_Matching_Player> m_MyPlayers;
    private List<Club_Pvp_Matching_Player> m_EnemyPlayers;

    private Club_Pvp_Matching_Player m_MyFirstPlayer;
    private Club_Pvp_Matching_Player m_EnemyFirstPlayer;

    #region AppBackButtonManager

    private void OnEnable()
    {
        AppBackButtonManager.Instance.AddObject(this);
    }

    private void OnDisable()
    {
        AppBackButtonManager.Instance.RemoveObject(this);
    }
    private void AppBackButtonClick()
    {
        transform.parent.GetComponent<ClubMatchContents>().Open();
    }

    #endregion

    public void Open()
    {
        var recv = Singleton<ClubManager>.Instance.ClubPVPMatchCompleteMsg;

        // Any result other than 1 leaves the panel untouched and the message in place.
        if (recv.result != 1)
            return;

        gameObject.SetActive(true);

        m_MatchInfo = Singleton<ClubManager>.Instance.ClubMatchInfo;

        var userClub = Singleton<ClubManager>.Instance.MyClub.Club;

        m_MyClubNameTitle.text = Util.GetStringTrimNull(userClub.club_name, 0);
        m_EnemyClubNameTitle.text = Util.GetStringTrimNull(m_MatchInfo.enemy_club_name, 0);

        // SetPlayers must run first, because it fills the player lists and featured players that
        // the following calls read.
        bool userWin = SetPlayers(recv.win_account_sid);
        m_MyClubMember.SetData(m_MatchInfo, m_MyFirstPlayer, userWin);
        m_EnemyClubMember.SetData(m_MatchInfo, m_EnemyFirstPlayer, !userWin);

        SetMemberOrder(userWin);
        SetMatchResult(userWin);

        Singleton<ClubManager>.Instance.ClubPVPMatchCompleteMsg = null;
    }

    void SetMatchResult(bool userWin)
    {
        // This is still the message Open read, because Open nulls it only after this call returns.
        var recv = Singleton<ClubManager>.Instance.ClubPVPMatchCompleteMsg;

        m_ResultIcon.spriteName = userWin ? "result_win_renew" : "result_lose_renew";

        m_ClubPointTitle.text = SingletonBehaviour<DBManager>.Instance.GetText(userWin ? "ui_clubwar_result_club_win_title" : "ui_clubwar_result_club_lose_title");
        m_ClubBPointTitle.text = SingletonBehaviour<DBManager>.Instance.GetText("ui_clubwar_result_club_successive_title");

        m_ClubPoint.text = recv.score.ToString();
        m_ClubBPoint.text = recv.b_score.ToString();

        m_MemPoint.text = recv.point.ToString();
        
        bool combination = false;

        // A b_point of zero hides its cell and marks the layout as combined.
        if (recv.b_point == 0)
        {
            combination = true;
            m_MemBPoint.transform.parent.gameObject.SetActive(false);
        }
        else
        {
            m_MemBPoint.transform.parent.gameObject.SetActive(true);
            m_MemBPoint.text = recv.b_point.ToString();
        }

        m_MemMPoint.text = recv.m_point.ToString();

        // check combination.
        var localPos = m_MemPointParent.transform.localPosition;
        // When combined, the grid moves right by half a cell before Reposition; for example, a
        // cellWidth of 200 shifts it by 100.
        localPos.x += combination ? (m_MemPointParent.cellWidth / 2.0f) : 0.0f;
        m_MemPointParent.transform.localPosition = localPos;
        m_MemPointParent.Reposition();

        m_ResultEff.gameObject.SetActive(true);
    }

    void SetMemberOrder(bool userWin)
    {
        // Each order item takes the player at the same index, so each list needs at least as many
        // players as items. The own featured player is flagged only when the own side lost, and
        // the enemy one only when it won.
        for (int i = 0; i < m_MyMemberOrder.Length; i++)
        {
            m_MyMemberOrder[i].SetData(m_MyPlayers[i], !userWin && m_MyPlayers[i].account_sid == m_MyFirstPlayer.account_sid);
        }

        for (int i = 0; i < m_EnemyMemberOrder.Length; i++)
        {
            m_EnemyMemberOrder[i].SetData(m_EnemyPlayers[i], userWin && m_EnemyPlayers[i].account_sid == m_EnemyFirstPlayer.account_sid);
        }
    }

    bool SetPlayers(int winAccId)
    {
        bool userWin = false;

        m_MyPlayers = new List<Club_Pvp_Matching_Player>();
        m_EnemyPlayers = new List<Club_Pvp_Matching_Player>();

        m_MyFirstPlayer = default(Club_Pvp_Matching_Player);
        m_EnemyFirstPlayer = default(Club_Pvp_Matching_Player);

        // The winner's entry gets match_result 1 written back into m_MatchInfo's array. userWin is
        // true only if that winner is in camp 0, and it stays false if no account matches.
        for (int i = 0; i < m_MatchInfo.match_player.Length; i++)
        {
            if (winAccId == m_MatchInfo.match_player[i].account_sid)
            {
                m_MatchInfo.match_player[i].match_result = 1;
                userWin = m_MatchInfo.match_player[i].camp_sort == 0;
            }
            
            if (m_MatchInfo.match_player[i].camp_sort == 0)
            {
                m_MyPlayers.Add(m_MatchInfo.match_player[i]);
            }
            else
            {
                m_EnemyPlayers.Add(m_MatchInfo.match_player[i]);
            }
        }

        // Own players are sorted by match_result, highest first, then by vsorder; enemy players
        // are sorted only by vsorder.
        m_MyPlayers.Sort(SortByMatchResult);
        m_EnemyPlayers.Sort(SortByVSOrder);

        // The featured player is the first one whose match_result is 1 or 0. If none is found, the
        // default value keeps account_sid 0 and the check below falls back to the last player.
        for (int i = 0; i < m_MyPlayers.Count; i++)
        {
            if (m_MyPlayers[i].match_result == 1 || m_MyPlayers[i].match_result == 0)
            {
                m_MyFirstPlayer = m_MyPlayers[i];
                break;
            }
        }

        if (0 == m_MyFirstPlayer.account_sid)
        {
            m_MyFirstPlayer = m_MyPlayers[m_MyPlayers.Count - 1];
        }

        for (int i = 0; i < m_EnemyPlayers.Count; i++)
        {
            if (m_EnemyPlayers[i].match_result == 1 || m_EnemyPlayers[i].match_result == 0)
            {
                m_EnemyFirstPlayer = m_EnemyPlayers[i];
                break;
            }
        }

        if (0 == m_EnemyFirstPlayer.account_sid)
        {
            m_EnemyFirstPlayer = m_EnemyPlayers[m_EnemyPlayers.Count - 1];
        }
        
        return userWin;
    }

    /// <summary>
    /// Comparator: a higher match_result sorts first, so 1 comes before 0. Ties fall back to
    /// ascending vsorder.
    /// </summary>
    int SortByMatchResult(Club_Pvp_Matching_Player a, Club_Pvp_Matching_Player b)
    {
        if (a.match_result == b.match_result)
        {
            return SortByVSOrder(a, b);
        }
        
        return a.match_result < b.match_result ? 1 : -1;
    }

    int SortByVSOrder(Club_Pvp_Matching_Player a, Club_Pvp_Matching_Player b)
    {
        // A lower vsorder sorts first.
        return a.vsorder < b.vsorder ? -1 : 1;
    }
}
