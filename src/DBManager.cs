using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Text;
using UnityEngine;

public class DBManager : SingletonBehaviour<DBManager> {

    // Language
    const string c_JapanPrefix = "jp_";

    // Complete
    public System.Action m_EndLoadAction = null;
    /// <summary>
    /// m_EndTextLoadAction is set by LoadTextBinary. While it is non-null, CheckCompleteAllLoad
    /// merges the reloaded text tables and calls it once all flags are set. m_EndLoadAction above
    /// plays the same role for a full load. Each field is set back to null when its callback runs.
    /// </summary>
    public System.Action m_EndTextLoadAction = null;
    /// <summary>
    /// True from the moment LoadAllBinary starts its coroutines until CheckCompleteAllLoad performs
    /// the merge. While it is set, a repeat LoadAllBinary call only stores its callback, and the
    /// merge later runs it; the callback is not called before the staging tables are merged.
    /// </summary>
    bool m_bBinaryMergePending = false;
    /// <summary>
    /// One completion flag per table, indexed by (int)eDB, with eDB.MAX as the length. Coroutines
    /// set their own flag, LoadTextBinary clears the three text flags, and AllLoadResourceXml sets
    /// all of them at once. GetRateLoadXml reports the share that is set.
    /// </summary>
    public bool[] m_arLoadComplete = new bool[(int)eDB.MAX];

    /// <summary>
    /// Three slots, indexed by eCONTENT.NORMAL, eCONTENT.SPECIAL and eCONTENT.SPECIAL + 1. Each
    /// ends up holding the chapter_id of the last chapter enumerated from the normal, H and H2
    /// chapter tables, or 0 when that table is empty.
    /// </summary>
    public int[] arLastChapterId = new int[3];

    // eBinaryLoad
    eBinaryLoad m_eResourceLoad = eBinaryLoad.NOTHING;

    // File Read Limit.
    const int MAX_multyLoadCnt = 5;
    /// <summary>
    /// Number of LoadBinaryFile coroutines currently reading; MAX_multyLoadCnt above caps it at
    /// five. It goes up when a coroutine stops waiting. It comes down either after a successful
    /// read or inside LoadBinary's failure path, never both, so each coroutine releases its slot
    /// once.
    /// </summary>
    int multyLoadCnt = 0;

    /// <summary>
    /// Private, so the instance comes only through SingletonBehaviour. IsLoaded starts false so
    /// that the first load call proceeds.
    /// </summary>
    private DBManager() {
        IsLoaded = false;
    }

    /// <summary>
    /// Set to true when a load begins, not when it ends. It therefore marks that loading has
    /// started, and it makes later LoadAllBinary and AllLoadResourceXml calls skip starting the
    /// loads again. Completion is tracked by m_arLoadComplete and the pending-merge flag.
    /// </summary>
    public bool IsLoaded { get; private set; }
    
    /// <summary>
    /// One member per table. Each value indexes m_arLoadComplete and is passed to the coroutine
    /// that loads that table. MAX must stay last because it sizes the flag array, so a new table
    /// needs a member placed before it.
    /// </summary>
    public enum eDB {
        PROHIBIT,
        POSITION,
        CHARACTER,
        CHARACTER2,
        SKILL,
        TEXT,
        TEXTCHARACTER,
        CHAPTER,
        SCHAPTER,
        HCHAPTER,
        H2CHAPTER,
        MATCH,
        SMATCH,
        HMATCH,
        H2MATCH,
        RMATCH,
        BOX,
        BOXITEM,
        DROP,
        DROPITEM,
        EVOLUTION,
        RANK,
        MISSION,
        SMISSION,
        CMISSION,
        TUTORIAL_MAN,
        TUTORIAL_WOMAN,
        TRIGGERTUTORIAL_MAN,
        TRIGGERTUTORIAL_WOMAN,
        TRANSFER,
        HEROIN_MAN,
        HEROIN_WOMAN,
        VEVENT,
        COLLECTION,
        CREWARD,
        LTCHARACTER,
        GOLD,
        CRYSTAL,
        PACKAGE,
        DRAW_LIST,
        DRAW_BOX,
        DRAW_DROP,
        ITEM,
        PVPREWARD,
        STEVENT,
        DAILYEVENT_A,
        DAILYEVENT_B,
        BUFFITEM,
        TEAM_AFFECTION,
        ARENABONUS,
        PVPSEASON,
        ITEM_COLLECTION,
        SELENA,
        ITEM_ADDOPTS,
        ITEM_ENCHANT,
        EVENTBOX,
        JUSTENCS,
        RETURNUSER,
        VIP_STORE,
        SELECT,
        CHARACTER_CH,
        EFFECT_DB,
        TEXTSTORY,
        CHARACTER_SKIN,
        CLUB_RANK,
        CLUB_SKILL,
        CLUB_USER,
        CLUBWAR_SUIT,
        CLUBWAR_ITEM,
        CLUBWAR_SCOUT,
        CMATCH_A,
        CMATCH_B,
        C2MATCH_A,
        C2MATCH_B,
        SKIN_PACKAGE,
        MATCH_MARKET,
        C2MATCHITEM,
        BEGINNER,
        GAMEGUIDE,
        FOOLDAYHEROINE,
        PROPERTY,
        USERSKINEVENT,
        NEWUSER,
        WELCOMEGIFT,
        MAX
    }
    
    // Record Datas.
    private Dictionary<eChExpertPosition, Position> m_Positions = new Dictionary<eChExpertPosition, Position>();
    /// <summary>
    /// The capacity arguments here and on the other large tables only presize the dictionaries, so
    /// they avoid rehashing while thousands of rows are added; they are not limits.
    /// </summary>
    private Dictionary<int, Character> m_Characters = new Dictionary<int, Character>(2000);
    /// <summary>
    /// Staging table for the second character file. Both load paths copy its rows into m_Characters
    /// and then clear it, so lookups go through GetCharacter. Its keys must not collide with those
    /// already in m_Characters, because Dictionary.Add throws on a duplicate.
    /// </summary>
    private Dictionary<int, Character2> m_Character2s = new Dictionary<int, Character2>(2000);
    private Dictionary<int, CharacterSkin> m_CharacterSkins = new Dictionary<int, CharacterSkin>();
    private Dictionary<int, SkinPackage> m_SkinPackages = new Dictionary<int, SkinPackage>();
    /// <summary>
    /// Derived index rebuilt by BuildCharacterSkinListByBaseID from m_CharacterSkins. It is empty
    /// until that method runs after the skins load.
    /// </summary>
    private Dictionary<int, List<CharacterSkin>> m_CharacterSkinListByBaseID = new Dictionary<int, List<CharacterSkin>>();
    private Dictionary<int, Skill> m_Skills = new Dictionary<int, Skill>(5000);
    /// <summary>
    /// Single table for every localized string, keyed by the Symbol hash that GetText computes. It
    /// also receives the speaker rows, the story rows and the update-scene rows, so all of their
    /// keys share one key space.
    /// </summary>
    private Dictionary<int, Text> m_Texts = new Dictionary<int, Text>(30000);
    /// <summary>
    /// Staging table: after loading, its rows move into m_Texts and the table is cleared.
    /// </summary>
    private Dictionary<int, TextCharacter> m_TextCharacters = new Dictionary<int, TextCharacter>(20000);  // 화자 대사 텍스트
    /// <summary>
    /// Chapters of the normal story mode. The three tables below are filled from the SChapter,
    /// HChapter and H2Chapter staging tables. GetChapterDic returns them for special content,
    /// challenge mode and hell mode respectively.
    /// </summary>
    private Dictionary<int, Chapter> m_GameChapters = new Dictionary<int, Chapter>();

    private Dictionary<int, Chapter> m_SpecialGameChapters = new Dictionary<int, Chapter>();
    private Dictionary<int, Chapter> m_ChallengeGameChapters = new Dictionary<int, Chapter>();
    private Dictionary<int, Chapter> m_HellGameChapters = new Dictionary<int, Chapter>();
    /// <summary>
    /// Holds the base matches plus every match variant copied in from the staging tables further
    /// down. Ids must therefore be unique across all those files. GetGameMatch looks up any kind of
    /// match here.
    /// </summary>
    private Dictionary<int, Match> m_GameMatch = new Dictionary<int, Match>();
    private Dictionary<int, Box> m_Boxs = new Dictionary<int, Box>();
    private Dictionary<int, Boxitem> m_BoxItems = new Dictionary<int, Boxitem>();
    private Dictionary<int, Drop> m_Drops = new Dictionary<int, Drop>();
    private Dictionary<int, Dropitem> m_DropItems = new Dictionary<int, Dropitem>();
    private Dictionary<int, Evolution> m_Evolutions = new Dictionary<int, Evolution>();
    /// <summary>
    /// Ordered by rank: GetRank reads element rank - 1 and GetMaxRank reads the last element, so
    /// the row order in the file defines the rank numbers.
    /// </summary>
    private List<Rank> m_Ranks = new List<Rank>();
    private Dictionary<int, Mission> m_Missions = new Dictionary<int, Mission>();
    private Dictionary<int, SMission> m_SMissions = new Dictionary<int, SMission>();
    private Dictionary<int, CMission> m_CMissions = new Dictionary<int, CMission>();
    /// <summary>
    /// Tutorial tables come in pairs. The getters below read the second list of each pair when the
    /// player's DefaultCard is 2, and the first list otherwise.
    /// </summary>
    private List<Tutorial> m_Tutorials = new List<Tutorial>();
    private List<Tutorial2> m_Tutorial2s = new List<Tutorial2>();
    private List<TriggerTutorial> m_TriggerTutorials = new List<TriggerTutorial>();
    private List<TriggerTutorial2> m_TriggerTutorial2s = new List<TriggerTutorial2>();
    private Dictionary<int, Transfer> m_Transfers = new Dictionary<int, Transfer>();
    /// <summary>
    /// GetHeroineByIdx reads the woman list when ManagementManager reports IsHeroineEve, and the
    /// man list otherwise.
    /// </summary>
    private List<Heroin> m_HeroinManList = new List<Heroin>();
    private List<Heroin2> m_HeroinWomanList = new List<Heroin2>();
    /// <summary>
    /// Filled only by LoadUpdateSceneXML, not by either full load path.
    /// </summary>
    private List<Updateheroin> m_UpdateHeroinList = new List<Updateheroin>();
    private List<Prohibit> m_ProhibitList = new List<Prohibit>();
    private List<DailyeventA> m_DailyEventAList = new List<DailyeventA>();
    private List<DailyeventB> m_DailyEventBList = new List<DailyeventB>();
    /// <summary>
    /// Read through GetQuietDailyEvent.
    /// </summary>
    private List<ReturnUser> m_QuietDailyEventList = new List<ReturnUser>();
    private List<Vevent> m_VeventList = new List<Vevent>();
    private Dictionary<int, Collection> m_Collections = new Dictionary<int, Collection>();
    /// <summary>
    /// Derived index built by BuildCollectionListByElement: one list per eColElement value, each
    /// sorted by Col_order.
    /// </summary>
    private Dictionary<eColElement, List<Collection>> m_CollectionListByElement = new Dictionary<eColElement, List<Collection>>();
    private List<CReward> m_CRewardList = new List<CReward>();
    private List<C2MatchItem> m_C2RewardList = new List<C2MatchItem>();
    private List<GameGuide> m_GameGuideList = new List<GameGuide>();
    private List<FoolDayHeroine> m_FoolDayHeroineList = new List<FoolDayHeroine>();
    private List<UserSkinEvent> m_UserSkinEventList = new List<UserSkinEvent>();
    private List<NewUser> m_NewUserList = new List<NewUser>();
    private List<WelcomeGiftDB> welcomegiftList = new List<WelcomeGiftDB>();

    /// <summary>
    /// Staging tables for the chapter and match variants. The binary path clears these tables and
    /// then sets them to null after merging, so they cannot be read after a binary load. The XML
    /// path leaves them filled.
    /// </summary>
    private Dictionary<int, SChapter> schapters = new Dictionary<int, SChapter>();
    private Dictionary<int, HChapter> hchapters = new Dictionary<int, HChapter>();
    private Dictionary<int, H2Chapter> h2chapters = new Dictionary<int, H2Chapter>();
    private Dictionary<int, SMatch> smatchs = new Dictionary<int, SMatch>();
    private Dictionary<int, HMatch> hmatchs = new Dictionary<int, HMatch>();
    private Dictionary<int, H2Match> h2matchs = new Dictionary<int, H2Match>();
    private Dictionary<int, RMatch> rmatchs = new Dictionary<int, RMatch>();
    private Dictionary<int, CMatchA> cmatchAs = new Dictionary<int, CMatchA>();
    private Dictionary<int, CMatchB> cmatchBs = new Dictionary<int, CMatchB>();
    private Dictionary<int, C2MatchA> c2matchAs = new Dictionary<int, C2MatchA>();
    private Dictionary<int, C2MatchB> c2matchBs = new Dictionary<int, C2MatchB>();
    private Dictionary<int, MatchMarket> m_MatchMarkets = new Dictionary<int, MatchMarket>();

    private List<LtCharacter> m_LtCharacterList = new List<LtCharacter>();
    private List<Gold> m_PurchaseGoldList = new List<Gold>();
    private Dictionary<int, crystal> m_Crystals = new Dictionary<int, crystal>();
    private Dictionary<int, package> m_Packages = new Dictionary<int, package>();

    private Dictionary<int, Beginner> m_Beginners = new Dictionary<int, Beginner>();

    private Dictionary<int, DrawList> m_DrawLists = new Dictionary<int, DrawList>();
    private Dictionary<int, DrawBox> m_DrawBoxs = new Dictionary<int, DrawBox>();
    private Dictionary<int, DrawDrop> m_DrawDrops = new Dictionary<int, DrawDrop>();

    private Dictionary<int, Item> m_Items = new Dictionary<int, Item>();
    private List<ItemCollection> m_ItemCollections = new List<ItemCollection>();
    /// <summary>
    /// Public and written directly by the loaders, so other code can read or change it without a
    /// getter.
    /// </summary>
    public Dictionary<int, Enchant> m_Enchants = new Dictionary<int, Enchant>();
    private Dictionary<int, ItemAddOpt> m_ItemAddOpts = new Dictionary<int, ItemAddOpt>();

    public List<PvpRewardLink> m_PVPRewards = new List<PvpRewardLink>();

    private Dictionary<int, StEvent> m_StEvents = new Dictionary<int, StEvent>();

    private List<BuffItem> m_BuffItems = new List<BuffItem>();

    private Dictionary<int, TaEvent> m_TaEvents = new Dictionary<int, TaEvent>();
    private List<ArenaBonus> m_ArenaBonuses = new List<ArenaBonus>();

    private Dictionary<int, Pvpseason> m_PVPseasons = new Dictionary<int, Pvpseason>();

    private List<Selena> m_Selenas = new List<Selena>();
    private List<EventBox> m_EventBoxs = new List<EventBox>();

    private Dictionary<int, Justenc> m_JustEncs = new Dictionary<int, Justenc>();

    private List<ScenarioMatch> m_StoryEventList = new List<ScenarioMatch>();
    private Dictionary<int, Vipstore> m_VipStores = new Dictionary<int, Vipstore>();

