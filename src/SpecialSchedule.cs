/*
 * Shows a rolling schedule of special chapters and rebuilds it about once per second. Each refresh
 * recomputes server time and the daily reset time, then rebuilds two lists from the chapter table:
 * every non-quest chapter allowed on this server, and deduplicated schedule entries within six
 * days ahead or still running. It then grows a pool of item widgets as needed and binds entries to
 * them in order. Item alpha is updated every physics step between refreshes.
 */
using System;
using System.Collections.Generic;
using System.Linq;


using UnityEngine;

public class SpecialSchedule : MonoBehaviour
{
    /// <summary>
    /// Seconds between full refreshes in FixedUpdate.
    /// </summary>
    const float c_fRefreshTick = 1f;

    public UIGrid ParentGrid;
    public UILabel LabelTime;
    public GameObject PrefabSpecialScheduleItem;
    public TweenAlpha StandardTwAlpha;

    private System.DateTime NowClientTime;
    private System.DateTime RefreshTime;

    private float m_fLocalTick = 0f;

    /// <summary>
    /// Pool of item widgets; it only grows, and surplus items are hidden, not destroyed.
    /// </summary>
    public List<SpecialScheduleItem> SpecialScheduleItemList = new List<SpecialScheduleItem>();

    /// <summary>
    /// Every non-quest chapter allowed on this server, including those later left out as duplicates
    /// or out of range.
    /// </summary>
    public List<SChapter> ValidSChapterDataList = new List<SChapter>();
    private List<SpecialScheduleData> ScheduleChapterDataList = new List<SpecialScheduleData>();

