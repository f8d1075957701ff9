/*
 * A list cell that shows one InvenCard: its thumbnail, one value line picked by a sort category,
 * and badges for selection order, favourite, deployment, cost overflow, newness and remaining
 * specialize points. CardListUIContentData holds a card's display state apart from any cell.
 * Render binds a card to a cell, applies that stored state and sets TargetContent, so while the
 * static IsImmediatelyApply flag is true later writes to the data go straight into the bound cell.
 * IsUsed, SelectNum and CalcCost all write to each other, so the order of calls in Render decides
 * the final dimming and selection number.
 */
using UnityEngine;

public class CardListUIContent : MonoBehaviour
{
    public UISprite m_ImgSpr;
    public UILabel m_TextLabel;
    /// <summary>
    /// Optional badge that shows the selection order; it needs a child named "Label" that carries a
    /// UILabel.
    /// </summary>
    public GameObject m_SelectNumObj; 
    public GameObject m_FavoriteIconObj;
    public GameObject m_DeployLabelObj;
    public UILabel m_PlusCntLabel;
    /// <summary>
    /// Optional cost overlay; CalcCost writes the missing cost into its child "ValueLabel".
    /// </summary>
    public GameObject m_CostOverObj;
    public GameObject m_IsNewObj;
    /// <summary>
    /// Optional notice; its child "Label" receives the number of remaining specialize points.
    /// </summary>
    public GameObject m_NoticeSpecializePointObj;
    /// <summary>
    /// Parent of the weather immunity icon; PrintWeather expects a child "SprEffect" that has a
    /// TweenAlpha.
    /// </summary>
    public Transform m_ParentWeatherImmunity;
    public UISprite m_SprWeatherImmunity;
    /// <summary>
    /// Shared overlay for the ROLE and SPECIAL categories; PrintRole and PrintSpecial switch
    /// between m_RoleLabel and m_SpecialIconObj inside it.
    /// </summary>
    public GameObject m_RoleSpecialObj;
    public UILabel m_RoleLabel;
    public GameObject m_SpecialIconObj; // 스페셜이면 닉네임을 숨기고 대신 이걸 활성화
    public ClubWarSuitBehaviour m_Suit;

    /// <summary>
    /// Optional; when set, PrintCloverCnt can alternate two values on the label, and PrintText
    /// stops that alternation before writing plain text.
    /// </summary>
    public SwitchFlickerLabel m_TextLabelFlicker;

    /// <summary>
    /// Gates the specialize point notice; set it before assigning CardInfo, because the CardInfo
    /// setter is what refreshes that notice.
    /// </summary>
    private bool m_IsOnCardListUI = false;
    public bool IsOnCardListUI
    {
        get { return m_IsOnCardListUI; }
        set { m_IsOnCardListUI = value; }
    }

    /// <summary>
    /// Assigning a card shows its thumbnail and plus count but does not write the value line, which
    /// PrintCategory does; assigning null blanks the text and clears deploy, used, new, cost and
    /// suit state. Both paths reset SelectNum and refresh the specialize notice and the favourite
    /// icon.
    /// </summary>
    private InvenCard m_CardInfo = null; public virtual InvenCard CardInfo
    {
        get { return m_CardInfo; }
        set
        {
            m_CardInfo = value;
            m_ImgSpr.gameObject.SetActive(m_CardInfo != null);
            RefreshCharImg();

            if (m_CardInfo != null)
            {
                PrintPlusCnt(m_CardInfo.TotalPlusCnt);
            }
            else
            {
                PrintText(string.Empty);
                PrintPlusCnt(0);
                IsDeployed = false;
                IsUsed = false;
                IsNew = false;
                UncheckCost();
                if (m_Suit != null)
                    m_Suit.gameObject.SetActive(false);
            }

            // Changes IsUsed only when the selection badge exists and the old SelectNum was
            // nonzero.
            SelectNum = 0;
            PrintRemainSpecializePoint();
            RefreshFavoriteIcon();
        }
    }

    public void Clear()
    {
        CardInfo = null;
    }

    public void RefreshCharImg()
    {
        if (m_CardInfo != null)
            Singleton<ResourceManager>.Instance.SetCharThumbnailImgSpr(m_ImgSpr, m_CardInfo);
    }

