/*
 * Fills one row of a scrolled chapter list from a chapter record and keeps it current.
 * InitChapterListItem runs on setup and again through UpdateScrollItem whenever the scroll list
 * hands the row new data. It stores the content, chapter and story-mode values, then sets up the
 * name, the remaining time, the mileage badge, the status group for the chapter type, the event
 * badges and the story icon, in that order. FixedUpdate keeps refreshing the remaining-time label
 * while an end time is held. SetSlideMovePos drives the slide-in tween, and ItemClick hands the
 * row to its GameList and records it as the chapter play starts from.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

/// <summary>
/// 게임 레벨리스트
/// </summary>
public class MenuChapterListItem : UIScrollListItemBase {

	/// <summary>
	/// SetSlideMovePos uses this as the span of rows past the first index that get the staggered
	/// slide; with 5, indices from the start index up to start + 5 inclusive (six rows) qualify.
	/// </summary>
	public const int c_nMaxItemCountClippingRect = 5;

	// == 일반, 특수, 콜로2세, 스토리, 이벤트 별 구분 Transform
	public Transform m_ParentStatus = null;
	UILabel m_LabelName;
	UILabel m_LabelRemainTime;

	/// <summary>
	/// Chooses which text the mission-count label gets on each ping-pong of its alpha tween; it is
	/// reset to false whenever a cleared count starts flashing, so the first swap shows
	/// m_MissionClearText.
	/// </summary>
	private bool m_PingPongFlag = false;
	/// <summary>
	/// Last formatted mission count, kept so OnPingPongedMissionCnt can switch back to it from the
	/// clear text.
	/// </summary>
	private string m_MissionCntText = string.Empty;
	private string m_MissionClearText = "CLEAR";

	/// <summary>
	/// Set on each init for special QUEST chapters; it swaps the name color, clears the end time
	/// and forces the completion title into the time label.
	/// </summary>
	private bool IsQuest = false;
	/// <summary>
	/// Turns true after the first SetSlideMovePos call, so only that first call can take the
	/// staggered slide; later calls always go to StartNoSlideMovePos.
	/// </summary>
	private bool MovePos = false;


	private static Color c_HellNameLabelColor = new Color(252f / 255f, 92f / 255f, 254f / 255f);
	public static Color c_QuestNameLabelColor = new Color(1f, 82f / 255f, 173f / 255f);


	public eCONTENT m_ContentTypeInfo {
		get;
		set;
	}
	public eCHAPTER m_ChapterTypeInfo {
		get;
		set;
	}
	public Chapter m_ChapterInfo {
		get;
		set;
	}

	/// <summary>
	/// When non-null, FixedUpdate writes the time left until it into LabelRemainTime; quest rows
	/// set it to null so that text is not overwritten.
	/// </summary>
	DateTime? m_EndTime {
		get;
		set;
	}

	public eSTORYMODE m_eStoryMode {
		get;
		set;
	}



	void Awake() {
		// Cached here because InitChapterListItem and the tween helpers go through m_transform, so
		// Awake has to have run before the first init.
		m_transform = transform;
	}

	void FixedUpdate() {
		// Runs each physics step, not each frame, and only touches the label when an end time is
		// set.
		UpdateEndTime();
	}

    /// <summary>
    /// Every call redoes the whole row, because a reused row keeps state from its previous chapter;
    /// this is why IsQuest and the label, tween and badge states are set on both sides of each
    /// branch.
    /// </summary>
    public void InitChapterListItem(eCONTENT eContentType, eCHAPTER ChapterType, Chapter chapter, DateTime? endTime = null) {
        this.m_ContentTypeInfo = eContentType;
        this.m_ChapterTypeInfo = ChapterType;
        this.m_ChapterInfo = chapter;
        this.m_EndTime = endTime;
        this.m_eStoryMode = chapter.GetChapterStoryMode();

        m_LabelName = this.m_transform.Find("LabelName").GetComponent<UILabel>();
        m_LabelName.text = SingletonBehaviour<DBManager>.Instance.GetText(m_ChapterInfo.chapter_na_id_Symbol);

        // The label is found here, before UpdateEndTime below or a FixedUpdate can write to it.
        m_LabelRemainTime = this.m_transform.Find("LabelRemainTime").GetComponent<UILabel>();
        m_LabelRemainTime.gameObject.SetActive(endTime != null);

        bool bTimeEventOpened = false;
        IsQuest = false;
        if (m_ChapterTypeInfo == eCHAPTER.SPECIAL) {

            // For SPECIAL the chapter must be an SChapter; the cast result is used without a null
            // check.
            SChapter sChapterInfo = m_ChapterInfo as SChapter;
            IsQuest = (sChapterInfo.chapter_type == eSPECIALCHAPTER.QUEST);

            // The mileage badge shows whenever the event mileage is open, except on special BOSS
            // chapters.
            bTimeEventOpened = 
                ((sChapterInfo.chapter_type != eSPECIALCHAPTER.BOSS) &&
                (SingletonBehaviour<PlayerAssetManager>.Instance.IsEventMileageOpen));
        } else {

            bTimeEventOpened = (SingletonBehaviour<PlayerAssetManager>.Instance.IsEventMileageOpen);
        }

		if (bTimeEventOpened) {

			ResourceManager.Instance.SetBossPointIconSpr(m_transform.Find("EventMileage/Background/Background").GetComponent<UISprite>(),
                SingletonBehaviour<PlayerAssetManager>.Instance.EventMileageIcon);
		}

		m_transform.Find("EventMileage").gameObject.SetActive(bTimeEventOpened);

		if (IsQuest) {
			// Cleared so FixedUpdate does not replace the completion title with a countdown; the
			// label is shown even when no end time was passed.
			m_EndTime = null;
			m_LabelRemainTime.gameObject.SetActive(true);
			m_LabelRemainTime.text = SingletonBehaviour<DBManager>.Instance.GetText("ui_event_premium_complete_title");

		} else {
			m_LabelRemainTime.GetComponent<CSwitchOnOff2>().enabled = true;
            UpdateEndTime();
		}


		// These run after IsQuest is known because the group setup uses it for colors;
		// SetNormalContentEvent runs after the group setup, so for NORMAL content its
		// schedule-based DoubleExp and DoubleGold state wins over the match-info values.
		SetShowGroupByChapterType();
		SetNormalContentEvent();

        SetShowStoryIcon();
    }

    /// <summary>
    /// Walks every scenario match of every match in the chapter and skips matches the DBManager
    /// does not return. If there are no scenario matches at all, both icons hide. Otherwise
    /// SprStory shows when at least one scenario passes StoryEventManager.IsValidKeyValue, and
    /// SprStory_dis shows when none does. Example: with two scenario matches of which one is valid,
    /// SprStory is on.
    /// </summary>
    private void SetShowStoryIcon() {

        GameObject goNormalIcon = m_transform.Find("SprStory").gameObject;
        GameObject goNewIcon = m_transform.Find("SprStory_dis").gameObject;

        bool bIsAllRead = true;
        bool bIsActive = false;
        for (int i = 0; i < m_ChapterInfo.matchs.Length; ++i) {

            Match match = SingletonBehaviour<DBManager>.Instance.GetGameMatch(m_ChapterInfo.matchs[i]);
            if (match == null) { continue; }

            List<ScenarioMatch> scenarioMatchList = new List<ScenarioMatch>();
            SingletonBehaviour<DBManager>.Instance.GetScenarioMatchList(match.MatchBaseID, ref scenarioMatchList);
            for (int j = 0; j < scenarioMatchList.Count; ++j) {

                ScenarioMatch scenarioMatch = scenarioMatchList[j];
                if (SingletonBehaviour<StoryEventManager>.Instance.IsValidKeyValue(scenarioMatch.ID, scenarioMatch.EventTime)) {
                    bIsAllRead = false;
                }
                bIsActive = true;
            }
            scenarioMatchList.Clear();
            scenarioMatchList = null;
        }

        if (bIsActive) {
            goNormalIcon.SetActive(!bIsAllRead);
            goNewIcon.SetActive(bIsAllRead);
        } else {
            goNormalIcon.SetActive(bIsActive);
            goNewIcon.SetActive(bIsActive);
        }
    }

    void UpdateEndTime() {

		if (m_EndTime != null) {
			m_LabelRemainTime.text = UIUtil.ConvertToRemainTimeForSMatch(m_EndTime.Value);
		}
	}

	/// <summary>
	/// 플레이 가능한 챕터의 최대 개수는 5개이기 때문에 기존 무브 방식을 렉트에 넣었다 뺏다하는것으로 변경
	/// </summary>
	public void StartSlideMovePos(GameListData ItemData, int nStartIndex,  int nMaxItemCountClippingRect, float PosX) {
		// Offsets the row by PosX to the right and tweens it back to where it stands. Rows within
		// nMaxItemCountClippingRect past nStartIndex wait 0.05 s per position, and rows beyond
		// that all share the last delay. Example: with start 3 and max 5, index 5 waits 0.1 s and
		// index 10 waits 0.25 s.
		Vector3 Pos = m_transform.localPosition;
		TweenPosition Tween = gameObject.GetComponent<TweenPosition>();
		int nItemIndex = ItemData.nIndex - nStartIndex;

		if (ItemData.nIndex <= nStartIndex + nMaxItemCountClippingRect) { // 렉트에 들어가면
			Tween.delay = nItemIndex * 0.05f;
		} else {
			Tween.delay = nMaxItemCountClippingRect * 0.05f;
		}
		Vector3 TweenStartPos = Pos + Vector3.right * PosX;
		Tween.from = TweenStartPos;
		Tween.to = Pos;
		Tween.enabled = true;

		// Moved to the start point at once, so the row waits there during its delay instead of
		// sitting at its resting place.
		m_transform.localPosition = TweenStartPos;
	}

	public void StartNoSlideMovePos(GameListData ItemData, float PosX) {
		// Sets the same from and to as the slide path but neither enables the tween nor moves the
		// row, so the row stays where it is until something else plays the tween.
		Vector3 Pos = m_transform.localPosition;
		TweenPosition Tween = gameObject.GetComponent<TweenPosition>();
		Vector3 TweenStartPos = Pos + Vector3.right * PosX;
		Tween.from = TweenStartPos;
		Tween.to = Pos;	
	}

	/// <summary>
	/// 노말, 챌린지, 헬모드, 스페셜, 무료로 나누어 한번에 배치
	/// </summary>
	void SetShowGroupByChapterType() {
		// =========================================
		// 모두 초기화하여 시각적으로 보이지 않도록
		// =========================================
		foreach (Transform Status in m_ParentStatus) {
			// Every status group is hidden first, so a reused row shows only the one chosen below.
			Status.gameObject.SetActive(false);
		}

		m_LabelName.color = (IsQuest) ? c_QuestNameLabelColor : GetStoryModeNameColor(m_eStoryMode);

		// =========================================
		// 특정 그룹만 아래에서 보여줌.
		// =========================================
		string strParent = (m_ChapterTypeInfo == eCHAPTER.FREE) ? eCHAPTER.NORMAL.ToString() : m_ChapterTypeInfo.ToString();
		// FREE chapters share the NORMAL group. Within it, a child named after the story mode
		// holds both layouts, and the FREE and NORMAL branches below show or hide its FREE, SprNew
		// and SprLeague parts in opposite ways.
		Transform StatusParent = m_ParentStatus.Find(strParent);
		StatusParent.gameObject.SetActive(true);


		// ======================
		// 유저 챕터정보
		string strLabelCount = null;
		int nMatchCount = 0;
		string strCountSpriteName = null;

		// ======================
		// 스페셜 챕터정보
		bool bCleared = false;

        
		// ======================
		// 스토리 별 모양 변경
		if (m_ChapterTypeInfo == eCHAPTER.FREE) {
			// 안보이게.
			foreach (Transform Child in StatusParent) {
				Child.gameObject.SetActive(false);
			}

			// 보이게
			StatusParent = StatusParent.Find(m_eStoryMode.ToString());
			StatusParent.gameObject.SetActive(true);

			Transform FreeParent = StatusParent.Find(m_ChapterTypeInfo.ToString());
			FreeParent.gameObject.SetActive(true);
			StatusParent.Find("SprNew").gameObject.SetActive(false);
			StatusParent.Find("SprLeague").gameObject.SetActive(false);

			UILabel FreeLabel = StatusParent.Find("LabelType").GetComponent<UILabel>();
			FreeLabel.text = SingletonBehaviour<DBManager>.Instance.GetText("ui_match_ui_free");

			Color StoryMode = ResourceManager.Instance.GetStoryModeColor(m_eStoryMode, m_ChapterTypeInfo);
			FreeLabel.color = (IsQuest)? Color.white : StoryMode;

			// 해제시 이펙트 조절 ==================================
			////지옥테마일 때 
			if (m_eStoryMode == eSTORYMODE.HELL) {
                // The same HELL object serves both layouts: the eye animation is turned off for
                // FREE rows and turned back on and reset in the NORMAL branch.
                UIPauseSpriteAnimation eyeEffect = StatusParent.Find("SprEFFEyeParent/SprEFFEye").GetComponent<UIPauseSpriteAnimation>();
                eyeEffect.enabled = false;
                eyeEffect.gameObject.SetActive(false);

			}

			// 미션 남은 횟수 ======================================
			int nMissionClearCnt = 0;
			int nMissionClearMax = 0;
			Singleton<MatchManager>.Instance.GetChapterMissionCnt(m_ChapterInfo.Key, out nMissionClearCnt, out nMissionClearMax);
			// Uses NGUI color markup so only the slash and the maximum take the C2BEAC color; 3 of
			// 5 gives "3[C2BEAC]/5[-]".
			m_MissionCntText = string.Format("{0}[C2BEAC]/{1}[-]", nMissionClearCnt, nMissionClearMax);

			Transform MissionCntParent = FreeParent.Find("MissionCntLabel");
			UILabel LabelMissionCnt = MissionCntParent.GetComponent<UILabel>();
			LabelMissionCnt.text = m_MissionCntText;

			TweenAlpha tweenAlpha = LabelMissionCnt.GetComponent<TweenAlpha>();
			// A maximum of 0 also counts as cleared, since 0 >= 0.
			bool IsMissionClear = nMissionClearCnt >= nMissionClearMax;

			if (IsMissionClear) {
				// A cleared count flashes: each ping-pong of the alpha tween calls
				// OnPingPongedMissionCnt, which swaps between CLEAR and the count.
				m_PingPongFlag = false;
				tweenAlpha.onPingPonged = OnPingPongedMissionCnt;
				tweenAlpha.Play(true);
				tweenAlpha.Reset();
			} else {
				// Unhooking the callback and restoring full alpha stops a reused row from still
				// flashing a previous chapter's clear state.
				tweenAlpha.onPingPonged = null;
				tweenAlpha.alpha = 1f;
				tweenAlpha.enabled = false;
			}

		} else if (m_ChapterTypeInfo == eCHAPTER.NORMAL) {	// 일반 챕터는 잔여 전투 카운트 표시 안함.
			// 안보이게
			foreach (Transform Child in StatusParent) {
				Child.gameObject.SetActive(false);
			}

			// 보이게
			StatusParent = StatusParent.Find(m_eStoryMode.ToString());
			StatusParent.gameObject.SetActive(true);


			Transform FreeParent = StatusParent.Find("FREE");
			FreeParent.gameObject.SetActive(false);
			StatusParent.Find("SprNew").gameObject.SetActive(true);
			StatusParent.Find("SprLeague").gameObject.SetActive(true);

			UILabel FreeLabel = StatusParent.Find("LabelType").GetComponent<UILabel>();
			FreeLabel.text = SingletonBehaviour<DBManager>.Instance.GetText("ui_match_ui_league");

			Color StoryMode = ResourceManager.Instance.GetStoryModeColor(m_eStoryMode, m_ChapterTypeInfo);
			FreeLabel.color = (IsQuest) ? Color.white : StoryMode;

			////지옥테마일 때 
			if (m_eStoryMode == eSTORYMODE.HELL) {
                UIPauseSpriteAnimation eyeEffect = StatusParent.Find("SprEFFEyeParent/SprEFFEye").GetComponent<UIPauseSpriteAnimation>();
                eyeEffect.gameObject.SetActive(true);
                eyeEffect.enabled = true;
                eyeEffect.Reset();

			}

		// 스페셜 컨텐츠 (퀘스트 or 입장제한 있는 보스)
		} else if (m_ChapterTypeInfo == eCHAPTER.SPECIAL) {

			// The child shown below is named after the special chapter type, so each type needs a
			// matching object under the SPECIAL group.
			SChapter sChapterInfo = m_ChapterInfo as SChapter;

			foreach (Transform Child in StatusParent) {
				Child.gameObject.SetActive(false);
			}

			Transform SpecialChallengeParent = StatusParent.Find(string.Format("{0}", sChapterInfo.chapter_type));
			SpecialChallengeParent.gameObject.SetActive(true);

            // ========================
            // 남은 입장횟수
            BasicSpecialMatch? basicMatch = Singleton<MatchManager>.Instance.GetSpecialMatchInfo(sChapterInfo.chapter_1);
            // When the special match info is missing, no count, DoubleDrop change or cleared mark
            // is applied.
            if (basicMatch != null) {

                BasicSpecialMatch nn = basicMatch.Value; 

                m_transform.Find("DoubleDrop").gameObject.SetActive( nn.isDoubleEvent ); 

                // A remaining-count badge appears only for quests or for chapters with a reset
                // count above 0; quests get the green cap sprite and the others the red one.
                if ((sChapterInfo.chapter_type == eSPECIALCHAPTER.QUEST) ||
                    (sChapterInfo.chapter_reset_count > 0)) {

				    strCountSpriteName = (sChapterInfo.chapter_type == eSPECIALCHAPTER.QUEST) ? "Event_labelCap_green" : "Event_labelCap_red";
				    strLabelCount = string.Format(SingletonBehaviour<DBManager>.Instance.GetText("ui_profile_pvp_arena_win"), basicMatch.Value.remain_count);
				    nMatchCount = basicMatch.Value.remain_count;
			    }
                bCleared = GameListSPECIAL.IsChapterClosed(m_ChapterInfo);
            }
		}

		// A null count hides the badge sprite. The complete mark follows bCleared either way and
		// stays hidden for FREE and NORMAL rows, where bCleared is never set.
		m_transform.Find("CntLabel").GetComponent<UILabel>().text = strLabelCount == null ? string.Empty : strLabelCount;
		if (strLabelCount == null) {
			UISprite CntSpr = m_transform.Find("CntSpr").GetComponent<UISprite>();
			CntSpr.gameObject.SetActive(false);
            m_transform.Find("CntComplete").gameObject.SetActive(bCleared);
        } else {
			UISprite CntSpr = m_transform.Find("CntSpr").GetComponent<UISprite>();
			CntSpr.spriteName = strCountSpriteName;
			CntSpr.gameObject.SetActive(true);
            m_transform.Find("CntComplete").gameObject.SetActive(bCleared);

        }

		// DoubleExp and DoubleGold come from the first match's info here; when that info is null
		// they keep their earlier state.
		BasicMatch? Match = Singleton<MatchManager>.Instance.GetMatchInfo(m_ChapterInfo.chapter_1);
		if (Match != null) {
			m_transform.Find("DoubleExp").gameObject.SetActive(Match.Value.isExpDoubleEvent);
			m_transform.Find("DoubleGold").gameObject.SetActive(Match.Value.isGoldDoubleEvent);
		}
	}

	/// <summary>
	/// 일반 컨텐츠 이벤트
	/// </summary>
	void SetNormalContentEvent() {
		// Other content keeps the match-info result from SetShowGroupByChapterType.
		if (m_ContentTypeInfo != eCONTENT.NORMAL) return;

		// 경험치
		bool bShowExpEvent = SingletonBehaviour<PlayerAssetManager>.Instance.IsIngEventSchedule(eSCHEDULE.STORYMATCH_EVENT_EXP, SingletonBehaviour<NetworkManager>.Instance.m_ServerTime);
		m_transform.Find("DoubleExp").gameObject.SetActive(bShowExpEvent);

		// 골드
		bool bShowGoldEvent = SingletonBehaviour<PlayerAssetManager>.Instance.IsIngEventSchedule(eSCHEDULE.STORYMATCH_EVENT_GOLD, SingletonBehaviour<NetworkManager>.Instance.m_ServerTime);
		m_transform.Find("DoubleGold").gameObject.SetActive(bShowGoldEvent);
	}

	private void OnPingPongedMissionCnt(UITweener tween) {
		// Shows CLEAR when the flag is false and the count when it is true, then flips the flag.
		tween.GetComponent<UILabel>().text = m_PingPongFlag ? m_MissionCntText : m_MissionClearText;
		m_PingPongFlag = !m_PingPongFlag;
	}

	void ItemClick() {
		// The GameList is looked up as a child named after the content type. If that child has no
		// GameList, the click is not forwarded, but the play-start state is still recorded.
		GameList gameList = MenuMain.instance.gameList.transform.Find(string.Format("{0}", m_ContentTypeInfo.ToString())).GetComponent<GameList>();
		if (gameList != null) {
			gameList.ItemClick(this, string.Empty);
		}


		// The chapter a match is started from: the main page comes back to it after the match.
		Singleton<MatchManager>.Instance.m_PlayStartContent = m_ContentTypeInfo;
		Singleton<MatchManager>.Instance.m_PlayStartChapterType = m_ChapterTypeInfo;
		Singleton<MatchManager>.Instance.m_PlayStartChapterId = m_ChapterInfo.chapter_id;

		// NORMAL content remembers the chapter by story mode; SPECIAL remembers the chapter id and
		// whether the chapter was closed at click time.
		if (m_ContentTypeInfo == eCONTENT.NORMAL) {
			Singleton<MatchManager>.Instance.SaveLastPlayChapter(m_ChapterInfo.GetChapterStoryMode(), m_ChapterInfo.chapter_id);
		} else if (m_ContentTypeInfo == eCONTENT.SPECIAL) {
			bool bIsCleared = GameListSPECIAL.IsChapterClosed(m_ChapterInfo);
			Singleton<MatchManager>.Instance.SaveLastPlaySpecialChapter(m_ChapterInfo.chapter_id);
			Singleton<MatchManager>.Instance.SaveLastPlaySpecialChapterSt(bIsCleared);
		}
		// Advances the tutorial only while it waits at STEP_MATCH5.
		if (SingletonBehaviour<TutorialManager>.Instance.IsNormalState(eTutorialStep.STEP_MATCH5)) {
			SingletonBehaviour<TutorialManager>.Instance.SetNextStep();
		}
	}

	public override void UpdateScrollItem() {
		// dataObject must be a GameListData; the row is rebuilt in full from it.
		GameListData Data = (GameListData)this.dataObject;
		this.InitChapterListItem(Data.eContent, Data.eChapter, Data.ChapterData, Data.EndTime);
	}
	public void SetSlideMovePos(int nFindIndex) {
		GameListData Data = (GameListData)this.dataObject;

		// Slides by 760 units only when the row's index falls in nFindIndex to nFindIndex +
		// c_nMaxItemCountClippingRect, and only on this row's first call; with nFindIndex 2 that
		// covers indices 2 to 7.
		if (Data.nIndex >= nFindIndex && Data.nIndex <= (nFindIndex + c_nMaxItemCountClippingRect) && MovePos == false) {
			StartSlideMovePos(Data, nFindIndex, c_nMaxItemCountClippingRect, 760f);
		} else {
			StartNoSlideMovePos(Data, 760f);
		}

		MovePos = true;
	}

	Color GetStoryModeNameColor(eSTORYMODE eMode) {
		// Name tint by story mode, with RGB values over 255, so CHALLENGE is 255, 137, 119;
		// unlisted modes fall back to white.
		switch (eMode) {
			case eSTORYMODE.NORMAL:		return Color.white;
			case eSTORYMODE.CHALLENGE:	return new Color(255f / 255f, 137f / 255f, 119f / 255f);
			case eSTORYMODE.HELL:		return new Color(252f / 255f, 92f / 255f, 1f);
		}
		return Color.white;
	}
}
