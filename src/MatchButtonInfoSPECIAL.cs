/*
 * Fills the special-match button with the number of special chapters open now, and shows a
 * guerrilla label tween when any of them is a guerrilla chapter. While the menu is already showing
 * special content, Reset takes these values from MatchManager. Otherwise it recomputes them from
 * the special chapter table against server-adjusted time. In both cases the quest matches in
 * MatchManager are added to the count, and RenderData writes the results to the UI.
 */
using UnityEngine;
using System.Collections.Generic;

public class MatchButtonInfoSPECIAL : MatchButtonInfo
{
    public UILabel m_SubTitleLabel;
    public UITweener m_GuerrillaLabelTw;

    // Property
    bool IsExistGuerrilla { get; set; }
    /// <summary>
    /// Holds the count shown by RenderData; both Reset branches include the quest matches in it.
    /// </summary>
    int SpecialMatchChapterCnt { get; set; }

    public override void Reset()
    {
        if (MenuMain.instance.eGameContent == eCONTENT.SPECIAL)
        {
            SpecialMatchChapterCnt = Singleton<MatchManager>.Instance.SpecialMatchChapterCnt;
            SpecialMatchChapterCnt += Singleton<MatchManager>.Instance.setQuestMatchs.Count;
            IsExistGuerrilla = Singleton<MatchManager>.Instance.IsExistGuerrilla;
            RenderData();
        }
        else
        {
            CalcSpecialMatchChapterCnt();
            RenderData();
        }
    }

    void RenderData()
    {
        // The localized text is a format string whose {0} receives the chapter count.
        m_SubTitleLabel.text = string.Format(SingletonBehaviour<DBManager>.Instance.GetText("ui_summary_numhole"), SpecialMatchChapterCnt);

        m_GuerrillaLabelTw.gameObject.SetActive(IsExistGuerrilla);

        if (IsExistGuerrilla)
        {
            // Plays the tween forward, then calls its Reset, on every refresh while a guerrilla
            // chapter exists.
            m_GuerrillaLabelTw.Play(true);   
            m_GuerrillaLabelTw.Reset();
        }
        else
            m_GuerrillaLabelTw.enabled = false;
    }

    /// <summary>
    /// The week's schedule of the special chapters, over the main page.
    /// </summary>
    void ScheduleBtnClick()
    {
        SubSceneManager.Instance.LoadSubScene(eSUBSCENE.SPECIAL_SCHEDULE, MenuMain.instance.MainSceneRootTrans);
    }

    void CalcSpecialMatchChapterCnt()
    {
        // Both values are rebuilt from zero on every call, so repeated Resets do not accumulate.
        IsExistGuerrilla = false;
        SpecialMatchChapterCnt = 0;

        System.DateTime curTime = System.DateTime.Now;
        // Local time shifted by m_ServerTimeSpan serves as the server clock that chapter dates are
        // checked against.
        System.DateTime nowTime = curTime.AddSeconds(SingletonBehaviour<NetworkManager>.Instance.m_ServerTimeSpan.TotalSeconds);

        Dictionary<int, Chapter> chapterInfos = SingletonBehaviour<DBManager>.Instance.GetChapterDic(eCONTENT.SPECIAL, eSTORYMODE.NORMAL);
        foreach (SChapter info in chapterInfos.Values)
        {
            // Quest chapters are skipped here because setQuestMatchs is counted afterwards
            // instead.
            if (info == null || info.chapter_type == eSPECIALCHAPTER.QUEST)
                continue;

            CheckChapter(info, nowTime);
        }

        SpecialMatchChapterCnt += Singleton<MatchManager>.Instance.setQuestMatchs.Count;
    }

    private void CheckChapter(SChapter chapter, System.DateTime nowTime)
    {
        // A chapter counts only when it passes SpecialSchedule.ValidSChapter and its date check at
        // nowTime; the guerrilla flag is ORed, so one guerrilla chapter among them is enough to
        // set it.
        if (SpecialSchedule.ValidSChapter(chapter) && chapter.IsValidDate(nowTime) == true)
        {
            SpecialMatchChapterCnt++;
            IsExistGuerrilla |= chapter.IsGuerrilla;
        }
    }
}