    /// <summary>
    /// True dims the thumbnail and stars to alpha 0.3 and false restores 1; clearing it also resets
    /// SelectNum to 0.
    /// </summary>
    private bool m_IsUsed = false; public virtual bool IsUsed
    {
        get { return m_IsUsed; }
        set
        {
            if (m_IsUsed != value)
            {
                // The field is written before SelectNum is reset, so the SelectNum setter's own
                // IsUsed = false sees no change and the two setters do not call each other again.
                m_IsUsed = value;
                ImgAlpha = value ? 0.3f : 1f;
                if (!value) SelectNum = 0;
            }
        }
    }

    public float ImgAlpha
    {
        get
        {
            return m_ImgSpr.alpha;
        }

        // Also fades the rarity stars when a RarityStarsHelper sits on the same GameObject.
        protected set
        {
            m_ImgSpr.alpha = value;
            RarityStarsHelper starHelper = this.GetComponent<RarityStarsHelper>();
            if (starHelper != null && starHelper.Stars != null)
                starHelper.Stars.Alpha = value;
        }
    }

    protected int m_SelectNum = 0;
    /// <summary>
    /// With a badge present, a nonzero value marks the cell used and shows the number, and 0 hides
    /// the badge and clears the dimming. For example, 3 sets alpha 0.3 and the label to "3".
    /// Without a badge only the value is stored.
    /// </summary>
    public virtual int SelectNum
    {
        get { return m_SelectNum; }
        set
        {
            if (m_SelectNum != value)
            {
                m_SelectNum = value;
                if (m_SelectNumObj != null)
                {
                    IsUsed = (value == 0 ? false : true);
                    m_SelectNumObj.SetActive(IsUsed);
                    if (m_SelectNumObj.activeSelf)
                    {
                        m_SelectNumObj.transform.Find("Label").GetComponent<UILabel>().text = value.ToString();
                    }
                }
            }
        }
    }

    private bool m_IsDeployed = false;
    public bool IsDeployed
    {
        get { return m_IsDeployed; }
        set
        {
            if (m_IsDeployed != value)
            {
                m_IsDeployed = value;

                if (m_DeployLabelObj != null)
                {
                    m_DeployLabelObj.SetActive(value);
                    if (value)
                    {
                        // The label text comes from the DB text key each time the badge is turned
                        // on.
                        m_DeployLabelObj.GetComponent<UILabel>().text = SingletonBehaviour<DBManager>.Instance.GetText("ui_ch_title_use");
                    }
                }
            }
        }
    }

    private bool m_IsNew = false;
    public bool IsNew
    {
        get { return m_IsNew; }
        set
        {
            m_IsNew = value;
            // Uses Unity's implicit bool check on the object; the flag is still stored when no
            // badge is assigned.
            if (!m_IsNewObj)
                return;
            if (value)
            {
                m_IsNewObj.SetActive(true);
            }
            else
            {
                m_IsNewObj.SetActive(false);
            }
        }
    }

    /// <summary>
    /// Compares the cost left with the character's Ch_Cost. Example: remainCost 5 against cost 8
    /// shows "3" on the overlay and marks the cell used, while remainCost 8 or more hides the
    /// overlay. Nothing happens without a card or an overlay.
    /// </summary>
    public void CalcCost(int remainCost)
    {
        if (m_CardInfo == null || m_CostOverObj == null)
        {
            return;
        }

        // 배치중인 캐릭은 코스트 체크안함
        if (IsDeployed)
        {
            // A deployed card hides the overlay and keeps its current IsUsed.
            m_CostOverObj.SetActive(false);
            return;
        }

        if (remainCost >= m_CardInfo.CharInfo.Ch_Cost)
        {
            m_CostOverObj.SetActive(false);
            // If the cell was marked used, this clears the dimming and, through the IsUsed setter,
            // resets SelectNum to 0.
            IsUsed = false;
        }
        else
        {
            m_CostOverObj.SetActive(true);
            m_CostOverObj.transform.Find("ValueLabel").GetComponent<UILabel>().text = (m_CardInfo.CharInfo.Ch_Cost - remainCost).ToString();
            IsUsed = true;
        }
    }

    public virtual void UncheckCost()
    {
        if (m_CostOverObj != null && m_CostOverObj.activeSelf)
        {
            m_CostOverObj.SetActive(false);
        }
    }

