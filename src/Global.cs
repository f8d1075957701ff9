/*
 * Holds game-wide constants and a lazily created singleton component that survives scene loads.
 * The instance property returns a Global already in a loaded scene, or else creates a GameObject
 * named Global carrying one. Awake marks it DontDestroyOnLoad, and OnApplicationQuit drops the
 * static reference.
 */
using UnityEngine;

public class Global : MonoBehaviour
{
    public const int MAX_LINE_CARD = 4;

    public const int MAX_TIME = 5400;
    public const int DEFAULT_TIME = 1800;
    public const int PASS_TIME = 1200;

    public const int MAX_STAMINA = 999;
    public const int RECOVERY_STAMINA = 5;

    public const int DEFAULT_MAIN_STAMINA = 20;
    
    public const int BACKUP_MAX = 10;
    public const int BACKUP_MIN = 5;
    public const int BACKUP_STAMINA = 15;

    public const int SUPPORT_MAX = 40;
    public const int SUPPORT_STAMINA = 20;

    public const int BATTLE_FAIL_STAMINA = 20;

    public const int GOALKEEPER_STAMINA = 40;

    public const int AWAKE_STUN_STAMINA = 30;

    public const int SOLO_STRATEGY_POWER = 2;
    public const int SOLO_STRATEGY_STAMINA = 20;

    public const int TEAM_STRATEGY_TEC = 2;
    public const int TEAM_STRATEGY_STAMINA = 20;

    public const int TEAM_MAX_COUNT = 5;

    public const int SWF_PLAYING_MIN_RARITY = 5;		//스위프 플래이 가능 최소 등급(5성부터)
    public const int NEED_WARNING_MIN_RARITY = 4;		//스위프 불가 등급(4성부터)


    public const int TRADE_MEDIUM_LOW_RARITY = 13901;
    public const int TRADE_MEDIUM_HIGH_RARITY = 23901;
    public const int HIGH_PRICED_CHARACTER = 33901;
    public const int TRADABLE_MAX_RARITY = 6;

    public const int LIMITBREAK_MEDIUM_LOW_RARITY = 10901;
    public const int LIMITBREAK_MEDIUM_HIGH_RARITY = 20901;
    public const int LIMITBREAK_MEDIUM_LEGEND_RARITY = 30901;

    public const int UPGRADE_MEDIUM_LOW_RARITY = 12901;
    public const int UPGRADE_MEDIUM_HIGH_RARITY = 22901;
    public const int MEDIUM_LOW_RARITY_UPGRADABLE_MAX_RARITY = 3;

    //분해
    public const int DISASSEMBLE_MEDIUM = 43951;            //카드분해

    //회수보상
    public const int RECALL_REWARD_5STAR_EVOL0 = 11921;
    public const int RECALL_REWARD_5STAR_EVOL1 = 21921;
    public const int RECALL_REWARD_5STAR_EVOL2 = 31921;
    public const int RECALL_REWARD_6STAR_EVOL0 = 11922;
    public const int RECALL_REWARD_6STAR_EVOL1 = 21922;
    public const int RECALL_REWARD_6STAR_EVOL2 = 31922;

    /// <summary>
    /// Typed ushort and byte, so they can be assigned to those types without a cast.
    /// </summary>
    public const ushort PLUS_MAX_COUNT = 40;
    public const ushort CLOVER_MAX_COUNT = 99;
    public const byte MAX_SPECIALIZE_LV = 5;

    public const byte MAX_LIMITBREAK_COUNT = 5;
    public const int UPGRADABLE_LV = 50;
    public const byte MAX_LV_BREAK_COUNT = 1;

    public const int MAX_FP = 10000;

    #region CharacterSoundInfo
    public const int CHAR_SOUND_COUNT_BATTLE = 3;	
    public const int CHAR_SOUND_COUNT_WIN = 3;	
    public const int CHAR_SOUND_COUNT_LOSE = 2;	
    public const int CHAR_SOUND_COUNT_SKILL = 2;	
    public const int CHAR_SOUND_COUNT_IDLE = 3;	
    public const int CHAR_SOUND_COUNT_READY = 3;	
    public const int CHAR_SOUND_COUNT_ACTION = 3;	
    #endregion

    public const int MAIN_CHAR_NUM_MALE = 10101;
    public const int MAIN_CHAR_NUM_FEMALE = 10201;

    //스카우터 스폰서 트레이너 해금 랭크
    public const int SUB_SPONSOR_UNLOCK_RANK = 40;
    public const int SUB_TRAINER_UNLOCK_RANK = 70;
    public const int SUB_SCOUTER_UNLOCK_RANK = 100;


    public const int HEROINE_CHAR_NUM_M = 40184;
    public const int HEROINE_CHAR_NUM_F = 44283;
    public const int SUMMER_HEROINE_CHAR_ID_M = 40184; // 여름 라이온
    public const int SUMMER_HEROINE_CHAR_ID_M_E = 50184;
    public const int SUMMER_HEROINE_CHAR_ID_F = 44285; // 여름 리디아
    public const int SUMMER_HEROINE_CHAR_ID_F_E = 54285;
    public const int HALLOWEEN_HEROINE_CHAR_ID_M = 40187; // 할로윈 라이온
    public const int HALLOWEEN_HEROINE_CHAR_ID_M_E = 50187;
    public const int HALLOWEEN_HEROINE_CHAR_ID_F = 44286; // 할로윈 리디아
    public const int HALLOWEEN_HEROINE_CHAR_ID_F_E = 54286;

    /// <summary>
    /// Distinct bits that can be combined and tested bitwise: MANAGER | BUFF is 0x05, and 0x05
    /// &amp; CLUB is 0.
    /// </summary>
    public const int REWARD_PLUS_TYPE_MANAGER = 0x01;
    public const int REWARD_PLUS_TYPE_CLUB = 0x02;
    public const int REWARD_PLUS_TYPE_BUFF = 0x04;

    public const int INIT_INVEN_COUNT = 60;
    public const int EXTEND_INVEN_COST = 5;
    public const int EXTEND_ITEM_INVEN_COST = 5;
    public const int EXTEND_INVEN_COUNT = 3;
    public const int EXTEND_ITEM_INVEN_COUNT = 3;


    public const int RECOVER_ST_COST = 10;
    public const int RECOVER_BP_COST = 10;

    public string nextScene;
    /// <summary>
    /// Null until instance is first read, and null again after OnApplicationQuit.
    /// </summary>
    static Global _instance = null;

    public static Global instance
    {
        get
        {
            // The lookup runs only while the cache is empty: first an existing Global, then a new
            // GameObject. init runs once per lookup, not on cached reads.
            if (_instance == null)
            {
                _instance = FindObjectOfType(typeof(Global)) as Global;

                if (_instance == null)
                {
                    GameObject container = new GameObject("Global");
                    _instance = container.AddComponent(typeof(Global)) as Global;
                }

                // Unity's bool conversion is false for a destroyed component, so init is skipped
                // in that case.
                if (_instance)
                {
                    _instance.init();
                }
            }

            return _instance;
        }
    }

    void init()
    {
    }

    void OnApplicationQuit()
    {
        // Makes a later read of instance start a new lookup instead of returning the object being
        // torn down.
        _instance = null;
    }

	// Use this for initialization
	void Awake () 
    {
        // Applies both to a Global placed in a scene and to one created by instance, because
        // AddComponent runs Awake.
        DontDestroyOnLoad(this);
	}
	
	void Start ()
    {
	
	}

    void Update()
    {
    }
	
}
