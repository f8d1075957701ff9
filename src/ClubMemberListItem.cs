/*
 * Fills one row of the club member list from a ClubMember whenever the ClubMember property is
 * assigned. Rows for join requests show only the shared parts: level, name, thumbnail, country,
 * mine marker and end line. Member rows add rank, grade, daily and total points, introduction, and
 * time since last login. Confirm and reject clicks are forwarded, with the row's member, to the
 * ClubMemeberHisPanel that the row's UIButtonMessage targets.
 */
using UnityEngine;
using System;

public class ClubMemberListItem : MonoBehaviour
{
    public UISprite m_Bg;

    public UISprite m_RankDeco1;
    public UISprite m_RankDeco2;
    public UILabel m_Level;
    public UILabel m_Nickname;
    public UISprite m_CharIcon;
    public GameObject m_CountryParent;

    public UICheckbox m_MemberJoin;
    public UILabel m_Rank;
    public UILabel m_Auth;
    public UILabel m_Point;
    public UISlider m_PointSlider;
    public UILabel m_TotalPoint;
    public UILabel m_Intro;
    public UILabel m_LoginDate;

    public GameObject m_EndLine;

    public GameObject m_Mine;

    private ClubMemeberHisPanel m_PanelTarget = null;
    private ClubMember m_ClubMember = null;

    /// <summary>
    /// bronze tints the third-place laurels; member and leader colour the grade label.
    /// </summary>
    private Color bronze = new Color(164f / 255f, 125f / 255f, 83f / 255f);
    private Color member = new Color(183f / 255f, 163f / 255f, 145f / 255f);
    private Color leader = new Color(1f, 102f / 255f, 0f);

    public ClubMember ClubMember
    {
        // Assigning a member redraws the row at once, so Ranking, grades, ListType and IsLast must
        // already be set before assignment.
        set
        { 
            m_ClubMember = value;
            RefreshInfo();
        }

        get
        {
            return m_ClubMember;
        }
    }