    /// <summary>
    /// First hides the weather, role/special and suit extras (the suit stays for SUIT), then builds
    /// the value line for the category. Categories with no case, or a null card, end with empty
    /// text.
    /// </summary>
    public void PrintCategory(CardListUI.eSortCategory category)
    {
        string txt = string.Empty;

        if (CardInfo != null)
        {
            // 사용 안하는 텍스트 숨김ㅇ처리
            if (m_ParentWeatherImmunity != null)
                m_ParentWeatherImmunity.gameObject.SetActive(false);
            if (m_RoleSpecialObj != null)
                m_RoleSpecialObj.SetActive(false);
            if (m_Suit != null && category != CardListUI.eSortCategory.SUIT)
                m_Suit.gameObject.SetActive(false);

            switch (category)
            {
                case CardListUI.eSortCategory.FAVORITE:
                case CardListUI.eSortCategory.GET:
                case CardListUI.eSortCategory.ELEMENT:
                case CardListUI.eSortCategory.LV:
                case CardListUI.eSortCategory.RARITY:
                    txt = string.Format(SingletonBehaviour<DBManager>.Instance.GetText("ui_ch_level"), CardInfo.Lv);
                    break;
                case CardListUI.eSortCategory.POW:
                    txt = CardInfo.POW.ToString();
                    break;
                case CardListUI.eSortCategory.TEC:
                    txt = CardInfo.TEC.ToString();
                    break;
                case CardListUI.eSortCategory.PHY:
                    txt = CardInfo.PHY.ToString();
                    break;
                case CardListUI.eSortCategory.SPD:
                    txt = CardInfo.SPD.ToString();
                    break;
                case CardListUI.eSortCategory.COST:
                    txt = CardInfo.CharInfo.Ch_Cost.ToString();
                    break;
                case CardListUI.eSortCategory.ROLE:
                    PrintRole();
                    break;
                case CardListUI.eSortCategory.SPECIAL:
                    PrintSpecial();
                    break;
                case CardListUI.eSortCategory.CLOVER:
                    PrintCloverCnt(CardInfo.CloverCnt, CardInfo.CloverCntIncBySkin);
                    // Returns here because PrintCloverCnt writes the label itself, and the final
                    // PrintText would stop the alternation it has just started.
                    return;
                case CardListUI.eSortCategory.SUIT:
                    PrintSuit();
                    txt = string.Format(SingletonBehaviour<DBManager>.Instance.GetText("ui_ch_level"), CardInfo.Lv);
                    break;
            }
        }

        PrintText(txt);
    }

    /// <summary>
    /// Needs a non-null CardInfo. Managers get blank text. Without a flicker label or a skin bonus,
    /// one tagged count is printed; otherwise the base count and the skin count alternate.
    /// </summary>
    public void PrintCloverCnt(ushort cloverCnt, ushort cloverCntBySkin)
    {
        if (CardInfo.CharInfo.Ch_Position.IsManager())
        {
            PrintText(string.Empty);
            return;
        }
        if (m_TextLabelFlicker == null || cloverCntBySkin == 0)
        {
            if (m_TextLabelFlicker != null) m_TextLabelFlicker.Stop(bPrintFirstValue: false);
            PrintText(string.Format("#[B7FB04]{0}", cloverCnt));
            return;
        }
        m_TextLabelFlicker.StartPlay(
            new string[] { string.Format("#[B7FB04]{0}", cloverCnt), string.Format("$[FF65EF]{0}", cloverCntBySkin) });
    }

    /// <summary>
    /// Needs a non-null CardInfo. Ch_Weather_immune1 of 0 hides the icon, and any other value
    /// selects the sprite "weatherCon_" followed by that value. The effect tween restarts either
    /// way.
    /// </summary>
    public void PrintWeather()
    {
        PrintText(string.Empty);
        if (m_ParentWeatherImmunity != null
            && m_SprWeatherImmunity != null
            && !CardInfo.CharInfo.Ch_Position.IsManager())
        {
            bool isExist = !(CardInfo.CharInfo.Ch_Weather_immune1 == 0);
            m_ParentWeatherImmunity.gameObject.SetActive(isExist);

            var sprweatherEffect = m_ParentWeatherImmunity.Find("SprEffect").GetComponent<TweenAlpha>();
            sprweatherEffect.Reset();
            sprweatherEffect.Play(true);
            if (isExist)
            {
                m_SprWeatherImmunity.spriteName = string.Format("weatherCon_{0}", CardInfo.CharInfo.Ch_Weather_immune1);
            }
        }
    }