    /// <summary>
    /// Client time plus the network server-time offset, recomputed on each refresh.
    /// </summary>
    public System.DateTime NowServerTime { get; set; }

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
        UpdateTime();
        UpdateLabelTime();
        UpdateDataList();
        // The first build at load passes false; refreshes in FixedUpdate pass true.
        UpdateItems(false);
    }

    void FixedUpdate()
    {
        m_fLocalTick += Time.fixedDeltaTime;

        if (m_fLocalTick >= c_fRefreshTick)
        {
            // Reset to zero rather than reduced by the tick, so any fraction past one second is
            // dropped.
            m_fLocalTick = 0f;

            UpdateTime();
            UpdateLabelTime();
            UpdateDataList();
            UpdateItems(true);
        }

        UpdateItemsAlpha();
    }

    void UpdateTime()
    {
        NowClientTime = System.DateTime.Now;
        NowServerTime = NowClientTime.AddSeconds(SingletonBehaviour<NetworkManager>.Instance.m_ServerTimeSpan.TotalSeconds);
        // Midnight of the server date, moved back by the offset rounded to whole hours; an offset
        // of +9 h gives 15:00 of the previous day.
        RefreshTime = new System.DateTime(NowServerTime.Year, NowServerTime.Month, NowServerTime.Day);
        double d_OffSet = System.Math.Round(SingletonBehaviour<NetworkManager>.Instance.m_ServerTimeSpan.TotalHours);
        RefreshTime = RefreshTime.AddHours(-(int)d_OffSet);
    }

    void UpdateLabelTime()
    {
        // Only the hour and minute are formatted, as arguments 0 and 1 of the localized text.
        LabelTime.text = string.Format(SingletonBehaviour<DBManager>.Instance.GetText("ui_calendar_renewal_time"),
            RefreshTime.Hour, RefreshTime.Minute);
    }

    void UpdateDataList()
    {
        ScheduleChapterDataList.Clear();
        ValidSChapterDataList.Clear();

        Dictionary<int, Chapter> ChapterDic = SingletonBehaviour<DBManager>.Instance.GetChapterDic(
             eCONTENT.SPECIAL, eSTORYMODE.NORMAL);
        
        foreach (Chapter cp in ChapterDic.Values)
        {
            SChapter schapterdata = cp as SChapter;

            //언어별 출력
            if (!ValidSChapter(schapterdata))
                continue;

            //스케줄제외
            if(schapterdata.chapter_type == eSPECIALCHAPTER.QUEST)
                continue;

            ValidSChapterDataList.Add(schapterdata);

            // A duplicate still counts as valid above but gets no second schedule entry.
            if (IsHaveSChapter(schapterdata))
                continue;

            string strStartDate;
            System.DateTime startUtcTime = System.DateTime.MinValue;
            string strEndDate;
            System.DateTime endUtcTime = System.DateTime.MaxValue; ;

            // Unless both start and end days are set, the chapter spans MinValue to MaxValue and
            // is treated as always open.
            if (schapterdata.chapter_start_day != 0 && schapterdata.chapter_end_day != 0)
            {
                strStartDate = schapterdata.chapter_start_day.ToString();
                strEndDate = schapterdata.chapter_end_day.ToString();

                startUtcTime = Util.GetDateTime(strStartDate, schapterdata.chapter_start_time);
                endUtcTime = Util.GetDateTime(strEndDate, schapterdata.chapter_end_time);
            }

            TimeSpan tScheduleStartSpan = startUtcTime - NowServerTime;
            TimeSpan tScheduleEndSpan = endUtcTime - NowServerTime;

            // Skips entries starting more than six days ahead and entries that already ended; an
            // always-open chapter passes both checks.
            if (tScheduleStartSpan.TotalDays > 6d && tScheduleEndSpan.TotalDays > 6d) continue;
            if (tScheduleStartSpan.TotalDays < 0d && tScheduleEndSpan.TotalDays < 0d) continue;

            SpecialScheduleData Tempdata = new SpecialScheduleData();
            Tempdata.StartTime = startUtcTime;
            Tempdata.EndTime = endUtcTime;
            Tempdata.SChapterData = schapterdata;
            ScheduleChapterDataList.Add(Tempdata);
        }

        // Ordered by list number, then by turn.
        ScheduleChapterDataList.Sort(SortScheduleChapterDataList);
    }

    /// <summary>
    /// Hides global-only chapters on the Korea server and Korea-only chapters on the global server;
    /// any other language value passes.
    /// </summary>
    public static bool ValidSChapter(SChapter SChapterData)
    {
        eSCHEDULE_SERVER eServer = (eSCHEDULE_SERVER)SChapterData.chapter_language;

        if (Singleton<OptionManager>.Instance.IsKoreaServer &&
            eServer == eSCHEDULE_SERVER.GLOBAL)
        {
            return false;
        }

        if (Singleton<OptionManager>.Instance.IsGlobalServer &&
            eServer == eSCHEDULE_SERVER.KOREA)
        {
            return false;
        }
        return true;
    }

    /// <summary>
    /// Reports whether an entry already in ScheduleChapterDataList covers this chapter, so only the
    /// first of a group is scheduled. Non-repeating RIVAL, BOSS and EVENT chapters never match.
    /// Repeating chapters match on list number plus repeat value, list number 7 on list number plus
    /// turn, and the rest on list number alone.
    /// </summary>
    bool IsHaveSChapter(SChapter SChapterData)
    {
        eSCHEDULE eType = (eSCHEDULE)SChapterData.chapter_List_num;

        switch (eType)
        {
            case eSCHEDULE.RIVAL: 
            case eSCHEDULE.BOSS: 
            case eSCHEDULE.EVENT:
                if (SChapterData.chapter_repeat == 0) 
                    return false;
                break;
        }

        foreach (SpecialScheduleData tmpSChapterData in ScheduleChapterDataList)
        {
            if (IsOverLapRepeat(SChapterData))
            {
                if (SChapterData.chapter_List_num == tmpSChapterData.SChapterData.chapter_List_num
                && SChapterData.chapter_repeat == tmpSChapterData.SChapterData.chapter_repeat)
                {
                    return true;
                }
            }
            else if (IsOverLapLimitTurn(SChapterData))
            {
                if (SChapterData.chapter_List_num == tmpSChapterData.SChapterData.chapter_List_num
                && SChapterData.chapter_List_num_turn == tmpSChapterData.SChapterData.chapter_List_num_turn)
                {
                    return true;
                }
            }
            else
            {
                if (tmpSChapterData.SChapterData.chapter_List_num == (int)eType)
                {
                    return true;
                }
            }
        }
        return false;
    }

    /// <summary>
    /// Picks the overlapped item layout: the listed types always use it, any other type only when
    /// it repeats.
    /// </summary>
    public bool IsOverLapSChapter(SChapter SChapterData)
    {
        eSCHEDULE eType = (eSCHEDULE)SChapterData.chapter_List_num;

        switch (eType)
        {
            case eSCHEDULE.PENGUIN:
            case eSCHEDULE.DAYOFWEEK:
            case eSCHEDULE.SPECIALMATERIAL:
            case eSCHEDULE.LIMIT:
            case eSCHEDULE.SWIRLY:
                return true;
            default:
                if(SChapterData.chapter_repeat != 0)
                {
                    return true;
                }
                else
                {
                    return false;
                }
        }
    }

    int SortScheduleChapterDataList(SpecialScheduleData A, SpecialScheduleData B)
    {
        if (A.SChapterData.chapter_List_num < B.SChapterData.chapter_List_num)
            return -1;
        else if (A.SChapterData.chapter_List_num > B.SChapterData.chapter_List_num)
            return 1;
        else
        {
            if (A.SChapterData.chapter_List_num_turn < B.SChapterData.chapter_List_num_turn)
                return -1;
            else if (A.SChapterData.chapter_List_num_turn > B.SChapterData.chapter_List_num_turn)
                return 1;
            else
                return 0;
        }
    }

    void UpdateItems(bool bRealTime)
    {
        // Adds widgets only for the shortfall; when the pool is already large enough the count is
        // zero or negative and nothing is added.
        for (int i = ScheduleChapterDataList.Count - SpecialScheduleItemList.Count, j=0; j < i; j++)
        {
            GameObject lo_SpecialScheduleItemObject = NGUITools.AddChild(ParentGrid.gameObject, PrefabSpecialScheduleItem);
            SpecialScheduleItemList.Add(lo_SpecialScheduleItemObject.GetComponent<SpecialScheduleItem>());
        }
        ParentGrid.Reposition();

        // Every grid child is hidden first, then only as many items as there are entries are shown
        // and rebound.
        foreach (Transform item in ParentGrid.transform)
        {
            item.gameObject.SetActive(false);
        }

        for (int i = 0; i < SpecialScheduleItemList.Count; i++)
        {
            if (ScheduleChapterDataList.Count <= i) continue;
            SpecialScheduleItem item = SpecialScheduleItemList[i];
            SpecialScheduleData sd = ScheduleChapterDataList[i];

            item.gameObject.SetActive(true);

            if (IsOverLapSChapter(sd.SChapterData))
            {
                item.SetOverLapSpecialScheduleItem(this, sd, bRealTime);
            }
            else
            {
                item.SetSpecialScheduleItem(this, sd, bRealTime);
            }
        }
    }

    void UpdateItemsAlpha()
    {
        foreach (SpecialScheduleItem item in SpecialScheduleItemList)
        {
            item.UpdateItemsAlpha();
        }
    }

    //같은것으로 개념 확장이 가능함
    public bool IsOverLapRepeat(SChapter SChapterData)
    {
        return (SChapterData.chapter_repeat != 0);
    }

    public bool IsOverLapLimitTurn(SChapter SChapterData)
    {
        return (SChapterData.chapter_List_num == 7);
    }

    void AppBackButtonClick()
    {
        // The back button unloads the schedule sub-scene.
        SubSceneManager.Instance.UnloadSubScene(eSUBSCENE.SPECIAL_SCHEDULE, true);
    }
}

/// <summary>
/// One scheduled chapter; its times are MinValue and MaxValue when the chapter has no dates.
/// </summary>
public class SpecialScheduleData
{
    public System.DateTime StartTime { get; set; }
    public System.DateTime EndTime { get; set; }
    public SChapter SChapterData { get; set; }
}
