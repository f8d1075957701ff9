/*
 * Base class for the statistic panels. IsThisGroup says which ePROFILE entries a panel owns, and
 * the base owns none. SetPlayItem caches the transform, finds that entry's row with GetParent, and
 * writes GetTitle's localized title into the row's LabelType and GetValue's formatted value into
 * its LabelValue. The three lookups are separate switches, so an entry needs a case in GetParent
 * to reach any label. SetPlayEnd is a hook run after all values are handed out; it does nothing
 * here.
 */
using UnityEngine;

public class ProfilePlayBase : MonoBehaviour {
    
    /// <summary>
    /// Assigned at the start of SetPlayItem, and GetParent reads it, so row lookups only work after
    /// that assignment.
    /// </summary>
    protected Transform m_transform;
    /// <summary>
    /// Set by ProfilePlay on every panel before values arrive, and read by
    /// ProfilePlayCard.SetPlayEnd.
    /// </summary>
    public int m_CollectionCount;

    virtual public bool IsThisGroup(ePROFILE eType)
    {
        return false;
    }

    virtual protected ProfilePlayBase GetProfilePlay(ePROFILE eType)
    {
        // Returns this panel for entries it owns, otherwise null.
        if(IsThisGroup(eType)) return this;
        else return null;
    }

    virtual public void SetPlayItem(ePROFILE eType, ulong nValue)
    {
        // Must come before GetParent, which looks up rows under m_transform.
        m_transform = transform;

        Transform TParent = GetParent(eType);
        // Entries with no case in GetParent get null here and leave every label unchanged.
        if(TParent != null)
        {
            TParent.Find("LabelType").GetComponent<UILabel>().text = GetTitle(eType);
            TParent.Find("LabelValue").GetComponent<UILabel>().text = GetValue(eType, nValue);
        }
    }

    virtual public void SetPlayEnd()
    {
    }

    /// <summary>
    /// Maps an entry to a child row by name under this panel. GOLD and ARENA_GOLD both use "Gold",
    /// and HONOR and ARENA_GP both use "GP". These do not collide because the entries belong to
    /// different panels, each with its own children.
    /// </summary>
    protected Transform GetParent(ePROFILE eType)
    {
        switch(eType)
        {
            case ePROFILE.GOLD :
                return m_transform.Find("Gold");

            case ePROFILE.HONOR :
                return m_transform.Find("GP");

            case ePROFILE.MATCH :
                return m_transform.Find("PlayCount");

            case ePROFILE.MISSION :
                return m_transform.Find("MissionCount");

            case ePROFILE.S_MISSION :
                return m_transform.Find("SMissionCount");

            case ePROFILE.CARD :
                return m_transform.Find("CardCount");

            case ePROFILE.MANAGER :
                return m_transform.Find("ManagerCount");

            case ePROFILE.SUPER_RARE :
                return m_transform.Find("SuperRareCount");

            case ePROFILE.COLO_CHAMPLEVEL :
                return m_transform.Find("ChampionLevel");

			case ePROFILE.COLO_HIGH_MATCH :
				return m_transform.Find("Match");

			case ePROFILE.COLO_HIGH_SCORE :
				return m_transform.Find("Score");

			case ePROFILE.INTERATION_RANKING :
				return m_transform.Find("Ranking");

			case ePROFILE.INTERATION_BESTSCORE :
				return m_transform.Find("BestScore");

			case ePROFILE.INTERATION_TOURNAMENT:
				return m_transform.Find("Tournament");

            case ePROFILE.ARENA_WIN_COUNT :
                return m_transform.Find("WinCount");

            case ePROFILE.ARENA_MAX_WIN_COUNT :
                return m_transform.Find("MaxVictories");

            case ePROFILE.ARENA_GOLD :
                return m_transform.Find("Gold");

            case ePROFILE.ARENA_GP :
                return m_transform.Find("GP");        
		
			case ePROFILE.INTERATION_BESTLEAGUE:
				return m_transform.Find("BestLeague");

            // Unlisted entries have no row.
            default :
                return null;			
        }
    }