    /// <summary>
    /// The overlay shows when Ch_Role is not NONE, and the label text key is built from Ch_Type in
    /// lower case. m_SpecialIconObj and m_RoleLabel must be assigned whenever the overlay exists.
    /// </summary>
    private void PrintRole()
    {
        PrintText(string.Empty);
        if (m_RoleSpecialObj != null)
        {
            m_RoleSpecialObj.SetActive(CardInfo.CharInfo.Ch_Role != eChRole.NONE);
            if (m_RoleSpecialObj.activeSelf)
            {
                m_SpecialIconObj.SetActive(false);
                m_RoleLabel.gameObject.SetActive(true);
                m_RoleLabel.text = SingletonBehaviour<DBManager>.Instance.GetText(string.Format("ui_ch_array_role_{0}", CardInfo.CharInfo.Ch_Type.ToString().ToLower()));
            }
        }
    }

    /// <summary>
    /// Uses the same overlay as PrintRole, but shows the special icon and hides the role label when
    /// IsSpecial is set.
    /// </summary>
    private void PrintSpecial()
    {
        PrintText(string.Empty);
        if (m_RoleSpecialObj != null)
        {
            m_RoleSpecialObj.SetActive(CardInfo.CharInfo.IsSpecial);
            if (m_RoleSpecialObj.activeSelf)
            {
                m_SpecialIconObj.SetActive(true);
                m_RoleLabel.gameObject.SetActive(false);
            }
        }
    }

    private void PrintSuit()
    {
        if (m_Suit != null)
        {
            // A SuitID of 0 means no suit and hides the suit view.
            m_Suit.gameObject.SetActive(CardInfo.SuitID != 0);
            if (m_Suit.gameObject.activeSelf)
            {
                m_Suit.SetData(SingletonBehaviour<DBManager>.Instance.GetClubWarSuit(CardInfo.SuitID));
            }
        }
    }

    /// <summary>
    /// Every write to the value line goes through here. The flicker stops without printing its
    /// first value, so the given text is what stays.
    /// </summary>
    public virtual void PrintText(string txt)
    {
        if (m_TextLabelFlicker != null)
            m_TextLabelFlicker.Stop(bPrintFirstValue: false);
        m_TextLabel.text = txt;
    }

    protected void PrintPlusCnt(int cnt)
    {
        if (m_PlusCntLabel != null)
        {
            // Zero or negative counts print nothing, and 2 prints "+2".
            m_PlusCntLabel.text = cnt <= 0 ? string.Empty : string.Format("+{0}", cnt);
        }
    }

    public void PrintRemainSpecializePoint()
    {
        if (m_NoticeSpecializePointObj != null)
        {
            // Hidden with no card, outside the card list screen, for Handle 0, or for a manager
            // position; otherwise shown only while remaining points are above 0.
            if (CardInfo == null || !IsOnCardListUI || CardInfo.Handle == 0 || CardInfo.CharInfo.Ch_Position.IsManager())
            {
                m_NoticeSpecializePointObj.gameObject.SetActive(false);
                return;
            }

            int remainPoint = CardInfo.CurRemainSpecializePoint;
            if (remainPoint > 0)
            {
                m_NoticeSpecializePointObj.gameObject.SetActive(true);
                m_NoticeSpecializePointObj.transform.Find("Label").GetComponent<UILabel>().text = remainPoint.ToString();
            }
            else
            {
                m_NoticeSpecializePointObj.gameObject.SetActive(false);
            }
        }
    }

    public void RefreshFavoriteIcon()
    {
        if (m_FavoriteIconObj != null)
        {
            m_FavoriteIconObj.SetActive(CardInfo != null && CardInfo.Favorite != 0);
        }
    }

