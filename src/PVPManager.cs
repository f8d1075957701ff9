/*
 * Keeps the player's PVP state shared by the arena and league modes and maps scores to leagues,
 * reward rows, text keys and sprite names. Ties and reward rows come from the DB's PVP reward
 * list: a score belongs to the highest row whose Pr_require it reaches. PVPType picks which mode
 * the remaining calls use. It selects the info request to send, and whether PVPArenaManager or
 * PVPLeagueManager answers the opponent team queries. PVPScore also writes through to
 * PlayerAssetManager, so the two stay equal whenever the score is set through this class.
 */
using UnityEngine;

/// <summary>
/// 아레나, 리그 둘을 묶는 PVP 매니저. 몰랐던 사실- singleton은 abstract일 필요가 없다 * Instance는 Singleton이다. *
/// </summary>
public class PVPManager : Singleton<PVPManager>
{
    /// <summary>
    /// Formation DB의 PVP에서 사용하는 인덱스는 5
    /// </summary>
    public const int c_nPVPTeamIndex = 5;
    /// <summary>
    /// Formation DB의 PVP Manager에서 사용하는 인덱스는 5 + 5
    /// </summary>
    public const int c_nPVPSupportIndex = 10;
    /// <summary>
    /// Row indices into the DB's PVP reward list, one per league; GetLeague checks them from GALAXY
    /// (6) down to SILVER (1), and BRONZE (0) is the fallback when no higher row matches.
    /// </summary>
    public const int c_nDB_GALAXYIndex = 6;
    public const int c_nDB_CHAMPIONSIndex = 5;
    public const int c_nDB_DIAMONDIndex = 4;
    public const int c_nDB_PLATINUMIndex = 3;
    public const int c_nDB_GOLDIndex = 2;
    public const int c_nDB_SILVERIndex = 1;
    public const int c_nDB_BRONZEIndex = 0;

    /// <summary>
    /// 지원 매니저 InventoryCard ID로 임시 저장하다. DontSave
    /// </summary>
    private long m_nSupportCardID;

    /// <summary>
    /// Backing value for PVPScore; assign through the property so PlayerAssetManager gets the same
    /// value.
    /// </summary>
    private int m_PVPScore;

    /// <summary>
    /// 마지막으로 게임을 끝낸 PVP Mode이었다. LeaguePlayResult에서 판단하고 저장하여 돌아갈 곳을 결정한다. // DontSave
    /// </summary>
    public ePVPTYPE PVPType;

    /// <summary>
    /// Only an ID is kept here; PVPSupportCard resolves it against the inventory on each read.
    /// </summary>
    public long SupportCardID { get { return m_nSupportCardID; } set { m_nSupportCardID = value; } }
    /// <summary>
    /// Looked up in the inventory on every access, so it follows the inventory's current card for
    /// this ID rather than a cached copy.
    /// </summary>
    public InvenCard PVPSupportCard { get { return Singleton<Inventory>.Instance.GetCard(SupportCardID); } }
    /// <summary>
    /// Ace of formation slot c_nPVPTeamIndex (5), read fresh from TeamFormationManager on each
    /// access.
    /// </summary>
    public InvenCard PVPAceCard { get { return Singleton<TeamFormationManager>.Instance.GetFormation(c_nPVPTeamIndex).Ace; } }
    /// <summary>
    /// Fixed value: PVP always reports GRAVITY weather, whatever the mode.
    /// </summary>
    public eWEATHER PVPWeather { get { return eWEATHER.GRAVITY; } }

    public int PVPScore
    {
        get
        {
            return m_PVPScore;
        }

        set
        {
            // Both copies are written together; setting m_PVPScore directly would leave
            // PlayerAssetManager's score stale.
            m_PVPScore = value;
            SingletonBehaviour<PlayerAssetManager>.Instance.PVPScore = value;
        }
    }

    #region Player
    public void Initialize()
    {
        // Goes through the property, so PlayerAssetManager's score is reset to 0 as well.
        PVPScore = 0;
        PVPType = ePVPTYPE.ARENA;
    }
    #endregion