    private List<Select> m_SelectItemList = new List<Select>();
    /// <summary>
    /// Derived by BuildSelectItems from m_SelectItemList: rows are grouped by Sl_category and
    /// sorted by sub category, then by key.
    /// </summary>
    private Dictionary<int, List<Select>> m_SelectItemDic = new Dictionary<int, List<Select>>();

    private Dictionary<int, TextStory> m_TextStorys = new Dictionary<int, TextStory>(10000);
    private Dictionary<int, CharacterCh> m_CharacterChs = new Dictionary<int, CharacterCh>();
    private Dictionary<eCnEffect, EffectDB> m_EffectDBs = new Dictionary<eCnEffect, EffectDB>();

    private Dictionary<int, ClubRank> m_dicClubRanks = new Dictionary<int, ClubRank>();
    private Dictionary<int, ClubSkill> m_dicClubSkills = new Dictionary<int, ClubSkill>();
    private Dictionary<int, ClubUser> m_dicClubUsers = new Dictionary<int, ClubUser>();
    private Dictionary<int, ClubWarSuit> m_dicClubWarSuits = new Dictionary<int, ClubWarSuit>();
    private Dictionary<int, ClubWarItem> m_dicClubWarItems = new Dictionary<int, ClubWarItem>();
    private Dictionary<int, ClubWarScout> m_dicClubWarScouts = new Dictionary<int, ClubWarScout>();
    private Dictionary<int, CharacterCensor> m_dicChaCensors = new Dictionary<int, CharacterCensor>();

    private Dictionary<int, Property> m_Propertys = new Dictionary<int, Property>();

    #region Generic Get Data
    /// <summary>
    /// Shared lookup for the single-key getters. It returns the row stored under id, or null when
    /// the key is absent (T is a class, so default(T) is null). Callers must check for null rather
    /// than catch KeyNotFoundException.
    /// </summary>
    private T GetData<T, K>(K id, Dictionary<K, T> dic) where T : class {
        T data = default(T);
        if (dic.TryGetValue(id, out data) == false) {
            return default(T);
        }
        return data;
    }
    #endregion
    #region Data 호출
    public Position GetPosition(eChExpertPosition pos) {
        return GetData(pos, m_Positions);
    }

    public Character GetCharacter(int id) {
        return GetData(id, m_Characters);
    }

    public CharacterSkin GetCharacterSkin(int id) {
        return GetData(id, m_CharacterSkins);
    }

    public SkinPackage GetSkinPackage(int id) {
        return GetData(id, m_SkinPackages);
    }

    public List<CharacterSkin> GetCharacterSkinList(int base_id) {
        // Null when no skin has this base id. Otherwise it is the list built by
        // BuildCharacterSkinListByBaseID, which all callers share, so adding to it changes the
        // index.
        return GetData(base_id, m_CharacterSkinListByBaseID);
    }

    /// <summary>
    /// The collection properties in this region return the live tables, not copies, so a change
    /// made through one of them is seen by every other caller.
    /// </summary>
    public Dictionary<int, List<CharacterSkin>> CharacterSkinListByBaseID {
        get { return m_CharacterSkinListByBaseID; }
    }

    public Dictionary<int, CharacterSkin> CharacterSkins {
        get { return m_CharacterSkins; }
    }

    public Dictionary<int, SkinPackage> SkinPackages {
        get { return m_SkinPackages; }
    }

    public List<GameGuide> GameGuideList {
        get { return m_GameGuideList; }
    }

    public List<FoolDayHeroine> FoolDayHeroineList {
        get { return m_FoolDayHeroineList; }
    }

    public UserSkinEvent GetRandomUserSkinEvent() {
        // UnityEngine.Random.Range with int arguments excludes the upper bound, so the index runs
        // from 0 to Count - 1. The list must hold at least one row.
        return m_UserSkinEventList[UnityEngine.Random.Range(0, m_UserSkinEventList.Count)];
    }

    public List<UserSkinEvent> UserSkinEventList() {
        return m_UserSkinEventList;
    }   

    public ItemAddOpt GetItemAddOpt(int id) {
        return GetData(id, m_ItemAddOpts);
    }

    public int GetTotalChracterCount() {
        return m_Characters.Count;
    }

    public Dictionary<int, Character> Characters {
        get { return m_Characters; }
    }

    public List<ItemCollection> ItemCollections {
        get { return m_ItemCollections; }
    }

    /// <summary>
    /// Builds a new list of the rows whose Sn_Type equals defaultcard, in table order; the list is
    /// empty when none match.
    /// </summary>
    public List<Selena> GetSelenaList(byte defaultcard) {
        List<Selena> retSelena = new List<Selena>();

        foreach(Selena obj in m_Selenas) {
            if(obj.Sn_Type == defaultcard) {
                retSelena.Add(obj);
            }
        }

        return retSelena;
    }

    /// <summary>
    /// Linear scan that returns the first row with this Sn_id, or null.
    /// </summary>
    public Selena GetSelenaInfo(int nID) {
        foreach(Selena obj in m_Selenas) {
            if(obj.Sn_id == nID) {
                return obj;
            }
        }

        return null;
    }

    public List<Selena> GetSelenaList() {
        return m_Selenas;
    }

    public Justenc GetDefinteEnchantInfo(int enchant) {
        return GetData<Justenc, int>(enchant, m_JustEncs);
    }

    /// <summary>
    /// Returns the first event box in table order whose Eb_Category matches, or null.
    /// </summary>
    public EventBox GetEventBoxInfo(int categoryID) {
        foreach(EventBox obj in m_EventBoxs) {
            if(obj.Eb_Category == categoryID) {
                return obj;
            }
        }
        return null;
    }
    
    public Skill GetSkill(int id) {
        return GetData(id, m_Skills);
    }

    public Dictionary<int, Skill> Skills {
        get { return m_Skills; }
    }

    /// <summary>
    /// Reads the field for the current KnownLanguage; an unlisted language falls back to the same
    /// field as ko. The indexer throws when id_hash is missing, so callers check ContainsKey first.
    /// FilterTextLanguage blanks every other language's field on rows not loaded for all languages.
    /// After KnownLanguage changes, these fields therefore read as empty until LoadTextBinary
    /// reloads the text.
    /// </summary>
    private String GetText(int id_hash) {
        switch (OptionManager.Instance.KnownLanguage) {
        case eLanguage.ko:
            return m_Texts[id_hash].Text_Content;
        case eLanguage.en:
            return m_Texts[id_hash].Text_Content_en;
        case eLanguage.ja:
            return m_Texts[id_hash].Text_Content_ja;
        case eLanguage.zh_CN:
            return m_Texts[id_hash].Text_Content_zh_CN;
        case eLanguage.zh_TW:
            return m_Texts[id_hash].Text_Content_zh_TW;
        case eLanguage.fr:
            return m_Texts[id_hash].Text_Content_fr;
        case eLanguage.de:
            return m_Texts[id_hash].Text_Content_de;
        case eLanguage.es:
            return m_Texts[id_hash].Text_Content_es;
        case eLanguage.pt:
            return m_Texts[id_hash].Text_Content_pt;
        case eLanguage.ru:
            return m_Texts[id_hash].Text_Content_ru;
        default: // ko
            return m_Texts[id_hash].Text_Content;
        }
    }

    /// <summary>
    /// Hashes the symbol with GetHashCodeSafe, the same hash used as the m_Texts key. When no row
    /// exists, it returns id_sym.GetStrSafe() instead of throwing.
    /// </summary>
    public String GetText(Symbol id_sym) {
        int hash = id_sym.GetHashCodeSafe();
        return m_Texts.ContainsKey(hash) ? GetText(hash) : id_sym.GetStrSafe();
    }

    public String GetText(String id) {
        return GetText(new Symbol(id));
    }

    /// <summary>
    /// Formats the key before the lookup, so the fields choose which text is fetched: format
    /// "stage_{0}" with 3 looks up key "stage_3". The fields are not inserted into the text that is
    /// found.
    /// </summary>
    public String GetFormatText(String format, params object[] fields) {
        return GetText(new Symbol(String.Format(format, fields)));
    }
    
    /// <summary>
    /// NORMAL content picks the table by story mode and returns null for a mode it does not map.
    /// SPECIAL returns the special table whatever the mode. Any other content type returns null.
    /// </summary>
    public Dictionary<int, Chapter> GetChapterDic(eCONTENT contentType, eSTORYMODE eMode = eSTORYMODE.NORMAL) {
        switch (contentType) {
            case eCONTENT.NORMAL:
                if (eMode == eSTORYMODE.NORMAL)
                    return m_GameChapters;
                else if (eMode == eSTORYMODE.CHALLENGE)
                    return m_ChallengeGameChapters;
                else if (eMode == eSTORYMODE.HELL)
                    return m_HellGameChapters;
                break;
            case eCONTENT.SPECIAL:
                return m_SpecialGameChapters;
        }
        return null;
    }
    /// <summary>
    /// Returns null both when the content and mode pair has no table and when the id is not in that
    /// table.
    /// </summary>
    public Chapter GetGameChapter(int id, eCONTENT contentType = eCONTENT.NORMAL, eSTORYMODE eMode = eSTORYMODE.NORMAL) {
        Dictionary<int, Chapter> ConDic = GetChapterDic(contentType, eMode);
        return ConDic != null ? GetData(id, ConDic) : null;
    }

    /// <summary>
    /// Tries the modes whose eSTORYMODE values are 0, 1 and 2, in that order, under NORMAL content,
    /// and returns the first chapter found. A value that GetChapterDic does not map yields null and
    /// is skipped; a miss in every table returns null.
    /// </summary>
    public Chapter GetAllNormalGameChapter(int id)
    {
        Chapter chapter = null;

        for (int i = 0; i < 3; i++)
        {
            Dictionary<int, Chapter> ConDic = GetChapterDic(eCONTENT.NORMAL, (eSTORYMODE)i);
            if (ConDic != null)
            {
                chapter = GetData(id, ConDic);
                if (chapter != null)
                {
                    return chapter;
                }
            }
        }

        return null;
    }

    /// <summary>
    /// Returns the chapter_num of the last chapter after sorting, not the number of entries: sorted
    /// chapters numbered 1 to 12 give 12. The result is 0 when the content and mode pair has no
    /// table.
    /// </summary>
    public int GetGameChapterCount(eCONTENT contentType = eCONTENT.NORMAL, eSTORYMODE eMode = eSTORYMODE.NORMAL) {
        List<Chapter> chapterlist = GetGameChapterList(contentType, eMode);
        return chapterlist != null ? chapterlist[chapterlist.Count - 1].chapter_num : 0;
    }

    /// <summary>
    /// Copies the table's values into a new list on every call and sorts it with
    /// Chapter.CompareSortOrder, so callers may reorder the result without touching the table.
    /// Returns null when GetChapterDic returns null.
    /// </summary>
    public List<Chapter> GetGameChapterList(eCONTENT contentType = eCONTENT.NORMAL, eSTORYMODE eMode = eSTORYMODE.NORMAL) {
        List<Chapter> chapterList = null;
        Dictionary<int, Chapter> ConDic = GetChapterDic(contentType, eMode);
        if (ConDic != null) {
            chapterList = new List<Chapter>(ConDic.Values);
            chapterList.Sort((Chapter x, Chapter y) => {
                return x.CompareSortOrder(y);
            });
        }
        return chapterList;
    }

    public Chapter GetSpecialGameChapter(int id) {
        return GetData(id, m_SpecialGameChapters);
    }

    public Match GetGameMatch(int id) {
        return GetData(id, m_GameMatch);
    }

    public MatchMarket GetMatchMarket(int id) {
        return GetData(id, m_MatchMarkets);
    }
    
    public Box GetBox(int id) {
        return GetData(id, m_Boxs);
    }

    public Boxitem GetBoxItem(int id) {
        return GetData(id, m_BoxItems);
    }

    public Drop GetDrop(int id) {
        return GetData(id, m_Drops);
    }

    public Dropitem GetDropItem(int id) {
        return GetData(id, m_DropItems);
    }

    public Evolution GetEvolution(int id) {
        return GetData(id, m_Evolutions);
    }

    /// <summary>
    /// Ranks are 1-based: rank 3 reads m_Ranks[2]. A rank above the row count is clamped to the
    /// last row, so with 40 rows, rank 45 returns m_Ranks[39].
    /// </summary>
    public Rank GetRank(int rank) {
        if (m_Ranks.Count < rank)
            return m_Ranks[m_Ranks.Count - 1];
        else
            return m_Ranks[rank - 1];
    }

    /// <summary>
    /// Last row of the rank table, which the file order makes the highest rank.
    /// </summary>
    public Rank GetMaxRank() {
        return m_Ranks[m_Ranks.Count - 1];
    }

    public Mission GetMission(int key) {
        return GetData(key, m_Missions);
    }

    public SMission GetSMission(int key) {
        return GetData(key, m_SMissions);
    }

    /// <summary>
    /// Walks the keys in the dictionary's enumeration order and returns the mission at position
    /// idx, or null when idx is past the end. Each call takes time linear in idx.
    /// </summary>
    public SMission GetSMissionIdx(int idx) {
        int cnt = 0;

        foreach (int key in m_SMissions.Keys) {
            if (cnt == idx) {
                return GetSMission(key);
            } else {
                cnt += 1;
            }
        }

        return null;
    }

    public int GetSMissionCount() {
        return m_SMissions.Count;
    }

    public CMission GetCMission(int key) {
        return GetData(key, m_CMissions);
    }

    /// <summary>
    /// Sums Pl_Req_Exp over ranks 1 through nRank - 1, which is the experience needed to reach
    /// nRank. nRank 4 adds ranks 1, 2 and 3, and nRank 1 or less gives 0. Because GetRank clamps,
    /// ranks past the end of the table repeat the last row's value.
    /// </summary>
    public int GetTotalReqExp(int nRank) {
        int nTotal = 0;
        for (int i = 1; i < nRank; i++) {
            Rank data = GetRank(i);
            if (data != null) {
                nTotal += data.Pl_Req_Exp;
            }
        }
        return nTotal;
    }

    /// <summary>
    /// DefaultCard 2 selects the second tutorial list; returning its element as Tutorial requires
    /// Tutorial2 to derive from Tutorial. index must be below MaxTutorialListCount for the same
    /// card.
    /// </summary>
    public Tutorial GetTutorialListData(int index) {
        if (PlayerAssetManager.Instance.AssetInfo.DefaultCard == 2) {
            return m_Tutorial2s[index];
        } else {
            return m_Tutorials[index];
        }
    }
    public int MaxTutorialListCount() {
        if (PlayerAssetManager.Instance.AssetInfo.DefaultCard == 2) {
            return m_Tutorial2s.Count;
        } else {
            return m_Tutorials.Count;
        }
    }