    /// <summary>
    /// Picks the localized row title for an entry. Unlisted entries give an empty string.
    /// </summary>
    protected string GetTitle(ePROFILE eType)
    {
        switch(eType)
        {
            case ePROFILE.GOLD :
                return SingletonBehaviour<DBManager>.Instance.GetText("ui_profile_gold_title");

            case ePROFILE.HONOR :
                return SingletonBehaviour<DBManager>.Instance.GetText("ui_profile_honor_title"); 

            case ePROFILE.MATCH :
                return SingletonBehaviour<DBManager>.Instance.GetText("ui_profile_max_game_title");

			case ePROFILE.COLOEXT_HIGH_MATCH :
				return SingletonBehaviour<DBManager>.Instance.GetText("ui_profile_arena2_game_title");

            case ePROFILE.MISSION :
                return SingletonBehaviour<DBManager>.Instance.GetText("ui_profile_mission_title");

            case ePROFILE.S_MISSION :
                return SingletonBehaviour<DBManager>.Instance.GetText("ui_profile_day_mission_title");

            case ePROFILE.CARD :
                return SingletonBehaviour<DBManager>.Instance.GetText("ui_profile_get_title");

            case ePROFILE.MANAGER :
                return SingletonBehaviour<DBManager>.Instance.GetText("ui_profile_manager_title");

            case ePROFILE.SUPER_RARE :
                return SingletonBehaviour<DBManager>.Instance.GetText("ui_profile_superrare_title");

            case ePROFILE.COLO_CHAMPLEVEL :
                return SingletonBehaviour<DBManager>.Instance.GetText("ui_profile_arena_champion_title");

            case ePROFILE.COLO_HIGH_MATCH :
                return SingletonBehaviour<DBManager>.Instance.GetText("ui_profile_arena_game_title");

            case ePROFILE.COLO_HIGH_SCORE :
                return SingletonBehaviour<DBManager>.Instance.GetText("ui_profile_arena_score_title");

			case ePROFILE.INTERATION_RANKING :
				return SingletonBehaviour<DBManager>.Instance.GetText("ui_profile_ranking_title");

			case ePROFILE.INTERATION_BESTSCORE :
				return SingletonBehaviour<DBManager>.Instance.GetText("ui_profile_best_grade_title");

			case ePROFILE.INTERATION_TOURNAMENT :
				return SingletonBehaviour<DBManager>.Instance.GetText("ui_profile_tournament_title");

            case ePROFILE.ARENA_WIN_COUNT :
                return SingletonBehaviour<DBManager>.Instance.GetText("ui_profile_pvp_arena_win_title");

            case ePROFILE.ARENA_MAX_WIN_COUNT :
                return SingletonBehaviour<DBManager>.Instance.GetText("ui_profile_pvp_arena_successive_title");

            case ePROFILE.ARENA_GOLD :
                return SingletonBehaviour<DBManager>.Instance.GetText("ui_profile_pvp_arena_gold_get");

            case ePROFILE.ARENA_GP :
                return SingletonBehaviour<DBManager>.Instance.GetText("ui_profile_pvp_arena_gp_get");
			
			case ePROFILE.INTERATION_BESTLEAGUE :
				return SingletonBehaviour<DBManager>.Instance.GetText("ui_profile_best_league_title");

            case ePROFILE.COLLECTION_RATE :
                return SingletonBehaviour<DBManager>.Instance.GetText("ui_profile_collection_title");

            default :
                return string.Empty;
        }
    }