    /// <summary>
    /// DB에 PVP 기우너이 저장됨
    /// </summary>
    /// <param name="nPoint"></param>
    /// <returns></returns>
    public ePVPLEAGUE GetLeague(int nPoint)
    {
        // Thresholds are checked from the highest league down, so the first requirement the score
        // reaches wins; e.g. a score that meets GOLD's Pr_require but not PLATINUM's falls through
        // to GOLD. A score below SILVER's requirement gives BRONZE without reading row 0.
        if (nPoint >= SingletonBehaviour<DBManager>.Instance.GetPVPRewardItem(c_nDB_GALAXYIndex).Pr_require)
        {
            return ePVPLEAGUE.GALAXY;
        }
        else if (nPoint >= SingletonBehaviour<DBManager>.Instance.GetPVPRewardItem(c_nDB_CHAMPIONSIndex).Pr_require)
        {
            return ePVPLEAGUE.CHAMPIONS;
        }
        else if (nPoint >= SingletonBehaviour<DBManager>.Instance.GetPVPRewardItem(c_nDB_DIAMONDIndex).Pr_require)
        {
            return ePVPLEAGUE.DIAMOND;
        }
        else if (nPoint >= SingletonBehaviour<DBManager>.Instance.GetPVPRewardItem(c_nDB_PLATINUMIndex).Pr_require)
        {
            return ePVPLEAGUE.PLATINUM;
        }
        else if (nPoint >= SingletonBehaviour<DBManager>.Instance.GetPVPRewardItem(c_nDB_GOLDIndex).Pr_require)
        {
            return ePVPLEAGUE.GOLD;
        }
        else if (nPoint >= SingletonBehaviour<DBManager>.Instance.GetPVPRewardItem(c_nDB_SILVERIndex).Pr_require)
        {
            return ePVPLEAGUE.SILVER;
        }
        else
        {
            return ePVPLEAGUE.BRONZE;
        }
    }
    public PvpRewardLink GetPVPRewardItem(int nPoint)
    {
        // Scans the reward rows from the last index down and returns the first row whose
        // requirement the score meets. This assumes the rows are ordered by rising Pr_require.
        for (int i = SingletonBehaviour<DBManager>.Instance.m_PVPRewards.Count - 1; i >= 0; i--)
        {
            PvpRewardLink item = SingletonBehaviour<DBManager>.Instance.GetPVPRewardItem(i);
            if (nPoint >= item.Pr_require)
            {
                return item;
            }
        }

        // Reached when the score is below every row's requirement, including row 0's; row 0 is
        // returned anyway, so callers never get null from this method.
        return SingletonBehaviour<DBManager>.Instance.GetPVPRewardItem(0);
    }

    public string GetLeagueName(int nPoint)
    {
        // The text key takes the league's enum value plus one, so the keys are numbered from 1
        // while the enum value is offset by one from that.
        int iLeagueNameID = (int)GetLeague(nPoint) + 1;
        return SingletonBehaviour<DBManager>.Instance.GetText(string.Format("ui_pvp_league_Rank_{0}", iLeagueNameID));
    }
    public string GetLeagueNameByLeague(int nLeague)
    {
        // Same key scheme as GetLeagueName, but the caller passes the league number directly
        // instead of a score.
        return SingletonBehaviour<DBManager>.Instance.GetText(string.Format("ui_pvp_league_Rank_{0}", nLeague + 1));
    }

    public string GetStageName(int nStage)
    {
        string strText = string.Empty;
        // nStage is the number of players left in the bracket. 1 means the winner, 2 the final, 4
        // the semifinal, and any other count goes to the quarterfinal text.
        if (nStage == 1)
        {
            strText = SingletonBehaviour<DBManager>.Instance.GetText("ui_pvp_result_victory");
        }
        else if (nStage == 2)
        {
            strText = SingletonBehaviour<DBManager>.Instance.GetText("ui_pvp_result_final");
        }
        else if (nStage == 4)
        {
            strText = SingletonBehaviour<DBManager>.Instance.GetText("ui_pvp_result_semifinal");
        }
        else
        {
            //8강이면 32강이라고 호출됨.
            strText = string.Format(SingletonBehaviour<DBManager>.Instance.GetText("ui_pvp_result_quarterfinal"), nStage);
        }
        return strText;
    }

