/*
 * Handles the connection and login side of the network manager, plus the handlers that fill the
 * client's singleton managers from the data the server sends after login. Outgoing messages that
 * cannot go out yet are held in m_WaitLoginMsgs, and messages waiting for a ping echo are held in
 * m_WaitPingMsgs under their timestamp. Disconnect moves the ping-held messages into the login
 * queue. A successful dummy login replays that queue one message per frame, while a formal login
 * result discards it. The bulk-data handlers read fixed-size records out of m_RecvBuf at the
 * offset they are given and replace or update Inventory, TeamFormationManager and MatchManager
 * state. OnRecv_SC_AllBasicData resets club state and requests club info, and
 * OnRecv_SC_Club_Mem_ClubInfo sets it back when the reply arrives.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using System.Linq;
using System.Net.Sockets;
using System.Collections;
using System.Security.Cryptography;

public partial class NetworkManager : SingletonBehaviour<NetworkManager>
{
    /// <summary>
    /// Decides whether an outgoing message is kept for replay after the next login. Login,
    /// dummy-login, ping and the two seed/login commands are dropped. Every other message is
    /// appended unless List.Contains already finds it, so the same message reaching here from two
    /// paths is replayed only once.
    /// </summary>
    void AddWaitLoginMsgs(object msg)
    {
        // Serializing the message and reading the bytes back as MsgBase lets this read the command
        // field of any message type without knowing its concrete class. This relies on every
        // message starting with the MsgBase layout.
        byte[] bytes = CNetConverter.ObjectToByteArray(msg);
        MsgBase msgBase = CNetConverter.ByteArrayToObject<MsgBase>(bytes);

        if (msgBase.msg == MSG_COMMAND.CS_XIGNCODE_SEED ||
            msgBase.msg == MSG_COMMAND.CS_XIGNCODE_LOGIN ||
            msgBase.msg == MSG_COMMAND.CS_LOGIN ||
            msgBase.msg == MSG_COMMAND.CS_DUMMY_LOGIN ||
            msgBase.msg == MSG_COMMAND.CS_PING)
        {
            // 위 메시지들은 보관할 필요가 없다
        }
        else
        {
            if (m_WaitLoginMsgs.Contains(msg) == false)
                m_WaitLoginMsgs.Add(msg);
        }
    }

    /// <summary>
    /// Tears the connection down: closes and nulls the stream first, then the client. With
    /// bKeepWaitingMsgs true, messages still waiting for a ping echo are carried into the login
    /// queue. With false, the login queue is emptied. In both cases the ping map, the
    /// waiting-response list and the cookie seed are reset and the receive coroutine is stopped.
    /// </summary>
    public void Disconnect(bool bKeepWaitingMsgs = true)
    {
        if (m_NetworkStream != null)
            m_NetworkStream.Close();
        m_NetworkStream = null;

        if (m_TcpClient != null)
            m_TcpClient.Close();
        m_TcpClient = null;

        if (bKeepWaitingMsgs)
        {
            // Each value is an original outgoing message held under its ping timestamp, not a ping
            // itself. Routing it through AddWaitLoginMsgs applies the same command filter and
            // duplicate check as any other queued message.
            foreach (var ping in m_WaitPingMsgs.Values)
            {
                AddWaitLoginMsgs(ping);
            }
        }
        else
            m_WaitLoginMsgs.Clear();

        // Runs after the transfer above, so a message never sits in both the ping map and the
        // login queue.
        m_WaitPingMsgs.Clear();
        ClearWaitResponseMsgList();
        m_XigncodeCookieSeed = null;

        // Unity's StopCoroutine with a string only stops coroutines that were started by that same
        // string name.
        StopCoroutine("RecvRoutine");
    }

    public void Reconnect()
    {
        // IsFormalLogined is only set true by a successful SC_Login, so a client that has only
        // dummy-logged-in reconnects in DUMMY mode.
        CreateTcpClientAndLogin(IsFormalLogined ? eLoginMode.FORMAL : eLoginMode.DUMMY);
    }
    public void ReconnectWithoutLogin()
    {
        CreateTcpClientAndLogin(eLoginMode.NONE, 0, true);
    }
    
    /// <summary>
    /// Ignores pings entirely while the exception box is showing. While the retry box is showing,
    /// the timestamp goes to that box instead of the held-message lookup. Otherwise a timestamp
    /// with no held message is ignored.
    /// </summary>
    void OnRecv_SC_Ping(SC_Ping msg)
    {
        if (m_ExceptionMsgBox.gameObject.activeSelf)
            return;

        if (m_RetryMsgBox.gameObject.activeSelf)
        {
            m_RetryMsgBox.OnRecvPing(msg.timestamp);
            return;
        }

        object origMsg = null;
        m_WaitPingMsgs.TryGetValue(msg.timestamp, out origMsg);

        // ping의 timestamp와 매칭되는 메시지가 존재한다면, 전송한다.
        if (origMsg != null)
        {
            // The entry is removed before sending, so a second echo carrying the same timestamp
            // finds nothing and cannot send the message twice.
            m_WaitPingMsgs.Remove(msg.timestamp);
            ReqSendMsg(origMsg, true);
        }
    }

    /// <summary>
    /// Clears the held-message queue before looking at the result, so on both success and failure
    /// nothing queued before a formal login is replayed. OnRecv_SC_DummyLogin, by contrast, replays
    /// the queue.
    /// </summary>
    void OnRecv_SC_Login(SC_Login SCLoginData)
    {
        m_WaitLoginMsgs.Clear();

        if (SCLoginData.result == 1)
        {
            Debug.Log("Login Success");
            
            // Makes later calls to Reconnect choose FORMAL mode.
            IsFormalLogined = true;
            
            // 일별 이벤트 재화 획득시 출력
            SingletonBehaviour<PlayerAssetManager>.Instance.AssetInfo.ShowDailyEvent = true;
            // 인벤 초기화(팀 정보 초기화할 때 0번 카드를 막기 때문에 필요)
            Inventory.Instance.IsInit = false;
            // Both inventories are marked uninitialised here. OnRecv_SC_CardList sets
            // Inventory.IsInit back to true when card data arrives.
            SpiritStoneInventory.Instance.IsInit = false;
        }
        else
        {
            Debug.Log("Login Failed");
            // StartSceneController에서 로그인을 시도한 경우, 다시 다이얼로그를 띄워서 로그인을 시도하게 해줌
            RemoveWaitResponse(MSG_COMMAND.CS_LOGIN);
            // Both login request variants are removed from the waiting-response list, so whichever
            // one was sent can be attempted again.
            RemoveWaitResponse(MSG_COMMAND.CS_XIGNCODE_LOGIN);

            // Codes 100 and 102 choose a text key for the quit box. Codes 101 and 103 open their
            // own popups and return. Any other code opens the retry box. For example, error_code
            // 102 sets "ui_block_sensing" and reaches OpenQuitMsgBox("ui_block_sensing").
            string strDesc = string.Empty;
            if (SCLoginData.error_code == 100)
            {
                strDesc = "ui_server_update";
            }
            else if (SCLoginData.error_code == 101)
            {
                AppBackButtonManager.Instance.ShowServerStopPopup();
                return;
            }
            else if (SCLoginData.error_code == 102)
            {
                strDesc = "ui_block_sensing";
            }
            else if (SCLoginData.error_code == 103)
            {
                AppBackButtonManager.Instance.OpenXigncodeErrorMsgBox(106);
                return;
            }
            else
            {
                // The retry button re-initializes and starts a fresh formal login. The body joins
                // the localized text with the code, so error_code 7 shows as "<text>:7".
                m_ExceptionMsgBox.OpenByFullStrDesc(()=>
                {
                    Initialize();
                    CreateTcpClientAndLogin(eLoginMode.FORMAL);
                }, 
                "error_network_1_title",
                string.Format("{0}:{1}",
                        SingletonBehaviour<DBManager>.Instance.GetText("error_network_1"),
                        SCLoginData.error_code),
                "error_network_btn");

                // 재시도 메시지가 뜨는 경우에는 팝업을 닫을 수 없게 한다!
                if(m_ExceptionMsgBox.m_CloseBtn != null)
                    m_ExceptionMsgBox.m_CloseBtn.gameObject.SetActive(false);

                // This return skips the quit box, the result log and Util.SendException for the
                // retry case.
                return;
            }
           

            AppBackButtonManager.Instance.OpenQuitMsgBox(strDesc);
        }
        // Reached on success and for error codes 100 and 102 only.
        Debug.Log(string.Format("Login Result : {0}", SCLoginData.error_code));
		Util.SendException();
    }

    /// <summary>
    /// Unlike SC_Login, this keeps the held-message queue. On success it either replays the queue
    /// or, if the queue holds an arena completion, sends CS_ArenaDummyLoad instead. On failure,
    /// codes 100 and 102 map to keys and 101 shows the stop popup. Every other code, including 103,
    /// falls to "ui_server_auth_fail", and no retry box is offered.
    /// </summary>
    void OnRecv_SC_DummyLogin(SC_DummyLogin DummyLoginMsg)
    {
        RemoveWaitResponse(MSG_COMMAND.CS_DUMMY_LOGIN);

        if (DummyLoginMsg.result == 1)
        {
            Debug.Log("Dummy Login Success");
            // 서버로부터 SC_Login을 받으면 초기화한다.
            // 팀 정보를 초기화할 때 임시카드(0번 카드)를 막기 때문에 필요!
            Inventory.Instance.IsInit = false;
            SpiritStoneInventory.Instance.IsInit = false;

            // 보유한도초과, 강화권 부족 등으로 보낸 결과를 받지 못한 경우 ( 대부분 보유한도초과 )
            bool bArenaCompleteNeedResend = false;
            // This loop only detects an arena completion. It does not remove it, so the queue
            // stays intact when CS_ArenaDummyLoad is sent instead of the replay.
            foreach(var msg in m_WaitLoginMsgs )
            {
                if (msg is CS_ArenaMatchComplete)
                    bArenaCompleteNeedResend = true;
            }

            if (bArenaCompleteNeedResend)
            {
                CS_ArenaDummyLoad msg = new CS_ArenaDummyLoad();
                msg.client_checksum = 1;
                ReqSendMsg(msg, false);
            }
            else
            {
                // Started by name, so this replay can be stopped with
                // StopCoroutine("ReSendMsgCoroutine").
                StartCoroutine("ReSendMsgCoroutine");
            }
        }
        else
        {
            Debug.Log("Dummy Login Failed");
            string strDesc = string.Empty;
            if (DummyLoginMsg.error_code == 100)
            {
                strDesc = "ui_server_update";
            }
            else if (DummyLoginMsg.error_code == 101)
            {
                AppBackButtonManager.Instance.ShowServerStopPopup();
                return;
            }
            else if (DummyLoginMsg.error_code == 102)
            {
                strDesc = "ui_block_sensing";
            }
            else
            {
                strDesc = "ui_server_auth_fail";
            }

            AppBackButtonManager.Instance.OpenQuitMsgBox(strDesc);
        }
    }

    /// <summary>
    /// Takes a snapshot of the queue and clears the queue before sending. Anything added to
    /// m_WaitLoginMsgs while the loop runs therefore goes into the emptied list and does not change
    /// the list being iterated.
    /// </summary>
    IEnumerator ReSendMsgCoroutine()
    {
        List<object> tempMsgList = new List<object>(m_WaitLoginMsgs);
        m_WaitLoginMsgs.Clear();
            
        for (int i = 0; i < tempMsgList.Count; i++)
        {
            ReqSendMsg(tempMsgList[i], false);
            // Sends one message per frame, so three held messages take three frames to go out.
            yield return null;
        }
    }

    /// <summary>
    /// 모든 기본 데이터를 한꺼번에 받아온다
    /// </summary>
    /// <param name="SCAllBasicData"></param>
    void OnRecv_SC_AllBasicData(SC_AllBasicData SCAllBasicData, int attachedInfoStartOffset)
    {
        // Copies the account block field by field into the shared PlayerAsset and several
        // managers. It then rebuilds the card inventory from the attached records and resets
        // friend, colosseum, club-item and club state. Fields that come in seconds are turned into
        // absolute times or scaled before they are stored.
        PlayerAsset playerAsset = SingletonBehaviour<PlayerAssetManager>.Instance.AssetInfo;

        playerAsset.AccountID = SCAllBasicData.accountInfo.strAccountId;
        playerAsset.NickName = SCAllBasicData.accountInfo.strNickName;
        playerAsset.UserHandle = SCAllBasicData.accountInfo.iUserHandle;
        playerAsset.MaxStamina = SCAllBasicData.accountInfo.iMaxStamina;
        playerAsset.MaxSpirit = SCAllBasicData.accountInfo.iMaxSpirit;
        playerAsset.Stamina = SCAllBasicData.accountInfo.iStamina;
        playerAsset.Spirit = SCAllBasicData.accountInfo.iSpirit;
        playerAsset.Cash = SCAllBasicData.accountInfo.iStone;
        playerAsset.Gold = SCAllBasicData.accountInfo.iGold;
        playerAsset.HomeLv = SCAllBasicData.accountInfo.iHomeLv;
        playerAsset.HomeExp = SCAllBasicData.accountInfo.iHomeExp;
        playerAsset.HomeMaxExp = SCAllBasicData.accountInfo.iHomeMaxExp;
        playerAsset.MaxInven = SCAllBasicData.accountInfo.iMaxInven;
        playerAsset.ExtendInven = SCAllBasicData.accountInfo.iExtendInven;
        playerAsset.MaxItemInven = SCAllBasicData.accountInfo.iMaxItemInven;
        playerAsset.MaxFriend = SCAllBasicData.accountInfo.iMaxFriend;
        playerAsset.Cost = SCAllBasicData.accountInfo.iCost;
        playerAsset.GP = SCAllBasicData.accountInfo.iGP;
        playerAsset.FP = SCAllBasicData.accountInfo.iBuddyPoint;
        playerAsset.GachaTicket = SCAllBasicData.accountInfo.iGachaTicket;
        playerAsset.Tutorial = SCAllBasicData.accountInfo.iTutorial;
        playerAsset.DefaultCard = SCAllBasicData.accountInfo.iDefaultCard;
        // The raw trigger integer is cast straight to the enum, with no range check.
        playerAsset.Trigger = (eTUTORIAL_TRIGGER)SCAllBasicData.accountInfo.iTrigger;
        playerAsset.BestScore = SCAllBasicData.accountInfo.iMaxScore;
        playerAsset.DimensionStone = SCAllBasicData.accountInfo.iGachaSavedPoint;
        playerAsset.IsManager = SCAllBasicData.accountInfo.isAdmin;

        FriendListManager.Instance.JoinCount = SCAllBasicData.accountInfo.iJoinCount;
        FriendListManager.Instance.JoinFP = SCAllBasicData.accountInfo.iJoinBuddyPoint;

        CashPriceManager.Instance.SetBeginnerPackageInfo(ref SCAllBasicData.accountInfo.begin_package);
        
        // 초보자 튜토리얼
        SingletonBehaviour<TutorialManager>.Instance.m_NormalCurrentStep = playerAsset.Tutorial;

        PVPManager.Instance.PVPScore = SCAllBasicData.accountInfo.iPvpScore;

        CharChainManager.Instance.CurChainCharBaseID = SCAllBasicData.accountInfo.iCharChainBaseID;
        CharChainManager.Instance.CurChainValue = SCAllBasicData.accountInfo.iCharChainValue;
        CharChainManager.Instance.CurChainPosition = SCAllBasicData.accountInfo.iCharChainPosition;

        // 카드 홀더, 강화 다이얼로그 계산용
        SingletonBehaviour<PlayerAssetManager>.Instance.EffectHomeLv = playerAsset.HomeLv;
        SingletonBehaviour<PlayerAssetManager>.Instance.EffectGold = playerAsset.Gold;
        SingletonBehaviour<PlayerAssetManager>.Instance.EffectHomeExp = playerAsset.HomeExp;
        // BP and ST are read from the message rather than from playerAsset, but they hold the same
        // values as Spirit and Stamina above.
        SingletonBehaviour<PlayerAssetManager>.Instance.BP = SCAllBasicData.accountInfo.iSpirit;
        SingletonBehaviour<PlayerAssetManager>.Instance.ST = SCAllBasicData.accountInfo.iStamina;
        SingletonBehaviour<PlayerAssetManager>.Instance.Globe = SCAllBasicData.accountInfo.iGlobe;


        SingletonBehaviour<PlayerAssetManager>.Instance.ST_RemainRefill_Time = SCAllBasicData.accountInfo.stamimna_remain_next_refill_time;
        SingletonBehaviour<PlayerAssetManager>.Instance.SP_RemainRefill_Time = SCAllBasicData.accountInfo.spirit_remain_next_refill_time;
        SingletonBehaviour<PlayerAssetManager>.Instance.Globe_RemainRefill_Time = SCAllBasicData.accountInfo.globe_remain_next_refill_time;
        
        Debug.Log("Refill Time");
        Debug.Log(SCAllBasicData.accountInfo.stamimna_remain_next_refill_time);
        Debug.Log(SCAllBasicData.accountInfo.spirit_remain_next_refill_time);
        Debug.Log(SCAllBasicData.accountInfo.globe_remain_next_refill_time);


        // 8차 공식 리그 결과
        MatchManager.Instance.PlayerStoryModeLeagueResult[(int)eSTORYMODE.NORMAL] = SCAllBasicData.accountInfo.iLeague_Result_My;
        // RivalTeamLeagueResult is indexed first by story mode and then by rival slot, with slots
        // 0 to 2 taking T1 to T3.
        MatchManager.Instance.RivalTeamLeagueResult[(int)eSTORYMODE.NORMAL][0] = SCAllBasicData.accountInfo.iLeague_Result_T1;
        MatchManager.Instance.RivalTeamLeagueResult[(int)eSTORYMODE.NORMAL][1] = SCAllBasicData.accountInfo.iLeague_Result_T2;
        MatchManager.Instance.RivalTeamLeagueResult[(int)eSTORYMODE.NORMAL][2] = SCAllBasicData.accountInfo.iLeague_Result_T3;
        // 8차 히스토리 리그 결과
        MatchManager.Instance.PlayerStoryModeLeagueResult[(int)eSTORYMODE.CHALLENGE] = SCAllBasicData.accountInfo.iHLeague_Result_My;
        MatchManager.Instance.RivalTeamLeagueResult[(int)eSTORYMODE.CHALLENGE][0] = SCAllBasicData.accountInfo.iHLeague_Result_T1;
        MatchManager.Instance.RivalTeamLeagueResult[(int)eSTORYMODE.CHALLENGE][1] = SCAllBasicData.accountInfo.iHLeague_Result_T2;
        MatchManager.Instance.RivalTeamLeagueResult[(int)eSTORYMODE.CHALLENGE][2] = SCAllBasicData.accountInfo.iHLeague_Result_T3;
        //9차 찬스 리그 결과.
        MatchManager.Instance.PlayerStoryModeLeagueResult[(int)eSTORYMODE.HELL] = SCAllBasicData.accountInfo.iH2League_Result_My;
        MatchManager.Instance.RivalTeamLeagueResult[(int)eSTORYMODE.HELL][0] = SCAllBasicData.accountInfo.iH2League_Result_T1;
        MatchManager.Instance.RivalTeamLeagueResult[(int)eSTORYMODE.HELL][1] = SCAllBasicData.accountInfo.iH2League_Result_T2;
        MatchManager.Instance.RivalTeamLeagueResult[(int)eSTORYMODE.HELL][2] = SCAllBasicData.accountInfo.iH2League_Result_T3;

        // Converts the remaining seconds into an absolute local time, so a value of 3600 means one
        // hour after this message is handled.
        GachaScenePanel.FreeGachaTime = DateTime.Now.AddSeconds(SCAllBasicData.premium_free_remain_second);
        GachaScenePanel.FreeFriendGachaTime = DateTime.Now.AddSeconds(SCAllBasicData.buddypoint_free_remain_second);

        // 카드 데이터를 받아온다
        int cardSize = CNetConverter.GetSize<BasicCard>();

        // The inventory is cleared first, so the cards below replace the whole inventory.
        // OnRecv_SC_CardList only updates existing cards.
        Inventory.Instance.Clear();

        for (int i = 0; i < (int)SCAllBasicData.card_count; ++i)
        {
            // Card i starts at attachedInfoStartOffset + i * cardSize. For example, with offset 40
            // and a 64-byte card, the third card (i = 2) is read from byte 168.
            BasicCard card = CNetConverter.ByteArrayToObject<BasicCard>(m_RecvBuf, attachedInfoStartOffset + (i * cardSize));
            InvenCard invenCard = new InvenCard(ref card);
            Inventory.Instance.AddCard(invenCard);
        }

        FriendListManager.Instance.Clear();    // 현재 친구 정보만 날림.

        // 콜로세움 초기화
        ColosseumManager.Instance.Reset();
        ColosseumExtManager.Instance.Reset();

        // 진행중인 메인 페이지 메시지를 날림.(튜토리얼 등으로 발생할 수 있음)
        ClearTmReqMainPageMsgs();

        // 소지중인 항목을 날림.
        ClubItemInventory.Instance.ClearAll();

        // 플랫폼 레벨업시 trophy 업데이트
        SingletonBehaviour<GooglePlayManager>.Instance.CheckRankAchievement((int)playerAsset.HomeLv, true);
        SingletonBehaviour<GameCenterManager>.Instance.CheckRankAchievement((int)playerAsset.HomeLv, true);

        // 드론 서버 오류 방지
        MatchManager.Instance.CurrentMode = MatchManager.Instance.GetLastPlayStoryMode();

        // Club existence is reset to false here. It becomes true only when the
        // CS_Club_Mem_ClubInfo request below is answered with a non-zero club id.
        ClubManager.Instance.IsMyClubExist = false;

        // 수트업 강화권
        ClubItemInventory.Instance.AddClubItem(eClubWarItemType.SUITUP, SCAllBasicData.accountInfo.iSuitEnchantTicket);

        // 클럽 여부 확인용 하드코딩
        if (SCAllBasicData.accountInfo.Club_Short_Info.iClub_sid != 0)
        {
            SingletonBehaviour<PlayerAssetManager>.Instance.ClubGlobe = SCAllBasicData.accountInfo.Club_Short_Info.nClubBall;
            // The remaining club refill seconds are multiplied by 1000 before storing, so 90
            // becomes 90000. The stamina, spirit and globe refill values above are copied
            // unscaled.
            SingletonBehaviour<PlayerAssetManager>.Instance.ClubGlobe_RemainRefill_Time = SCAllBasicData.accountInfo.Club_Short_Info.remain_second * 1000;
            // 클럽 관련 정보 확인
            var info = new CS_Club_Mem_ClubInfo();
            // Sent only when the account has a club id. The reply is handled by
            // OnRecv_SC_Club_Mem_ClubInfo.
            ReqSendMsg(info);
        }
    }

    //클럽 정보
    void OnRecv_SC_Club_Mem_ClubInfo(SC_Club_Mem_ClubInfo msg)
    {
        Debug.Log("Network SC_Club_Mem_ClubInfo ");
        // A club_sid of 0 means no club. In that case the saved club rank preference, stored under
        // a per-player key, is reset to 0.
        bool isExist = msg.club_info.club_sid != 0;
        ClubManager.Instance.IsMyClubExist = isExist;
        if (isExist)
        {
            ClubManager.Instance.MyClub.Club = msg.club_info;
            ClubManager.Instance.MyClub.ClubMyInfo = msg.my_info;
        }
        else 
        {
            PlayerPrefs.SetInt(OptionManager.Instance.GetPlayerPrefsKey("SaveClubRank"), 0);
        }
        // The emblem is refreshed whether or not a club exists, but only while the main menu
        // instance is alive.
        if (MenuMain.instance != null)
        {
            MenuMain.instance.SetClubEmblem();
        }
    }

    // 필요할 때 카드 정보를 받아옴
    void OnRecv_SC_CardList(SC_CardList msg, int attachedInfoStartOffset)
    {
        // Records use the same stride as OnRecv_SC_AllBasicData, but each card is passed to
        // UpdateCard instead of the inventory being rebuilt.
        int cardSize = CNetConverter.GetSize<BasicCard>();

        for (int i = 0; i < (int)msg.card_count; ++i)
        {
            BasicCard card = CNetConverter.ByteArrayToObject<BasicCard>(m_RecvBuf, attachedInfoStartOffset + (i * cardSize));
            Inventory.Instance.UpdateCard(ref card);
        }

        // Marks the inventory ready again after the login handlers reset it. The call_client flag
        // only controls whether the inventory's callback fires.
        Inventory.Instance.IsInit = true;

        if (msg.call_client)
        {
            Inventory.Instance.OnRecvCardList();
        }
    }

    /// <summary>
    /// 카드 인벤토리 초과시 받아옴.
    /// </summary>
    /// <param name="msg"></param>
    void OnRecv_SC_Card_Count(SC_Card_Count msg)
    {
        Inventory.Instance.CurCardCnt = msg.count;
    }

    /// <summary>
    /// 모든 팀의 데이터를 받아온다
    /// </summary>
    /// <param name="AllTeamData"></param>
    void OnRecv_SC_AllTeamData(SC_AllTeamData AllTeamData, int attachedInfoStartOffset)
    {
        // 팀 데이터를 받아온다
        int teamSize = CNetConverter.GetSize<Team>();

        // Teams are decoded with the same offset + i * size stride as cards. Each one replaces the
        // formation already stored under its TeamIdx or is added as new.
        for (int i = 0; i < AllTeamData.TeamCount; ++i)
        {
            Team serverTeam = CNetConverter.ByteArrayToObject<Team>(m_RecvBuf, attachedInfoStartOffset + (i * teamSize));

            TeamFormation formation = new TeamFormation();
            formation.FromServerData(ref serverTeam);

            if (TeamFormationManager.Instance.FormationList.ContainsKey(formation.TeamIdx))
                TeamFormationManager.Instance.FormationList[formation.TeamIdx] = formation;
            else
                TeamFormationManager.Instance.FormationList.Add(formation.TeamIdx, formation);

            // PVP서포트 카드는 팀 정보에 없기떄문에따로 불러준다.
            if (formation.TeamIdx == 5)
            {
                PVPManager.Instance.SupportCardID = formation.PVPSupportHandle;
            }
        }

        // The server index is zero-based and MainTeamIdx is one-based. A server index of 2 becomes
        // 3, and any negative index falls back to 1.
        TeamFormationManager.Instance.MainTeamIdx = (sbyte)((AllTeamData.main_team_index < 0) ?
                                                            1 : AllTeamData.main_team_index + 1);

        // Runs after MainTeamIdx is set, since the formations and main index it may depend on are
        // both in place by now.
        TeamFormationManager.Instance.LoadCurTeamIdx();

        StartCoroutine(SendTeamAbility());
    }
    
    /// <summary>
    /// Waits one frame, then sends every formation's capacity without the manager in a single
    /// CS_TeamAbility. TeamIdx 1 fills slot 0, so each TeamIdx must lie between 1 and the length of
    /// ability.
    /// </summary>
    IEnumerator SendTeamAbility()
    {
        // 한 프레임을 쉬어준다
        yield return null;

        CS_TeamAbility TeamAbilityMsg = new CS_TeamAbility();

        foreach (TeamFormation data in TeamFormationManager.Instance.FormationList.Values)
        {
            TeamAbilityMsg.ability[data.TeamIdx - 1] = data.CalcTeamCapacityExceptManager();
        }

        // This is the same NetworkManager instance, reached through the singleton accessor.
        SingletonBehaviour<NetworkManager>.Instance.ReqSendMsg(TeamAbilityMsg);
    }

    void OnRecv_SC_MainTeam(SC_MainTeam msg)
    {
        // Only error_code 0 changes the main team. Any other code is ignored with no feedback.
        if (msg.error_code == 0)
        {
            TeamFormationManager.Instance.MainTeamIdx = (sbyte)(msg.main_team_id + 1);
            if (FormationTap.Instance != null)
                FormationTap.Instance.OnRecvSelectMainTeam();

        }
    }

    /// <summary>
    /// 단일 플래그를 받아옴
    /// </summary>
    /// <param name="FlagData"></param>
    void OnRecv_SC_Flag(SC_Flag FlagData, int attachedInfoStartOffset)
    {
        // The flag id and the value are both read as strings with trailing nulls trimmed. The
        // value is exactly ValueSize bytes from the start of the attached data, so a ValueSize of
        // 8 copies bytes offset to offset + 7.
        string flagName = Util.GetStringTrimNull(FlagData.szFlagId);

        if (FlagData.isRemove)
        {
            FlagManager.Instance.RemoveFlag(flagName);
        }
        else
        {
            byte[] szFlag = new byte[FlagData.ValueSize];
            Buffer.BlockCopy(m_RecvBuf, attachedInfoStartOffset, szFlag, 0, FlagData.ValueSize);
            FlagManager.Instance.SetFlag(flagName, Util.GetStringTrimNull(szFlag));
        }
    }

    /// <summary>
    /// 단일 보물상자를 받아옴
    /// </summary>
    /// <param name="boxMsg"></param>
    void OnRecv_SC_Box(SC_Box boxMsg)
    {
        switch (boxMsg.gacha_type)
        {
            case 0:
                break;
            case 1:
                break;
        }
    }

    /// <summary>
    /// 단일 가챠결과를 받아옴
    /// </summary>
    /// <param name="msg"></param>
    void OnRecv_SC_Gacha(SC_Gacha msg)
    {
        // gacha_type 1 is parked in MsgOverScenesManager under "GachaBySkill" for another scene to
        // collect. Every other type goes to the gacha panel and is dropped if no panel exists.
        if (msg.gacha_type == 1)
        {
            Singleton<MsgOverScenesManager>.Instance.PutMsg("GachaBySkill", msg);
        }
		else
		{
	        if (GachaScenePanel.Instance != null)
	            GachaScenePanel.Instance.OnRecvGacha(msg);
		}

    }

    void OnRecv_SC_GachaFail(SC_GachaFail msg)
    {
        // Dropped when no gacha panel is loaded.
        if (GachaScenePanel.Instance != null)
            GachaScenePanel.Instance.OnRecvGachaFail(msg.result);
    }

    /// <summary>
    /// 단일 카드정보를 받아옴 (새로운 카드 OR 수정)
    /// </summary>
    /// <param name="cardMsg"></param>
    void OnRecv_SC_Card(SC_Card cardMsg)
    {
        InvenCard invenCard = null;

        Debug.Log(string.Format("SC_Card {0} {1} [{2},{3},{4},{5},{6}]", cardMsg.type, cardMsg.card.iId, cardMsg.card.iItemHandle[0], cardMsg.card.iItemHandle[1], cardMsg.card.iItemHandle[2], cardMsg.card.iItemHandle[3], cardMsg.card.iItemHandle[4]));
        // Type 0 adds a new card marked IsNew. Type 1 updates the card found by iHandle, doing
        // nothing if no card has that handle. Type 2 removes it. Any other type is ignored.
        switch (cardMsg.type)
        {
            case 0: // add
                invenCard = new InvenCard(ref cardMsg.card);
                invenCard.IsNew = true;
                Inventory.Instance.AddCard(invenCard);
                break;
            case 1: // update
                invenCard = Inventory.Instance.GetCard(cardMsg.card.iHandle);
                if (invenCard != null)
                {
                    invenCard.SetData(ref cardMsg.card);

                    // 카드강화를 통해서 카드 정보팝업이 열려있는 경우 슬롯에도 업데이트 해준다.
                    if (CardInfoPopup.Instance != null && CardInfoPopup.Instance.gameObject.activeSelf)
                    {
                        // Reopens the visible popup on the updated card, then refreshes its
                        // collection and spirit-stone sections.
                        CardInfoPopup.Instance.Open(invenCard, false, false);
                        CardInfoPopup.Instance.InitCollectionCardInfo();
                        CardInfoPopup.Instance.RefreshSpiritStone();
                    }
                }
                break;
            case 2: // delete
                Inventory.Instance.RemoveCard(cardMsg.card.iHandle);
                // The spirit-stone screen is notified only when it exists. Removal happens either
                // way.
                if (SpiritStoneManageMain.Instance != null) 
                    SpiritStoneManageMain.Instance.OnRecvDel();
                break;
        }


    }

    /// <summary>
    /// 단일 팀정보를 받아옴
    /// </summary>
    /// <param name="updateTeamMsg"></param>
    void OnRecv_SC_UpdateTeam(SC_UpdateTeam updateTeamMsg)
    {
        {
            // iTeamId is zero-based, so it is shifted by one to match the one-based formation
            // index. An unknown team is skipped, but the formation tab below still reloads.
            TeamFormation curFormation = TeamFormationManager.Instance.GetFormation(updateTeamMsg.updated_team.iTeamId + 1);
            if (curFormation != null)
            {
                curFormation.FromServerData(ref updateTeamMsg.updated_team);
            }

            if (FormationTap.Instance != null)
                FormationTap.Instance.Load();
        }

        // 팀포메이션창이 열려있으면 업데이트.
        if (MenuMain.instance != null && MenuMain.instance.teamformationView != null && MenuMain.instance.teamformationView.gameObject.activeSelf)
        {
            MenuMain.instance.teamformationView.UpdateTeam();
        }
    }

    /// <summary>
    /// 일반전 매치를 받아옴.
    /// </summary>
    /// <param name="AllNormalMatchMsg"></param>
    void OnRecv_SC_AllNormalMatch(SC_AllNormalMatch AllNormalMatchMsg, int attachedInfoStartOffset)
    {
        Debug.Log("Recv SC_AllNormalMatch");

        // The dictionary is emptied first, so the merge branch below runs only when one message
        // lists the same MatchId twice. In that case the later status and mission overwrite the
        // earlier ones.
        MatchManager.Instance.dicMatch.Clear();

        int matchSize = CNetConverter.GetSize<BasicMatch>();

        for (int i = 0; i < AllNormalMatchMsg.match_count; ++i)
        {
            BasicMatch match = CNetConverter.ByteArrayToObject<BasicMatch>(m_RecvBuf, attachedInfoStartOffset + (i * matchSize));

            BasicMatch matchRef;
            if (MatchManager.Instance.dicMatch.TryGetValue((int)match.MatchId, out matchRef))
            {
                matchRef.MatchStatus = match.MatchStatus;
                matchRef.sMission = match.sMission;

                // BasicMatch is a value type (GetMatchInfo returns it as a nullable read through
                // .Value), so matchRef is a copy. The edited copy has to be written back, which
                // the Remove and Add here do.
                MatchManager.Instance.dicMatch.Remove((int)matchRef.MatchId);
                MatchManager.Instance.dicMatch.Add((int)matchRef.MatchId, matchRef);
            }
            else
            {
                MatchManager.Instance.dicMatch.Add((int)match.MatchId, match);
            }
        }
    }

    /// <summary>
    /// 단일 매치를 받아옴.
    /// </summary>
    /// <param name="UpdateMatchMsg"></param>
    void OnRecv_SC_UpdateMatch(SC_UpdateMatch UpdateMatchMsg)
    {

        // A match that is not yet known is stored as sent. A known match keeps its own record but
        // takes the new status, mission id and mission arrays, and the edited copy is then written
        // back.
        if (MatchManager.Instance.GetMatchInfo(UpdateMatchMsg.updateMatch.MatchId) == null)
        {
            MatchManager.Instance.dicMatch.Add((int)UpdateMatchMsg.updateMatch.MatchId, UpdateMatchMsg.updateMatch);
        }
        else
        {
            BasicMatch match = MatchManager.Instance.GetMatchInfo(UpdateMatchMsg.updateMatch.MatchId).Value;
            match.MatchStatus = UpdateMatchMsg.updateMatch.MatchStatus;
            match.sMission.MissionId = UpdateMatchMsg.updateMatch.sMission.MissionId;
            CNetConverter.ArrayMemCopy(UpdateMatchMsg.updateMatch.sMission.MissionStatus, match.sMission.MissionStatus);
            CNetConverter.ArrayMemCopy(UpdateMatchMsg.updateMatch.sMission.Value, match.sMission.Value);

            MatchManager.Instance.dicMatch.Remove((int)match.MatchId);
            MatchManager.Instance.dicMatch.Add((int)match.MatchId, match);

            if (SubSceneManager.Instance != null)
            {
                // After a known match is updated, the mission display refreshes only if the
                // match-info subscene is currently loaded.
                SubScene_MatchInfo msInfo = (SubScene_MatchInfo)SubSceneManager.Instance.GetLoadedSubScene(eSUBSCENE.MATCHINFO);
                if (msInfo != null)
                {
                    msInfo.UpdateMission(match.MatchId);
                }
            }
        }
    }

    /// <summary>
    /// 매치 클리어 확인.
    /// </summary>
    /// <param name="RepData"></param>
    void OnRecv_SC_MatchComplete(SC_MatchComplete RepData)
    {
        Debug.Log("Recv SC_MatchComplete");

        // Runs before the dummy check, so it still happens for a reply with match_id 0.
        MatchManager.Instance.InitSendFailCompleteMsg();

        // 더미 여부 체크용
        if (RepData.match_id == 0)
            return;

        FriendListManager.Instance.SetFriendCnt(RepData.now_friend_count);

        //점수 및 코멘트 수정.
        eSTORYMODE OldStoryMode = BattleInfo.Instance.BattleMatch.GetMatchStoryMode();
        // League results are stored under the story mode of the battle just played, not under
        // MatchManager's current mode.
        MatchManager.Instance.PlayerStoryModeLeagueResult[(int)OldStoryMode] = RepData.league_result_my;
        MatchManager.Instance.RivalTeamLeagueResult[(int)OldStoryMode][0] = RepData.league_result_t1;
        MatchManager.Instance.RivalTeamLeagueResult[(int)OldStoryMode][1] = RepData.league_result_t2;
        MatchManager.Instance.RivalTeamLeagueResult[(int)OldStoryMode][2] = RepData.league_result_t3;

        BattleInfo.Instance.ExpAccountGained = (int)RepData.get_exp;
        // The card experience array is copied into a new list.
        BattleInfo.Instance.ExpCardGainedList = new List<int>(RepData.card_exp);
        BattleInfo.Instance.GoldGained = (int)RepData.get_gold;
        BattleInfo.Instance.BossPointGained = (int)RepData.get_boss_mileage;
        BattleInfo.Instance.EventMileageGained = (int)RepData.get_event_mileage;
        BattleInfo.Instance.GoldPlusType = RepData.gold_plus;
        BattleInfo.Instance.ExpPlusType = RepData.exp_plus;


        SingletonBehaviour<PlayerAssetManager>.Instance.AssetInfo.BestScore = RepData.maxscore;

        // This key is not passed through GetPlayerPrefsKey the way the club rank key is, so it is
        // shared across players on the device.
        PlayerPrefs.SetInt("LastMatchScore", (int)RepData.score);    	// 매치스코어 기록.

        BattleInfo.Instance.SetBattleRewardID(RepData.reward_type, RepData.get_card_id, new byte[5], RepData.isnewcard, RepData.reward_gettype, RepData.get_card_clover, RepData.get_card_lv);

        

        // 튜토리얼 진행 중이었다면, 튜토리얼 스텝을 저장한다
        if (SingletonBehaviour<TutorialManager>.Instance.IsProgressTutorial(eTutorialType.NORMAL))
        {
            SingletonBehaviour<TutorialManager>.Instance.ReqSendSaveStep();
        }
        
        // 튜토리얼 진행 중이 아니라면
        if( SingletonBehaviour<TutorialManager>.Instance.IsProgressTutorial() == false &&
            MenuMain.instance != null &&
            MatchManager.Instance.m_PlayStartContent == eCONTENT.NOTHING )
        {
            // The reward popup is only queued when no tutorial is running, the main menu exists
            // and the match did not start from other content. It is added under the MATCH_REWARD
            // slot and the popup queue is then started.
            GameObject RewardPopup = MenuMain.instance.CreateMainMatchRewardPopup();

            RewardPopup.GetComponent<MainMatchRewardPopup>().SetMatchComplete(RepData);
            SingletonBehaviour<MainDirectShowPopupManager>.Instance.AddObject(RewardPopup, (int)MainDirectShowPopupManager.ePopupIndex.MATCH_REWARD);
            SingletonBehaviour<MainDirectShowPopupManager>.Instance.PlayShowPopup();
        }
    }

    /// <summary>
    /// 올스타전 매치 결과
    /// </summary>
    /// <param name="msg"></param>
    void OnRecv_SC_AllStarMatchComplete(SC_AllStarMatchComplete msg)
    {
        // Only the stored all-star room info is cleared. The rest of the reply is not read.
        MatchManager.Instance.MyAllStarRoomInfo.Clear();
    }
    
    void OnRecv_SC_UpdateUserExp(SC_UpdateUserExp RepData)
    {
        // Outside the battle scene, the top bar's pending increment display is destroyed before
        // the new values land.
        if (SingletonBehaviour<LoadSceneManager>.Instance.eLoadScene != eSCENE.BATTLE)
        {
            if (MenuMain.instance != null)
                MenuMain.instance.MainTopUserInfo.GetComponent<TopUserInfo>().DestroyIncUserInfo();
        }

        // The old level is captured before any overwrite so a change can be detected. For example,
        // going from 9 to 10 triggers the achievement checks, the level event and a new package
        // request, while staying at 10 triggers none of them.
        ushort oldUserLv = SingletonBehaviour<PlayerAssetManager>.Instance.Level;
        SingletonBehaviour<PlayerAssetManager>.Instance.AssetInfo.HomeExp = (uint)RepData.current_exp;
        SingletonBehaviour<PlayerAssetManager>.Instance.AssetInfo.HomeLv = (ushort)RepData.current_level;
        SingletonBehaviour<PlayerAssetManager>.Instance.AssetInfo.HomeMaxExp = (uint)RepData.max_exp;

        SingletonBehaviour<PlayerAssetManager>.Instance.EarnedExp = RepData.earned_exp;
        SingletonBehaviour<PlayerAssetManager>.Instance.Level = (ushort)RepData.current_level;
        SingletonBehaviour<PlayerAssetManager>.Instance.Exp = (uint)RepData.current_exp;

        if (oldUserLv != SingletonBehaviour<PlayerAssetManager>.Instance.Level)
        {
            // 플랫폼 레벨업시 trophy 업데이트
            SingletonBehaviour<GooglePlayManager>.Instance.CheckRankAchievement(SingletonBehaviour<PlayerAssetManager>.Instance.Level);
            SingletonBehaviour<GameCenterManager>.Instance.CheckRankAchievement(SingletonBehaviour<PlayerAssetManager>.Instance.Level);

			// 파티 트랙 전송
            Singleton<PartytrackManager>.Instance.SendEventLv(SingletonBehaviour<PlayerAssetManager>.Instance.Level);

            // 밸런스 팩은 레벨이 바뀔때마다 요청합니다.	
            ReqBeginnerPackageInfo();
        }
    }
    
    /// <summary>
    /// 사용자의 레벨 업!
    /// </summary>
    /// <param name="RepData"></param>
    void OnRecv_SC_UserLevelUp(SC_UserLevelUp RepData)
    {
        Debug.Log("Recv SC_UserLevelUp");
        // Only AssetInfo.HomeLv changes here. The manager's Level field and the level-change
        // actions in OnRecv_SC_UpdateUserExp are not touched.
        SingletonBehaviour<PlayerAssetManager>.Instance.AssetInfo.HomeLv = (ushort)RepData.new_level;
    }
}
