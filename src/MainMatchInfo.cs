/*
 * Fills a match detail screen and handles its buttons. SetMainMatchInfo stores the identifiers,
 * loads the chapter and match records and picks the weather. It then runs the title, weather, drop
 * list, map/ace and battle-info setup in that order. Those steps and the later click handlers
 * share m_ChapterData, m_MatchData, m_eChapter and m_Background. FixedUpdate dims the drop-list
 * scroll arrows every physics step. Starting a battle passes the list item and the chosen
 * background to a GameList, then unloads the MATCHINFO sub-scene.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class MainMatchInfo : MonoBehaviour
{
    /// <summary>
    /// Optional. When null, starting a battle finds the GameList under MenuMain by content name,
    /// and the back button unloads the sub-scene directly instead of calling MainBackBtnClick.
    /// </summary>
    private GameList m_GameList;
    private eCONTENT m_eContent;
    private eCHAPTER m_eChapter;
    private int m_nChapterId;
    private int m_nMatchId;
    /// <summary>
    /// Null means no remaining-time text. SetTitleMatchType clears it for quest special chapters
    /// even when a time was passed in.
    /// </summary>
    private DateTime? m_EndTime;

    /// <summary>
    /// Children are named after eCHAPTER values plus "HELL"; SetTitleMatchType activates exactly
    /// one by name.
    /// </summary>
    public Transform ParentTitleMatchType;
    public Transform ParentDrop;
    public Transform ParentBattleInfo;
    public Transform ParentRestrictMatch;
    /// <summary>
    /// Holds the mixed Character/Item drop objects. Its horizontal scroll bar drives the arrow
    /// alpha and is moved by the prev/next buttons.
    /// </summary>
    public UIDraggablePanel2 PanelDrag;

    public UISprite SprPrevBtnBg;
    public UISprite SprPrevBtnArrow;
    public UISprite SprNextBtnBg;
    public UISprite SprNextBtnArrow;

    public GameObject MatchForumBtnObject;
    public GameObject StoryBtnObject;
    public GameObject HomeBtnObject;

    public UILabel LabelName;
    public UILabel LabelRemainTime;

    public TweenPosition TwPosWeatherDetail;
    public UILabel LabelWeatherEffect;
    public TweenPosition TwPosWeatherExtDetail;
    public UILabel LabelWeatherExtEffect;

    public UIPanel PanelTexCard;
    public UITexture TexCard;
    public UITexture TexMap;

    public MatchWeather MatchWeatherInfo;
    public MatchWeather MatchWeatherInfoDetail;
    public MatchWeather MatchWeatherExtInfo;
    public MatchWeather MatchWeatherExtInfoDetail;

    public StoryEventPopup PopupStoryEvent;

    /// <summary>
    /// Loaded once per SetMainMatchInfo and reused by the setup steps, by UpdateMission and by the
    /// battle-info panels.
    /// </summary>
    private Chapter m_ChapterData;
    private Match m_MatchData;

    private eWEATHER m_eWeather;
    /// <summary>
    /// Set to NONE on every SetMainMatchInfo call and filled only for club chapters; NONE hides the
    /// second weather widget.
    /// </summary>
    private eWEATHER m_eWeatherExt;

    private MenuMatchListItem m_MatchListItem;
    /// <summary>
    /// Written by SetMapAndAce and handed to ItemClick on battle start, so SetMapAndAce must have
    /// run before the go button is used.
    /// </summary>
    private string m_Background;

    /// <summary>
    /// Starting scale for the name shrink loop in SetLabelNameScale.
    /// </summary>
    private float m_fDefaultNameSize;

    private MatchForumPanel m_MatchForumPanelPopup = null;
    /// <summary>
    /// Created lazily: the first get loads and instantiates the prefab under this object, and later
    /// gets reuse the same instance.
    /// </summary>
    public MatchForumPanel MatchForumPanelPopup
    {
        get
        {
            if (m_MatchForumPanelPopup == null)
            {
                GameObject _panel = Instantiate(Resources.Load("Prefab/Main/MatchForumPanel")) as GameObject;

                _panel.transform.parent = this.gameObject.transform;
                // Places the popup 8 units toward the camera (z = -8) relative to this screen.
                _panel.transform.localPosition = Vector3.back * 8;
                _panel.transform.localScale = Vector3.one;
                _panel.name = "MatchForumPanelPopup";
                m_MatchForumPanelPopup = _panel.GetComponent<MatchForumPanel>();
            }
            return m_MatchForumPanelPopup;
        }
    }


    #region  [ Base Methods ]
    private void Awake()
    {
        // Captured before SetLabelNameScale can change the scale, so it always holds the prefab's
        // original size.
        m_fDefaultNameSize = LabelName.transform.localScale.x;
    }

    private void OnEnable()
    {
        // Registered only while enabled; OnDisable removes it again.
        AppBackButtonManager.Instance.AddObject(this);
    }

    private void OnDisable()
    {
        AppBackButtonManager.Instance.RemoveObject(this);
    }

    /// <summary>
    /// 드롭 스크롤 바 포지션이 0이면 좌측 스크롤 버튼 비활성화, 1이면 우측 스크롤 버튼 비활성화( 시각적인 효과 )
    /// </summary>
    private void FixedUpdate()
    {
        UpdateDropScrollBtnAlpha();
    }

    /// <summary>
    /// 드롭 스크롤 바 포지션이 0이면 좌측 스크롤 버튼 비활성화, 1이면 우측 스크롤 버튼 비활성화( 시각적인 효과 )
    /// </summary>
    private void UpdateDropScrollBtnAlpha()
    {
        // A scroll bar with alpha 0 is treated as "nothing to scroll", so both arrows are dimmed
        // to 0.5.
        if (PanelDrag != null)
        {
            if (PanelDrag.horizontalScrollBar == null)
                return;

            if(PanelDrag.horizontalScrollBar.alpha == 0)
            {
                SprPrevBtnBg.alpha  = 0.5f;
                SprPrevBtnArrow.alpha = 0.5f;
                SprNextBtnBg.alpha = 0.5f;
                SprNextBtnArrow.alpha = 0.5f;
                return;
            }

            // All four sprites are reset to full each call before one end is dimmed. Examples:
            // scrollValue 0 dims prev, 1 dims next, and 0.4 leaves both at 1.
            SprPrevBtnBg.alpha = 1f;
            SprPrevBtnArrow.alpha = 1f;
            SprNextBtnBg.alpha = 1f;
            SprNextBtnArrow.alpha = 1f;

            if (PanelDrag.horizontalScrollBar.scrollValue <= 0)
            {
                SprPrevBtnBg.alpha = 0.5f;
                SprPrevBtnArrow.alpha = 0.5f;
                return;
            }
            if (PanelDrag.horizontalScrollBar.scrollValue >= 1)
            {
                SprNextBtnBg.alpha = 0.5f;
                SprNextBtnArrow.alpha = 0.5f;
                return;
            }
        }
    }
    #endregion

    #region [ Public methods - Set Contents ]
    /// <summary>
    /// Arguments must be stored and both records loaded before the five Set calls, since each reads
    /// the member fields. AppBackButtonManager.Waiting is cleared only after all setup finishes.
    /// </summary>
    public void SetMainMatchInfo(GameList gamelist, MenuMatchListItem ListItem, eCONTENT eContentType, eCHAPTER eChapterType, int nChapterId, int nMatchId, DateTime? endTime = null)
    {
        m_GameList = gamelist;
        m_MatchListItem = ListItem;

        m_eContent = eContentType;
        m_eChapter = eChapterType;
        m_nChapterId = nChapterId;
        m_nMatchId = nMatchId;
        m_EndTime = endTime;

        // The chapter lookup also depends on MatchManager's current mode, so the same id can
        // resolve differently per mode.
        m_ChapterData = DBManager.Instance.GetGameChapter(m_nChapterId, eContentType, Singleton<MatchManager>.Instance.CurrentMode);
        m_MatchData = DBManager.Instance.GetGameMatch(m_nMatchId);

        m_eWeatherExt = eWEATHER.NONE;

        // With no match record and non-PVP content, m_eWeather keeps whatever value it held before
        // this call.
        if (m_MatchData != null)
        {
            m_eWeather = (eWEATHER)m_MatchData.match_weather;
        }

        // PVP replaces the match table's weather with the PVPManager value.
        if (eContentType == eCONTENT.PVP)
        {
            m_eWeather = Singleton<PVPManager>.Instance.PVPWeather;
        }

        // Club chapters show the enemy's weather as a second weather entry.
        if (eChapterType == eCHAPTER.CLUB)
        {
            m_eWeatherExt = Singleton<ClubManager>.Instance.EnemyWeather;
        }

        SetTitleMatchType();
        SetWeather();
        SetDropList();
        SetMapAndAce();
        SetMatchBattleInfo();

        AppBackButtonManager.Instance.Waiting = false;
    }
    #endregion

    #region [ Private methods - Set Member ]
    private void SetTitleMatchType()
    {
        foreach (Transform t in ParentTitleMatchType)
        {
            t.gameObject.SetActive(false);
        }

        bool bIsHell = false;
        if (m_ChapterData != null)
        {
            bIsHell = m_ChapterData.IsHell;
        }

        // A hell chapter always selects the "HELL" child whatever m_eChapter is. Otherwise the
        // enum name is used, e.g. eCHAPTER.SPECIAL selects the child named "SPECIAL".
        string strType = bIsHell ? "HELL" : m_eChapter.ToString();

        // Requires a child with that exact name; Find returns null otherwise and .gameObject
        // throws.
        GameObject parentType = ParentTitleMatchType.Find(strType).gameObject;
        parentType.SetActive(true);

        if (m_MatchData != null)
            LabelName.text = DBManager.Instance.GetText(m_MatchData.match_na_id_Symbol);

        // Cleared first so that only branches with a deadline show remaining time.
        LabelRemainTime.text = string.Empty;

        SetStoryEventBtn();

        // Shown by default; only the PVP branch hides it again.
        MatchForumBtnObject.SetActive(true);

        // Special chapters pick a sub-child named after the eSPECIALCHAPTER value, so
        // m_ChapterData must be an SChapter here.
        if (m_eChapter == eCHAPTER.SPECIAL)
        {
            foreach (Transform t in parentType.transform)
            {
                t.gameObject.SetActive(false);
            }

            SChapter specialchapter = m_ChapterData as SChapter;
            Transform trType = parentType.transform.Find(specialchapter.chapter_type.ToString());
            trType.gameObject.SetActive(true);

            // QUEST drops the end time so no countdown is shown; LIMIT keeps the passed-in time.
            if (specialchapter.chapter_type == eSPECIALCHAPTER.LIMIT || specialchapter.chapter_type == eSPECIALCHAPTER.QUEST)
            {
                if (specialchapter.chapter_type == eSPECIALCHAPTER.QUEST)
                {
                    m_EndTime = null;
                }
            }

            if (m_EndTime.HasValue)
            {
                LabelRemainTime.text = UIUtil.ConvertToRemainTimeForSMatch((DateTime)m_EndTime);
            }

            SetRestrictMatch(m_MatchData);
        }
        else if (m_eContent == eCONTENT.COLOSSEUM)
        {
            // The colosseum branch reads m_MatchData without a null check, so it needs a match
            // record.
            string strName = DBManager.Instance.GetText(m_MatchData.match_na_id_Symbol);

            if (m_eChapter == eCHAPTER.COLOSSEUMEXT)
            {
                string Text = "[" + DBManager.Instance.GetText("ui_trial_colosseum_title") + "]" + strName;
                LabelName.text = Text;
                // RGB bytes 255, 113, 51 scaled to 0..1; the champion title uses the same color.
                LabelName.color = new Color(255/255.0f, 113/255.0f, 51/255.0f);
                // Minutes left until the season end are truncated to int, e.g. 90.7 minutes
                // becomes 90.
                LabelRemainTime.text = UIUtil.ConvertToRemainTime("ui_arena_season_end_time", (int)(Singleton<ColosseumExtManager>.Instance.EndSeason - DateTime.Now).TotalMinutes);
                // This chapter's match record must be a C2Match to provide TeamCapacity.
                Singleton<ResourceManager>.Instance.SetSprTeamCapacity(parentType.transform.Find("Rank").GetComponent<UISprite>(), (m_MatchData as C2Match).TeamCapacity);
            }
            else
            {
                if (Singleton<ColosseumManager>.Instance.ChampType == eCOLOSSEUM.NORMAL)
                {
                    string Text = "[" + DBManager.Instance.GetText("ui_arena_main_title") + "]" + strName;
                    LabelName.text = Text;
                    LabelName.color = new Color(120 / 255.0f, 160 / 255.0f, 1);
                }
                else if (Singleton<ColosseumManager>.Instance.ChampType == eCOLOSSEUM.CHAMPION)
                {
                    // The format string receives the champion match level, and its result is
                    // wrapped in brackets before the match name.
                    string Text = "[" + String.Format(DBManager.Instance.GetText("ui_arena_next_challenge_champion_lv"), Singleton<ColosseumManager>.Instance.ChampMatchLv) + "]" + strName;
                    LabelName.text = Text;
                    LabelName.color = new Color(255 / 255.0f, 113 / 255.0f, 51 / 255.0f);
                }

                LabelRemainTime.text = UIUtil.ConvertToRemainTime("ui_arena_season_end_time", Singleton<ColosseumManager>.Instance.RemainMinutes);
            }

            StoryBtnObject.SetActive(false);
        }
        else if (m_eContent == eCONTENT.PVP)
        {
            if (m_eChapter == eCHAPTER.LEAGUE)
            {
                string Text = "[" + Singleton<PVPManager>.Instance.GetStageName(Singleton<PVPLeagueManager>.Instance.NowStage) + "]" + DBManager.Instance.GetText("ui_pvp_main_title");
                LabelName.text = Text;

                if (m_EndTime.HasValue)
                {
                    LabelRemainTime.text = UIUtil.ConvertToRemainTimeForPVPReset((DateTime)m_EndTime);
                }
            }
            else if (m_eChapter == eCHAPTER.ARENA)
            {
                LabelName.text = DBManager.Instance.GetText("ui_profile_pvp_arena_title");
            }
            else if (m_eChapter == eCHAPTER.CLUB)
            {
                LabelName.text = DBManager.Instance.GetText("ui_club_info_war_title");
            }

            // All three PVP chapters share this color, and PVP hides both the story and forum
            // buttons.
            LabelName.color = new Color(218 / 255.0f, 255 / 255.0f, 50 / 255.0f);

            StoryBtnObject.SetActive(false);
            MatchForumBtnObject.SetActive(false);
        }

        // Runs last so the scale fits whichever text the branches above produced.
        SetLabelNameScale(LabelName);
    }

    /// <summary>
    /// Hidden first, then shown only for SMatch records with a non-zero match_limit_type. MatchData
    /// must be an SMatch, otherwise sdata is null.
    /// </summary>
    private void SetRestrictMatch(Match MatchData)
    {
        ParentRestrictMatch.gameObject.SetActive(false);

        if (MatchData == null)
            return;

        SMatch   sdata = MatchData as SMatch;

        if (sdata.match_limit_type != 0)
        {
            ParentRestrictMatch.gameObject.SetActive(true);

            UILabel label = ParentRestrictMatch.Find("ParentInfo").Find("Label").GetComponent<UILabel>();
            label.text = Singleton<MatchManager>.Instance.GetRestrictMatchTitle(sdata.match_limit_type, sdata.match_limit_value);

            // The over/under state picks the label color, its outline color and which sprite gets
            // the colored icon. Over gives red on SprOver; otherwise SprUnder gets blue.
            bool bIsOverRestrictMatch = Singleton<MatchManager>.Instance.IsOverRestrictMatch(sdata.match_limit_type);
            label.color = Singleton<MatchManager>.Instance.RestrictMatchColor(bIsOverRestrictMatch);
            label.effectColor = Singleton<MatchManager>.Instance.RestrictMatchOutColor(bIsOverRestrictMatch);

            UISprite spr_over = ParentRestrictMatch.Find("ParentInfo").Find("SprOver").GetComponent<UISprite>();
            UISprite spr_under = ParentRestrictMatch.Find("ParentInfo").Find("SprUnder").GetComponent<UISprite>();

            spr_over.spriteName = bIsOverRestrictMatch ? "icon_updown_red" : "icon_up_bg";
            spr_under.spriteName = bIsOverRestrictMatch ? "icon_up_bg" : "icon_updown_blue";
        }
    }

    /// <summary>
    /// Re-reads the match record by id. A missing record leaves the button as it was, and an empty
    /// scenario list hides it. Colosseum and PVP branches hide it afterwards anyway.
    /// </summary>
    private void SetStoryEventBtn()
    {
        Match MatchData = DBManager.Instance.GetGameMatch(m_nMatchId);

        if (MatchData == null)
            return;

        bool bAble = true;

        List<ScenarioMatch> listScenarioMatch = new List<ScenarioMatch>();
        DBManager.Instance.GetScenarioMatchList(MatchData.MatchBaseID, ref listScenarioMatch);

        if (listScenarioMatch.Count == 0)
            bAble = false;

        StoryBtnObject.SetActive(bAble);
    }

    /// <summary>
    /// The main weather goes to two widgets with different display flags. The effect text is the
    /// level-1 description of that weather's skill.
    /// </summary>
    private void SetWeather()
    {
        MatchWeatherInfo.SetWeather(m_eWeather, false, true, true);
        MatchWeatherInfoDetail.SetWeather(m_eWeather, true, false, false);

        // Cleared first so a weather without a skill shows no effect text.
        LabelWeatherEffect.text = string.Empty;

        Skill SkillData = DBManager.Instance.GetSkill(Singleton<MatchManager>.Instance.GetWeatherSkillId(m_eWeather));

        if (SkillData != null)
        {
            LabelWeatherEffect.text = SkillData.GetDescStr(1, 1);
        }

        if (m_eWeatherExt != eWEATHER.NONE)
        {
            MatchWeatherExtInfo.gameObject.SetActive(true);
            MatchWeatherExtInfo.SetWeather(m_eWeatherExt, false, true, true);
            MatchWeatherExtInfoDetail.SetWeather(m_eWeatherExt, true, false, false);

            LabelWeatherExtEffect.text = string.Empty;

            SkillData = DBManager.Instance.GetSkill(Singleton<MatchManager>.Instance.GetWeatherSkillId(m_eWeatherExt));

            if (SkillData != null)
            {
                LabelWeatherExtEffect.text = SkillData.GetDescStr(1, 1);
            }
        }
        else
        {
            MatchWeatherExtInfo.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Colosseum and PVP show no drops. Other content collects characters from the reward box and
    /// items from the item box, skipping zero ids and missing records. Duplicates are kept.
    /// </summary>
    private void SetDropList()
    {
        if (m_eContent == eCONTENT.COLOSSEUM || m_eContent == eCONTENT.PVP)
        {
            ParentDrop.gameObject.SetActive(false);
            return;
        }


        // Typed as object so Character and Item entries can share one list and one sort.
        List<object> dropitemlist = new List<object>();

        // 매치에 설정된 보상 획득.
        Box boxData = DBManager.Instance.GetBox(m_MatchData.match_goal_reward);

        #region [ 카드 드롭 ]
        if (boxData != null)
        {
            for (int n = 0; n < boxData.Box_Drops.Length; n++)
            {
                int nDrop = boxData.Box_Drops[n];
                // A zero id marks an empty drop slot.
                if (nDrop == 0)
                    continue;

                Drop dropData = DBManager.Instance.GetDrop(nDrop);
                if (dropData != null)
                {
                    foreach (int charid in dropData.Drop_Cards)
                    {
                        Character charinfo = DBManager.Instance.GetCharacter(charid);
                        if (charinfo != null)
                        {
                            dropitemlist.Add(charinfo);
                        }
                    }
                }
            }
        }
        #endregion

        #region [ 아이템 드롭 ]
        Boxitem boxItemData = DBManager.Instance.GetBoxItem(m_MatchData.match_item_id);

        if (boxItemData != null)
        {
            for (int n = 0; n < boxItemData.Box_Drops.Length; n++)
            {
                int nDrop = boxItemData.Box_Drops[n];
                if (nDrop == 0)
                    continue;

                Dropitem dropItemData = DBManager.Instance.GetDropItem(nDrop);
                if (dropItemData != null)
                {
                    foreach (int itemid in dropItemData.Drop_Items)
                    {
                        Item iteminfo = DBManager.Instance.GetItem(itemid);
                        if (iteminfo != null)
                        {
                            dropitemlist.Add(iteminfo);
                        }
                    }
                }
            }
        }
        #endregion

        // Puts all characters first, then all items, each group by value descending. List.Sort is
        // not stable, so equal values may reorder.
        dropitemlist.Sort(SortByValue);

        for (int n = 0; n < dropitemlist.Count; n++)
        {
            PanelDrag.AddDataObject(dropitemlist[n]);
        }

        // The position is reset and Init called after all objects are added, so the panel lays out
        // the full list once.
        PanelDrag.ResetPositionOrigin();
        PanelDrag.Init(null, null);
    }

    /// <summary>
    /// FREE chapters hide the ace card. PVP takes the ace from ClubManager (club) or PVPManager;
    /// other content uses the match's match_player_ace character.
    /// </summary>
    private void SetMapAndAce()
    {
        bool isFree = m_eChapter == eCHAPTER.FREE;
        PanelTexCard.gameObject.SetActive(!isFree);
        InvenCard aceCard = null;

        if (!isFree)
        {
            if (m_eContent == eCONTENT.PVP)
            {
                if (m_eChapter == eCHAPTER.CLUB)
                {
                    aceCard = Singleton<ClubManager>.Instance.GetTargetAceInfo();
                }
                else
                {
                    aceCard = Singleton<PVPManager>.Instance.GetPVPTargetAceInfo();
                }

                if (aceCard != null)
                {
                    string strName = Singleton<ResourceManager>.Instance.GetCardImageCSName(aceCard);
                    SingletonBehaviour<AssetBundleManager>.Instance.ExecutePlayTextureAssetLoad(TexCard.gameObject, strName, typeof(UITexture), eASSETSHADER.NONE);
                }
            }
            else
            {
                Character charinfo = DBManager.Instance.GetCharacter(m_MatchData.match_player_ace);
                string strName = Singleton<ResourceManager>.Instance.GetCardImageCSName(charinfo);
                SingletonBehaviour<AssetBundleManager>.Instance.ExecutePlayTextureAssetLoad(TexCard.gameObject, strName, typeof(UITexture), eASSETSHADER.NONE);
            }
        }

        // A PVP ace picks the background of the ace's team. Otherwise, including PVP with no ace,
        // the match's own background is used.
        if (aceCard != null && m_eContent == eCONTENT.PVP)
        {
            m_Background = Singleton<ResourceManager>.Instance.GetBackgroundName(aceCard.CharInfo.Ch_Team_ID_Enum);
        }
        else
        {
            m_Background = m_MatchData.match_background;
        }
        
        SingletonBehaviour<AssetBundleManager>.Instance.ExecutePlayTextureAssetLoad(TexMap.gameObject, m_Background, typeof(UITexture), eASSETSHADER.NONE);
    }

    /// <summary>
    /// Hides every child, then shows the one named after m_eChapter and hands it the records; the
    /// subclass on that child decides what is shown.
    /// </summary>
    private void SetMatchBattleInfo()
    {
        foreach (Transform t in ParentBattleInfo)
        {
            t.gameObject.SetActive(false);
        }

        Transform transformBattleInfo = ParentBattleInfo.Find(m_eChapter.ToString());
        transformBattleInfo.gameObject.SetActive(true);

        transformBattleInfo.GetComponent<MatchInfoBattle>().SetMatchInfoBattle(m_ChapterData, m_MatchData);
    }

    // 라벨 이름 사이즈 조정
    private void SetLabelNameScale(UILabel labelname)
    {
        // Shrinks the scale one unit per step until the text fits on one line or the size falls
        // below 0. Example: default 30 tries 29, 28, and so on. Newlines are removed so explicit
        // breaks do not keep the count above one.
        int nLineCnt = UIUtil.GetTextLineCnt(labelname);

        if (nLineCnt > 1)
        {
            string Text = UIUtil.GetRemoveString(labelname.text, '\n');

            float nSize = m_fDefaultNameSize;
            while (true)
            {
                --nSize;
                labelname.transform.localScale = new Vector3(nSize, nSize, 1);
                labelname.text = Text;
                nLineCnt = UIUtil.GetTextLineCnt(labelname);

                if (nLineCnt <= 1 || nSize < 0)
                    break;
            }
        }
        else
        {
            // Restores the default, undoing a shrink left over from a previous longer name.
            labelname.transform.localScale = new Vector3(m_fDefaultNameSize, m_fDefaultNameSize, 1);
        }
    }
    #endregion

    #region [ Public methods ]
    /// <summary>
    /// Refreshes only the FREE battle panel with another match's record while keeping the current
    /// chapter record.
    /// </summary>
    public void UpdateMission(int MatchId)
    {
        Match MatchData = DBManager.Instance.GetGameMatch(MatchId);

        ParentBattleInfo.Find("FREE").GetComponent<MatchInfoBattle>().SetMatchInfoBattle(m_ChapterData, MatchData);
    }

    /// <summary>
    /// Activates the current chapter's battle panel before hiding its go button, so the panel is
    /// visible even if setup had not shown it.
    /// </summary>
    public void DisableBattleGoButton()
    {
        Transform transformBattleInfo = ParentBattleInfo.Find(m_eChapter.ToString());
        transformBattleInfo.gameObject.SetActive(true);

        transformBattleInfo.GetComponent<MatchInfoBattle>().DisableBattleGoButton();
    }

    public void DisableHomeButton()
    {
        HomeBtnObject.SetActive(false);    
    }
    #endregion

    #region [ Private methods ]
    /// <summary>
    /// Comparator for the drop list. Example: characters valued 500 and 300 give -1, so 500 comes
    /// first. Any character against any item gives -1, and any other pair gives 0.
    /// </summary>
    private int SortByValue(object A, object B)
    {
        Character A_Character = A as Character;
        Character B_Character = B as Character;

        Item A_Item = A as Item;
        Item B_Item = B as Item;

        if (A_Character != null && B_Character != null)
        {
            if (A_Character.Ch_Value > B_Character.Ch_Value)
                return -1;

            if (A_Character.Ch_Value < B_Character.Ch_Value)
                return 1;

            return 0;
        }
        if (A_Item != null && B_Item != null)
        {
            if (A_Item.It_Value > B_Item.It_Value)
                return -1;

            if (A_Item.It_Value < B_Item.It_Value)
                return 1;

            return 0;
        }

        if (A_Character != null && B_Item != null)
        {
            return -1;
        }

        if (A_Item != null && B_Character != null)
        {
            return 1;
        }

        return 0;
    }

    /// <summary>
    /// Scrolling is allowed only with more than six drops. Each press moves the bar 0.2 toward 0,
    /// so five presses cross the full range.
    /// </summary>
    private void DropPrevBtnClick()
    {
        if (PanelDrag.DataObjectList.Count <= 6)
            return;

        if (PanelDrag.horizontalScrollBar != null)
        {
            PanelDrag.horizontalScrollBar.scrollValue += -0.2f;
        }
    }

    private void DropNextBtnClick()
    {
        if (PanelDrag.DataObjectList.Count <= 6)
            return;

        if (PanelDrag.horizontalScrollBar != null)
        {
            PanelDrag.horizontalScrollBar.scrollValue += 0.2f;
        }

    }

    /// <summary>
    /// A fully open detail closes and a fully closed one opens. Clicks during the tween are
    /// ignored. Opening first closes the extra-weather detail if it is at all open, so only one
    /// detail shows.
    /// </summary>
    private void WeatherDetailClick()
    {
        if (TwPosWeatherDetail.tweenFactor >= 1)
        {
            TwPosWeatherDetail.Play(false);
        }
        else if (TwPosWeatherDetail.tweenFactor <= 0)
        {

            if( TwPosWeatherExtDetail.tweenFactor > 0)
                TwPosWeatherExtDetail.Play(false);

            TwPosWeatherDetail.Play(true);
        }
    }

    /// <summary>
    /// Mirror of WeatherDetailClick for the extra weather, closing the main detail first.
    /// </summary>
    private void WeatherExtDetailClick()
    {
        if (TwPosWeatherExtDetail.tweenFactor >= 1)
        {
            TwPosWeatherExtDetail.Play(false);
        }
        else if (TwPosWeatherExtDetail.tweenFactor <= 0)
        {
            if (TwPosWeatherDetail.tweenFactor > 0)
                TwPosWeatherDetail.Play(false);

            TwPosWeatherExtDetail.Play(true);
        }
    }

    /// <summary>
    /// Opens the scenario popup when any scenario lacks a valid key or the match is in a FREE
    /// chapter; otherwise it shows a notice message instead.
    /// </summary>
    private void StoryButtonClick()
    {
        Match MatchData = DBManager.Instance.GetGameMatch(m_nMatchId);

        if (MatchData == null)
            return;

        List<ScenarioMatch> listStoryEventMenu = new List<ScenarioMatch>();
        DBManager.Instance.GetScenarioMatchList(MatchData.MatchBaseID, ref listStoryEventMenu);

        // UI에서 보여줄 키가 1개라도 없다면 선택가능하도록 함
        bool bNoKeyEvent = false;
        for (int n = 0; n < listStoryEventMenu.Count; n++)
        {
            ScenarioMatch scenarioData = listStoryEventMenu[n];
            if (SingletonBehaviour<StoryEventManager>.Instance.IsValidKeyValue(scenarioData.ID, scenarioData.EventTime) == false)
            {
                bNoKeyEvent = true;
            }
        }

        // The chapter type is worked out from the match info rather than m_eChapter, and a FREE
        // chapter always allows selection.
        var matchinfo = Singleton<MatchManager>.Instance.GetMatchInfo(m_nMatchId);
        if (matchinfo.HasValue)
        {
            eCHAPTER eChapterType = Singleton<MatchManager>.Instance.GetChapterType(matchinfo.Value, m_eContent);

            if (eChapterType == eCHAPTER.FREE)
            {
                bNoKeyEvent = true;
            }
        }

        if (bNoKeyEvent == false)
        {
            MsgBoxManager.Instance.MsgBoxNotice.Open(null, "ui_detail_tab_story_title", "ui_story_info", null, null, false);
            return;
        }

        PopupStoryEvent.gameObject.SetActive(true);
        PopupStoryEvent.SetStoryEventPopup(listStoryEventMenu, StoryEventOkBtnClick);
    }

    /// <summary>
    /// Hides the popup and initializes StoryEventManager before starting the review with the chosen
    /// scenario's key and event time.
    /// </summary>
    private void StoryEventOkBtnClick(ScenarioMatch ScenarioMatchData)
    {
        PopupStoryEvent.gameObject.SetActive(false);

        SingletonBehaviour<StoryEventManager>.Instance.Initialize();
        SingletonBehaviour<StoryEventManager>.Instance.ExecuteProcStartReview(ScenarioMatchData.Key, ScenarioMatchData.EventTime);
    }

    public void StoryEventCloseBtnClick()
    {
        PopupStoryEvent.gameObject.SetActive(false);
    }

    /// <summary>
    /// PVP additionally plays the top user-info tween forward and shows the main page after
    /// returning to the main menu.
    /// </summary>
    private void HomeButtonClick()
    {
        MenuMain.instance.onGoToMain();

        if (m_eContent == eCONTENT.PVP)
        {
            MenuMain.instance.MainTopUserInfo.GetComponent<TweenPosition>().Play(true);
            MenuMain.instance.pageObj.GetComponent<MainPage>().SetShow(true);
        }
    }

    private void BattleGoButtonClick()
    {
        // 유효하지 않은 경우 처리안함.
        if (!ParentBattleInfo.Find(m_eChapter.ToString()).GetComponent<MatchInfoBattle>().IsValidBattleGO())
            return;

        // 게임시작
        if (m_GameList != null)
        {
            // The flag is set before ItemClick so the GameList knows the start came from this
            // screen.
            m_GameList.LoadedMainMatchInfo = true;
            m_GameList.ItemClick(m_MatchListItem, m_Background);
        }
        else
        {
            // Without a stored GameList, the child of MenuMain.gameList named after the content
            // type must exist.
            MenuMain.instance.gameList.transform.Find(m_eContent.ToString()).GetComponent<GameList>().ItemClick(m_MatchListItem, m_Background);
        }

        // The sub-scene is unloaded only after the start request has been handed off.
        SubSceneManager.Instance.UnloadSubScene(eSUBSCENE.MATCHINFO);

        // During the normal tutorial, starting a battle advances it one step.
        if (SingletonBehaviour<TutorialManager>.Instance.IsProgressTutorial(eTutorialType.NORMAL))
        {
            SingletonBehaviour<TutorialManager>.Instance.SetNextStep();            
        }
    }

    /// <summary>
    /// Does nothing without a match record; otherwise the popup is created on first use and opened
    /// for this match id.
    /// </summary>
    private void MatchForumButtonClick()
    {
        Match MatchData = DBManager.Instance.GetGameMatch(m_nMatchId);

        if (MatchData == null)
            return;

        MatchForumPanelPopup.Open(true, m_nMatchId);
    }

    /// <summary>
    /// The tutorial step advances before leaving, whichever of the two exit paths is taken.
    /// </summary>
    private void AppBackButtonClick()
    {
        if( SingletonBehaviour<TutorialManager>.Instance.IsProgressTutorial(eTutorialType.NORMAL) )
        {
            SingletonBehaviour<TutorialManager>.Instance.SetNextStep();            
        }

        if (m_GameList != null)
        {
            m_GameList.MainBackBtnClick();
        }
        else
        {
            SubSceneManager.Instance.UnloadSubScene(eSUBSCENE.MATCHINFO);
        }
    }
    #endregion
}