    /// <summary>
    /// Rebinds this cell to a card. Clears the previous card's back-link only if it still points
    /// here, since another cell may already have taken it. It then resets through CardInfo, applies
    /// the stored selection, deployment, cost and category, and links the new card. A null card
    /// deactivates the cell.
    /// </summary>
    public void Render(InvenCard card)
    {
        if (CardInfo != null &&
           CardInfo.CardListRenderData.TargetContent == this)
        {
            CardInfo.CardListRenderData.TargetContent = null;
        }

        gameObject.SetActive(card != null);

        CardInfo = card;
        if (card == null)
            return;

        card.CardListRenderData.TargetContent = this;

        CardListUIContentData renderData = card.CardListRenderData;

        // Starts from undimmed, so the dimming that results comes only from the selection and cost
        // steps below.
        IsUsed = false;
        SelectNum = renderData.SelectNum;
        IsDeployed = renderData.IsDeployed;

        if (!renderData.RemainCost.HasValue) UncheckCost();
        else CalcCost(renderData.RemainCost.Value);
        PrintCategory(renderData.PrintCategory);

        // The stored IsUsed applies only when neither the selection nor the cost check has already
        // marked the cell used.
        if (!IsUsed) IsUsed = renderData.IsUsed;

        IsNew = card.IsNew;
    }

    // 기지에 배치되어 있는 카드
    public bool IsDeployedBaseCard(InvenCard InvenCardInfo)
    {
        if (TeamFormationManager.Instance.HasCardAtAnyFormation(InvenCardInfo))
            return true;
        if (ManagementManager.Instance.IsCardUsing(InvenCardInfo))
            return true;
        return false;
    }
}

/// <summary>
/// Display state for one card in the card list, kept while cells are rebound. When
/// IsImmediatelyApply is true and a cell is bound, each setter also pushes its value to that cell;
/// otherwise the value is stored and shows on the next Render.
/// </summary>
public class CardListUIContentData
{
    public CardListUIContentData(int selectNum = 0, bool isDeployed = false, int? remainCost = null, CardListUI.eSortCategory printCategory = CardListUI.eSortCategory.LV, bool isUsed = false)
    {
        TargetContent = null;
        m_SelectNum = selectNum;
        m_IsDeployed = isDeployed;
        m_RemainCost = remainCost;
        m_PrintCategory = printCategory;
        m_IsUsed = isUsed;
    }

    /// <summary>
    /// Static, so turning it off stops write-through for every card's data at once.
    /// </summary>
    private static bool m_IsImmediatelyApply = true;
    public static bool IsImmediatelyApply
    {
        get { return m_IsImmediatelyApply; }
        set { m_IsImmediatelyApply = value; }
    }

    private int m_SelectNum;
    public int SelectNum
    {
        get { return m_SelectNum; }
        set
        {
            m_SelectNum = value;
            if (IsImmediatelyApply && TargetContent != null)
                TargetContent.SelectNum = value;
            // Writes the field directly, so a nonzero selection counts as used without a separate
            // push; the cell's SelectNum setter does its own dimming.
            m_IsUsed = (value == 0 ? false : true);
        }
    }

    private bool m_IsDeployed;
    public bool IsDeployed
    {
        get { return m_IsDeployed; }
        set
        {
            m_IsDeployed = value;
            if (IsImmediatelyApply && TargetContent != null)
                TargetContent.IsDeployed = value;
        }
    }

    private int? m_RemainCost;
    public int? RemainCost
    {
        get { return m_RemainCost; }
        set
        {
            m_RemainCost = value;
            if (IsImmediatelyApply && TargetContent != null)
            {
                if (!m_RemainCost.HasValue) TargetContent.UncheckCost();
                else TargetContent.CalcCost(m_RemainCost.Value);
            }
        }
    }

    private CardListUI.eSortCategory m_PrintCategory;
    public CardListUI.eSortCategory PrintCategory
    {
        get { return m_PrintCategory; }
        set
        {
            m_PrintCategory = value;
            if (IsImmediatelyApply && TargetContent != null)
                TargetContent.PrintCategory(value);
        }
    }

    private bool m_IsUsed;
    public bool IsUsed
    {
        get { return m_IsUsed; }
        set
        {
            m_IsUsed = value;
            // Clearing goes through the SelectNum property, which also pushes 0 to the bound cell.
            if (!value) SelectNum = 0;
            if (IsImmediatelyApply && TargetContent != null)
                TargetContent.IsUsed = value;
        }
    }

    /// <summary>
    /// Set by Render to the cell that shows this card, and cleared when that cell is rebound to
    /// another card.
    /// </summary>
    public CardListUIContent TargetContent
    {
        get;
        set;
    }
}
