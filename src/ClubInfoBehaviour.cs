/*
 * Fills the widgets of a club info block from one BasicClub record. Each widget is null-checked,
 * so the same component serves layouts that have only some of these fields, such as list items and
 * the main info view. The record is kept and exposed through ClubInfo. The experience bar, ranking
 * and country icon use DBManager, ClubManager and OptionManager to get their text and sprites.
 */
using UnityEngine;
using System.Collections.Generic;

public class ClubInfoBehaviour : MonoBehaviour
{
    #region Variables
    // Level
    public UILabel m_ClubLevel;
    // Name
    public UILabel m_ClubName;
    // Ladder
    public UISlider m_ClubExpSlider;
    public UILabel m_ClubRanking;
    public UISprite m_ClubRankingImg;

    public ClubRankingHelper m_ClubRankingHelper;
              
    // Country Icon
    public GameObject m_CountryParent;

    // Master
    public UILabel m_ClubMemberTopName;
    
    // Member count
    public UILabel m_ClubMemberCount;
    
    // Total Level
    public UILabel m_ClubSkillSum;

    // Introduce
    public UILabel m_ClubIntroduce;

    // Member Join
    public List<GameObject> m_ClubJoinTypes = new List<GameObject>();

    // Emblem    
    public EmblemBehaviour m_Emblem;

    // Total POint    
    public UILabel m_ClubPoint; //- text

    // Board Summary
    public UILabel m_ClubBoardSummary; //- text

    // 내 활동 점수
    public UILabel m_ClubMyPoint; // - text

    // 공지사항
    public UILabel m_ClubNotice;

    // Data
    private BasicClub m_ClubInfo;
    public BasicClub ClubInfo { get { return m_ClubInfo; } }

    #endregion

