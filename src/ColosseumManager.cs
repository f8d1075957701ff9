/*
 * Keeps the player's normal colosseum ranking state and drives the normal and extended colosseum
 * reward popups. ColosseumManager copies a server info message into its properties and rank array,
 * then reads the attached friend ranks out of the network receive buffer and sorts them by match
 * and then score. ColosseumExtRewardPopup fills each grid slot through ColosseumExtRewardInfoItem,
 * which reads a C2MatchItem row. That row's reward columns are chosen by
 * ColosseumExtManager.SeasonType and its received mark by ColosseumExtManager.ClearCount, so the
 * extended info should be set before the popup opens. ColosseumRewardPopup lays out rank ranges
 * and rewards from CReward rows, and the hero of the current match, once in Awake. Both popups
 * register with AppBackButtonManager while enabled and play a notice bar that slides and then
 * fades.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
/// <summary>
/// One row of the extended reward popup. SetRewardItem uses each scene reference below without null
/// checks, so all of them must be assigned.
/// </summary>
public class ColosseumExtRewardInfoItem : MonoBehaviour
{
    public Transform m_ParentRewardType = null;
    public GameObject m_ParentDMStone = null;
    public UILabel m_ClearCount = null;
    public UILabel m_RewardDesc = null;
    public UILabel m_RewardDesc2 = null;
    public GameObject m_Rewarded = null;

    /// <summary>
    /// index selects the C2MatchItem row, whose Match_Last_Clear is the number of clears the reward
    /// needs.
    /// </summary>
    public void SetRewardItem(int index)
    {
        C2MatchItem c2_match_item = SingletonBehaviour<DBManager>.Instance.GetC2MatchItem(index);
        m_ClearCount.text = c2_match_item.Match_Last_Clear.ToString();

        // Hides every reward icon before showing the one named after the reward type, so a reused
        // row never shows two icons.
        for(int i = 0; i < m_ParentRewardType.childCount; ++i)
        {
            m_ParentRewardType.GetChild(i).gameObject.SetActive(false);
        }
        // SeasonType 0 uses the first set of item columns and any other value uses the second set,
        // for the type, the dimension amount and the value alike.
        eRewardType rewardType = Singleton<ColosseumExtManager>.Instance.SeasonType == 0 ? c2_match_item.Match_Item_Type : c2_match_item.Match_Item_Type2;
        int nValue2 = Singleton<ColosseumExtManager>.Instance.SeasonType == 0 ? c2_match_item.Match_Dimension : c2_match_item.Match_Dimension2;
        int nValue = Singleton<ColosseumExtManager>.Instance.SeasonType == 0 ? c2_match_item.Match_Item_Value : c2_match_item.Match_Item_Value2;
        // Needs a child whose name equals the eRewardType member name; Find returns null
        // otherwise.
        m_ParentRewardType.Find(rewardType.ToString()).gameObject.SetActive(true);
        m_ParentDMStone.SetActive(nValue2 > 0);
        
        // Marked as received once ClearCount reaches the required clears; Match_Last_Clear 5 is
        // marked when ClearCount is 5 or more.
        m_Rewarded.gameObject.SetActive(c2_match_item.Match_Last_Clear <= Singleton<ColosseumExtManager>.Instance.ClearCount);

        System.Text.StringBuilder sbText = new System.Text.StringBuilder();
        // [FFFB9B] and the closing [-] are NGUI color tags around the reward text.
        sbText.Append("[FFFB9B]");
        switch (rewardType)
        {
            case eRewardType.GOLD:
                {
                    sbText.AppendFormat(SingletonBehaviour<DBManager>.Instance.GetText("dailyevent_reward1"), 
                                        UIUtil.ConvertToNumStrWithComma(nValue));
                }
                break;

            case eRewardType.CASH:
                {
                    sbText.AppendFormat(SingletonBehaviour<DBManager>.Instance.GetText("dailyevent_reward3"), nValue);
                }
                break;

            case eRewardType.CARD:
                {
                    // A temporary card built around the reward value, used only to draw the
                    // thumbnail and to read the character name.
                    InvenCard rewardCard = new InvenCard(0, nValue, 1, 0, 0, 0, 0, 0, 0, 0, null, null, 0, (byte)eBoosterEffect.None, 0, 0, 0, false);
                    Singleton<ResourceManager>.Instance.SetCharThumbnailImgSpr(m_ParentRewardType.Find(rewardType.ToString()).Find("Img").GetComponent<UISprite>(), rewardCard);
                    sbText.AppendFormat("{0} x1", SingletonBehaviour<DBManager>.Instance.GetText(rewardCard.CharInfo.Ch_Name_ID));
                }
                break;

            case eRewardType.GP:
                {
                    sbText.AppendFormat(SingletonBehaviour<DBManager>.Instance.GetText("dailyevent_reward6"), nValue);
                }
                break;

            case eRewardType.TICKET:
                {
                    sbText.AppendFormat("{0} x{1}", SingletonBehaviour<DBManager>.Instance.GetText("ui_crystal_daily_ticket"), nValue);
                }
                break;

            case eRewardType.CARDBOX:
                {
                    sbText.AppendFormat("{0} x1", SingletonBehaviour<DBManager>.Instance.GetText("box_name_character_" + nValue));

                }
                break;

            case eRewardType.ITEMBOX:
                {
                    sbText.AppendFormat("{0} x1", SingletonBehaviour<DBManager>.Instance.GetText("box_name_item_" + nValue));

                }
                break;

            case eRewardType.CARDSEL:
                {
                    // CARDSEL and ITEMSEL share the sl_ct_na_ text key prefix.
                    sbText.AppendFormat("{0} x1", SingletonBehaviour<DBManager>.Instance.GetText("sl_ct_na_" + nValue));

                }
                break;

            case eRewardType.ITEMSEL:
                {
                    sbText.AppendFormat("{0} x1", SingletonBehaviour<DBManager>.Instance.GetText("sl_ct_na_" + nValue));

                }
                break;
        }

        sbText.Append("[-]");
        // Received rewards get a line break appended after the colored text.
        if (c2_match_item.Match_Last_Clear <= Singleton<ColosseumExtManager>.Instance.ClearCount)
        {
            sbText.Append("\n");
        }

        m_RewardDesc.text = sbText.ToString();
        // Always shows the dimension value with a plus sign, even when it is 0 and its icon is
        // hidden.
        m_RewardDesc2.text = string.Format("+{0}", nValue2);
    }
}



/// <summary>
/// Extended colosseum reward popup whose rows are rebuilt every time it is enabled.
/// </summary>
public class ColosseumExtRewardPopup : MonoBehaviour 
{
	/// <summary>
	/// Cached in Awake, which Unity calls before the first OnEnable, so SetRewardItems can rely on
	/// it.
	/// </summary>
	private Transform m_transform;
    public GameObject NoticeBar;
    
	private void OnEnable()
	{
        // Paired with RemoveObject in OnDisable, so the registration lasts only while the popup is
        // enabled.
        AppBackButtonManager.Instance.AddObject(this);
        SetRewardItems();
        NoticeBar.SetActive(true);
        // Restarts the notice bar: the position tween plays from its start, and the alpha tween
        // stays stopped at full opacity until the slide finishes.
        TweenPosition tp = NoticeBar.GetComponent<TweenPosition>();
        TweenAlpha ta = NoticeBar.GetComponent<TweenAlpha>();
        tp.Play(true);
        tp.Reset();
        ta.enabled = false;
        ta.alpha = 1;
    }

    private void OnDisable()
	{
        AppBackButtonManager.Instance.RemoveObject(this);
        NoticeBar.SetActive(false);
    }

    void Awake()
    {
        m_transform = this.transform;
        TweenPosition tp = NoticeBar.GetComponent<TweenPosition>();
        TweenAlpha ta = NoticeBar.GetComponent<TweenAlpha>();
        // Chains the notice bar animation once: when the slide finishes the fade starts, and when
        // the fade finishes the bar is hidden.
        tp.onFinished = delegate
        {
            ta.Play(true);
            ta.Reset();
        };
        ta.onFinished = delegate
        {
            NoticeBar.SetActive(false);
        };
    }
    
    void SetRewardItems()
    {
        // Slots are named Item00, Item01 and so on, and the data index runs in reverse; with 5
        // children, Item00 gets row 4 and Item04 gets row 0.
        Transform InfoItem = m_transform.Find("InfoItem").Find("Grid");
        for (int i = 0; i < InfoItem.childCount; ++i)
        {
            Transform ParentItem = InfoItem.Find(string.Format("Item{0:d2}", i)).Find("ColosseumExtRewardInfoItem");
            ParentItem.GetComponent<ColosseumExtRewardInfoItem>().SetRewardItem(InfoItem.childCount - 1 - i);
        }
    }

    /// <summary>
    /// Deactivating the object triggers OnDisable, which unregisters from the back button manager
    /// and hides the notice bar.
    /// </summary>
    void CloseBtnClick()
    {
        gameObject.SetActive(false);
    }

    /// <summary>
    /// The back button closes the popup the same way as the close button.
    /// </summary>
    public void AppBackButtonClick()
    {
        CloseBtnClick();
    }
}

public class ColosseumManager : Singleton<ColosseumManager>
{
    /// <summary>
    /// c_nRateRank is the rank limit used by IsRateHighRank.
    /// </summary>
    public const int c_nRateRank = 50;
    public const int c_nNORRewardGP = 1;
    public const int c_nCHAMPRewardGP = 3;
    public const int c_nValidEnterLevel = 8;

    private const int c_nRemainDays = 7;
    public const string c_strSaveColosseumRank = "ColosseumRank";
    public const string c_strSaveColosseumEndSeasonDate = "ColosseumEndSeasonDate";

    /// <summary>
    /// One entry per eRANKTYPE value below MAX, overwritten by ArrayMemCopy from each info message.
    /// </summary>
    public BasicColosseumRank[] arRankList = new BasicColosseumRank[(int)eRANKTYPE.MAX];
    /// <summary>
    /// Friend ranks decoded from the receive buffer, ordered best first by SortFriendRank.
    /// </summary>
    public List<BasicColosseumRank> arFriendRankList = new List<BasicColosseumRank>();

    public eCOLOSSEUMTYPE LastVisitType { get; set; }
    public int Rank { get; set; }
    public int Match { get; set; }
    public int Score { get; set; }
    public int BattleMatchId { get; set; }
    public bool BattleChamp { get; set; }
    public int BattleChampMatchId { get; set; }
    public int ChampMatch { get; set; }
    public int ChampMatchLv { get; set; }
    public int HighMatch { get; set; }
    public int HighScore { get; set; }
    public int Season { get; set; }
    public int MaxList { get; set; }
    public int FreeReset { get; set; }
    public SC_ColosseumComplete CompleteMsg { get; set; }
    public int RewardType { get; set; }
    public int FriendCount { get; set; }

    /// <summary>
    /// Any nonzero ChampMatch from the server means champion.
    /// </summary>
    public eCOLOSSEUM ChampType
    {
        get
        {
            return ChampMatch != 0 ? eCOLOSSEUM.CHAMPION : eCOLOSSEUM.NORMAL;
        }
    }

    public DateTime EndSeason { get; set; }
    public TimeSpan DisTimeSpan { get; set; }
    public int TotalRemainMinutes { get; set; }
    public int RemainMinutes { get; set; }
    public bool IsSetInfo { get; private set; } 

    /// <summary>
    /// attachedInfoStartOffset is the byte offset in NetworkManager.RecvBuf where friend_rank_count
    /// fixed-size BasicColosseumRank records begin. The buffer must still hold this message when
    /// the method runs.
    /// </summary>
    public void SetColosseumInfo(SC_ColosseumInfo InfoMsg, int attachedInfoStartOffset)
    {
        // Cleared first, so the friend list never mixes entries from two info messages.
        arFriendRankList.Clear();

        this.Rank = InfoMsg.now_rank;
        PlayerPrefs.SetInt(OptionManager.Instance.GetPlayerPrefsKey(c_strSaveColosseumRank), this.Rank);
        this.Match = InfoMsg.now_match;
        Score = InfoMsg.now_score;
        ChampMatch = InfoMsg.isChamp;
        ChampMatchLv = InfoMsg.champ_lv;
        HighMatch = InfoMsg.high_match;
        HighScore = InfoMsg.high_score;
        Season = InfoMsg.season;
        MaxList = InfoMsg.max_list;
        FreeReset = InfoMsg.free_reset;

        CNetConverter.ArrayMemCopy(InfoMsg.Rank, arRankList);
        RewardType = InfoMsg.reward_type;
        FriendCount = InfoMsg.friend_rank_count;

        int nSize = CNetConverter.GetSize<BasicColosseumRank>();

        // Record i starts at the offset plus i times the record size; with a 40-byte record and an
        // offset of 100, the third friend is read at 180.
        for (int i = 0; i < FriendCount; ++i)
        {
            BasicColosseumRank info = CNetConverter.ByteArrayToObject<BasicColosseumRank>(SingletonBehaviour<NetworkManager>.Instance.RecvBuf, attachedInfoStartOffset + (i * nSize));
            arFriendRankList.Add(info);
        }

        // Sorted after reading, so the list follows rank order rather than buffer order.
        arFriendRankList.Sort(SortFriendRank);

        // A fixed value rather than a server field. SetRemainMinutes then measures from the
        // EndSeason already held, since this method does not assign EndSeason.
        TotalRemainMinutes = 10080;
        SetRemainMinutes();
        PlayerPrefs.SetString(OptionManager.Instance.GetPlayerPrefsKey(c_strSaveColosseumEndSeasonDate),
                              EndSeason.ToString("yyyy-MM-dd HH:mm:ss"));

        IsSetInfo = true;
    }

    public void Reset()
    {
        IsSetInfo = false;
    }

    /// <summary>
    /// Orders by higher match first and then higher score, and equal pairs compare as 0. List.Sort
    /// is not stable, so the order of such pairs is not fixed. For example, match 5 with score 100
    /// comes before match 5 with score 80, which comes before match 4.
    /// </summary>
    private int SortFriendRank(BasicColosseumRank RankA, BasicColosseumRank RankB)
    {
        if (RankA.match > RankB.match) return -1;
        if (RankA.match < RankB.match) return 1;
        if (RankA.score > RankB.score) return -1;
        if (RankA.score < RankB.score) return 1;

        return 0;
    }

    /// <summary>
    /// Truncates to whole minutes toward zero and turns negative once EndSeason has passed; 59.9
    /// minutes left gives 59.
    /// </summary>
    public void SetRemainMinutes()
    {
        DisTimeSpan = EndSeason - DateTime.Now;
        RemainMinutes = (int)DisTimeSpan.TotalMinutes;
    }

    /// <summary>
    /// Only ranks 1 to 3 count as high; 0 and negative values do not.
    /// </summary>
    public bool IsHighRank(int nRank)
    {
        switch (nRank)
        {
            case 1:
            case 2:
            case 3:
                return true;

            default:
                return false;
        }
    }

    /// <summary>
    /// Any rank up to 50 qualifies, including 0 and negative values.
    /// </summary>
    public bool IsRateHighRank(int nRank)
    {
        return nRank <= c_nRateRank;
    }

    /// <summary>
    /// Returns the zero-based list position of the entry whose sid equals the player's UserHandle.
    /// With no match it returns 0, the same value as being first.
    /// </summary>
    public int GetMyFriendRank()
    {
        for (int i = 0; i < arFriendRankList.Count; ++i)
        {
            if (arFriendRankList[i].sid == SingletonBehaviour<PlayerAssetManager>.Instance.AssetInfo.UserHandle)
            {
                return i;
            }
        }
        return 0;
    }

    /// <summary>
    /// Looks up the match that CMatchData opens and reports whether that match in turn opens
    /// another one; a match_open of 0 there gives false.
    /// </summary>
    public bool IsHaveNextColosseumMatch(CMatch CMatchData)
    {
        int nMatchId = CMatchData.match_open;
        CMatch clsNextMatch = (CMatch)SingletonBehaviour<DBManager>.Instance.GetGameMatch(nMatchId);

        return clsNextMatch.match_open != 0;
    }
}


/// <summary>
/// Normal colosseum reward popup whose content is built once, when the object wakes.
/// </summary>
public class ColosseumRewardPopup : MonoBehaviour 
{
    /// <summary>
    /// c_nChampGP fills the champion GP label. The three index limits below split the CReward rows
    /// into labeled, high-rank and rate rows.
    /// </summary>
    private const int c_nNormalGP = 1;
    private const int c_nChampGP = 5;
    private const int c_nShowLabelIndex = 2;
    private const int c_nHighRankDBIndex = 3;
    private const int c_nRateRewardDBIndex = 4;
    private const string c_strDescColor = "[FEE581]";
    private const string c_strHighColor = "[FE7E00]";
    private const string c_strUnHighColor = "[E0FE00]";

	private Transform m_transform;
    public UISprite SprChampRewardCard;
    public GameObject NoticeBar;
    
	private void OnEnable()
	{
        AppBackButtonManager.Instance.AddObject(this);
        NoticeBar.SetActive(true);
        TweenPosition tp = NoticeBar.GetComponent<TweenPosition>();
        TweenAlpha ta = NoticeBar.GetComponent<TweenAlpha>();
        tp.Play(true);
        tp.Reset();
        ta.enabled = false;
        ta.alpha = 1;
    }

    private void OnDisable()
	{
        AppBackButtonManager.Instance.RemoveObject(this);
        NoticeBar.SetActive(false);
    }

    /// <summary>
    /// All content is built here once, so unlike the extended popup it is not refreshed on later
    /// enables, for example after ColosseumManager.Match changes.
    /// </summary>
    void Awake()
    {
        m_transform = this.transform;
        Transform centerTf = m_transform.Find("Center");
        UILabel labelNor = centerTf.Find("LabelRewardNorGP").GetComponent<UILabel>();
        // The normal GP label is left empty, and only the champion label gets text.
        labelNor.text = string.Empty;
        UILabel labelChamp = centerTf.Find("LabelRewardChampGP").GetComponent<UILabel>();
        labelChamp.text = string.Format(DBManager.Instance.GetText("ui_arena_reward_gp"), c_nChampGP);
        TweenPosition tp = NoticeBar.GetComponent<TweenPosition>();
        TweenAlpha ta = NoticeBar.GetComponent<TweenAlpha>();
        tp.onFinished = delegate
        {
            ta.Play(true);
            ta.Reset();
        };
        ta.onFinished = delegate
        {
            NoticeBar.SetActive(false);
        };

        SetRewardItems();
        SetChampReward();
    }
    
    void SetRewardItems()
    {
        Transform InfoItem = m_transform.Find("InfoItem");
                
        // Slots are named Item0, Item1 and so on without padding, and slot i shows CReward row i.
        for (int i = 0; i < InfoItem.childCount; ++i)
        {
            Transform ParentItem = InfoItem.Find(string.Format("Item{0}", i)).Find("ColosseumRewardInfoItem");
            SetRewardItem(ParentItem, i);
        }
    }

    void SetRewardItem(Transform ParentItem, int index)
    {
        CReward cReward = SingletonBehaviour<DBManager>.Instance.GetCReward(index);

        Transform RankTransform = ParentItem.Find("Rank");
        bool bBetween = IsBetween(cReward.creward_min, cReward.creward_max);
        RankTransform.Find("Between").gameObject.SetActive(bBetween);
        RankTransform.Find("UnBetween").gameObject.SetActive(!bBetween);
        
        Transform LabelTransform = ParentItem.Find("Label");
        // Rows 0 to 2 show a label, and inside it only the SprLabel whose number equals the row
        // index is turned on.
        bool isShowLabel = index <= c_nShowLabelIndex ? true : false;
        LabelTransform.gameObject.SetActive(isShowLabel);
        if (isShowLabel)
        {
            for (int i = 0; i < LabelTransform.childCount; ++i)
            {
                GameObject goLabel = LabelTransform.Find(string.Format("SprLabel{0}", i)).gameObject;
                if (index == i)
                {
                    goLabel.SetActive(true);
                }
                else
                {
                    goLabel.SetActive(false);
                }
            }
        }

        // Rows 0 to 3 count as high rank, both for the rank display and for the big reward icon.
        bool bHighRank = IsHighRank(index);
        if (bBetween)
        {

            UILabel SprRank0 = RankTransform.Find("Between").Find("LabelRank0").GetComponent<UILabel>();
            UILabel SprRank1 = RankTransform.Find("Between").Find("LabelRank1").GetComponent<UILabel>();
            // Rows whose creward_index is 4 or more are percentage rewards, shown as min%~ and
            // max%; lower rows show the ranking texts.
            if (IsRateReward(cReward.creward_index))
            {
                SprRank0.text = cReward.creward_min + "%~";
                SprRank1.text = cReward.creward_max + "%";
            }
            else
            {
                SprRank0.text = string.Format(DBManager.Instance.GetText("ui_arena_reward_ranking"), cReward.creward_min);
                SprRank1.text = string.Format(DBManager.Instance.GetText("ui_arena_ranking"), cReward.creward_max);
            }
        }
        else
        {
            RankTransform.Find("UnBetween").Find("High").gameObject.SetActive(bHighRank);
            RankTransform.Find("UnBetween").Find("UnHigh").gameObject.SetActive(!bHighRank);
            if (bHighRank)
            {
                Transform HighTrasform = RankTransform.Find("UnBetween").Find("High");
                foreach (Transform tElement in HighTrasform)
                {
                    tElement.gameObject.SetActive(false);
                }

                // Needs a child Rank0 to Rank3 matching the row index, because all its siblings
                // were just hidden.
                Transform RankTransform2 = HighTrasform.Find(string.Format("Rank{0}", index));
                RankTransform2.gameObject.SetActive(true);
                UILabel SprRank = RankTransform2.Find("LabelRank").GetComponent<UILabel>();
                SprRank.text = string.Format(DBManager.Instance.GetText("ui_arena_ranking"), cReward.creward_max);
            }
            else
            {
                UILabel SprRank = RankTransform.Find("UnBetween").Find("UnHigh").Find("LabelRank").GetComponent<UILabel>();
                SprRank.text = string.Format(DBManager.Instance.GetText("ui_arena_ranking"), cReward.creward_max);
            }
        }

        UILabel SprReward = ParentItem.Find("LabelDesc").GetComponent<UILabel>();
        System.Text.StringBuilder sbDesc = new System.Text.StringBuilder();
        // The same rate test chooses between two reward text keys, and both are filled with
        // creward_value.
        sbDesc.AppendFormat(DBManager.Instance.GetText(IsRateReward(cReward.creward_index) ? "ui_arena_crystal_reward2" : "ui_arena_crystal_reward1"), cReward.creward_value);
        SprReward.text = sbDesc.ToString();

        ParentItem.Find("Reward").Find("RewardBig").gameObject.SetActive(bHighRank);
        ParentItem.Find("Reward").Find("RewardNor").gameObject.SetActive(!bHighRank);
    }

    void SetChampReward()
    {
        // Uses ColosseumManager.Match as the current match id, and the champion reward thumbnail
        // shows that match's hero.
        CMatch CurrentMatch = (CMatch)SingletonBehaviour<DBManager>.Instance.GetGameMatch(Singleton<ColosseumManager>.Instance.Match);
        Character HeroInfo = SingletonBehaviour<DBManager>.Instance.GetCharacter(CurrentMatch.match_hero);

        Singleton<ResourceManager>.Instance.SetCharThumbnailImgSpr(SprChampRewardCard, HeroInfo);
    }

    bool IsBetween(int min, int max)
    {
        // Only min decides the result: -1 marks a single-rank row and any other value marks a
        // range; max is not checked.
        return min != -1;
    }

    bool IsHighRank(int nIndex)
    {
        return nIndex <= c_nHighRankDBIndex;
    }

    bool IsRateReward(int nIndex)
    {
        return nIndex >= c_nRateRewardDBIndex;
    }

    /// <summary>
    /// Deactivating the object triggers OnDisable, which unregisters from the back button manager
    /// and hides the notice bar.
    /// </summary>
    void CloseBtnClick()
    {
        gameObject.SetActive(false);
    }

    public void AppBackButtonClick()
    {
        CloseBtnClick();
    }
}
