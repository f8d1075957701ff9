/*
 * Shows one of three views for a club slot: empty, the player's own club, or another club. The
 * view depends on whether a club is given and whether its sid matches ClubManager's own club. The
 * club is kept so that the click handlers can open the member and intro view in ClubMainPanel for
 * it.
 */
using UnityEngine;

public class ClubMainInfoBehaviour : MonoBehaviour
{
    #region Variables

    public GameObject m_Empty;
    public GameObject m_MyClub;
    public GameObject m_OthersClub;
    
    public UILabel m_EmptyLabel;

    BasicClub m_Club;
    #endregion

    #region Methods
    public void SetClubData(BasicClub? club)
    {
        // With no club, the empty view shows the rank text built from "ui_friend_rank" and
        // "ui_club_create_rank". m_Club keeps whatever was set before.
        if (!club.HasValue)
        {
            m_Empty.SetActive(true);
            m_EmptyLabel.text = string.Format(DBManager.Instance.GetText("ui_friend_rank"), DBManager.Instance.GetText("ui_club_create_rank"));
            m_MyClub.SetActive(false);
            m_OthersClub.SetActive(false);
        }
        else
        {
            m_Club = club.Value;

            // The own-club check reads MyClub only when IsMyClubExist is true.
            if (ClubManager.Instance.IsMyClubExist 
                && m_Club.club_sid == ClubManager.Instance.MyClub.Club.club_sid)
            {
                m_Empty.SetActive(false);
                m_MyClub.SetActive(true);
                m_OthersClub.SetActive(false);

                m_MyClub.GetComponent<ClubInfoBehaviour>().SetData(m_Club);
                
            }
            else
            {
                m_Empty.SetActive(false);
                m_MyClub.SetActive(false);
                m_OthersClub.SetActive(true);

                m_OthersClub.GetComponent<ClubInfoBehaviour>().SetData(m_Club);
            }
        }
    }

    // 멤버 정보 열기
    void OnClickClubMembers()
    {
        if (null != ClubMainPanel.Instance)
        {
            ClubMainPanel.Instance.m_ClubMemberHisPanel.Open(true, m_Club);
        }
    }

    // 클럽 소개 정보 열기 
    void OnClickClubIntro()
    {
        if (null != ClubMainPanel.Instance)
        {
            // This call differs from the members view only by the extra false argument.
            ClubMainPanel.Instance.m_ClubMemberHisPanel.Open(true, m_Club, false);
        }
    }
    #endregion
}