    /// <summary>
    /// Formats the value into the entry's localized format string, passing the ulong as is for most
    /// entries.
    /// </summary>
    protected string GetValue(ePROFILE eType, ulong nValue)
    {
        switch(eType)
        {
            case ePROFILE.GOLD :
				return string.Format(SingletonBehaviour<DBManager>.Instance.GetText("ui_profile_gold"), nValue);

            case ePROFILE.HONOR :
				return string.Format(SingletonBehaviour<DBManager>.Instance.GetText("ui_profile_honor"), nValue);

            case ePROFILE.MATCH :
                return string.Format(SingletonBehaviour<DBManager>.Instance.GetText("ui_profile_max_game"), nValue);

			case ePROFILE.COLOEXT_HIGH_MATCH :
				return string.Format(SingletonBehaviour<DBManager>.Instance.GetText("ui_profile_arena2_game"), nValue);

            case ePROFILE.MISSION :
                return string.Format(SingletonBehaviour<DBManager>.Instance.GetText("ui_profile_mission"), nValue);

            case ePROFILE.S_MISSION :
                return string.Format(SingletonBehaviour<DBManager>.Instance.GetText("ui_profile_day_mission"), nValue);

            case ePROFILE.CARD :
                return string.Format(SingletonBehaviour<DBManager>.Instance.GetText("ui_profile_get"), nValue);

            case ePROFILE.MANAGER :
                return string.Format(SingletonBehaviour<DBManager>.Instance.GetText("ui_profile_manager"), nValue);

            case ePROFILE.SUPER_RARE :
                return string.Format(SingletonBehaviour<DBManager>.Instance.GetText("ui_profile_superrare"), nValue);

            case ePROFILE.COLO_CHAMPLEVEL :
                return string.Format(SingletonBehaviour<DBManager>.Instance.GetText("ui_profile_arena_champion"), nValue);

            case ePROFILE.COLO_HIGH_MATCH :
                return string.Format(SingletonBehaviour<DBManager>.Instance.GetText("ui_profile_arena_game"), nValue);

            case ePROFILE.COLO_HIGH_SCORE :
                return string.Format(SingletonBehaviour<DBManager>.Instance.GetText("ui_profile_arena_score"), nValue);

			case ePROFILE.INTERATION_RANKING :
				return string.Format(SingletonBehaviour<DBManager>.Instance.GetText("ui_profile_ranking"), nValue);

			case ePROFILE.INTERATION_BESTSCORE :
				return string.Format(SingletonBehaviour<DBManager>.Instance.GetText("ui_profile_best_grade"), nValue);

			case ePROFILE.INTERATION_TOURNAMENT :
				return string.Format(SingletonBehaviour<DBManager>.Instance.GetText("ui_profile_tournament"), nValue);

            case ePROFILE.ARENA_WIN_COUNT :
                return string.Format(SingletonBehaviour<DBManager>.Instance.GetText("ui_profile_pvp_arena_win"), nValue);

            case ePROFILE.ARENA_MAX_WIN_COUNT :
                return string.Format(SingletonBehaviour<DBManager>.Instance.GetText("ui_profile_pvp_arena_successive"), nValue);

            case ePROFILE.ARENA_GOLD :
				return string.Format(SingletonBehaviour<DBManager>.Instance.GetText("ui_profile_pvp_arena_gold"), nValue);

            case ePROFILE.ARENA_GP :
                return string.Format(SingletonBehaviour<DBManager>.Instance.GetText("ui_profile_pvp_arena_gp"), nValue);
			
			case ePROFILE.INTERATION_BESTLEAGUE :
				// Best league shows a name from PVPManager, using the value as an int league index
				// instead of a format string.
				return Singleton<PVPManager>.Instance.GetLeagueName((int)nValue);

            case ePROFILE.COLLECTION_RATE :
                // The collection rate is passed as a float, so a value of 25 is formatted as 25f.
                return string.Format(SingletonBehaviour<DBManager>.Instance.GetText("ui_profile_collection"), (float)nValue);

            // Unlisted entries give an empty value text.
            default :
                return string.Empty;
        }
    }
}