    #region Methods
    public void SetData(BasicClub club)
    {
        m_ClubInfo = club;
        
        if (null != m_ClubLevel) // 레벨
        {
            // Shows club_rank, which is also used as the current level for the experience bar
            // below.
            m_ClubLevel.text = string.Format(DBManager.Instance.GetText("ui_ch_level"), m_ClubInfo.club_rank);
        }

        if (null != m_ClubName)
        {
            m_ClubName.text = Util.GetStringTrimNull(m_ClubInfo.club_name);
        }

        if (null != m_ClubExpSlider) // 경험치
        {
            int curLv = m_ClubInfo.club_rank;
            ClubRank rankNext = DBManager.Instance.GetClubRank(curLv + 1);
            
            // No next rank means the club is at the top level, so the whole bar, held by the
            // slider's parent, is hidden.
            if (rankNext == null)
            {
                m_ClubExpSlider.transform.parent.gameObject.SetActive(false);
            }
            else
            {
                m_ClubExpSlider.transform.parent.gameObject.SetActive(true);
                // Both values are cumulative totals, so the progress inside the current level is
                // club_exp minus the total of the current level.
                int nextMax = ClubManager.Instance.GetTotalReqExp(curLv + 1);
                int currentMax = ClubManager.Instance.GetTotalReqExp(curLv);

                // The bar is filled in reverse: currentMax 100, nextMax 300 and club_exp 150 give
                // 1 - 50/200 = 0.75.
                m_ClubExpSlider.sliderValue = (nextMax == currentMax) ? 1f
                    : 1f - (float)(m_ClubInfo.club_exp - currentMax) / (float)(nextMax - currentMax);

                Transform tLablePoint = m_ClubExpSlider.transform.Find("LabelPoint");
                if (tLablePoint != null)
                {
                   var maxExp = (nextMax == currentMax) ? 61 : nextMax - currentMax;
                   // With the numbers above, the label reads 50/200, with the maximum in the grey
                   // [BBAB9B] colour.
                   var curExp = m_ClubInfo.club_exp - currentMax;
                   tLablePoint.GetComponent<UILabel>().text
                       = string.Format("{0}[BBAB9B]/{1}[-]", curExp, maxExp);

                }  
            }

        }
        
        if (null != m_ClubRanking)
        { // 클럽 내 랭킹 표시. 랭킹권 내 입상자는 이미지 대체
            if (null != m_ClubRankingImg)
            {
                string spriteName = null;
                switch (m_ClubInfo.clubpvp_rank)
                {
                    case 1: spriteName = "club_ranking_1st"; break;
                    case 2: spriteName = "club_ranking_2nd"; break;
                    case 3: spriteName = "club_ranking_3rd"; break;
                    default: break;
                }
                // Ranks 1 to 3 show a trophy sprite and clear the text. Any other positive rank is
                // shown as text, and a rank of 0 or less shows nothing.
                if (null == spriteName)
                {
                    m_ClubRankingImg.gameObject.SetActive(false);
                    m_ClubRanking.text = m_ClubInfo.clubpvp_rank <= 0 ? string.Empty : string.Format(DBManager.Instance.GetText("ui_arena_ranking"), m_ClubInfo.clubpvp_rank);
                }
                else
                {
                    m_ClubRankingImg.gameObject.SetActive(true);
                    m_ClubRankingImg.spriteName = spriteName;
                    m_ClubRanking.text = string.Empty;
                }
            }
            else
            {
                // Layouts with no rank sprite always use the text form, top three included.
                m_ClubRanking.text = m_ClubInfo.clubpvp_rank <= 0 ? string.Empty : string.Format(DBManager.Instance.GetText("ui_arena_ranking"), m_ClubInfo.clubpvp_rank);
            }
                                 
        }

        if (null != m_ClubRankingHelper)
        {
            m_ClubRankingHelper.SetData(string.Empty, m_ClubInfo.club_sid);

        }

        if (null != m_CountryParent) // 국가 아이콘
        {
            UISprite country = m_CountryParent.transform.Find("CountryIcon").GetComponent<UISprite>();
            string myCountry = Util.GetStringTrimNull(m_ClubInfo.country);
            // The icon appears only on the global server and only when the club has a country set.
            country.gameObject.SetActive(OptionManager.Instance.IsGlobalServer && !string.IsNullOrEmpty(myCountry));
            if (country.gameObject.activeSelf)
            {
                country.spriteName = ResourceManager.Instance.GetCountryIconSprName(myCountry);
                country.MakePixelPerfect();
            }
                       
        }

        if (null != m_ClubMemberTopName) // 마스터 ID
        {
            m_ClubMemberTopName.text = Util.GetStringTrimNull(m_ClubInfo.master_nickname);
        }

        if (null != m_ClubMemberCount) // 클럽 인원
        {
            m_ClubMemberCount.text
                = string.Format("({0}[BBAB9B]/{1}[-])", m_ClubInfo.member_now_count, m_ClubInfo.member_max_count);
        }

        // Only the entry at index join_type is shown; if join_type is past the end of the list,
        // the join indicators are left as they were.
        if (null != m_ClubJoinTypes && m_ClubJoinTypes.Count > m_ClubInfo.join_type)
        {
            for (int i = 0; i < m_ClubJoinTypes.Count; i++)
            {
                m_ClubJoinTypes[i].SetActive(i == m_ClubInfo.join_type);
            }
        } 

        if (null != m_ClubSkillSum) // 클럽 레벨 합
        {
            int skillSum = 0;
            // The shown total is the sum of every value in invest.
            foreach (var iter in m_ClubInfo.invest)
            {
                skillSum += iter;
            }
            m_ClubSkillSum.text = skillSum.ToString();
        }

        if (null != m_ClubIntroduce) // 설명
        {
            m_ClubIntroduce.text = Util.GetStringTrimNull(m_ClubInfo.club_introduce);
        }

        if (null != m_Emblem) // 클럽 엠블렘
        {
            m_Emblem.SetData(m_ClubInfo);
        }

        if (null != m_ClubPoint) // 클럽 전체 포인트
        {
            // The club total shows the same club_exp used for the bar, with thousands separators.
            m_ClubPoint.text = UIUtil.ConvertToNumStrWithComma(m_ClubInfo.club_exp);
        }

        // A null notice leaves the label's earlier text unchanged.
        if (null != m_ClubNotice 
            && null != m_ClubInfo.club_notice)
        {
            m_ClubNotice.text = Util.GetStringTrimNull(m_ClubInfo.club_notice);
        }

        if (null != m_ClubBoardSummary
            && null != m_ClubInfo.club_notice)
        {
        }

        if (null != m_ClubMyPoint)
        {
        }
    }

    #endregion
}