    public void RefreshInfo()
    {
        // The background shows at 0.4 alpha only for rows whose ListType is ME.
        m_Bg.alpha = (m_ClubMember.ListType == eBBSListType.ME) ? 0.4f : 0f;
        m_Level.text = string.Format(DBManager.Instance.GetText("ui_friend_rank"), m_ClubMember.Level);
        m_Nickname.text = m_ClubMember.Nickname;

        InvenCard tempCard = new InvenCard(0, m_ClubMember.AceCharId, 1, 0, 0, 0, 0, 0, 0, 0, null, null, 0, 0, 0);
        tempCard.CardOwner = eINVENCARD_OWN.NONE;
        tempCard.EquipBasicSkinIdx = m_ClubMember.BasicSkin;
        tempCard.EquipSpecialSkinIdx = m_ClubMember.SpecialSkin;
        Singleton<ResourceManager>.Instance.
        SetCharThumbnailImgSpr(m_CharIcon, tempCard);

        // 본인 블루라인
        m_Mine.SetActive(m_ClubMember.AccoutSid == PlayerAssetManager.Instance.AssetInfo.UserHandle);

        // 국가 아이콘 처리
        UISprite countryIcon = m_CountryParent.transform.Find("CountryIcon").GetComponent<UISprite>();
        // The flag shows only on a global server and only when a country code is present; the
        // sprite is looked up only in that case.
        countryIcon.gameObject.SetActive(Singleton<OptionManager>.Instance.IsGlobalServer && !string.IsNullOrEmpty(m_ClubMember.Country));
        if (countryIcon.gameObject.activeSelf)
        {
            countryIcon.spriteName = Singleton<ResourceManager>.Instance.GetCountryIconSprName(m_ClubMember.Country);
            countryIcon.MakePixelPerfect();
        }

        m_EndLine.SetActive(m_ClubMember.IsLast);

        // The checkbox is checked for members and unchecked for join requests.
        m_MemberJoin.isChecked = !m_ClubMember.IsJoin;

        if (m_ClubMember.IsJoin)
        {

        }
        else
        {
            // 클럽 순위
            string rankStr = string.Format(DBManager.Instance.GetText("ui_arena_ranking"), m_ClubMember.Ranking);
            // A ranking of 3 or less is wrapped in the colour tag, e.g. a rank of 2 becomes
            // [DAFF2F]…[-] around the formatted text.
            m_Rank.text = m_ClubMember.Ranking <= 3 ? string.Format("[DAFF2F]{0}[-]", rankStr) : rankStr;

            // 클럽 계급
            if (m_ClubMember.MemberHigrade != eClubMemberHigrade.NONE)
            {
                // A high grade other than NONE takes priority over the ordinary grade, and the
                // text key is the prefix plus the enum's integer value. The colour below uses a
                // separate test: high-grade value 0 gets the leader colour, every other value the
                // member colour.
                m_Auth.text = DBManager.Instance.GetText("ui_club_higrade" + ((int)m_ClubMember.MemberHigrade));
            }
            else
            {
                m_Auth.text = DBManager.Instance.GetText("ui_club_grade" + ((int)m_ClubMember.MemberGrade));
            }

            // 중간단 클럽장 색깔
            if ((int)m_ClubMember.MemberHigrade == 0)
            {
                m_Auth.color = leader;
            }
            else
            {
                m_Auth.color = member;
            }

            // 순위 장식 색상
            m_RankDeco1.gameObject.SetActive(true);
            m_RankDeco2.gameObject.SetActive(true);
            // Both decorations have just been enabled. Rank 1 uses the plain laurel, rank 2 the
            // silver one, and rank 3 the silver one tinted bronze; any other rank hides both
            // again.
            switch (m_ClubMember.Ranking)
            {
                case 1:
                    m_RankDeco1.spriteName = "deco_laurel";
                    m_RankDeco1.color = Color.white;
                    m_RankDeco2.spriteName = "deco_laurel";
                    m_RankDeco2.color = Color.white;
                    break;
                case 2:
                    m_RankDeco1.spriteName = "deco_laurel_silver";
                    m_RankDeco1.color = Color.white;
                    m_RankDeco2.spriteName = "deco_laurel_silver";
                    m_RankDeco2.color = Color.white;
                    break;
                case 3:
                    m_RankDeco1.spriteName = "deco_laurel_silver";
                    m_RankDeco1.color = bronze;
                    m_RankDeco2.spriteName = "deco_laurel_silver";
                    m_RankDeco2.color = bronze;
                    break;
                    
                default:
                    m_RankDeco1.gameObject.SetActive(false);
                    m_RankDeco2.gameObject.SetActive(false);
                    break;
            }

            //클럽원 한졸
            m_Intro.text = m_ClubMember.Introduce;

            // 일일공헌치
            string CmpDailyPoint = "[FFE25C]{0}[-]/{1}";
            // The count switches to the second colour only when PointDay exactly equals the daily
            // maximum.
            if (m_ClubMember.PointDay == Singleton<ClubManager>.Instance.GetDailyMaxPoint())
            {
                CmpDailyPoint = "[FF7C6A]{0}[-]/{1}";
            }

            m_Point.text = string.Format(CmpDailyPoint, m_ClubMember.PointDay, Singleton<ClubManager>.Instance.GetDailyMaxPoint());

            // The slider fills in reverse: e.g. 30 points of a 100 maximum gives 1 - 0.3 = 0.7.
            float ClubMemberSlider = 1.0f - (float)m_ClubMember.PointDay / (float)Singleton<ClubManager>.Instance.GetDailyMaxPoint();

            m_PointSlider.sliderValue = ClubMemberSlider;

            // 총 공헌치
            m_TotalPoint.text = UIUtil.ConvertToNumStrWithComma(m_ClubMember.PointTotal);

            // 접속 정보
            string time = string.Empty;
            DateTime loginDateParse = DateTime.MinValue;
            // The stored login text is read as a +09:00 time in yyyy-MM-dd HH:mm:ss. If parsing
            // fails, loginDateParse stays DateTime.MinValue, so the elapsed span is huge and the
            // day branch is taken.
            DateTime.TryParseExact(m_ClubMember.LoginDate + " +09:00", "yyyy-MM-dd HH:mm:ss zzz", new System.Globalization.CultureInfo("en-US"), System.Globalization.DateTimeStyles.None, out loginDateParse);
            TimeSpan TSP = DateTime.Now - loginDateParse;

            // Only the largest unit is shown: 1 day 5 hours shows days, and 3 hours 20 minutes
            // shows hours. Negative minutes from a future time are clamped to 0.
            if (TSP.Days > 0)
            {
                time = string.Format(DBManager.Instance.GetText("ui_time_day"), TSP.Days);
            }
            else if (TSP.Hours > 0)
            {
                time = string.Format(DBManager.Instance.GetText("ui_time_hour"), TSP.Hours);
            }
            else
            {
                time = string.Format(DBManager.Instance.GetText("ui_time_min"), Mathf.Max(TSP.Minutes, 0));
            }

            m_LoginDate.text = time;
        }
        
        // The panel is found through this row's UIButtonMessage target, so that target must hold a
        // ClubMemeberHisPanel before confirm or reject can work.
        m_PanelTarget = this.gameObject.GetComponent<UIButtonMessage>().target.GetComponent<ClubMemeberHisPanel>();
    }

    /// <summary>
    /// Both click handlers ignore the clicked object and pass the row's member to the panel.
    /// </summary>
    void OnClickConfirmBtn(GameObject obj)
    {
        m_PanelTarget.OnClickConfirmBtn(m_ClubMember);
    }

    void OnClickRejectBtn(GameObject obj)
    {
        m_PanelTarget.OnClickRejectBtn(m_ClubMember);
    }
}