    /// <summary>
    /// Encodes each matching row as trigger type * 100 + step and returns the largest value, so
    /// trigger type 3 with steps 1 to 7 gives 307. Returns 0 when no row has this trigger type.
    /// Callers must compare against the same encoding.
    /// </summary>
    public int MaxTriggerStep(eTUTORIAL_TRIGGER eTrigger) {
        int nMaxStep = 0;

        if (PlayerAssetManager.Instance.AssetInfo.DefaultCard == 2) {
            foreach (TriggerTutorial2 item in m_TriggerTutorial2s) {
                if (item.TT_TriggerType != (int)eTrigger) {
                    continue;
                }

                int nStep = item.TT_TriggerType * 100 + item.TT_Step;
                if (nStep > nMaxStep) {
                    nMaxStep = nStep;
                }
            }
        } else {
            foreach (TriggerTutorial item in m_TriggerTutorials) {
                if (item.TT_TriggerType != (int)eTrigger) {
                    continue;
                }

                int nStep = item.TT_TriggerType * 100 + item.TT_Step;
                if (nStep > nMaxStep) {
                    nMaxStep = nStep;
                }
            }
        }

        return nMaxStep;
    }

    public int MaxTriggerTutorialListCount() {
        if (PlayerAssetManager.Instance.AssetInfo.DefaultCard == 2) {
            return m_TriggerTutorial2s.Count;
        } else {
            return m_TriggerTutorials.Count;
        }
    }
    /// <summary>
    /// Uses the same list selection as MaxTriggerTutorialListCount, so an index checked against
    /// that count is in range.
    /// </summary>
    public TriggerTutorial GetTriggerTutorialListData(int index) {
        if (PlayerAssetManager.Instance.AssetInfo.DefaultCard == 2) {
            return m_TriggerTutorial2s[index];
        } else {
            return m_TriggerTutorials[index];
        }
    }

    public Transfer GetTransfer(int id) {
        return GetData(id, m_Transfers);
    }

    // 히로인 Idx 위치
    public Heroin GetHeroineByIdx(ref int idx) {
        // idx is passed by ref and reset to 0 when it reaches the list's count, so a caller that
        // keeps incrementing it cycles through the list. With 5 heroines, idx 5 becomes 0 and
        // returns the first one.
        bool isHeroineEve = ManagementManager.Instance.IsHeroineEve();

        if (isHeroineEve == true) {
            if (m_HeroinWomanList.Count <= idx) idx = 0;
            return m_HeroinWomanList[idx];
        } else {
            if (m_HeroinManList.Count <= idx) idx = 0;
            return m_HeroinManList[idx];
        }
    }

    public Updateheroin GetUpdateHeroinIndex(int idx) {
        // Wraps the index with the remainder: with 4 rows, idx 9 reads row 1. The list must not be
        // empty.
        return m_UpdateHeroinList[idx % m_UpdateHeroinList.Count];
    }
    