    public string GetLeagueSpriteName(ePVPLEAGUE eLeague)
    {
        string strValue = string.Empty;

        // Maps each league to its sprite name; a value outside these cases returns an empty
        // string.
        switch (eLeague)
        {
            case ePVPLEAGUE.BRONZE:
                strValue = "pvpCon_Bronze";
                break;
            case ePVPLEAGUE.SILVER:
                strValue = "pvpCon_Silver";
                break;
            case ePVPLEAGUE.GOLD:
                strValue = "pvpCon_Gold";
                break;
            case ePVPLEAGUE.PLATINUM:
                strValue = "pvpCon_Platinum";
                break;
            case ePVPLEAGUE.DIAMOND:
                strValue = "pvpCon_Diamond";
                break;
            case ePVPLEAGUE.CHAMPIONS:
                strValue = "pvpCon_Champions";
                break;
            case ePVPLEAGUE.GALAXY:
                strValue = "pvpCon_Gallaxy";
                break;
        }
        return strValue;
    }

    public void SendPVPInfoMsg(Object Receiver = null)
    {
        // The request sent depends on the last PVP mode; a type other than ARENA or LEAGUE sends
        // nothing and only logs the type.
        switch (PVPType)
        {
            case ePVPTYPE.ARENA:
                if (Receiver != null)
                {
                    // The optional receiver is registered for the reply command before the request
                    // is sent, so it is listening when SC_ARENA_INFO comes back.
                    SingletonBehaviour<NetworkManager>.Instance.RegMsgReceiver(MSG_COMMAND.SC_ARENA_INFO, Receiver);
                }
                CS_ArenaInfo pkDRArenaInfoMsg = new CS_ArenaInfo();
                SingletonBehaviour<NetworkManager>.Instance.ReqSendMsg(pkDRArenaInfoMsg, false);
                break;
            case ePVPTYPE.LEAGUE:
                if (Receiver != null)
                {
                    // Same pattern as the arena branch, listening for SC_GALAXY_INFO.
                    SingletonBehaviour<NetworkManager>.Instance.RegMsgReceiver(MSG_COMMAND.SC_GALAXY_INFO, Receiver);
                }
                CS_GalaxyInfo msg = new CS_GalaxyInfo();
                SingletonBehaviour<NetworkManager>.Instance.ReqSendMsg(msg, false);
                break;
            default:
                UnityEngine.Debug.Log(PVPType);
                break;
        }
    }

    /// <summary>
    /// DB에 PVP TargetTeam Ace Info를 가져와 Return.
    /// </summary>
    /// <returns></returns>
    public InvenCard GetPVPTargetAceInfo()
    {
        // Each opponent query below forwards to the manager of the current PVPType; with any other
        // type it returns null, or 0 for GetValuePVPTargetByAllManager.
        switch (PVPType)
        {
            case ePVPTYPE.ARENA:
                return Singleton<PVPArenaManager>.Instance.GetTargetAceInfo();
            case ePVPTYPE.LEAGUE:
                return Singleton<PVPLeagueManager>.Instance.GetTargetAceInfo();
            default:
                UnityEngine.Debug.Log("PVP Type Error!!!");
                return null;
        }
    }

    /// <summary>
    /// DB에 PVP TargetTeam Info를 가져와 Return.
    /// </summary>
    /// <returns></returns>
    public InvenCard GetPVPTargetTeamInfo(int index)
    {
        switch (PVPType)
        {
            case ePVPTYPE.ARENA:
                // index goes straight into the TargetTeam array, so a value outside its bounds
                // throws instead of returning null.
                return Singleton<PVPArenaManager>.Instance.TargetTeam[index];
            case ePVPTYPE.LEAGUE:
                return Singleton<PVPLeagueManager>.Instance.TargetTeam[index];
            default:
                return null;
        }
    }
    /// <summary>
    /// DB에 PVP TargetTeam Info를 가져와 Return.
    /// </summary>
    /// <returns></returns>
    public InvenCard[] GetPVPTargetTeamInfo()
    {
        switch (PVPType)
        {
            case ePVPTYPE.ARENA:
                // Returns the manager's own array, not a copy, so changes made by callers show up
                // in that manager's TargetTeam.
                return Singleton<PVPArenaManager>.Instance.TargetTeam;
            case ePVPTYPE.LEAGUE:
                return Singleton<PVPLeagueManager>.Instance.TargetTeam;
            default:
                return null;
        }
    }

    public int GetValuePVPTargetByAllManager(eSKEFFECT eEffect)
    {
        switch (PVPType)
        {
            case ePVPTYPE.ARENA:
                return Singleton<PVPArenaManager>.Instance.GetValuePVPTargetByAllManager(eEffect);
            case ePVPTYPE.LEAGUE:
                return Singleton<PVPLeagueManager>.Instance.GetValuePVPTargetByAllManager(eEffect);
            default:
                return 0;
        }
    }

}
