/*
 * Builds one row of a special-event calendar: a lead slot for the current day with the event type,
 * a running-or-waiting time label, the ace card and an event-date marker, then six day slots with
 * character thumbnails. The parent SpecialSchedule supplies the server time, the valid chapters
 * and the overlap tests that many methods read, so one of the two public Set methods must run
 * first. Each slot's match id goes into arMatchs, and the DayClick handlers use it to open a
 * match-info subscene. IsingChapter decides whether the chapter is running or waiting, and
 * GetRemainText then picks one of several end-time or start-time searches for the label.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class SpecialScheduleItem : MonoBehaviour {
    public UILabel LabelType;
    public UILabel LabelRemain_E;
    public UILabel LabelRemain_D;
    public UITexture TexCard;
    /// <summary>
    /// Assigned only by the two Set methods. Any method that reads server time,
    /// ValidSChapterDataList or the overlap tests through it throws a NullReferenceException if it
    /// runs before them.
    /// </summary>
    private SpecialSchedule m_ParentSpecialSchedule;
    private SpecialScheduleData m_ScheduleData;
    /// <summary>
    /// Set only by SetDday, from IsingChapter. UpdateItemsAlpha reads it, so alpha updates do
    /// nothing until a Set method has run.
    /// </summary>
    private bool m_bIngChapter = false;

    /// <summary>
    /// Slot 0 is the lead day and slots 1 to 6 are the following days. Every slot needs a child
    /// named ParentEvent, and slots 1 to 6 also need one named SprThumbnail; both are looked up by
    /// name.
    /// </summary>
    public Transform[] arDays = new Transform[7];
    /// <summary>
    /// Holds the match id for each slot, or 0 when none was found. It is filled even for hidden
    /// slots, and the DayClick handlers read it.
    /// </summary>
    private int[] arMatchs = new int[7];

    /// <summary>
    /// These hold the chosen chapter and match from LoadMainMatchInfo until its completion callback
    /// runs.
    /// </summary>
    private int m_LoadChapterId = 0;
    private int m_LoadMatchId = 0;


    /// <summary>
    /// Uses one match id for all seven days: the last nonzero entry of the chapter's matchs array.
    /// Slot 0 always goes through SetDday, and its active state is never changed here. Slots 1 to 6
    /// are shown only where IsValidDate passes, but SetDay still runs on hidden slots, so arMatchs
    /// stays filled.
    /// </summary>
    public void SetSpecialScheduleItem(SpecialSchedule specialSchedule, SpecialScheduleData scheduleData, bool bRealTime) {
        this.m_ScheduleData = scheduleData;
        this.m_ParentSpecialSchedule = specialSchedule;

        for(int i = 0; i < 7; ++i) {
            // Whole days are added while the clock time is kept, so each day is tested at the
            // current hour: now Wed 10:30 with i = 2 gives Fri 10:30.
            DateTime dt = this.m_ParentSpecialSchedule.NowServerTime.AddDays(i);

            int matchId = this.GetScheduleMatchId(scheduleData);
            EventDate eventDateInfo = PlayerAssetManager.Instance.GetEventDateInfo((eSCHEDULE)scheduleData.SChapterData.chapter_List_num);
            if(i == 0) {
                SetDday(dt, this.m_ScheduleData, i, matchId, bRealTime, eventDateInfo);
            } else {
                bool bValid = IsValidDate(scheduleData, dt);
                if(bValid) {
                    this.arDays[i].gameObject.SetActive(true);
                } else {
                    this.arDays[i].gameObject.SetActive(false);
                }
                SetDay(dt, i, matchId, eventDateInfo);
            }
        }
    }

    /// <summary>
    /// Picks a match for each day from the overlapping chapters valid on that weekday. Slots 1 to 6
    /// are hidden when IsValidDate fails or when the match id comes back 0.
    /// </summary>
    public void SetOverLapSpecialScheduleItem(SpecialSchedule specialSchedule, SpecialScheduleData scheduleData, bool bRealTime) {
        this.m_ScheduleData = scheduleData;
        this.m_ParentSpecialSchedule = specialSchedule;

        for(int i = 0; i < 7; ++i) {
            DateTime dt = this.m_ParentSpecialSchedule.NowServerTime.AddDays(i);

            int matchId = this.GetOverLapScheduleMatchId(scheduleData, dt, i);
            EventDate eventDateInfo = PlayerAssetManager.Instance.GetEventDateInfo((eSCHEDULE)scheduleData.SChapterData.chapter_List_num);
            if(i == 0) {
                SetDday(dt, this.m_ScheduleData, i, matchId, bRealTime, eventDateInfo);
            } else {
                bool bValid = IsValidDate(scheduleData, dt);
                if(bValid && matchId != 0) {
                    this.arDays[i].gameObject.SetActive(true);
                } else {
                    this.arDays[i].gameObject.SetActive(false);
                }
                SetDay(dt, i, matchId, eventDateInfo);
            }
        }
    }

    /// <summary>
    /// CheckTime must lie strictly inside the schedule window, so the exact start or end instant
    /// fails. Inside the window, overlap chapters pass on any day; other chapters pass only when
    /// the weekday's flag is set in chapter_day.
    /// </summary>
    bool IsValidDate(SpecialScheduleData scheduleData, DateTime CheckTime) {
        TimeSpan StartSpan = CheckTime - scheduleData.StartTime;
        TimeSpan EndSpan = scheduleData.EndTime - CheckTime;
        if(StartSpan.TotalSeconds > 0.0d && EndSpan.TotalSeconds > 0.0d) {
            // 겹치는 이벤트면..
            if(this.m_ParentSpecialSchedule.IsOverLapSChapter(scheduleData.SChapterData)) {
                return true;
            }
            eDAY dayValue = (eDAY)scheduleData.SChapterData.chapter_day;
            eDAY dtDay = Util.GetDayOfWeek(CheckTime.DayOfWeek);
            // True only when every bit of dtDay is in the mask. For example, a mask holding Monday
            // and Wednesday accepts a Monday check and rejects a Tuesday one.
            if((dayValue & dtDay) == dtDay) {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Unlike the instance overload, both ends are included: a CheckTime equal to StartTime or
    /// EndTime returns true.
    /// </summary>
    public static bool IsValidDate(DateTime StartTime, DateTime EndTime, DateTime CheckTime) {
        TimeSpan StartSpan = CheckTime - StartTime;
        TimeSpan EndSpan = EndTime - CheckTime;
        if(StartSpan.TotalSeconds >= 0.0d && EndSpan.TotalSeconds >= 0.0d) {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Fills the lead slot. A MatchId without match data (0 when the caller finds none) loads no
    /// ace; the rest needs no match. Both remain labels get the same text. LabelRemain_E shows
    /// while the chapter is running and LabelRemain_D while it is waiting, so m_bIngChapter is set
    /// before the labels.
    /// </summary>
    void SetDday(DateTime CheckTime, SpecialScheduleData scheduleData, int nDay, int MatchId, bool bRealTime, EventDate EventDateInfo) {
        Match matchData = DBManager.Instance.GetGameMatch(MatchId);
        Character CharacterData = matchData != null ? DBManager.Instance.GetCharacter(matchData.match_player_ace) : null;

        // The id is stored first, so clicking the lead slot opens this match even when no ace gets
        // loaded.
        this.arMatchs[nDay] = MatchId;

        // 타입
        this.LabelType.text = DBManager.Instance.GetText(string.Format("ui_calendar_{0}", scheduleData.SChapterData.chapter_List_num));

        // 남은 기간
        this.m_bIngChapter = IsingChapter(MatchId, scheduleData, CheckTime);

        // matchData can be null here. In that case IsingChapter has returned false, so the running
        // branches of GetRemainText, which cast MatchData, never receive null.
        this.LabelRemain_E.text = GetRemainText(scheduleData, matchData, CheckTime, this.m_bIngChapter, (eSCHEDULE)scheduleData.SChapterData.chapter_List_num);
        this.LabelRemain_D.text = this.LabelRemain_E.text;
        this.LabelRemain_E.gameObject.SetActive(this.m_bIngChapter);
        this.LabelRemain_D.gameObject.SetActive(!this.m_bIngChapter);

        // 에이스
        if(CharacterData != null) {
            // Loads only when an ace character was found; otherwise TexCard keeps whatever texture
            // it already had.
            string resPath = Singleton<ResourceManager>.Instance.GetCardImageCOName(CharacterData, 0, 0);
            AssetBundleManager.Instance.ExecutePlayTextureAssetLoad(this.TexCard.gameObject, resPath, typeof(UITexture), eASSETSHADER.NONE);
        }

        // 이벤트 데이트
        bool bEventDate = false;
        // The marker shows only when CheckTime is inside the event-date window, ends included.
        // With no event info it stays hidden.
        if(EventDateInfo != null) {
            bEventDate = IsValidDate(EventDateInfo.StartTime, EventDateInfo.EndTime, CheckTime);
        }
        this.arDays[nDay].Find("ParentEvent").gameObject.SetActive(bEventDate);
    }

    /// <summary>
    /// The id is stored first so the slot stays clickable. When the match or the ace character is
    /// missing, the method returns before touching the thumbnail or the event marker, and those
    /// keep their previous state.
    /// </summary>
    void SetDay(DateTime CheckTime, int nDay, int MatchId, EventDate EventDateInfo) {
        this.arMatchs[nDay] = MatchId;

        Match matchData = DBManager.Instance.GetGameMatch(MatchId);
        if(matchData == null) {
            return;
        }
        Character characterData = DBManager.Instance.GetCharacter(matchData.match_player_ace);
        if(characterData == null) {
            return;
        }

        UISprite imgThumbnail = this.arDays[nDay].Find("SprThumbnail").GetComponent<UISprite>();
        Singleton<ResourceManager>.Instance.SetCharThumbnailImgSpr(imgThumbnail, characterData, 0, false);

        // 이벤트 데이트
        bool bEventDate = false;
        if(EventDateInfo != null) {
            bEventDate = IsValidDate(EventDateInfo.StartTime, EventDateInfo.EndTime, CheckTime);
        }
        this.arDays[nDay].Find("ParentEvent").gameObject.SetActive(bEventDate);
    }

    // 보스나 리벌은 어쩔수 없이 가장 마지막 MATCH가 보이게함
    int GetScheduleMatchId(SpecialScheduleData scheduleData) {
        // 보스나 리벌(과거)은 어쩔수 없이 가장 마지막 MATCH가 보이게함.
        for(int i = scheduleData.SChapterData.matchs.Length - 1; i >= 0; --i) {
            // Scans from the end, so trailing zeros are skipped: matchs {101, 102, 0} gives 102.
            // An empty or all-zero array gives 0.
            if(scheduleData.SChapterData.matchs[i] != 0) {
                return scheduleData.SChapterData.matchs[i];
            }
        }
        return 0;
    }

    /// <summary>
    /// Walks ValidSChapterDataList in order and returns the last nonzero match of the first chapter
    /// that fits. The branch depends on scheduleData's own chapter, so it is the same on every
    /// pass; only the key changes. Repeat and overlap compare list number and repeat, limit-turn
    /// compares turn, and the rest compare list number. A candidate must also have CheckTime's
    /// weekday flag set. A fitting chapter whose matches are all zero does not end the search.
    /// </summary>
    int GetOverLapScheduleMatchId(SpecialScheduleData scheduleData, DateTime CheckTime, int index) {
        eDAY curDayValue = Util.GetDayOfWeek(CheckTime.DayOfWeek);

        foreach(SChapter chapterData in this.m_ParentSpecialSchedule.ValidSChapterDataList) {
            // 겹치는 챕터이면 반복 타입인 경우
            if(this.m_ParentSpecialSchedule.IsOverLapRepeat(scheduleData.SChapterData)) {
                // 타입 내 같은 종류인경우
                if(scheduleData.SChapterData.chapter_List_num == chapterData.chapter_List_num &&
                    scheduleData.SChapterData.chapter_repeat == chapterData.chapter_repeat) {
                    eDAY dayValue = (eDAY)chapterData.chapter_day;
                    if((curDayValue & dayValue) == curDayValue) {
                        for(int j = chapterData.matchs.Length - 1; j >= 0; --j) {
                            if(chapterData.matchs[j] != 0) {
                                return chapterData.matchs[j];
                            }
                        }
                    }
                }
            } else if(this.m_ParentSpecialSchedule.IsOverLapLimitTurn(scheduleData.SChapterData)) {
                if(scheduleData.SChapterData.chapter_List_num_turn == chapterData.chapter_List_num_turn) {
                    eDAY dayValue = (eDAY)chapterData.chapter_day;
                    if((curDayValue & dayValue) == curDayValue) {
                        for(int j = chapterData.matchs.Length - 1; j >= 0; --j) {
                            if(chapterData.matchs[j] != 0) {
                                return chapterData.matchs[j];
                            }
                        }
                    }
                }
            } else if(this.m_ParentSpecialSchedule.IsOverLapSChapter(scheduleData.SChapterData)) {
                // 타입 내 같은 종류인경우
                if(scheduleData.SChapterData.chapter_List_num == chapterData.chapter_List_num &&
                    scheduleData.SChapterData.chapter_repeat == chapterData.chapter_repeat) {
                    eDAY dayValue = (eDAY)chapterData.chapter_day;
                    if((curDayValue & dayValue) == curDayValue) {
                        for(int j = chapterData.matchs.Length - 1; j >= 0; --j) {
                            if(chapterData.matchs[j] != 0) {
                                return chapterData.matchs[j];
                            }
                        }
                    }
                }
            } else {
                // 이번 기간에 있으면
                if(scheduleData.SChapterData.chapter_List_num == chapterData.chapter_List_num) {
                    eDAY dayValue = (eDAY)chapterData.chapter_day;
                    if((curDayValue & dayValue) == curDayValue) {
                        for(int j = chapterData.matchs.Length - 1; j >= 0; --j) {
                            if(chapterData.matchs[j] != 0) {
                                return chapterData.matchs[j];
                            }
                        }
                    }
                }
            }
        }

        // Only the lead slot gets a fallback. Later days return 0, which
        // SetOverLapSpecialScheduleItem turns into a hidden slot.
        if(index == 0) {
            // An overlap chapter looks up to seven days ahead for its next start, matching on turn
            // for limit-turn chapters, and uses the last nonzero match of what it finds, or 0 if
            // it finds nothing. Any other chapter uses its own last nonzero match.
            if(this.m_ParentSpecialSchedule.IsOverLapSChapter(scheduleData.SChapterData)) {
                DateTime retStartTime = DateTime.MinValue;
                SChapter findChapterData = null;
                if(this.m_ParentSpecialSchedule.IsOverLapLimitTurn(scheduleData.SChapterData)) {
                    // 다음 시작이벤트를 찾아본다.
                    findChapterData = this.GetFindNextLimitTurnChapter(scheduleData, this.m_ParentSpecialSchedule.NowServerTime, out retStartTime);
                } else {
                    // 다음 시작이벤트를 찾아본다.
                    findChapterData = this.GetFindNextChapter(scheduleData, this.m_ParentSpecialSchedule.NowServerTime, out retStartTime);
                }

                if(findChapterData != null) {
                    for(int j = findChapterData.matchs.Length - 1; j >= 0; --j) {
                        if(findChapterData.matchs[j] != 0) {
                            return findChapterData.matchs[j];
                        }
                    }
                }

            } else {
                // 보스나 리벌(과거)은 어쩔수 없이 가장 마지막 MATCH가 보이게함.
                for(int j = scheduleData.SChapterData.matchs.Length - 1; j >= 0; --j) {
                    if(scheduleData.SChapterData.matchs[j] != 0) {
                        return scheduleData.SChapterData.matchs[j];
                    }
                }
            }
        }

        return 0;
    }


    /// <summary>
    /// Returns false when MatchId has no match. A repeat chapter is checked against every valid
    /// chapter that shares its list number, repeat value and day mask, using hour of day and
    /// weekday only. A single chapter is checked against its full date window, ends excluded, plus
    /// the weekday flag.
    /// </summary>
    bool IsingChapter(int MatchId, SpecialScheduleData scheduleData, DateTime CheckTime) {
        Match matchData = DBManager.Instance.GetGameMatch(MatchId);
        if(matchData == null) {
            return false;
        }

        // 반복이벤트가 있는경우는 조금 다르게 체크를 해줬는데..
        if(scheduleData.SChapterData.chapter_repeat != 0) {
            SMatch sMatchData = matchData as SMatch;
            SChapter sChapterData = DBManager.Instance.GetGameChapter(sMatchData.chapter_id, eCONTENT.SPECIAL) as SChapter;
            List<SChapter> RepeatSChapterList = new List<SChapter>(); // 반복 이벤트 이므로 묶인 리스트를 가져온다.
            SetRepeatChapterList(sChapterData, out RepeatSChapterList);

            foreach(SChapter repeatChapter in RepeatSChapterList) {
                // A zero start or end day widens the range to DateTime.MinValue or MaxValue, whose
                // hours are 0 and 23. So a missing start day passes the start-hour test at every
                // hour.
                DateTime StartTime = repeatChapter.chapter_start_day != 0 ? Util.GetDateTime(repeatChapter.chapter_start_day.ToString(), repeatChapter.chapter_start_time) : DateTime.MinValue;
                DateTime EndTime = repeatChapter.chapter_end_day != 0 ? Util.GetDateTime(repeatChapter.chapter_end_day.ToString(), repeatChapter.chapter_end_time) : DateTime.MaxValue;

                // Only hours are compared, never dates. The second test uses chapter_end_time as a
                // raw number, which can exceed DateTime.Hour's 0 to 23 range. For example, with
                // start 20 and end time 24, a check at 21:40 on an allowed weekday passes it.
                if(CheckTime.Hour >= StartTime.Hour && CheckTime.Hour < EndTime.Hour && IsValidDay(CheckTime, repeatChapter.chapter_day)) {
                    return true;
                } else if(CheckTime.Hour >= StartTime.Hour && CheckTime.Hour < repeatChapter.chapter_end_time && IsValidDay(CheckTime, repeatChapter.chapter_day)) {
                    return true;
                }
            }
        } else {
            SMatch sMatchData = matchData as SMatch;
            SChapter sChapterData = DBManager.Instance.GetGameChapter(sMatchData.chapter_id, eCONTENT.SPECIAL) as SChapter;
            DateTime StartTime = sChapterData.chapter_start_day != 0 ? Util.GetDateTime(sChapterData.chapter_start_day.ToString(), sChapterData.chapter_start_time) : DateTime.MinValue;
            DateTime EndTime = sChapterData.chapter_end_day != 0 ? Util.GetDateTime(sChapterData.chapter_end_day.ToString(), sChapterData.chapter_end_time) : DateTime.MaxValue;

            TimeSpan StartSpan = CheckTime - StartTime;
            TimeSpan EndSpan = EndTime - CheckTime;
            if(StartSpan.TotalSeconds > 0.0d && EndSpan.TotalSeconds > 0.0d) {
                eDAY dayValue = (eDAY)sChapterData.chapter_day;
                eDAY dtDay = Util.GetDayOfWeek(CheckTime.DayOfWeek);
                if((dayValue & dtDay) == dtDay) {
                    return true;
                }
            }
        }

        return false;
    }

    bool IsValidDay(DateTime CheckTime, int CheckDay) {
        eDAY dayValue = (eDAY)CheckDay;
        eDAY dtDay = Util.GetDayOfWeek(CheckTime.DayOfWeek);
        if((dayValue & dtDay) == dtDay) {
            return true;
        }
        return false;
    }


    /// <summary>
    /// While running, the branches are checked in this order. DAYOFWEEK counts down to the next
    /// midnight. RIVAL and BOSS use the schedule end when chapter_day is 127, and otherwise
    /// GetIngMatchEndTime. Repeat chapters search for today's window. Chapters whose start and end
    /// hours are both 0 use the limit-turn end. Anything else gets a fixed text. While waiting, the
    /// code counts to the next start, to StartTime, or to the next allowed weekday.
    /// </summary>
    string GetRemainText(SpecialScheduleData scheduleData, Match MatchData, DateTime CheckTime, bool ingChapter, eSCHEDULE eSchedule) {
        if(ingChapter) {
            if(eSchedule == eSCHEDULE.DAYOFWEEK) {
                // Example: a server time of 21:15 gives midnight of the next day, so 2 hours 45
                // minutes remain.
                DateTime StartDate = new DateTime(this.m_ParentSpecialSchedule.NowServerTime.Year, this.m_ParentSpecialSchedule.NowServerTime.Month, this.m_ParentSpecialSchedule.NowServerTime.Day).AddDays(1);
                return GetRemainTimeText((StartDate - this.m_ParentSpecialSchedule.NowServerTime), ingChapter);
            }

            // 리벌이나 지금보스는 스케줄에서 시간확인
            if(eSchedule == eSCHEDULE.RIVAL || eSchedule == eSCHEDULE.BOSS) {
                if(scheduleData.SChapterData.chapter_day == 127) {
                    return GetRemainTimeText((scheduleData.EndTime - this.m_ParentSpecialSchedule.NowServerTime), ingChapter);
                }

                // 아래 요일이벤트처럼 분단위로? end time 구해줌..
                DateTime endDate = GetIngMatchEndTime(scheduleData.SChapterData);

                return GetRemainTimeText((endDate - this.m_ParentSpecialSchedule.NowServerTime), ingChapter);
            }

            // 반복이 설정된경우는 일반적인 days에서만 남은시간을 체크를 해준다.
            if(scheduleData.SChapterData.chapter_repeat != 0) {
                // CheckTime here is the lead slot's day, server time plus zero days, so the window
                // found must contain the current moment.
                DateTime EndTime = GetRemainTimeIngRepeatChapter(MatchData, CheckTime);
                return GetRemainTimeText((EndTime - this.m_ParentSpecialSchedule.NowServerTime), ingChapter);
            }
            if(scheduleData.SChapterData.chapter_start_time == 0 && scheduleData.SChapterData.chapter_end_time == 0) {
                DateTime EndTime = GetRemainTimeIngOverLapLimitTurn(MatchData, CheckTime);
                return GetRemainTimeText((EndTime - this.m_ParentSpecialSchedule.NowServerTime), ingChapter);
            }

            return DBManager.Instance.GetText("ui_calendar_appearance_now");
        }

        // Repeat chapters, and chapters with neither a start day nor an end day, count down to the
        // next start found within seven days. If none is found, the label is empty.
        if(scheduleData.SChapterData.chapter_repeat != 0 || (scheduleData.SChapterData.chapter_start_day == 0 && scheduleData.SChapterData.chapter_end_day == 0)) {
            DateTime retStartTime = DateTime.MinValue;
            SChapter findChapterData = null;
            if(this.m_ParentSpecialSchedule.IsOverLapLimitTurn(scheduleData.SChapterData)) {
                findChapterData = this.GetFindNextLimitTurnChapter(scheduleData, this.m_ParentSpecialSchedule.NowServerTime, out retStartTime);
            } else {
                findChapterData = this.GetFindNextChapter(scheduleData, this.m_ParentSpecialSchedule.NowServerTime, out retStartTime);
            }

            if(findChapterData == null) {
                return string.Empty;
            }

            return GetRemainTimeText((retStartTime - this.m_ParentSpecialSchedule.NowServerTime), ingChapter);
        }

        // Reads the field rather than the parameter; SetDday passes the field itself, so both are
        // the same object here. A start still ahead counts down, and one already passed goes to
        // GetWaitTimeText.
        TimeSpan sp = this.m_ScheduleData.StartTime - this.m_ParentSpecialSchedule.NowServerTime;
        if(sp.TotalSeconds >= 0) {
            return GetRemainTimeText(sp, ingChapter, this.m_ScheduleData);
        }
        return GetWaitTimeText(this.m_ScheduleData);
    }

    /// <summary>
    /// Searches seven days from CheckTime, looking at valid chapters with the same list number and
    /// the day's weekday flag. It builds each day's window from the chapter's start and end hours
    /// and returns the end of the first window that contains CheckTime, ends included. If none is
    /// found it returns CheckTime, a zero span that formats as 0 minutes.
    /// </summary>
    DateTime GetRemainTimeIngRepeatChapter(Match MatchData, DateTime CheckTime) {
        SMatch sMatchData = MatchData as SMatch;
        SChapter sChapterData = DBManager.Instance.GetGameChapter(sMatchData.chapter_id, eCONTENT.SPECIAL) as SChapter;

        for(int i = 0; i < 7; ++i) {
            DateTime dt = CheckTime.AddDays(i);
            eDAY curDay = Util.GetDayOfWeek(dt.DayOfWeek);
            foreach(SChapter chapterData in this.m_ParentSpecialSchedule.ValidSChapterDataList) {
                // 이번 챕터에 없으면
                if(sChapterData.chapter_List_num != chapterData.chapter_List_num) {
                    continue;
                }

                if(((int)curDay & chapterData.chapter_day) != (int)curDay) {
                    continue;
                }

                DateTime StartTime = Util.GetDateTime(dt, chapterData.chapter_start_time);
                DateTime EndTime = Util.GetDateTime(dt, chapterData.chapter_end_time);

                if(IsValidDate(StartTime, EndTime, CheckTime)) {
                    return EndTime;
                }
            }
        }

        return CheckTime;
    }

    /// <summary>
    /// A chapter_schedule of 1 ends at hour 24 of CheckTime's day, as built by Util.GetDateTime.
    /// Otherwise the code ORs together the weekday flags of every valid chapter with the same list
    /// number and turn whose date window holds CheckTime.
    /// </summary>
    DateTime GetRemainTimeIngOverLapLimitTurn(Match MatchData, DateTime CheckTime) {
        SMatch sMatchData = MatchData as SMatch;
        SChapter sChapterData = DBManager.Instance.GetGameChapter(sMatchData.chapter_id, eCONTENT.SPECIAL) as SChapter;

        eDAY totalDay = eDAY.NONE;
        if(sChapterData.chapter_schedule == 1) {
            return Util.GetDateTime(CheckTime, 24);
        }

        foreach(SChapter chapterData in this.m_ParentSpecialSchedule.ValidSChapterDataList) {
            // 이번 챕터에 없으면
            if(sChapterData.chapter_List_num != chapterData.chapter_List_num) {
                continue;
            }

            // 이벤트 회차가 다르면..
            if(sChapterData.chapter_List_num_turn != chapterData.chapter_List_num_turn) {
                continue;
            }

            DateTime StartTime = chapterData.chapter_start_day != 0 ? Util.GetDateTime(chapterData.chapter_start_day.ToString(), chapterData.chapter_start_time) : DateTime.MinValue;
            DateTime EndTime = chapterData.chapter_end_day != 0 ? Util.GetDateTime(chapterData.chapter_end_day.ToString(), chapterData.chapter_end_time) : DateTime.MaxValue;

            if(!IsValidDate(StartTime, EndTime, CheckTime)) {
                continue;
            }

            totalDay = (eDAY)((int)totalDay | chapterData.chapter_day);
        }

        // Walks forward while each day's flag is in the mask and returns the hour-24 time of the
        // last covered day. Example: mask Monday|Tuesday with CheckTime Monday 15:00 stops on
        // Wednesday and returns Tuesday's value. If CheckTime's own day is not in the mask,
        // CheckTime is returned.
        DateTime retEndTime = CheckTime;
        for(int i = 0; i < 7; ++i) {
            DateTime dt = CheckTime.AddDays(i);
            eDAY curDay = Util.GetDayOfWeek(dt.DayOfWeek);

            if((curDay & totalDay) != curDay) {
                return retEndTime;
            }

            retEndTime = Util.GetDateTime(dt, 24);
            // This passes whenever retEndTime is at or after CheckTime, because the start bound is
            // CheckTime itself.
            if(!IsValidDate(CheckTime, retEndTime, CheckTime)) {
                return retEndTime;
            }
        }
        return retEndTime;
    }

    /// <summary>
    /// Walks seven days from ServerTime over valid chapters with the same list number and that
    /// day's weekday flag that also pass IsValidDate for scheduleData. Each start is that day's
    /// midnight plus chapter_start_time hours, where 24 means the next midnight. The first start
    /// strictly after ServerTime wins: at Tuesday 14:00 with start hour 12, Tuesday is skipped and
    /// Wednesday 12:00 is returned.
    /// </summary>
    SChapter GetFindNextChapter(SpecialScheduleData scheduleData, DateTime ServerTime, out DateTime retStartTime) {
        SChapter retChapterData = null;

        // 이 이벤트의 다음 시작이벤트를 찾아본다.
        for(int index = 0; index < 7; ++index) {
            DateTime CheckTime = ServerTime.AddDays(index);

            eDAY curDay = Util.GetDayOfWeek(CheckTime.DayOfWeek);

            foreach(SChapter chapterData in this.m_ParentSpecialSchedule.ValidSChapterDataList) {
                // 이번 챕터에 없으면
                if(scheduleData.SChapterData.chapter_List_num != chapterData.chapter_List_num) {
                    continue;
                }

                if(((int)curDay & chapterData.chapter_day) != (int)curDay) {
                    continue;
                }

                // 요일체크
                if(this.IsValidDate(scheduleData, CheckTime)) {
                    DateTime StartTime = new DateTime(CheckTime.Year, CheckTime.Month, CheckTime.Day);
                    if(chapterData.chapter_start_time == 24) {
                        StartTime = StartTime.AddDays(1);
                    } else {
                        StartTime = StartTime.AddHours(chapterData.chapter_start_time);
                    }

                    TimeSpan sp = StartTime - ServerTime;
                    if(sp.TotalSeconds > 0) {
                        retStartTime = StartTime;
                        return chapterData;
                    }
                }
            }
        }
        // When no start is found within seven days, it returns MinValue and null, and
        // GetRemainText shows an empty label.
        retStartTime = DateTime.MinValue;
        return retChapterData;
    }

    /// <summary>
    /// Same search as GetFindNextChapter, further limited to chapters with the same
    /// chapter_List_num_turn.
    /// </summary>
    SChapter GetFindNextLimitTurnChapter(SpecialScheduleData scheduleData, DateTime ServerTime, out DateTime retStartTime) {
        SChapter retChapterData = null;

        // 이 이벤트의 다음 시작이벤트를 찾아본다.
        for(int index = 0; index < 7; ++index) {
            DateTime CheckTime = ServerTime.AddDays(index);

            eDAY curDay = Util.GetDayOfWeek(CheckTime.DayOfWeek);

            foreach(SChapter chapterData in this.m_ParentSpecialSchedule.ValidSChapterDataList) {
                // 이번 챕터에 없으면
                if(scheduleData.SChapterData.chapter_List_num != chapterData.chapter_List_num) {
                    continue;
                }

                if(scheduleData.SChapterData.chapter_List_num_turn != chapterData.chapter_List_num_turn) {
                    continue;
                }

                if(((int)curDay & chapterData.chapter_day) != (int)curDay) {
                    continue;
                }

                // 요일체크
                if(this.IsValidDate(scheduleData, CheckTime)) {
                    DateTime StartTime = new DateTime(CheckTime.Year, CheckTime.Month, CheckTime.Day);
                    if(chapterData.chapter_start_time == 24) {
                        StartTime = StartTime.AddDays(1);
                    } else {
                        StartTime = StartTime.AddHours(chapterData.chapter_start_time);
                    }

                    TimeSpan sp = StartTime - ServerTime;
                    if(sp.TotalSeconds > 0) {
                        retStartTime = StartTime;
                        return chapterData;
                    }
                }
            }
        }
        retStartTime = DateTime.MinValue;
        return retChapterData;
    }

    /// <summary>
    /// A negative span gives an empty string. Days fold into hours and seconds are dropped, so 1
    /// day 3 hours 20 minutes formats as 27 and 20; under one hour, only minutes are passed.
    /// Running chapters use the remain texts and waiting ones use the appear texts.
    /// </summary>
    string GetRemainTimeText(TimeSpan RemainTimeSpan, bool ingChapter, SpecialScheduleData scheduledata = null) {
        if(RemainTimeSpan.TotalSeconds < 0.0f) {
            return string.Empty;
        }
        int day = RemainTimeSpan.Days;
        int hour = RemainTimeSpan.Hours;
        int min = RemainTimeSpan.Minutes;

        if(ingChapter) {
            int retHour = day * 24 + hour;
            if(retHour > 0) {
                return string.Format(DBManager.Instance.GetText("ui_calendar_remain_hour_minute"), retHour, min);
            } else {
                return string.Format(DBManager.Instance.GetText("ui_calendar_remain_minute"), min);
            }
        }

        int dayHour = day * 24 + hour;
        if(dayHour > 0) {
            return string.Format(DBManager.Instance.GetText("ui_calendar_appear_hour_minute"), dayHour, min);
        } else {
            return string.Format(DBManager.Instance.GetText("ui_calendar_appear_minute"), min);
        }
    }

    /// <summary>
    /// The span is positive here, because GetMatchValidDayTime returns only times strictly after
    /// server time.
    /// </summary>
    string GetWaitTimeText(SpecialScheduleData scheduleData) {
        DateTime MatchValidDayTime = GetMatchValidDayTime(scheduleData.SChapterData.chapter_start_day, scheduleData.SChapterData.chapter_start_time, scheduleData.SChapterData.chapter_day);
        TimeSpan sp = MatchValidDayTime - this.m_ParentSpecialSchedule.NowServerTime;

        int day = sp.Days;
        int hour = sp.Hours;
        int min = sp.Minutes;

        int retHour = day * 24 + hour;
        if(retHour > 0) {
            return string.Format(DBManager.Instance.GetText("ui_calendar_appear_hour_minute"), retHour, min);
        } else {
            return string.Format(DBManager.Instance.GetText("ui_calendar_appear_minute"), min);
        }
    }

    /// <summary>
    /// Steps one day at a time from the parsed start date and hour until it reaches a time strictly
    /// after server time on a weekday set in the mask. Example: a Monday 10:00 start two weeks
    /// back, a Wednesday mask and now Tuesday 12:00 give this Wednesday 10:00.
    /// </summary>
    DateTime GetMatchValidDayTime(int nDate, int nTime, int nDay) {
        DateTime StartTime = nDate != 0 ? Util.GetDateTime(nDate.ToString(), nTime) : DateTime.MinValue;
        eDAY dayValue = (eDAY)nDay;

        DateTime retTime = DateTime.MinValue;
        int index = 0;

        while(true) {
            retTime = StartTime.AddDays(index);
            TimeSpan sp = retTime - this.m_ParentSpecialSchedule.NowServerTime;
            if(sp.TotalSeconds > 0.0f) {
                eDAY dtDay = Util.GetDayOfWeek(retTime.DayOfWeek);
                if((dayValue & dtDay) == dtDay) {
                    return retTime;
                }
            }
            ++index;
        }
    }

    /// <summary>
    /// The reverse of GetMatchValidDayTime: it returns the first future day whose weekday is not in
    /// the mask. Example: a Monday 00:00 start, weekdays Monday to Friday and now Wednesday 09:00
    /// pass Thursday and Friday and return Saturday 00:00.
    /// </summary>
    DateTime GetIngMatchEndTime(SChapter SChapterData) {
        DateTime StartTime = SChapterData.chapter_start_day != 0 ? Util.GetDateTime(SChapterData.chapter_start_day.ToString(), SChapterData.chapter_start_time) : DateTime.MinValue;
        eDAY dayValue = (eDAY)SChapterData.chapter_day;

        DateTime retTime = DateTime.MinValue;
        int index = 0;

        while(true) {
            retTime = StartTime.AddDays(index);
            TimeSpan sp = retTime - this.m_ParentSpecialSchedule.NowServerTime;
            if(sp.TotalSeconds > 0.0f) {
                eDAY dtDay = Util.GetDayOfWeek(retTime.DayOfWeek);
                if((dayValue & dtDay) != dtDay) {
                    return retTime;
                }
            }
            ++index;
        }
    }

    /// <summary>
    /// Same walk, but it starts from CurTime, so the result keeps CurTime's clock time.
    /// </summary>
    DateTime GetIngMatchEndTime(SChapter SChapterData, DateTime CurTime) {
        eDAY dayValue = (eDAY)SChapterData.chapter_day;

        DateTime retTime = DateTime.MinValue;
        int index = 0;

        while(true) {
            retTime = CurTime.AddDays(index);
            TimeSpan sp = retTime - this.m_ParentSpecialSchedule.NowServerTime;
            if(sp.TotalSeconds > 0.0f) {
                eDAY dtDay = Util.GetDayOfWeek(retTime.DayOfWeek);
                if((dayValue & dtDay) != dtDay) {
                    return retTime;
                }
            }
            ++index;
        }
    }

    DateTime GetIngMatchEndTime2(SChapter SChapterData, DateTime CurTime) {
        eDAY dayValue = (eDAY)SChapterData.chapter_day;

        DateTime retTime = DateTime.MinValue;
        int index = 0;

        while(true) {
            retTime = CurTime.AddDays(index);
            TimeSpan sp = retTime - this.m_ParentSpecialSchedule.NowServerTime;
            if(sp.TotalSeconds > 0.0f) {
                eDAY dtDay = Util.GetDayOfWeek(retTime.DayOfWeek);
                if((dayValue & dtDay) != dtDay) {
                    return retTime;
                }
            }
            ++index;
        }
    }

    /// <summary>
    /// True exactly when chapter_repeat is nonzero.
    /// </summary>
    bool IsOverLapRepeat(SChapter SChapterData) {
        return SChapterData.chapter_repeat == 0 ? false : true;
    }

    /// <summary>
    /// Copies the parent's StandardTwAlpha onto the card and the running label only while the
    /// chapter is running; a waiting row keeps its alphas.
    /// </summary>
    public void UpdateItemsAlpha() {
        if(m_bIngChapter) {
            TexCard.alpha = this.m_ParentSpecialSchedule.StandardTwAlpha.alpha;
            LabelRemain_E.alpha = this.m_ParentSpecialSchedule.StandardTwAlpha.alpha;
        }
    }

    /// <summary>
    /// Each DayClick handler opens the match stored for its slot. A slot holding 0, or an id with
    /// no match data, does nothing.
    /// </summary>
    void DayClick0() {
        this.LoadMainMatchInfo(this.arMatchs[0]);
    }

    void DayClick1() {
        this.LoadMainMatchInfo(this.arMatchs[1]);
    }

    void DayClick2() {
        this.LoadMainMatchInfo(this.arMatchs[2]);
    }

    void DayClick3() {
        this.LoadMainMatchInfo(this.arMatchs[3]);
    }

    void DayClick4() {
        this.LoadMainMatchInfo(this.arMatchs[4]);
    }

    void DayClick5() {
        this.LoadMainMatchInfo(this.arMatchs[5]);
    }

    void DayClick6() {
        this.LoadMainMatchInfo(this.arMatchs[6]);
    }

    /// <summary>
    /// Continues only when the match's chapter_id resolves to a special chapter. The ids are kept
    /// in fields because the completion callback receives only the subscene.
    /// </summary>
    void LoadMainMatchInfo(int matchid) {
        Match matchData = DBManager.Instance.GetGameMatch(matchid);
        if(matchData == null) {
            return;
        }
        SMatch sMatchData = matchData as SMatch;
        SChapter sChapterData = SingletonBehaviour<DBManager>.Instance.GetGameChapter(sMatchData.chapter_id, eCONTENT.SPECIAL) as SChapter;
        if(sChapterData == null) {
            return;
        }

        this.m_LoadChapterId = sMatchData.chapter_id;
        this.m_LoadMatchId = matchid;
        SubSceneManager.Instance.LoadSubScene(eSUBSCENE.MATCHINFO, this.m_ParentSpecialSchedule.transform, LoadMainMatchInfoComplete);
    }

    /// <summary>
    /// The explicit cast gives null only for a null subscene, which the check skips. The match info
    /// opens with the ids saved earlier, and its home button is disabled.
    /// </summary>
    void LoadMainMatchInfoComplete(SubScene SubSceneData) {
        SubScene_MatchInfo MainMatchInfoData = (SubScene_MatchInfo)SubSceneData;
        if(MainMatchInfoData != null) {
            MainMatchInfoData.SetMainMatchInfo(null, null, eCONTENT.SPECIAL, eCHAPTER.SPECIAL, this.m_LoadChapterId, this.m_LoadMatchId, null);
            MainMatchInfoData.DisableBattleGoButton(); // 못들어가는데 어떻게 들어가겠느뇨!
            MainMatchInfoData.DisableHomeButton();
        }
    }

    /// <summary>
    /// Returns the chapter's end time from MatchManager's dicChapterEndTimes, or null when there is
    /// no entry.
    /// </summary>
    DateTime? GetEndTime(int chapterid) {
        DateTime EndTime;
        if(Singleton<MatchManager>.Instance.dicChapterEndTimes.TryGetValue(chapterid, out EndTime)) {
            return EndTime;
        }

        return null;
    }

    /// <summary>
    /// Builds a new list of valid chapters that match SChapterData in list number, repeat value and
    /// day mask, in ValidSChapterDataList order. The caller's list is replaced, not appended to.
    /// </summary>
    void SetRepeatChapterList(SChapter SChapterData, out List<SChapter> RepeatSChapterList) {
        RepeatSChapterList = new List<SChapter>();

        foreach(SChapter chapterData in this.m_ParentSpecialSchedule.ValidSChapterDataList) {
            // 타입이 다른면
            if(chapterData.chapter_List_num != SChapterData.chapter_List_num) {
                continue;
            }

            // 반복 타입이 다르면
            if(chapterData.chapter_repeat != SChapterData.chapter_repeat) {
                continue;
            }

            // 요일이 다르면..
            if(chapterData.chapter_day != SChapterData.chapter_day) {
                continue;
            }

            RepeatSChapterList.Add(chapterData);
        }
    }
}