    /// <summary>
    /// Escapes each prohibited word so that it matches literally. It skips rows of sort 3 when
    /// checking a title and rows of sort 2 when checking contents. Words are tested in batches:
    /// once the pattern list passes 100 entries, it is checked and CheckPattern empties it, so 250
    /// words become batches of 101, 101 and 48. The first batch that matches returns true.
    /// </summary>
    public bool IsProhibited(string str, bool title = false, bool contents = false) {
        List<string> patterns = new List<string>();
        foreach (Prohibit item in m_ProhibitList) {
            if (title && item.Prohibit_sort == 3) {
                continue;
            }
            if (contents && item.Prohibit_sort == 2) {
                continue;
            }
            patterns.Add(System.Text.RegularExpressions.Regex.Escape(item.Prohibit_Word));
            if (patterns.Count > 100) {
                if (CheckPattern(str, patterns)) {
                    return true;
                }
            }
        }
        if (patterns.Count > 0) {
            if (CheckPattern(str, patterns)) {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Joins the patterns into one alternation such as (a|b|c) and matches it case-insensitively
    /// and culture-invariantly; ExplicitCapture keeps the group from capturing. It also clears the
    /// caller's list, which is how IsProhibited starts its next batch.
    /// </summary>
    private static bool CheckPattern(string str, List<string> patterns) {
        StringBuilder builder = new StringBuilder();
        builder.Append('(');
        for (int i = 0; i < patterns.Count; ++i) {
            builder.AppendFormat("{0}{1}", patterns[i], i + 1 == patterns.Count ? string.Empty : "|");
        }
        builder.Append(')');
        patterns.Clear();
        bool ret = System.Text.RegularExpressions.Regex.IsMatch(str, builder.ToString(), System.Text.RegularExpressions.RegexOptions.IgnoreCase
            | System.Text.RegularExpressions.RegexOptions.ExplicitCapture
            | System.Text.RegularExpressions.RegexOptions.CultureInvariant);
        return ret;
    }

    /// <summary>
    /// Uses the same sort filters and batches as IsProhibited. Instead of stopping at the first
    /// hit, each batch replaces its matches in the result of the previous batch. Every match
    /// becomes CLEAN_WORD whatever its length, so a prohibited "abcd" becomes "***".
    /// </summary>
    public string RemoveProhibited(string str, bool title = false, bool contents = false) {
        List<string> patterns = new List<string>();
        string result = str;
        foreach (Prohibit item in m_ProhibitList) {
            if (title && item.Prohibit_sort == 3) {
                continue;
            }
            if (contents && item.Prohibit_sort == 2) {
                continue;
            }
            patterns.Add(System.Text.RegularExpressions.Regex.Escape(item.Prohibit_Word));
            if (patterns.Count > 100) {
                result = ReplacePattern(patterns, result);
            }
        }
        if (patterns.Count > 0) {
            result = ReplacePattern(patterns, result);
        }
        return result;
    }

    /// <summary>
    /// Builds the same alternation as CheckPattern, clears the caller's list, and returns result
    /// with every match replaced by CLEAN_WORD.
    /// </summary>
    private static string ReplacePattern(List<string> patterns, string result) {
        StringBuilder builder = new StringBuilder();
        builder.Append('(');
        for (int i = 0; i < patterns.Count; ++i) {
            builder.AppendFormat("{0}{1}", patterns[i], i + 1 == patterns.Count ? string.Empty : "|");
        }
        builder.Append(')');
        patterns.Clear();
        return System.Text.RegularExpressions.Regex.Replace(result, builder.ToString(), CLEAN_WORD, System.Text.RegularExpressions.RegexOptions.IgnoreCase
                | System.Text.RegularExpressions.RegexOptions.ExplicitCapture
                | System.Text.RegularExpressions.RegexOptions.CultureInvariant);
    }

    const string CLEAN_WORD = "***";

    /// <summary>
    /// Type 0 reads the A list, and any other type reads the B list. An index at or beyond the
    /// chosen list's count returns null. Both row types are returned as Dailyevent, so both derive
    /// from it.
    /// </summary>
    public Dailyevent GetDailyEvent(int type, int idx) {
        if (type == 0) {
            if (idx >= m_DailyEventAList.Count) {
                return null;
            } else {
                return m_DailyEventAList[idx];
            }
        } else {
            if (idx >= m_DailyEventBList.Count) {
                return null;
            } else {
                return m_DailyEventBList[idx];
            }
        }
    }

    /// <summary>
    /// No range check: idx must be below the table's row count.
    /// </summary>
    public ReturnUser GetQuietDailyEvent(int idx) {
        return m_QuietDailyEventList[idx];
    }

    public List<NewUser> NewUserList {
        get { return m_NewUserList; }
    }

    public List<WelcomeGiftDB> WelcomeGiftList {
        get { return welcomegiftList; }
    }

    public List<Vevent> VeventList {
        get { return m_VeventList; }
    }

    public BuffItem GetBuffItem(int nKey) {
        foreach (BuffItem data in m_BuffItems) {
            if (data.buff_id == nKey) {
                return data;
            }
        }
        return null;
    }

    /// <summary>
    /// Returns the id of the first buff item of this type whose buff_target is 3, or 0 when there
    /// is none.
    /// </summary>
    public int GetDummyBuffItemID(int buffType) {
        foreach (BuffItem data in m_BuffItems) {
            if (data.buff_type == buffType && data.buff_target == 3) {
                return data.buff_id;
            }
        }
        return 0;
    }
    
    public TaEvent GetTaEvent(int nKey) {
        return GetData(nKey, m_TaEvents);
    }

    /// <summary>
    /// Linear scan by Key; returns null on a miss.
    /// </summary>
    public ArenaBonus GetArenaBonus(int nKey) {
        foreach (ArenaBonus data in m_ArenaBonuses) {
            if (data.Key == nKey) {
                return data;
            }
        }
        return null;
    }

    /// <summary>
    /// Last row in file order; the table must not be empty.
    /// </summary>
    public ArenaBonus GetMaxArenaBonus() {
        return m_ArenaBonuses[m_ArenaBonuses.Count - 1];
    }

    /// <summary>
    /// Appends every scenario row with this ID to refList without clearing it first, so repeated
    /// calls accumulate. Rows that share an ID differ by EventTime, which GetScenarioMatch uses to
    /// pick one.
    /// </summary>
    public void GetScenarioMatchList(int nKey, ref List<ScenarioMatch> refList) {
        for (int i = 0; i < m_StoryEventList.Count; ++i) {
            ScenarioMatch story = m_StoryEventList[i];
            if (story.ID == nKey) {
                refList.Add(story);
            }
        }
    }

    public ScenarioMatch GetScenarioMatch(int nKey, int nEventTime) {
        for (int i = 0; i < m_StoryEventList.Count; ++i) {
            ScenarioMatch story = m_StoryEventList[i];
            if (story.ID == nKey && story.EventTime == nEventTime) {
                return story;
            }
        }
        return null;
    }

    /// <summary>
    /// First creates an empty list for every eColElement value, so GetCollectionList finds a list
    /// even for an element with no collections. It then files each collection under its Col_Color
    /// and sorts each list by Col_order. It also links items to their evolution results, so m_Items
    /// must already be loaded when it runs.
    /// </summary>
    private void BuildCollectionListByElement() {
        m_CollectionListByElement.Clear();
        foreach (eColElement elem in Enum.GetValues(typeof(eColElement))) {
            m_CollectionListByElement.Add(elem, new List<Collection>());
        }
        foreach (Collection data in m_Collections.Values) {
            m_CollectionListByElement[data.Col_Color].Add(data);
        }
        foreach (List<Collection> colList in m_CollectionListByElement.Values) {
            colList.Sort((Collection a, Collection b) => {
                return a.Col_order < b.Col_order ? -1 : 1;
            });
        }


        //++ Set Evolution Unqiue Info
        foreach(Item item in m_Items.Values) {
            // For each item with a nonzero It_Evolution, it looks up the target item. When the
            // target is unique, the two are linked both ways: EvolUniqueItem on the base item and
            // BaseRareItem on the target. Every nonzero It_Evolution is expected to name an item
            // in m_Items.
            if(item.It_Evolution != 0) {
                Item outItem = GetItem(item.It_Evolution);

                if(outItem.IsUnique == true) {
                    item.EvolUniqueItem = outItem;
                    outItem.BaseRareItem = item;
                }
            }
            
        }
    }

    /// <summary>
    /// Groups skins by base_id, creating each list the first time its base id appears. The index is
    /// cleared first so that a rebuild does not duplicate entries.
    /// </summary>
    private void BuildCharacterSkinListByBaseID() {
        m_CharacterSkinListByBaseID.Clear();
        List<CharacterSkin> skinList = null;
        foreach (CharacterSkin skinData in m_CharacterSkins.Values) {
            if (!m_CharacterSkinListByBaseID.TryGetValue(skinData.base_id, out skinList)) {
                skinList = new List<CharacterSkin>();
                m_CharacterSkinListByBaseID.Add(skinData.base_id, skinList);
            }
            skinList.Add(skinData);
        }
    }

    public int DailyPackageCount { get; private set; }
    /// <summary>
    /// Counts the packages whose package_loop_time is above zero and stores the total in
    /// DailyPackageCount. Must run after the package table is loaded.
    /// </summary>
    private void CalcDailyPackageCount() {
        int cnt = 0;
        foreach (package p in m_Packages.Values) {
            if (p.package_loop_time > 0)
                ++cnt;
        }
        DailyPackageCount = cnt;
    }

    /// <summary>
    /// Groups the select rows by Sl_category into m_SelectItemDic and sorts each group with
    /// SortByElement. The index is cleared first so that a rebuild starts fresh.
    /// </summary>
    private void BuildSelectItems() {
        m_SelectItemDic.Clear();

        List<Select> itemList = null;

        foreach (Select select in m_SelectItemList) {
            if (m_SelectItemDic.ContainsKey(select.Sl_category)) {
                itemList = m_SelectItemDic[select.Sl_category];
            } else {
                itemList = new List<Select>();
                m_SelectItemDic.Add(select.Sl_category, itemList);
            }
            itemList.Add(select);
        }

        foreach (List<Select> itemList2 in m_SelectItemDic.Values) {
            itemList2.Sort(SortByElement);
        }
    }

    /// <summary>
    /// Orders by Sl_sub_category, then by Key when the sub categories are equal.
    /// </summary>
    int SortByElement(Select a, Select b) {
        int res = a.Sl_sub_category.CompareTo(b.Sl_sub_category);
        if (res == 0) {
            res = a.Key.CompareTo(b.Key);
        }
        return res;
    }

    /// <summary>
    /// Valid only after BuildCollectionListByElement has run; before that the dictionary is empty
    /// and the indexer throws.
    /// </summary>
    public List<Collection> GetCollectionList(eColElement element) {
        return m_CollectionListByElement[element];
    }

    public Collection GetCollection(int id) {
        return GetData(id, m_Collections);
    }

    /// <summary>
    /// Counts every player slot with a nonzero Col_Player_N across all collections; a slot holding
    /// 0 counts as empty.
    /// </summary>
    public int GetTotalCollectionCardCount() {
        int count = 0;
        foreach (List<Collection> colList in m_CollectionListByElement.Values) {
            foreach (Collection data in colList) {
                for (int i = 0; i < data.ColPlayerInfoList.Length; i++) {
                    if (data.ColPlayerInfoList[i].Col_Player_N != 0) {
                        ++count;
                    }
                }
            }
        }
        return count;
    }

    /// <summary>
    /// Returns the localized team name of the first collection, in enumeration order, whose
    /// HasPlayer accepts charNum. Returns an empty string when none does.
    /// </summary>
    public String GetCollectionTeamName(int charNum) {
        foreach (KeyValuePair<int, Collection> pair in m_Collections) {
            if (pair.Value.HasPlayer(charNum)) {
                return GetText(pair.Value.Col_Team_Id_Symbol);
            }
        }
        return String.Empty;
    }

    public CReward GetCReward(int index) {
        return m_CRewardList[index];
    }

    public C2MatchItem GetC2MatchItem(int index) {
        return m_C2RewardList[index];
    }

    public LtCharacter GetRandomLtCharacter() {
        return m_LtCharacterList[UnityEngine.Random.Range(0,m_LtCharacterList.Count)];
    }

    public List<LtCharacter> LtCharacterList() {
        return m_LtCharacterList;
    }

    public List<Gold> GetPurchaseGoldList() {
        return m_PurchaseGoldList;
    }

    public Gold GetPurchaseGold(int index) {
        return m_PurchaseGoldList[index];
    }

    public crystal GetPurchaseCash(int id) {
        return GetData(id, m_Crystals);
    }

    /// <summary>
    /// Matches on product_id by linear scan. GetPurchaseCashPIDList below collects crystal_product,
    /// which is a different field.
    /// </summary>
    public crystal GetPurchaseCash(string pid) {
        foreach (crystal data in m_Crystals.Values) {
            if (data.product_id == pid) {
                return data;
            }
        }
        return null;
    }

    /// <summary>
    /// Returns the first crystal row flagged IsGiftBox, or null. GetPurchaseCashBeginnerPackage
    /// below does the same for IsBeginnerPackage.
    /// </summary>
    public crystal GetPurchaseCashGiftBox() {
        foreach (crystal data in m_Crystals.Values) {
            if (data.IsGiftBox) {
                return data;
            }
        }
        return null;
    }

    public crystal GetPurchaseCashBeginnerPackage() {
        foreach (crystal data in m_Crystals.Values) {
            if (data.IsBeginnerPackage) {
                return data;
            }
        }
        return null;
    }

    /// <summary>
    /// Returns a new list of the rows flagged IsNormalCashItem, sorted with
    /// crystal.CompareSortOrder.
    /// </summary>
    public List<crystal> GetPurchaseCashNormalItems() {
        List<crystal> retList = new List<crystal>();

        foreach (crystal data in m_Crystals.Values) {
            if (data.IsNormalCashItem) {
                retList.Add(data);
            }
        }
        retList.Sort((crystal x, crystal y) => {
            return x.CompareSortOrder(y);
        });
        return retList;
    }

    public String[] GetPurchaseCashPIDList() {
        List<String> pidList = new List<String>();

        foreach (crystal data in m_Crystals.Values) {
            pidList.Add(data.crystal_product);
        }
        return pidList.ToArray();
    }

    public package GetPackage(int id) {
        return GetData(id, m_Packages);
    }

    public Beginner GetBeginnerPackage(int id) {
        return GetData(id, m_Beginners);
    }

    public DrawList GetDrawList(int id) {
        return GetData(id, m_DrawLists);
    }

    public DrawBox GetDrawBox(int id) {
        return GetData(id, m_DrawBoxs);
    }

    public DrawDrop GetDrawDrop(int id) {
        return GetData(id, m_DrawDrops);
    }

    /// <summary>
    /// Resolves the box at listInfo.Draw_Box_IDs[boxIdx] and walks its drop ids until the first 0,
    /// which ends the list. The rarity test applies only to the first card of each drop: an exact
    /// Ch_Value match when orMore is false, Ch_Value at or above rarity when true. A drop that
    /// passes adds all its cards up to its own 0 terminator without checking their rarity, and
    /// Contains keeps each character once. With rarity 4 and orMore false, a drop led by a value-4
    /// card adds all its cards, while one led by a value-5 card adds none.
    /// </summary>
    public List<Character> GetGachaTable(DrawList listInfo, int boxIdx, int rarity, bool orMore = false) {
        List<Character> retCharList = new List<Character>();

        DrawBox boxInfo = DBManager.Instance.GetDrawBox(listInfo.Draw_Box_IDs[boxIdx]);
        DrawDrop dropInfo = null;
        Character chrInfo = null;

        if (boxInfo != null) {
            for (int i = 0; i < boxInfo.Draw_Box_Drop_IDs.Length; ++i) {
                if (boxInfo.Draw_Box_Drop_IDs[i] == 0) {
                    break;
                }
                dropInfo = DBManager.Instance.GetDrawDrop(boxInfo.Draw_Box_Drop_IDs[i]);
                if (dropInfo != null) {
                    chrInfo = DBManager.Instance.GetCharacter(dropInfo.Draw_Drop_Card_IDs[0]);
                    if (chrInfo == null) {
                        continue;
                    }
                    if (orMore) {
                        if (chrInfo.Ch_Value < rarity) {
                            continue;
                        }
                    } else {
                        if (chrInfo.Ch_Value != rarity) {
                            continue;
                        }
                    }
                    if (!retCharList.Contains(chrInfo)) {
                        retCharList.Add(chrInfo);
                    }
                    for (int j = 1; j < dropInfo.Draw_Drop_Card_IDs.Length; ++j) {
                        if (dropInfo.Draw_Drop_Card_IDs[j] == 0) {
                            break;
                        }
                        chrInfo = DBManager.Instance.GetCharacter(dropInfo.Draw_Drop_Card_IDs[j]);
                        if (chrInfo != null && !retCharList.Contains(chrInfo)) {
                            retCharList.Add(chrInfo);
                        }
                    }
                }
            }
        }

        // Only the orMore result is sorted, highest Ch_Value first; the exact-rarity result keeps
        // box order.
        if (orMore) {
            retCharList.Sort(DescendingRarity);
        }

        return retCharList;
    }

    /// <summary>
    /// Same walk as GetGachaTable but without a rarity test; it keeps only drops whose
    /// Draw_Drop_special_material is nonzero.
    /// </summary>
    public List<Character> GetGachaTableFriendSpecial(DrawList listInfo, int boxIdx) {
        List<Character> retCharList = new List<Character>();

        DrawBox boxInfo = DBManager.Instance.GetDrawBox(listInfo.Draw_Box_IDs[boxIdx]);
        DrawDrop dropInfo = null;
        Character chrInfo = null;

        if (boxInfo != null) {
            for (int i = 0; i < boxInfo.Draw_Box_Drop_IDs.Length; ++i) {
                if (boxInfo.Draw_Box_Drop_IDs[i] == 0) {
                    break;
                }
                dropInfo = DBManager.Instance.GetDrawDrop(boxInfo.Draw_Box_Drop_IDs[i]);
                if (dropInfo == null || dropInfo.Draw_Drop_special_material == 0) {
                    continue;
                }
                chrInfo = DBManager.Instance.GetCharacter(dropInfo.Draw_Drop_Card_IDs[0]);
                if (chrInfo == null) {
                    continue;
                }
                if (!retCharList.Contains(chrInfo)) {
                    retCharList.Add(chrInfo);
                }
                for (int j = 1; j < dropInfo.Draw_Drop_Card_IDs.Length; ++j) {
                    if (dropInfo.Draw_Drop_Card_IDs[j] == 0) {
                        break;
                    }
                    chrInfo = DBManager.Instance.GetCharacter(dropInfo.Draw_Drop_Card_IDs[j]);
                    if (chrInfo != null && !retCharList.Contains(chrInfo)) {
                        retCharList.Add(chrInfo);
                    }
                }
            }
        }

        return retCharList;
    }

    /// <summary>
    /// Sorts higher Ch_Value first.
    /// </summary>
    private int DescendingRarity(Character a, Character b) {
        return a.Ch_Value > b.Ch_Value ? -1 : 1;
    }

    public Item GetItem(int id) {
        return GetData(id, m_Items);
    }

    /// <summary>
    /// Copies the values into a new array, a snapshot that later changes to the table do not
    /// affect.
    /// </summary>
    public Item[] GetItems() {
        Item[] retArray = new Item[m_Items.Count];
        m_Items.Values.CopyTo(retArray, 0);
        return retArray;
    }

    /// <summary>
    /// No range check: nIndex must be below the PVP reward row count.
    /// </summary>
    public PvpRewardLink GetPVPRewardItem(int nIndex) {
        return m_PVPRewards[nIndex];
    }

    public Pvpseason GetPVPSeasonInfo(int id) {
        return GetData(id, m_PVPseasons);
    }

    public StEvent GetStEvent(int id) {
        return GetData(id, m_StEvents);
    }

    public Vipstore GetVipStore(int id) {
        return GetData(id, m_VipStores);
    }

    public List<Select> GetSelectItems(int category) {
        return GetData(category, m_SelectItemDic);
    }

    public CharacterCh GetCharacterCh(int id) {
        return GetData(id, m_CharacterChs);
    }

    public EffectDB GetEffectDB(eCnEffect effectType) {
        return GetData(effectType, m_EffectDBs);
    }

    public ClubRank GetClubRank(int nRank) {
        return GetData(nRank, m_dicClubRanks);
    }

    public ClubSkill GetClubSkill(int nBuild) {
        return GetData(nBuild, m_dicClubSkills);
    }

    public ClubUser GetClubUser(int nGrade) {
        return GetData(nGrade, m_dicClubUsers);
    }

    public ClubWarSuit GetClubWarSuit(int id) {
        return GetData(id, m_dicClubWarSuits);
    }

    public ClubWarItem GetClubWarItem(int id) {
        return GetData(id, m_dicClubWarItems);
    }

    public ClubWarScout GetClubWarScout(int id) {
        return GetData(id, m_dicClubWarScouts);
    }

    public CharacterCensor GetCharacterCensor(int imageid) {
        return GetData(imageid, m_dicChaCensors);
    }

    /// <summary>
    /// Same fallback as GetText: a missing key returns id_sym.GetStrSafe() rather than null.
    /// </summary>
    public String GetProperty(Symbol id_sym) {
        int hash = id_sym.GetHashCodeSafe();
        return m_Propertys.ContainsKey(hash) ? m_Propertys[hash].Property_value : id_sym.GetStrSafe();
    }

    public String GetProperty(String id) {
        return GetProperty(new Symbol(id));
    }

    /// <summary>
    /// Parses whatever GetProperty returns. When that text does not parse as an integer, or is
    /// null, the catch returns defaultValue.
    /// </summary>
    public int GetIntProperty(String id, int defaultValue = 0) {
        String value = GetProperty(id);
        int retValue;
        try {
            retValue = Int32.Parse(value);
        } catch {
            retValue = defaultValue;
        }
        return retValue;
    }

    public float GetfloatProperty(String id, float defaultValue = 0f) {
        // Same pattern as GetIntProperty: any parse failure returns defaultValue.
        String value = GetProperty(id);
        float retValue;
        try {
            // Single.Parse uses the invariant culture, so the decimal separator is always a dot.
            retValue = Single.Parse(value, System.Globalization.CultureInfo.InvariantCulture);
        } catch {
            retValue = defaultValue;
        }
        return retValue;
    }

    public int GetNickNameChangeCost() {
        return GetIntProperty("shop_feature_rename", 1000);
    }

    public int GetClubNameChangeCost() {
        return GetIntProperty("shop_feature_renameclub", 1000);
    }

    /// <summary>
    /// The property is a percentage, so the default of 90 yields 0.9.
    /// </summary>
    public float GetMaxCounterResist() {
        int result = GetIntProperty("max_counter_resist", 90);
        return result * 0.01f;
    }

    /// <summary>
    /// Resolves the character in three steps: first a character whose Ch_Image_ID equals nFileID;
    /// failing that, a skin with id nFileID, mapped to its base character; failing that, a
    /// character keyed by nFileID. Returns that character's Ch_Season, or logs and returns 0 when
    /// all three miss.
    /// </summary>
    public int GetHighTextureSeason(int nFileID) {
        Character info = GetImageCharacter(nFileID);
        if (info == null) {
            CharacterSkin skinInfo = GetCharacterSkin(nFileID);
            if (skinInfo != null) {
                info = GetCharacter(skinInfo.base_id);
            }

            Character chaInfo = GetCharacter(nFileID);
            if (info == null && chaInfo == null) {
                Debug.Log(String.Format("Character Not Found is {0}", nFileID));
                return 0;
            } else if (info == null && chaInfo != null) {
                info = chaInfo;
            }
        }

        if (info != null) {
            return info.Ch_Season;
        }

        return 0;
    }
    
    /// <summary>
    /// Linear scan over every character; returns the first one whose image id matches.
    /// </summary>
    private Character GetImageCharacter(int nFileID) {
        foreach (Character info in m_Characters.Values) {
            if (info.Ch_Image_ID == nFileID) {
                return info;
            }
        }

        return null;
    }

    #endregion
    //-- Only Update Scene Loading
    public void LoadUpdateSceneXML() {
        // Loads the update-scene texts into m_Texts and marks each row IsLoadAllLang, so
        // FilterTextLanguage keeps all of its languages and LoadTextBinary does not remove it. The
        // rows are added with Dictionary.Add, so their keys must not already be in m_Texts.
        Dictionary<int, UpdateText> myDic = new Dictionary<int, UpdateText>();
        TextAsset myAsset = ResourceManager.Instance.GetUpdateTextxmlAsset();
        LoadResourceXml<UpdateText, int>(myAsset, myDic);

        foreach (UpdateText eachValue in myDic.Values) {
            eachValue.IsLoadAllLang = true;
            m_Texts.Add(eachValue.Key, eachValue);
        }

        // Update heroines go into a list that only this method fills.
        TextAsset HeroinAsset = ResourceManager.Instance.GetUpdateHeroinexmlAsset();
        LoadResourceXml<Updateheroin, int>(HeroinAsset, m_UpdateHeroinList);
    }

    public void LoadTextBinary(System.Action EndLoadAction = null)
    {
        // The loading spinner turned on here is turned off by CheckCompleteAllLoad once the text
        // tables have reloaded and merged.
        SubSceneManager.Instance.IsLoadingSpinObjOn = true;

        List<int> InitKeyList = new List<int>();

        // Keys are collected first and removed in a second loop, because removing from a
        // dictionary while enumerating it throws. Rows marked IsLoadAllLang, the update-scene
        // texts, survive the reload.
        foreach (int key in m_Texts.Keys) {
            if (m_Texts[key].IsLoadAllLang == false) {
                InitKeyList.Add(key);
            }
        }

        foreach (int key in InitKeyList) {
            m_Texts.Remove(key);
        }

        m_EndTextLoadAction = EndLoadAction;

        // Only the three text flags are cleared. The completion callback runs only when every flag
        // is set, so it waits for any other table that has not yet finished loading.
        m_arLoadComplete[(int)eDB.TEXT] = false;
        m_arLoadComplete[(int)eDB.TEXTCHARACTER] = false;
        m_arLoadComplete[(int)eDB.TEXTSTORY] = false;

        // Speaker and story rows load into their staging tables, and CheckCompleteAllLoad merges
        // them into m_Texts.
        StartCoroutine(LoadBinaryFile<Text, int>("Texts", m_Texts, eDB.TEXT));
        StartCoroutine(LoadBinaryFile<TextCharacter, int>("TextCharacters", m_TextCharacters, eDB.TEXTCHARACTER));
        StartCoroutine(LoadBinaryFile<TextStory, int>("TextStorys", m_TextStorys, eDB.TEXTSTORY));
    }

    /// <summary>
    /// The callback is stored first, replacing any callback still waiting from an earlier call.
    /// </summary>
    public void LoadAllBinary(System.Action EndLoadAction = null) {
        m_EndLoadAction = EndLoadAction;

        // On a repeat call, the callback runs at once if the merge is done. While the merge is
        // pending, the callback stays stored and CheckCompleteAllLoad runs it after merging. The
        // field is copied to a local and cleared before the call.
        if (IsLoaded == true) {
            if (!m_bBinaryMergePending && m_EndLoadAction != null) {
                System.Action endAction = m_EndLoadAction;
                m_EndLoadAction = null;
                endAction();
            }
            return;
        }

        Debug.Log("LoadAllXml");

        // Both flags are set before any coroutine starts, so a call made while loading is still in
        // progress takes the repeat-call branch above.
        IsLoaded = true;
        m_bBinaryMergePending = true;

        // Each StartCoroutine runs its coroutine up to its first yield, which comes before any
        // file is read. The K argument is the key type that the row type's IData declares, even
        // for tables stored in lists.
        StartCoroutine(LoadBinaryFile<Prohibit, String>("Prohibits", m_ProhibitList, eDB.PROHIBIT));
        StartCoroutine(LoadBinaryFile<Position, eChExpertPosition>("Positions", m_Positions, eDB.POSITION));
        StartCoroutine(LoadBinaryFile<Character, int>("Characters", m_Characters, eDB.CHARACTER));
        StartCoroutine(LoadBinaryFile<Character2, int>("Character2s", m_Character2s, eDB.CHARACTER2));
        StartCoroutine(LoadBinaryFile<CharacterSkin, int>("CharacterSkins", m_CharacterSkins, eDB.CHARACTER_SKIN));
        StartCoroutine(LoadBinaryFile<SkinPackage, int>("SkinPackages", m_SkinPackages, eDB.SKIN_PACKAGE));
        StartCoroutine(LoadBinaryFile<Skill, int>("Skills", m_Skills, eDB.SKILL));
        StartCoroutine(LoadBinaryFile<Text, int>("Texts", m_Texts, eDB.TEXT));
        StartCoroutine(LoadBinaryFile<TextCharacter, int>("TextCharacters", m_TextCharacters, eDB.TEXTCHARACTER));
        StartCoroutine(LoadBinaryFile<Chapter, int>("Chapters", m_GameChapters, eDB.CHAPTER));
        StartCoroutine(LoadBinaryFile<SChapter, int>("SChapters", schapters, eDB.SCHAPTER));
        StartCoroutine(LoadBinaryFile<HChapter, int>("HChapters", hchapters, eDB.HCHAPTER));
        StartCoroutine(LoadBinaryFile<H2Chapter, int>("H2Chapters", h2chapters, eDB.H2CHAPTER));
        StartCoroutine(LoadBinaryFile<Match, int>("Matchs", m_GameMatch, eDB.MATCH));
        StartCoroutine(LoadBinaryFile<SMatch, int>("SMatchs", smatchs, eDB.SMATCH));
        StartCoroutine(LoadBinaryFile<HMatch, int>("HMatchs", hmatchs, eDB.HMATCH));
        StartCoroutine(LoadBinaryFile<H2Match, int>("H2Matchs", h2matchs, eDB.H2MATCH));
        StartCoroutine(LoadBinaryFile<RMatch, int>("RMatchs", rmatchs, eDB.RMATCH));
        StartCoroutine(LoadBinaryFile<CMatchA, int>("CMatchAs", cmatchAs, eDB.CMATCH_A));
        StartCoroutine(LoadBinaryFile<CMatchB, int>("CMatchBs", cmatchBs, eDB.CMATCH_B));
        StartCoroutine(LoadBinaryFile<C2MatchA, int>("C2MatchAs", c2matchAs, eDB.C2MATCH_A));
        StartCoroutine(LoadBinaryFile<C2MatchB, int>("C2MatchBs", c2matchBs, eDB.C2MATCH_B));
        StartCoroutine(LoadBinaryFile<MatchMarket, int>("MatchMarkets", m_MatchMarkets, eDB.MATCH_MARKET));
        // These two calls run in the same frame in which the coroutines start, before any table
        // has been read.
        HandleGenerator.Instance.Refresh();
        TeamFormationManager.Instance.CurTeamIdx = TeamFormations.CurTeamIdxStatic;

        StartCoroutine(LoadBinaryFile<Box, int>("Boxs", m_Boxs, eDB.BOX));
        StartCoroutine(LoadBinaryFile<Boxitem, int>("Boxitems", m_BoxItems, eDB.BOXITEM));
        StartCoroutine(LoadBinaryFile<Drop, int>("Drops", m_Drops, eDB.DROP));
        StartCoroutine(LoadBinaryFile<Dropitem, int>("Dropitems", m_DropItems, eDB.DROPITEM));
        StartCoroutine(LoadBinaryFile<Evolution, int>("Evolutions", m_Evolutions, eDB.EVOLUTION));
        StartCoroutine(LoadBinaryFile<Rank, int>("Ranks", m_Ranks, eDB.RANK));
        StartCoroutine(LoadBinaryFile<Mission, int>("Missions", m_Missions, eDB.MISSION));
        StartCoroutine(LoadBinaryFile<SMission, int>("SMissions", m_SMissions, eDB.SMISSION));
        StartCoroutine(LoadBinaryFile<CMission, int>("CMissions", m_CMissions, eDB.CMISSION));
        StartCoroutine(LoadBinaryFile<Tutorial, int>("Tutorials", m_Tutorials, eDB.TUTORIAL_MAN));
        StartCoroutine(LoadBinaryFile<Tutorial2, int>("Tutorial2s", m_Tutorial2s, eDB.TUTORIAL_WOMAN));
        StartCoroutine(LoadBinaryFile<TriggerTutorial, int>("TriggerTutorials", m_TriggerTutorials, eDB.TRIGGERTUTORIAL_MAN));
        StartCoroutine(LoadBinaryFile<TriggerTutorial2, int>("TriggerTutorial2s", m_TriggerTutorial2s, eDB.TRIGGERTUTORIAL_WOMAN));
        StartCoroutine(LoadBinaryFile<Transfer, int>("Transfers", m_Transfers, eDB.TRANSFER));
        StartCoroutine(LoadBinaryFile<Heroin, int>("Heroins", m_HeroinManList, eDB.HEROIN_MAN));
        StartCoroutine(LoadBinaryFile<Heroin2, int>("Heroin2s", m_HeroinWomanList, eDB.HEROIN_WOMAN));
        StartCoroutine(LoadBinaryFile<DailyeventA, int>("DailyeventAs", m_DailyEventAList, eDB.DAILYEVENT_A));
        StartCoroutine(LoadBinaryFile<DailyeventB, int>("DailyeventBs", m_DailyEventBList, eDB.DAILYEVENT_B));
        StartCoroutine(LoadBinaryFile<ReturnUser, int>("ReturnUsers", m_QuietDailyEventList, eDB.RETURNUSER));
        StartCoroutine(LoadBinaryFile<NewUser, int>("NewUsers", m_NewUserList, eDB.NEWUSER));
        StartCoroutine(LoadBinaryFile<WelcomeGiftDB, int>("WelcomeGiftDBs", welcomegiftList, eDB.WELCOMEGIFT));
        StartCoroutine(LoadBinaryFile<Vevent, int>("Vevents", m_VeventList, eDB.VEVENT));
        StartCoroutine(LoadBinaryFile<Collection, int>("Collections", m_Collections, eDB.COLLECTION));
        StartCoroutine(LoadBinaryFile<CReward, int>("CRewards", m_CRewardList, eDB.CREWARD));
        StartCoroutine(LoadBinaryFile<C2MatchItem, int>("C2MatchItems", m_C2RewardList, eDB.C2MATCHITEM));
        StartCoroutine(LoadBinaryFile<GameGuide, int>("GameGuides", m_GameGuideList, eDB.GAMEGUIDE));
        StartCoroutine(LoadBinaryFile<FoolDayHeroine, int>("FoolDayHeroines", m_FoolDayHeroineList, eDB.FOOLDAYHEROINE));
        StartCoroutine(LoadBinaryFile<UserSkinEvent, int>("UserSkinEvents", m_UserSkinEventList, eDB.USERSKINEVENT));
        StartCoroutine(LoadBinaryFile<LtCharacter, int>("LtCharacters", m_LtCharacterList, eDB.LTCHARACTER));
        StartCoroutine(LoadBinaryFile<Gold, int>("Golds", m_PurchaseGoldList, eDB.GOLD));
        StartCoroutine(LoadBinaryFile<crystal, int>("crystals", m_Crystals, eDB.CRYSTAL));
        StartCoroutine(LoadBinaryFile<package, int>("packages", m_Packages, eDB.PACKAGE));
        StartCoroutine(LoadBinaryFile<Beginner, int>("Beginners", m_Beginners, eDB.BEGINNER));
        StartCoroutine(LoadBinaryFile<DrawList, int>("DrawLists", m_DrawLists, eDB.DRAW_LIST));
        StartCoroutine(LoadBinaryFile<DrawBox, int>("DrawBoxs", m_DrawBoxs, eDB.DRAW_BOX));
        StartCoroutine(LoadBinaryFile<DrawDrop, int>("DrawDrops", m_DrawDrops, eDB.DRAW_DROP));
        StartCoroutine(LoadBinaryFile<Item, int>("Items", m_Items, eDB.ITEM));
        StartCoroutine(LoadBinaryFile<ItemCollection, int>("ItemCollections", m_ItemCollections, eDB.ITEM_COLLECTION));
        StartCoroutine(LoadBinaryFile<ItemAddOpt, int>("ItemAddOpts", m_ItemAddOpts, eDB.ITEM_ADDOPTS));
        StartCoroutine(LoadBinaryFile<Enchant, int>("Enchants", m_Enchants, eDB.ITEM_ENCHANT));

        StartCoroutine(LoadBinaryFile<PvpRewardLink, int>("PvpRewardLinks", m_PVPRewards, eDB.PVPREWARD));

        StartCoroutine(LoadBinaryFile<StEvent, int>("StEvents", m_StEvents, eDB.STEVENT));

        StartCoroutine(LoadBinaryFile<BuffItem, int>("BuffItems", m_BuffItems, eDB.BUFFITEM));

        StartCoroutine(LoadBinaryFile<TaEvent, int>("TaEvents", m_TaEvents, eDB.TEAM_AFFECTION));
        StartCoroutine(LoadBinaryFile<ArenaBonus, int>("ArenaBonuss", m_ArenaBonuses, eDB.ARENABONUS));
        StartCoroutine(LoadBinaryFile<Pvpseason, int>("Pvpseasons", m_PVPseasons, eDB.PVPSEASON));

        StartCoroutine(LoadBinaryFile<Selena, int>("Selenas", m_Selenas, eDB.SELENA));
        StartCoroutine(LoadBinaryFile<EventBox, int>("EventBoxs", m_EventBoxs, eDB.EVENTBOX));

        StartCoroutine(LoadBinaryFile<Justenc, int>("Justencs", m_JustEncs, eDB.JUSTENCS));
        StartCoroutine(LoadBinaryFile<Vipstore, int>("Vipstores", m_VipStores, eDB.VIP_STORE));

        StartCoroutine(LoadBinaryFile<Select, int>("Selects", m_SelectItemList, eDB.SELECT));
        StartCoroutine(LoadBinaryFile<CharacterCh, int>("CharacterChs", m_CharacterChs, eDB.CHARACTER_CH));
        StartCoroutine(LoadBinaryFile<EffectDB, eCnEffect>("EffectDBs", m_EffectDBs, eDB.EFFECT_DB));

        StartCoroutine(LoadBinaryFile<TextStory, int>("TextStorys", m_TextStorys, eDB.TEXTSTORY));

        StartCoroutine(LoadBinaryFile<ClubRank, int>("ClubRanks", m_dicClubRanks, eDB.CLUB_RANK));
        StartCoroutine(LoadBinaryFile<ClubSkill, int>("ClubSkills", m_dicClubSkills, eDB.CLUB_SKILL));
        StartCoroutine(LoadBinaryFile<ClubUser, int>("ClubUsers", m_dicClubUsers, eDB.CLUB_USER));
        StartCoroutine(LoadBinaryFile<ClubWarSuit, int>("ClubWarSuits", m_dicClubWarSuits, eDB.CLUBWAR_SUIT));
        StartCoroutine(LoadBinaryFile<ClubWarItem, int>("ClubWarItems", m_dicClubWarItems, eDB.CLUBWAR_ITEM));
        StartCoroutine(LoadBinaryFile<ClubWarScout, int>("ClubWarScouts", m_dicClubWarScouts, eDB.CLUBWAR_SCOUT));

        StartCoroutine(LoadBinaryFile<Property, int>("Propertys", m_Propertys, eDB.PROPERTY));

        // Called once directly here. With every flag still false, it only logs the first
        // unfinished table and returns; the coroutines call it again as each table completes.
        CheckCompleteAllLoad();
    }

    /// <summary>
    /// Fetches the raw bundle bytes and stops without error if there are none; the caller then
    /// finds no bundle and queues a download.
    /// </summary>
    private IEnumerator LoadXmlAsset(string xmlFileName) {
        byte[] XmlAssetBytes = AssetBundleManager.Instance.GetAssetBundleBytes(xmlFileName);
        if(XmlAssetBytes == null) {
            yield break;
        }

        // The hash is taken over the bytes as stored, before decryption, and is compared with the
        // expected hash only when one is known. On a mismatch, the bundle is destroyed and a
        // download component is created whose callback runs this coroutine again, and the current
        // run stops.
        String strHashValue = Util.GetMD5Value(XmlAssetBytes);
        String strResourceHash = ResourceDownLoadManager.Instance.GetFileHashValue(xmlFileName);

        if (!String.IsNullOrEmpty(strResourceHash) && strResourceHash != strHashValue) {

            AssetBundleManager.Instance.DestroyAssetBundle(xmlFileName);

            GameObject DownLoadObject = new GameObject(String.Format("DownLoadObject{0}", xmlFileName));
            ResourceDownLoadManager.Instance.AddResourceDownLoadComponent(DownLoadObject, xmlFileName, () =>
            {
                StartCoroutine(LoadXmlAsset(xmlFileName));
            }, false);

            yield break;
        }

        // Encrypted bundles are decrypted in place before Unity builds the bundle from memory.
        if (Util.IsEncAsset(XmlAssetBytes))
        {
            Debug.Log("Enc Text " + xmlFileName);
            Cipher.DecrpytAssetSelf(ref XmlAssetBytes);
        }

        // Bundle creation is asynchronous, so the loop yields one frame at a time until it
        // finishes.
        AssetBundleCreateRequest CreateAsset = AssetBundle.CreateFromMemory(XmlAssetBytes);
        while (!CreateAsset.isDone)
        {
            yield return null;
        }

        TextAsset xmlAsset = null;
        if (CreateAsset.assetBundle != null)
        {
            xmlAsset = CreateAsset.assetBundle.mainAsset as TextAsset;
        }

        // The bundle is registered with AssetBundleManager under the name's string hash and the
        // name; LoadTreeXmlCoroutine looks it up by name right after this coroutine ends.
        int nKey = xmlFileName.GetHashCode();
        AssetBundleManager.Instance.AddBundle(nKey, xmlFileName, CreateAsset.assetBundle, null);
    }


    /// <summary>
    /// Blanks every language field except the current KnownLanguage's, on rows not marked
    /// IsLoadAllLang, so each text keeps one language in memory. Only field values change, so
    /// editing rows while enumerating the keys is allowed. It must run after all text tables are
    /// merged into m_Texts, and a later language switch needs LoadTextBinary to restore the text.
    /// </summary>
    private void FilterTextLanguage()
    {
        foreach (int key in m_Texts.Keys)
        {
            if (m_Texts[key].IsLoadAllLang == true)
            {
                continue;
            }
            if (OptionManager.Instance.KnownLanguage != eLanguage.de)
                m_Texts[key].Text_Content_de = String.Empty;
            if (OptionManager.Instance.KnownLanguage != eLanguage.en)
                m_Texts[key].Text_Content_en = String.Empty;
            if (OptionManager.Instance.KnownLanguage != eLanguage.fr)
                m_Texts[key].Text_Content_fr = String.Empty;
            if (OptionManager.Instance.KnownLanguage != eLanguage.ja)
                m_Texts[key].Text_Content_ja = String.Empty;
            if (OptionManager.Instance.KnownLanguage != eLanguage.ko)
                m_Texts[key].Text_Content = String.Empty;
            if (OptionManager.Instance.KnownLanguage != eLanguage.zh_CN)
                m_Texts[key].Text_Content_zh_CN = String.Empty;
            if (OptionManager.Instance.KnownLanguage != eLanguage.zh_TW)
                m_Texts[key].Text_Content_zh_TW = String.Empty;
            if (OptionManager.Instance.KnownLanguage != eLanguage.es)
                m_Texts[key].Text_Content_es = String.Empty;
            if (OptionManager.Instance.KnownLanguage != eLanguage.pt)
                m_Texts[key].Text_Content_pt = String.Empty;
            if (OptionManager.Instance.KnownLanguage != eLanguage.ru)
                m_Texts[key].Text_Content_ru = String.Empty;
        }
    }

    /// <summary>
    /// Synchronous load from Resources. The mode and callback are stored before the IsLoaded check,
    /// so a repeat call only replaces them and returns without running the callback.
    /// </summary>
    public void AllLoadResourceXml(eBinaryLoad eResourceLoad = eBinaryLoad.NOTHING, System.Action EndLoadAction = null) {
        m_EndLoadAction = EndLoadAction;

        m_eResourceLoad = eResourceLoad;

        if (IsLoaded == true) return;

        Debug.Log("AllLoadResourceXml");

        IsLoaded = true;

        // Every table is read from this folder; the literal repeated in the calls below is the
        // same path.
        String path = "DB/jp";

        LoadResourceXml<Prohibit, String>("Prohibits", m_ProhibitList, path);
        LoadResourceXml<Position, eChExpertPosition>("Positions", m_Positions, "DB/jp");
        LoadResourceXml<Character, int>("Characters", m_Characters, "DB/jp");
        LoadResourceXml<Character2, int>("Character2s", m_Character2s, "DB/jp");
        // Second-file characters are merged right after loading and the staging table is cleared,
        // so GetCharacter covers both files.
        foreach(Character2 item in m_Character2s.Values) {
            m_Characters.Add(item.Key, item);
        }
        m_Character2s.Clear();
        LoadResourceXml<CharacterSkin, int>("CharacterSkins", m_CharacterSkins, "DB/jp");
        LoadResourceXml<SkinPackage, int>("SkinPackages", m_SkinPackages, "DB/jp");
        // Built now because the skin table it reads has just loaded.
        BuildCharacterSkinListByBaseID();
        LoadResourceXml<Skill, int>("Skills", m_Skills, "DB/jp");
        LoadResourceXml<Text, int>("Texts", m_Texts, path);
        LoadResourceXml<TextCharacter, int>("TextCharacters", m_TextCharacters, path);
        // Speaker rows are merged into m_Texts immediately, so their keys must not already be
        // present.
        foreach (TextCharacter item in m_TextCharacters.Values) {
            m_Texts.Add(item.Key, item);
        }
        m_TextCharacters.Clear();
        LoadResourceXml<Chapter, int>("Chapters", m_GameChapters, "DB/jp");
        LoadResourceXml<SChapter, int>("SChapters", schapters, "DB/jp");
        // Chapter variants are copied into the per-mode tables that GetChapterDic returns. Unlike
        // the binary path, this path leaves the staging tables filled.
        foreach(SChapter item in schapters.Values) {
            m_SpecialGameChapters.Add(item.Key, item);
        }
        LoadResourceXml<HChapter, int>("HChapters", hchapters, "DB/jp");
        foreach(HChapter item in hchapters.Values) {
            m_ChallengeGameChapters.Add(item.Key, item);
        }
        LoadResourceXml<H2Chapter, int>("H2Chapters", h2chapters, "DB/jp");
        foreach(H2Chapter item in h2chapters.Values) {
            m_HellGameChapters.Add(item.Key, item);
        }
        LoadResourceXml<Match, int>("Matchs", m_GameMatch, "DB/jp");
        // Every match variant is added to m_GameMatch, so ids must be unique across all match
        // files or Add throws.
        LoadResourceXml<SMatch, int>("SMatchs", smatchs, "DB/jp");
        foreach (SMatch item in smatchs.Values) {
            m_GameMatch.Add(item.Key, item);
        }
        LoadResourceXml<HMatch, int>("HMatchs", hmatchs, "DB/jp");
        foreach (HMatch item in hmatchs.Values) {
            m_GameMatch.Add(item.Key, item);
        }
        LoadResourceXml<H2Match, int>("H2Matchs", h2matchs, "DB/jp");
        foreach (H2Match item in h2matchs.Values) {
            m_GameMatch.Add(item.Key, item);
        }
        LoadResourceXml<RMatch, int>("RMatchs", rmatchs, "DB/jp");
        foreach (RMatch item in rmatchs.Values) {
            m_GameMatch.Add(item.Key, item);
        }
        LoadResourceXml<CMatchA, int>("CMatchAs", cmatchAs, "DB/jp");
        foreach (CMatchA item in cmatchAs.Values) {
            m_GameMatch.Add(item.Key, item);
        }
        LoadResourceXml<CMatchB, int>("CMatchBs", cmatchBs, "DB/jp");
        foreach (CMatchB item in cmatchBs.Values) {
            m_GameMatch.Add(item.Key, item);
        }
        LoadResourceXml<C2MatchA, int>("C2MatchAs", c2matchAs, "DB/jp");
        foreach (C2MatchA item in c2matchAs.Values) {
            m_GameMatch.Add(item.Key, item);
        }
        LoadResourceXml<C2MatchB, int>("C2MatchBs", c2matchBs, "DB/jp");
        foreach (C2MatchB item in c2matchBs.Values) {
            m_GameMatch.Add(item.Key, item);
        }
        LoadResourceXml<MatchMarket, int>("MatchMarkets", m_MatchMarkets, "DB/jp");
        HandleGenerator.Instance.Refresh();
        TeamFormationManager.Instance.CurTeamIdx = TeamFormations.CurTeamIdxStatic;

        LoadResourceXml<Box, int>("Boxs", m_Boxs, "DB/jp");
        LoadResourceXml<Boxitem, int>("Boxitems", m_BoxItems, "DB/jp");
        LoadResourceXml<Drop, int>("Drops", m_Drops, "DB/jp");
        LoadResourceXml<Dropitem, int>("Dropitems", m_DropItems, "DB/jp");
        LoadResourceXml<Evolution, int>("Evolutions", m_Evolutions, "DB/jp");
        LoadResourceXml<Rank, int>("Ranks", m_Ranks, "DB/jp");
        LoadResourceXml<Mission, int>("Missions", m_Missions, "DB/jp");
        LoadResourceXml<SMission, int>("SMissions", m_SMissions, "DB/jp");
        LoadResourceXml<CMission, int>("CMissions", m_CMissions, "DB/jp");
        LoadResourceXml<Tutorial, int>("Tutorials", m_Tutorials, "DB/jp");
        LoadResourceXml<Tutorial2, int>("Tutorial2s", m_Tutorial2s, "DB/jp");
        LoadResourceXml<TriggerTutorial, int>("TriggerTutorials", m_TriggerTutorials, "DB/jp");
        LoadResourceXml<TriggerTutorial2, int>("TriggerTutorial2s", m_TriggerTutorial2s, "DB/jp");
        LoadResourceXml<Transfer, int>("Transfers", m_Transfers, "DB/jp");
        LoadResourceXml<Heroin, int>("Heroins", m_HeroinManList, "DB/jp");
        LoadResourceXml<Heroin2, int>("Heroin2s", m_HeroinWomanList, "DB/jp");
        LoadResourceXml<DailyeventA, int>("DailyeventAs", m_DailyEventAList, "DB/jp");
        LoadResourceXml<DailyeventB, int>("DailyeventBs", m_DailyEventBList, "DB/jp");
        LoadResourceXml<ReturnUser, int>("ReturnUsers", m_QuietDailyEventList, "DB/jp");
        LoadResourceXml<NewUser, int>("NewUsers", m_NewUserList, "DB/jp");
        LoadResourceXml<WelcomeGiftDB, int>("WelcomeGiftDBs", welcomegiftList, "DB/jp");
        LoadResourceXml<Vevent, int>("Vevents", m_VeventList, "DB/jp");
        LoadResourceXml<Collection, int>("Collections", m_Collections, "DB/jp");
        LoadResourceXml<Item, int>("Items", m_Items, "DB/jp");
        LoadResourceXml<ItemCollection, int>("ItemCollections", m_ItemCollections, "DB/jp");
        LoadResourceXml<ItemAddOpt, int>("ItemAddOpts", m_ItemAddOpts, "DB/jp");
        LoadResourceXml<Enchant, int>("Enchants", m_Enchants, "DB/jp");
        // Runs after both Collections and Items have loaded, since it reads both.
        BuildCollectionListByElement();
        LoadResourceXml<CReward, int>("CRewards", m_CRewardList, "DB/jp");
        LoadResourceXml<C2MatchItem, int>("C2MatchItems", m_C2RewardList, "DB/jp");
        LoadResourceXml<GameGuide, int>("GameGuides", m_GameGuideList, "DB/jp");
        LoadResourceXml<FoolDayHeroine, int>("FoolDayHeroines", m_FoolDayHeroineList, "DB/jp");
        LoadResourceXml<UserSkinEvent, int>("UserSkinEvents", m_UserSkinEventList, "DB/jp");
        LoadResourceXml<LtCharacter, int>("LtCharacters", m_LtCharacterList, "DB/jp");
        LoadResourceXml<Gold, int>("Golds", m_PurchaseGoldList, "DB/jp");
        LoadResourceXml<crystal, int>("crystals", m_Crystals, "DB/jp");
        LoadResourceXml<package, int>("packages", m_Packages, "DB/jp");
        // Counts only after the package table has loaded.
        CalcDailyPackageCount();
        LoadResourceXml<Beginner, int>("Beginners", m_Beginners, "DB/jp");
        LoadResourceXml<DrawList, int>("DrawLists", m_DrawLists, "DB/jp");
        LoadResourceXml<DrawBox, int>("DrawBoxs", m_DrawBoxs, "DB/jp");
        LoadResourceXml<DrawDrop, int>("DrawDrops", m_DrawDrops, "DB/jp");
        LoadResourceXml<PvpRewardLink, int>("PvpRewardLinks", m_PVPRewards, "DB/jp");
        LoadResourceXml<StEvent, int>("StEvents", m_StEvents, "DB/jp");
        LoadResourceXml<BuffItem, int>("BuffItems", m_BuffItems, "DB/jp");
        LoadResourceXml<TaEvent, int>("TaEvents", m_TaEvents, "DB/jp");
        LoadResourceXml<ArenaBonus, int>("ArenaBonuss", m_ArenaBonuses, "DB/jp");
        LoadResourceXml<Pvpseason, int>("Pvpseasons", m_PVPseasons, "DB/jp");
        LoadResourceXml<Selena, int>("Selenas", m_Selenas, "DB/jp");
        LoadResourceXml<EventBox, int>("EventBoxs", m_EventBoxs, "DB/jp");
        LoadResourceXml<Justenc, int>("Justencs", m_JustEncs, "DB/jp");
        LoadResourceXml<Vipstore, int>("Vipstores", m_VipStores, "DB/jp");
        LoadResourceXml<Select, int>("Selects", m_SelectItemList, "DB/jp");
        LoadResourceXml<CharacterCh, int>("CharacterChs", m_CharacterChs, "DB/jp");
        LoadResourceXml<EffectDB, eCnEffect>("EffectDBs", m_EffectDBs, "DB/jp");
        LoadResourceXml<TextStory, int>("TextStorys", m_TextStorys, path);
        // Story rows join m_Texts in the same way as the speaker rows above.
        foreach (TextStory item in m_TextStorys.Values) {
            m_Texts.Add(item.Key, item);
        }
        m_TextStorys.Clear();
        LoadResourceXml<ClubRank, int>("ClubRanks", m_dicClubRanks, "DB/jp");
        LoadResourceXml<ClubSkill, int>("ClubSkills", m_dicClubSkills, "DB/jp");
        LoadResourceXml<ClubUser, int>("ClubUsers", m_dicClubUsers, "DB/jp");
        LoadResourceXml<ClubWarSuit, int>("ClubWarSuits", m_dicClubWarSuits, "DB/jp");
        LoadResourceXml<ClubWarItem, int>("ClubWarItems", m_dicClubWarItems, "DB/jp");
        LoadResourceXml<ClubWarScout, int>("ClubWarScouts", m_dicClubWarScouts, "DB/jp");
        LoadResourceXml<Property, int>("Propertys", m_Propertys, "DB/jp");
        // Runs after the last text table is merged, so every loaded text row is filtered.
        FilterTextLanguage();

        BuildSelectItems();

        // All flags are set at once because this path has no per-table coroutines. GetRateLoadXml
        // then reports 1, and CheckCompleteAllLoad finds every table complete.
        for (int i = 0; i < (int)eDB.MAX; ++i) {
            m_arLoadComplete[i] = true;
        }

        if (m_EndLoadAction != null) {
            m_EndLoadAction();
            m_EndLoadAction = null;
        }

        // Each loop overwrites its slot on every iteration, so the slot keeps the chapter_id of
        // the last chapter enumerated; an empty table leaves 0. As in CheckCompleteAllLoad, the
        // SPECIAL slot reads the HChapter table and the next slot reads the H2Chapter table.
        arLastChapterId[(int)eCONTENT.NORMAL] = 0;
        foreach (Chapter chapter in m_GameChapters.Values) {
            arLastChapterId[(int)eCONTENT.NORMAL] = chapter.chapter_id;
        }

        arLastChapterId[(int)eCONTENT.SPECIAL] = 0;
        foreach (HChapter chapter in hchapters.Values) {
            arLastChapterId[(int)eCONTENT.SPECIAL] = chapter.chapter_id;
        }

        arLastChapterId[(int)eCONTENT.SPECIAL + 1] = 0;
        foreach (H2Chapter chapter in h2chapters.Values) {
            arLastChapterId[(int)eCONTENT.SPECIAL + 1] = chapter.chapter_id;
        }
    }

    /// <summary>
    /// Dictionary tables load by the plain file name, while the list overload below adds the
    /// language prefix. m_eResourceLoad picks the source. CREATE_AND_LOAD converts the XML into an
    /// encrypted .scab file in a Bin folder under Application.dataPath and reads that file back.
    /// LOAD reads an existing .scab only, and any other value parses the XML.
    /// </summary>
    public void LoadResourceXml<T, K>(String xmlFileName, Dictionary<K, T> outDic, String path = "DB/jp") where T : IData<K> {
        TextAsset xmlAsset = Resources.Load(path + "/" + xmlFileName) as TextAsset;

        if (m_eResourceLoad == eBinaryLoad.CREATE_AND_LOAD)
        {
            string DirPathStr = UnityEngine.Application.dataPath + "/" + path + "/Bin";
            // File.Exists is false for a directory, so CreateDirectory is reached every time; it
            // does nothing when the directory already exists.
            if (!System.IO.File.Exists(DirPathStr))
            {
                System.IO.Directory.CreateDirectory(DirPathStr);
            }

            String filePath = String.Format("{0}/{1}.scab", DirPathStr, xmlFileName);

            WriteBinary<T, K>(xmlAsset, filePath);

            LoadResourceBinaryFile<T, K>(xmlFileName, outDic, "DB/jp/Bin"); //--이 타이밍에 Xml -> Binary 변경됨.
        }
        else if (m_eResourceLoad == eBinaryLoad.LOAD)
        {
            // The binary is read from DB/jp/Bin whatever path was passed.
            LoadResourceBinaryFile<T, K>(xmlFileName, outDic, "DB/jp/Bin");
        }
        else
        {
            LoadResourceXml<T, K>(xmlAsset, outDic);
        }
    }
    /// <summary>
    /// A missing asset leaves the dictionary unchanged. Rows are added by their Key, and a
    /// duplicate key, whether within the file or already present, makes Dictionary.Add throw.
    /// </summary>
    public void LoadResourceXml<T, K>(TextAsset xmlAsset, Dictionary<K, T> outDic) where T : IData<K> {
        if (!xmlAsset) {
            return;
        }
        XmlDBHandler<T, K> db = CustomParseXml<T, K>(xmlAsset);
        foreach (T data in db.DataList) {
            outDic.Add(data.Key, data);
        }
    }
    public void LoadResourceXml<T, K>(String xmlFileName, List<T> outList, String path = "DB/jp") where T : IData<K> {

        // For list tables, the prefix applies to both the resource name and the .scab file name.
        xmlFileName = c_JapanPrefix + xmlFileName;

        TextAsset xmlAsset = Resources.Load(path + "/" + xmlFileName) as TextAsset;

        if (m_eResourceLoad == eBinaryLoad.CREATE_AND_LOAD)
        {
            string DirPathStr = UnityEngine.Application.dataPath + "/" + path + "/Bin";
            if (!System.IO.File.Exists(DirPathStr))
            {
                System.IO.Directory.CreateDirectory(DirPathStr);
            }

            String filePath = String.Format("{0}/{1}.scab", DirPathStr, xmlFileName);

            WriteBinary<T, K>(xmlAsset, filePath);

            LoadResourceBinaryFile<T, K>(xmlFileName, outList, "DB/jp/Bin");
        }
        else if (m_eResourceLoad == eBinaryLoad.LOAD)
        {
            LoadResourceBinaryFile<T, K>(xmlFileName, outList, "DB/jp/Bin");
        }
        else
        {
            LoadResourceXml<T, K>(xmlAsset, outList);
        }
    }
    /// <summary>
    /// Appends all parsed rows in file order; a missing asset appends nothing.
    /// </summary>
    public void LoadResourceXml<T, K>(TextAsset xmlAsset, List<T> outList) where T : IData<K> {
        if (!xmlAsset) {
            return;
        }
        XmlDBHandler<T, K> db = CustomParseXml<T, K>(xmlAsset);
        outList.AddRange(db.DataList);
    }

    /// <summary>
    /// Feeds the asset's bytes as UTF-8 to SmallXmlParser, which fills XmlDBHandler.DataList. On
    /// any parse error it logs the asset name with the message and rethrows, so a bad file stops
    /// the whole synchronous load.
    /// </summary>
    private XmlDBHandler<T, K> CustomParseXml<T, K>(TextAsset xmlAsset) where T : IData<K> {
        try {
            using (StreamReader xmlReader = new StreamReader(new MemoryStream(xmlAsset.bytes, false), Encoding.UTF8, false, 4096)) {
                XmlDBHandler<T, K> db = new XmlDBHandler<T, K>();
                SmallXmlParser parser = new SmallXmlParser();
                parser.Parse(xmlReader, db);
                parser = null;
                xmlReader.Dispose();
                return db;
            }
        }
        catch (Exception e) {
            Debug.LogError(xmlAsset.name + " " + e.Message);
            throw e;
        }
    }


    /// <summary>
    /// Called by every finished table coroutine, so only the call that finds all flags set does any
    /// of the work below. The scan stops at the first unset flag and logs its eDB name.
    /// </summary>
    public void CheckCompleteAllLoad() {
        
        bool result = true;

        for (int i = 0; i < m_arLoadComplete.Length; ++i) {
            if (m_arLoadComplete[i] == false) {
                result = false;

                Debug.Log((DBManager.eDB)i);

                break;
            }
        }

        // This runs only when every flag is set after LoadAllBinary. The pending flag is cleared
        // here, so the merge and the nulling of the staging tables happen once.
        if (result == true && m_bBinaryMergePending) {
            m_bBinaryMergePending = false;
            // Merges in the same way as AllLoadResourceXml: second-file characters into
            // m_Characters, chapter variants into the per-mode tables, match variants into
            // m_GameMatch, and speaker and story text into m_Texts. A duplicate key across these
            // files makes Add throw.
            foreach (Character2 item in m_Character2s.Values) {
                m_Characters.Add(item.Key, item);
            }
            // The last-chapter slots are filled from the staging tables before those tables are
            // cleared, using the same loops as AllLoadResourceXml.
            arLastChapterId[(int)eCONTENT.NORMAL] = 0;
            foreach (Chapter chapter in m_GameChapters.Values) {
                arLastChapterId[(int)eCONTENT.NORMAL] = chapter.chapter_id;
            }
            arLastChapterId[(int)eCONTENT.SPECIAL] = 0;
            foreach (HChapter chapter in hchapters.Values) {
                arLastChapterId[(int)eCONTENT.SPECIAL] = chapter.chapter_id;
            }

            arLastChapterId[(int)eCONTENT.SPECIAL + 1] = 0;
            foreach (H2Chapter chapter in h2chapters.Values) {
                arLastChapterId[(int)eCONTENT.SPECIAL + 1] = chapter.chapter_id;
            }

            foreach (Chapter item in schapters.Values) {
                m_SpecialGameChapters.Add(item.Key, item);
            }
            foreach (Chapter item in hchapters.Values) {
                m_ChallengeGameChapters.Add(item.Key, item);
            }
            foreach(Chapter item in h2chapters.Values) {
                m_HellGameChapters.Add(item.Key, item);
            }
            foreach (Match item in smatchs.Values) {
                m_GameMatch.Add(item.Key, item);
            }
            foreach (Match item in hmatchs.Values) {
                m_GameMatch.Add(item.Key, item);
            }
            foreach (Match item in h2matchs.Values) {
                m_GameMatch.Add(item.Key, item);
            }
            foreach (Match item in rmatchs.Values) {
                m_GameMatch.Add(item.Key, item);
            }
            foreach (Match item in cmatchAs.Values) {
                m_GameMatch.Add(item.Key, item);
            }
            foreach (Match item in cmatchBs.Values) {
                m_GameMatch.Add(item.Key, item);
            }
            foreach (Match item in c2matchAs.Values) {
                m_GameMatch.Add(item.Key, item);
            }
            foreach (Match item in c2matchBs.Values) {
                m_GameMatch.Add(item.Key, item);
            }
            foreach (TextCharacter item in m_TextCharacters.Values) {
                m_Texts.Add(item.Key, item);
            }
            foreach (TextStory item in m_TextStorys.Values) {
                m_Texts.Add(item.Key, item);
            }
            // Derived indexes are rebuilt only now, when every table they read is loaded,
            // including Items for the collection pass.
            BuildCharacterSkinListByBaseID();
            BuildCollectionListByElement();
            CalcDailyPackageCount();
            BuildSelectItems();
            m_Character2s.Clear();
            schapters.Clear();
            hchapters.Clear();
            h2chapters.Clear();
            smatchs.Clear();
            hmatchs.Clear();
            h2matchs.Clear();
            rmatchs.Clear();
            cmatchAs.Clear();
            cmatchBs.Clear();
            c2matchAs.Clear();
            c2matchBs.Clear();
            m_TextCharacters.Clear();
            m_TextStorys.Clear();
            // Filtering comes after both text merges, so every row is trimmed to one language.
            FilterTextLanguage();
            // The cleared staging tables are set to null so they can be collected. From this point
            // these fields must not be read.
            schapters = null;
            hchapters = null;
            h2chapters = null;
            smatchs = null;
            hmatchs = null;
            h2matchs = null;
            rmatchs = null;
            cmatchAs = null;
            cmatchBs = null;
            c2matchAs = null;
            c2matchBs = null;

            // The full-load callback runs last, after merging and indexing.
            if (m_EndLoadAction != null) {
                m_EndLoadAction();
                m_EndLoadAction = null;
            }
        }

        // Handles completion of a text reload. It also runs during a full load if a text-reload
        // callback is waiting; by then the staging tables are already empty. It merges the
        // reloaded speaker and story rows into m_Texts, filters languages, turns off the spinner
        // and runs the callback once.
        if (result == true && m_EndTextLoadAction != null) {
            foreach (Character2 item in m_Character2s.Values) {
                m_Characters.Add(item.Key, item);
            }
            foreach (TextCharacter item in m_TextCharacters.Values) {
                m_Texts.Add(item.Key, item);
            }
            foreach (TextStory item in m_TextStorys.Values) {
                m_Texts.Add(item.Key, item);
            }

            m_Character2s.Clear();
            m_TextCharacters.Clear();
            m_TextStorys.Clear();
            FilterTextLanguage();

            SubSceneManager.Instance.IsLoadingSpinObjOn = false;

            m_EndTextLoadAction();
            m_EndTextLoadAction = null;
        }
    }

    /// <summary>
    /// Time of the last handled memory warning, initialized when the component is created.
    /// </summary>
    DateTime lstTime = DateTime.Now;

    /// <summary>
    /// Unloads unused assets at most once every three seconds; a warning that arrives less than 3
    /// seconds after the last handled one only logs. Warnings in the first 3 seconds after creation
    /// are also skipped, since lstTime starts at creation time.
    /// </summary>
    public void ReceivedMemoryWarning(string msg) {
        var diffTime = DateTime.Now - lstTime;
        if (diffTime.TotalSeconds < 3) {
            Debug.Log("ReceivedMemoryWarning Skip");
            return;
        }
        lstTime = DateTime.Now;
        Debug.Log("ReceivedMemoryWarning ");
        Resources.UnloadUnusedAssets();
    }

    /// <summary>
    /// Fraction of tables flagged complete: with half the flags set, it returns 0.5.
    /// </summary>
    public float GetRateLoadXml() {
        int nCnt = 0;

        for (int i = 0; i < m_arLoadComplete.Length; ++i) {
            if (m_arLoadComplete[i] == true) {
                nCnt++;
            }
        }

        return (float)nCnt / (float)m_arLoadComplete.Length;
    }


    /// <summary>
    /// Clears the story list first because the tree loaders only append.
    /// </summary>
    public void LoadScenarioXml(eDEFAULTCARD eDefaultCard) {
        m_StoryEventList.Clear();
        LoadScenarioXml<Scenario, int, ScenarioMatch>(eDefaultCard, m_StoryEventList);
    }

    public void LoadScenarioXml<T, Tk, Ts>(eDEFAULTCARD eCard, List<Ts> outList) {
        // Every name goes on the list before any load starts, because a cached bundle lets the
        // coroutine finish inside StartCoroutine. The names carry the prefix to match what the
        // coroutine removes.
        CompleteCheckXmlList.Clear();
        // The shared list acts as the completion counter: each tree coroutine removes its own
        // name, and the one that empties the list advances the tutorial. MAN adds the K file,
        // WOMAN adds the N file, and any other card loads only the shared C file.
        CompleteCheckXmlList.Add(c_JapanPrefix + "MainStoryC");
        if (eCard == eDEFAULTCARD.MAN) {
            CompleteCheckXmlList.Add(c_JapanPrefix + "MainStoryK");
            LoadTreeXml<T, Tk, Ts>("MainStoryK", outList);
        }
        else if (eCard == eDEFAULTCARD.WOMAN) {
            CompleteCheckXmlList.Add(c_JapanPrefix + "MainStoryN");
            LoadTreeXml<T, Tk, Ts>("MainStoryN", outList);
        }
        LoadTreeXml<T, Tk, Ts>("MainStoryC", outList);
    }

    public List<String> CompleteCheckXmlList = new List<String>();

    /// <summary>
    /// Both overloads add the language prefix and then start the loading coroutine; the prefixed
    /// name is what the coroutine removes from CompleteCheckXmlList.
    /// </summary>
    private void LoadTreeXml<T, Tk, Ts>(String xmlFileName, List<Ts> outList) {
        xmlFileName = c_JapanPrefix + xmlFileName;
        StartCoroutine(LoadTreeXmlCoroutine<T, Tk, Ts>(xmlFileName, outList));
    }

    private void LoadTreeXml<T, Tk, Ts>(String xmlFileName, Dictionary<Tk, Ts> outDic) {

        xmlFileName = c_JapanPrefix + xmlFileName;

        StartCoroutine(LoadTreeXmlCoroutine<T, Tk, Ts>(xmlFileName, outDic));
    }

    /// <summary>
    /// Uses a bundle already held by AssetBundleManager; otherwise it waits for LoadXmlAsset to
    /// build one. If there is still no bundle, it destroys any partial bundle and hands the file to
    /// a download component whose callback restarts this coroutine. The name stays on
    /// CompleteCheckXmlList until a run succeeds.
    /// </summary>
    private IEnumerator LoadTreeXmlCoroutine<T, Tk, Ts>(String xmlFileName, List<Ts> outList) {
        AssetBundleBase AssetBase = AssetBundleManager.Instance.GetAssetBundle(xmlFileName);

        if(AssetBase == null) {

            yield return StartCoroutine(LoadXmlAsset(xmlFileName));

            AssetBase = AssetBundleManager.Instance.GetAssetBundle(xmlFileName);
        }

        if(AssetBase == null) {

            AssetBundleManager.Instance.DestroyAssetBundle(xmlFileName);

            GameObject DownLoadObject = new GameObject(String.Format("DownLoadObject{0}", xmlFileName));
            ResourceDownLoadManager.Instance.AddResourceDownLoadComponent(DownLoadObject, xmlFileName, () =>
            {
                StartCoroutine(LoadTreeXmlCoroutine<T, Tk, Ts>(xmlFileName, outList));
            }, false);

            yield break;
        }

        // The bundle is destroyed once parsed, so a later load reads the file again.
        TextAsset xmlAsset = AssetBase.ThisAssetBundle.mainAsset as TextAsset;

        LoadResourceTreeXml<T, Tk, Ts>(xmlAsset, outList);

        AssetBundleManager.Instance.DestroyAssetBundle(xmlFileName);

        // When the last pending tree file is done and a tutorial is in progress, the tutorial
        // moves to its next step.
        CompleteCheckXmlList.Remove(xmlFileName);
        if (CompleteCheckXmlList.Count == 0 && TutorialManager.Instance.IsProgressTutorial()) {
            TutorialManager.Instance.ClearCurrentObject();
            TutorialManager.Instance.SetNextStep();
        }
    }

    /// <summary>
    /// Dictionary counterpart of the coroutine above, with the same bundle, retry and completion
    /// handling.
    /// </summary>
    private IEnumerator LoadTreeXmlCoroutine<T, Tk, Ts>(String xmlFileName, Dictionary<Tk, Ts> outDic) {
        AssetBundleBase AssetBase = AssetBundleManager.Instance.GetAssetBundle(xmlFileName);

        if (AssetBase == null) {

            yield return StartCoroutine(LoadXmlAsset(xmlFileName));

            AssetBase = AssetBundleManager.Instance.GetAssetBundle(xmlFileName);
        }

        if(AssetBase == null) {

            AssetBundleManager.Instance.DestroyAssetBundle(xmlFileName);

            GameObject DownLoadObject = new GameObject(String.Format("DownLoadObject{0}", xmlFileName));
            ResourceDownLoadManager.Instance.AddResourceDownLoadComponent(DownLoadObject, xmlFileName, () =>
            {
                StartCoroutine(LoadTreeXmlCoroutine<T, Tk, Ts>(xmlFileName, outDic));
            }, false);

            yield break;
        }

        TextAsset xmlAsset = AssetBase.ThisAssetBundle.mainAsset as TextAsset;

        LoadResourceTreeXml<T, Tk, Ts>(xmlAsset, outDic);

        AssetBundleManager.Instance.DestroyAssetBundle(xmlFileName);

        CompleteCheckXmlList.Remove(xmlFileName);
        if (CompleteCheckXmlList.Count == 0 && TutorialManager.Instance.IsProgressTutorial()) {
            TutorialManager.Instance.ClearCurrentObject();
            TutorialManager.Instance.SetNextStep();
        }
    }

    /// <summary>
    /// Parses the tree with ExtXmlDBHandler. If its root object is a T that is a TagHeadList, each
    /// ScenarioMatch in HeadDataList is appended. Add is called through reflection because Ts has
    /// no constraint, so the compiler cannot pass a ScenarioMatch to List&lt;Ts&gt;.Add; Ts must
    /// accept a ScenarioMatch or Invoke throws. Any other root type adds nothing.
    /// </summary>
    public void LoadResourceTreeXml<T, Tk, Ts>(TextAsset xmlAsset, List<Ts> outList) {
        if (!xmlAsset) {
            return;
        }

        using (StreamReader xmlReader = new StreamReader(new MemoryStream(xmlAsset.bytes, false), Encoding.UTF8, false, 4096)) {
            ExtXmlDBHandler eDataHandler = new ExtXmlDBHandler();
            SmallXmlParser parser = new SmallXmlParser();

            parser.Parse(xmlReader, eDataHandler);

            if (eDataHandler.Data is T) {
                T data = (T)(object)eDataHandler.Data;

                if (data is TagHeadList) {
                    Type type = outList.GetType();
                    MethodInfo methodInfo = type.GetMethod("Add");

                    TagHeadList dataList = (object)data as TagHeadList;
                    foreach (ScenarioMatch item in dataList.HeadDataList) {
                        methodInfo.Invoke(outList, new object[] { item });
                    }
                }
            }
        }
    }

    /// <summary>
    /// Works like the list overload but for a TagHeadDictionary root, adding each int key and
    /// ScenarioMatch through reflection. An existing key makes Add throw.
    /// </summary>
    public void LoadResourceTreeXml<T, Tk, Ts>(TextAsset xmlAsset, Dictionary<Tk, Ts> outDic) {
        if (!xmlAsset) {
            return;
        }

        using (StreamReader xmlReader = new StreamReader(new MemoryStream(xmlAsset.bytes, false), Encoding.UTF8, false, 4096)) {
            ExtXmlDBHandler eDataHandler = new ExtXmlDBHandler();
            SmallXmlParser parser = new SmallXmlParser();

            parser.Parse(xmlReader, eDataHandler);

            if (eDataHandler.Data is T) {
                T data = (T)(object)eDataHandler.Data;

                if (data is TagHeadDictionary) {
                    Type type = outDic.GetType();
                    MethodInfo methodInfo = type.GetMethod("Add");

                    TagHeadDictionary dataList = (object)data as TagHeadDictionary;
                    foreach (KeyValuePair<int, ScenarioMatch> item in dataList.HeadDataDictionary) {
                        methodInfo.Invoke(outDic, new object[] { item.Key, item.Value });
                    }
                }
            }
        }
    }

    /// <summary>
    /// Builds the path Application.dataPath/path/FileName.scab; with FileName "Characters" and the
    /// default path, that is &lt;dataPath&gt;/DB/jp/Bin/Characters.scab. The read is synchronous
    /// and has no retry.
    /// </summary>
    public void LoadResourceBinaryFile<T, K>(String FileName, List<T> outList, String path = "DB/jp/Bin") where T : IData<K> {
        String TotalPath = String.Format("{0}/{1}/{2}.scab", UnityEngine.Application.dataPath, path, FileName);

        LoadResourceBinary<T, K>(TotalPath, outList, eDB.MAX);
    }

    public void LoadResourceBinaryFile<T, K>(String FileName, Dictionary<K, T> outDic, String path = "DB/jp/Bin") where T : IData<K> {
        String TotalPath = String.Format("{0}/{1}/{2}.scab", UnityEngine.Application.dataPath, path, FileName);

        LoadResourceBinary<T, K>(TotalPath, outDic, eDB.MAX);
    }

    /// <summary>
    /// Adds the language prefix, waits frame by frame while five loads are running, takes a slot,
    /// and yields a frame before reading. On failure, LoadBinary has already released the slot and
    /// queued a retry, so the coroutine simply ends with its flag unset. On success, it sets its
    /// flag, releases the slot, waits a frame and calls CheckCompleteAllLoad.
    /// </summary>
    private IEnumerator LoadBinaryFile<T, K>(String filename, List<T> outList, eDB eDBType) where T : IData<K> {
        filename = c_JapanPrefix + filename;

        while (multyLoadCnt >= MAX_multyLoadCnt) {
            yield return null;
        }
        ++multyLoadCnt;

        yield return null;

        if (!LoadBinary<T, K>(filename, outList, eDBType)) {
            yield break;
        }

        m_arLoadComplete[(int)eDBType] = true;

        --multyLoadCnt;

        yield return null;

        CheckCompleteAllLoad();
    }

    /// <summary>
    /// Dictionary counterpart, with the same throttling, flag and completion steps.
    /// </summary>
    private IEnumerator LoadBinaryFile<T, K>(String filename, Dictionary<K, T> outDic, eDB eDBType) where T : IData<K> {

        filename = c_JapanPrefix + filename;

        while (multyLoadCnt >= MAX_multyLoadCnt) {
            yield return null;
        }
        ++multyLoadCnt;

        yield return null;

        if (!LoadBinary<T, K>(filename, outDic, eDBType)) {
            yield break;
        }

        m_arLoadComplete[(int)eDBType] = true;

        --multyLoadCnt;

        yield return null;

        CheckCompleteAllLoad();
    }

    /// <summary>
    /// startCount marks where this attempt's rows begin, so a failure removes only those rows. The
    /// bytes are decrypted if encrypted, and their MD5 is compared with the expected hash when one
    /// is known; a mismatch throws into the catch.
    /// </summary>
    private bool LoadBinary<T, K>(String filename, List<T> outList, eDB eDBType) where T : IData<K> {
        int startCount = outList.Count;

        try {
            byte[] bytes = NGUITools.Load(filename);

            if (Util.IsEncAsset(bytes))
            {
                Cipher.DecrpytAssetSelf(ref bytes);
            }

            String strHashValue = Util.GetMD5Value(bytes);
            String strResourceHash = ResourceDownLoadManager.Instance.GetFileHashValue(filename);
            if (!String.IsNullOrEmpty(strResourceHash) && strResourceHash != strHashValue) {
                throw new Exception("Invalid File");
            }

            MemoryStream ms = new MemoryStream(bytes, false);
            Type type = typeof(T);
            MethodInfo methodInfo = type.GetMethod("Read");

            using (BinaryReader binary = new BinaryReader(ms)) {
                // Rows are read until the stream is exhausted (by position: PeekChar decodes the
                // row's bytes as UTF-8 and throws on some of them on .NET). T must have a public
                // static Read(BinaryReader), found by reflection, that consumes exactly one row.
                while (binary.BaseStream.Position < binary.BaseStream.Length) {
                    outList.Add((T)methodInfo.Invoke(null, new object[] { binary }));
                
                }
            }
            ms.Dispose();
            ms = null;
        }
        catch (Exception) {
            // Any exception, whether from loading, the hash check or a row read, leads to the same
            // steps. The added rows are rolled back and the throttle slot is released. The file is
            // queued for download with a callback that restarts the coroutine under the unprefixed
            // name, to which LoadBinaryFile adds the prefix back.
            outList.RemoveRange(startCount, outList.Count - startCount);
            GameObject DownLoadObject = new GameObject(String.Format("DownLoadObject{0}", filename));
            ResourceDownLoadManager.Instance.AddResourceDownLoadComponent(DownLoadObject, filename, () =>
            {
                StartCoroutine(LoadBinaryFile<T, K>(filename.Substring(c_JapanPrefix.Length), outList, eDBType));
            }, false);

            --multyLoadCnt;

            return false;
        }
        return true;
    }

    /// <summary>
    /// Records each key it adds so that a failure can remove exactly those keys. A duplicate key
    /// throws from Add and takes the same rollback and re-download path.
    /// </summary>
    private bool LoadBinary<T, K>(String filename, Dictionary<K, T> outDic, eDB eDBType) where T : IData<K> {
        List<K> addedKeys = new List<K>();

        try {
            byte[] bytes = NGUITools.Load(filename);

            if(Util.IsEncAsset(bytes))
            {
                Cipher.DecrpytAssetSelf(ref bytes);
            }

            String strHashValue = Util.GetMD5Value(bytes);
            String strResourceHash = ResourceDownLoadManager.Instance.GetFileHashValue(filename);
            if (!String.IsNullOrEmpty(strResourceHash) && strResourceHash != strHashValue)
            {
                throw new Exception("Invalid File");
            }

            MemoryStream ms = new MemoryStream(bytes, false);
            Type type = typeof(T);
            MethodInfo methodInfo = type.GetMethod("Read");

            using (BinaryReader binary = new BinaryReader(ms)) {
                while (binary.BaseStream.Position < binary.BaseStream.Length) {
                    T data = (T)methodInfo.Invoke(null, new object[] { binary });
                    outDic.Add(data.Key, data);
                    addedKeys.Add(data.Key);
                }
            }
            ms.Dispose();
            ms = null;
        }
        catch (Exception) {
            foreach (K key in addedKeys) {
                outDic.Remove(key);
            }
            GameObject DownLoadObject = new GameObject(String.Format("DownLoadObject{0}", filename));
            ResourceDownLoadManager.Instance.AddResourceDownLoadComponent(DownLoadObject, filename, () =>
            {
                StartCoroutine(LoadBinaryFile<T, K>(filename.Substring(c_JapanPrefix.Length), outDic, eDBType));
            }, false);

            --multyLoadCnt;

            return false;
        }
        return true;
    }

    /// <summary>
    /// Synchronous reader used by the Resources path. It decrypts if needed and reads rows until
    /// the stream ends, with no hash check and no catch, so an error propagates to
    /// AllLoadResourceXml's caller.
    /// </summary>
    private void LoadResourceBinary<T, K>(String TotalPath, List<T> outList, eDB eDBType) where T : IData<K> {
        byte[] bytes = Util.LoadFromPath(TotalPath);

        if(Util.IsEncAsset(bytes))
        {
            Cipher.DecrpytAssetSelf(ref bytes);
        }

        MemoryStream ms = new MemoryStream(bytes, false);
        Type type = typeof(T);
        MethodInfo methodInfo = type.GetMethod("Read");

        using (BinaryReader binary = new BinaryReader(ms))
        {
            while (binary.BaseStream.Position < binary.BaseStream.Length)
            {
                outList.Add((T)methodInfo.Invoke(null, new object[] { binary }));
            }
        }

        ms.Dispose();
        ms = null;

        Debug.Log(String.Format("Complete Binary : {0}", TotalPath));
    }

    /// <summary>
    /// Dictionary counterpart; a duplicate key throws from Add.
    /// </summary>
    private void LoadResourceBinary<T, K>(String TotalPath, Dictionary<K, T> outDic, eDB eDBType) where T : IData<K> {
        byte[] bytes = Util.LoadFromPath(TotalPath);

        if(Util.IsEncAsset(bytes))
        {
            Cipher.DecrpytAssetSelf(ref bytes);
        }

        MemoryStream ms = new MemoryStream(bytes, false);
        Type type = typeof(T);
        MethodInfo methodInfo = type.GetMethod("Read");

        using (BinaryReader binary = new BinaryReader(ms)) {
            while (binary.BaseStream.Position < binary.BaseStream.Length) {
                T data = (T)methodInfo.Invoke(null, new object[] { binary });
                outDic.Add(data.Key, data);
            }
        }

        ms.Dispose();
        ms = null;

        Debug.Log(String.Format("Complete Binary : {0}", TotalPath));
    }


    /// <summary>
    /// Parses the XML into rows and writes each row with its instance Write(BinaryWriter), found by
    /// reflection, whose layout must match the static Read that the loaders call. The file is then
    /// read back whole, encrypted with Cipher.EncrpytAsset, deleted and rewritten. The .scab on
    /// disk therefore holds encrypted bytes, which the readers decrypt when Util.IsEncAsset reports
    /// them.
    /// </summary>
    private void WriteBinary<T, K>(TextAsset xmlAsset, String path) where T : IData<K>
    {
        XmlDBHandler<T, K> db = new XmlDBHandler<T, K>();
        using (StreamReader xmlReader = new StreamReader(new MemoryStream(xmlAsset.bytes, false), Encoding.UTF8, false, 4096))
        {
            SmallXmlParser parser = new SmallXmlParser();
            parser.Parse(xmlReader, db);
            parser = null;
            xmlReader.Dispose();
        }

        using (BinaryWriter binaryWrite = new BinaryWriter(File.Open(path, FileMode.Create)))
        {
            for (int i = 0; i < db.DataList.Count; i++)
            {
                T data = db.DataList[i];

                Type type = typeof(T);
                MethodInfo methodInfo = type.GetMethod("Write");
                methodInfo.Invoke(data, new object[] { binaryWrite });
            }
        }

        // The writer's using block has closed the file, so it can be reopened here to read back
        // the plain bytes.
        System.IO.FileStream fileStream = new FileStream(path, System.IO.FileMode.Open);
        Byte[] buffer = new Byte[fileStream.Length];

        fileStream.Read(buffer, 0, buffer.Length);

        buffer = Cipher.EncrpytAsset(buffer);

        fileStream.Close();
        fileStream = null;

        File.Delete(path);

        fileStream = new FileStream(path, System.IO.FileMode.Create);
        fileStream.Write(buffer, 0, buffer.Length);
        fileStream.Close();
        fileStream = null;

        Debug.Log(String.Format("Create Complete BinaryFile : {0}", path));
    }
}
