using UnityEngine;
using System;
using System.Collections.Generic;
using System.Net.Sockets;
#if UNITY_WP8
using MarketPlace = Microsoft.Phone.Marketplace;
using Microsoft.Phone.Net.NetworkInformation;
#endif

public partial class NetworkManager : SingletonBehaviour<NetworkManager>
{
	#region PVP
	/// <summary>
	/// 지니아 리그 정보 기본 데이터 수신(unit packet)
	/// </summary>
	/// <param name="msg">PACKET</param>
	private void OnRecv_SC_GalaxyInfoError(SC_GalaxyInfoError msg)
	{
		string[] paramArray = null;
		string errorStr = string.Empty;

		if (msg.error_code == (int)eGalaxyInfoError.SURPPORT_ERROR)
			errorStr = "ui_pvp_setting_surpport_error";
		if (msg.error_code == (int)eGalaxyInfoError.DECK_ERROR)
			errorStr = "ui_pvp_setting_deck_error";
		if (msg.error_code == (int)eGalaxyInfoError.TOURNAMENT_ERROR)
			errorStr = "ui_pvp_setting_tonerment_error";

		if (string.IsNullOrEmpty(errorStr) == false)
		{
			MsgBoxManager.Instance.MsgBoxNotice.Open(null,
													 "ui_pvp_setting_error_title",
													 errorStr);
		}

		// pvp 지니아 세팅을 토너먼트에 했을 경우 오픈되지 않았으므로 다시 세팅한다.
		if (msg.error_code == (int)eGalaxyInfoError.TOURNAMENT_ERROR)
		{
			if (MenuMain.instance != null)
			{
				Singleton<PVPManager>.Instance.PVPType = ePVPTYPE.ARENA;
				Singleton<PVPManager>.Instance.SendPVPInfoMsg(MenuMain.instance.gameList.transform.Find(eCONTENT.PVP.ToString()).GetComponent<GameList>());
			}
		}
	}

	/// <summary>
	/// 지니아 시작 패킷 수신(unit packet)
	/// </summary>
	/// <param name="msg">PACKET</param>
	private void OnRecv_SC_GalaxyMatchStart(SC_GalaxyMatchStart msg)
	{
		if (msg.error_code == 1)
		{
			MsgBoxManager.Instance.MsgBoxNotice.Open(BackPVPLeagueScene,
													 "ui_pvp_reset_error_title",
													 "ui_friend_server_error");
			return;
		}
		else if (msg.error_code == 2)
		{
			MsgBoxManager.Instance.MsgBoxNotice.Open(null,
													 string.Empty,
													 "ui_pvp_battleball_shortage_error");
			return;
		}
		else if (msg.error_code == 3)
		{
			MsgBoxManager.Instance.MsgBoxNotice.Open(BackPVPLeagueScene,
													 "ui_pvp_reset_error_title",
													 "ui_pvp_initialization_start_fail");
			return;
		}
		else if (msg.error_code == 4)
		{
			MsgBoxManager.Instance.MsgBoxNotice.Open(null, 
													 "ui_pvp_reset_error_title", 
													 "ui_pvp_initialization_situation_fail");
			return;
		}

		MenuMain.instance.teamformationView.OnGameStart();
	}

	/// <summary>
	/// PVP 에러시 팀 설정 화면으로 복귀
	/// </summary>
	private void BackPVPLeagueScene()
	{
		Singleton<PVPLeagueManager>.Instance.LeagueResetBack = true;
		MenuMain.instance.onGotoBack();

		CS_GalaxyInfo sendMsg = new CS_GalaxyInfo();
		SingletonBehaviour<NetworkManager>.Instance.ReqSendMsg(sendMsg);
	}

	/// <summary>
	/// 지니아 전투가 끝났을 때
	/// 지니아는 최초 로그인시 다른 팀으로 세팅한 뒤 보상을 받아야 하기 때문에 
	/// SC_UpdateWithdrawScore 에서 세팅 형태로 바뀐다.
	/// </summary>
	/// <param name="msg">PACKET</param>
	private void OnRecv_SC_GalaxyMatchComplete(SC_GalaxyMatchComplete msg)
	{
		Singleton<MatchManager>.Instance.InitSendFailCompleteMsg();
		if (msg.error_code == (int)eGalaxyMatchComplete.REPEAT_MSG)
			return;

		Singleton<PVPLeagueManager>.Instance.MatchCompleteMsg = new SC_GalaxyMatchComplete();
		Singleton<PVPLeagueManager>.Instance.MatchCompleteMsg.earn_exp = msg.earn_exp;
		Singleton<PVPLeagueManager>.Instance.MatchCompleteMsg.exp_plus = msg.exp_plus;
		Singleton<PVPLeagueManager>.Instance.MatchCompleteMsg.error_code = msg.error_code;
		Singleton<PVPLeagueManager>.Instance.MatchCompleteMsg.result = msg.result;

		if (SingletonBehaviour<TutorialManager>.Instance.IsProgressTutorial() == false)
		{
			if (MenuMain.instance != null)
			{
				GameObject createObj = MenuMain.instance.CreateMainMatchRewardPopup();
				createObj.GetComponent<MainMatchRewardPopup>().SetMatchComplete(msg);

				SingletonBehaviour<MainDirectShowPopupManager>.Instance.AddObject(createObj, (int)MainDirectShowPopupManager.ePopupIndex.MATCH_REWARD);
				SingletonBehaviour<MainDirectShowPopupManager>.Instance.PlayShowPopup();
			}
		}
	}

	/// <summary>
	/// PVP 리그 보상만 뿌릴 때
	/// </summary>
	/// <param name="msg">PACKET</param>
	private void OnRecv_SC_GalaxyMatchRewardInfo(SC_GalaxyMatchRewardInfo msg)
	{
		if (Singleton<PVPLeagueManager>.Instance.LeagueComplete == true)
			return;

		Singleton<PVPLeagueManager>.Instance.LeagueCompleteMsg = new SC_GalaxyLeagueComplete();
		//IsLeagueRewardOnly 가 true 이면 로그인 할 경우 보상 팝업이 뜨지 않는다.
		Singleton<PVPLeagueManager>.Instance.LeagueComplete = true;
		Singleton<PVPLeagueManager>.Instance.IsLeagueRewardOnly = true;

		Singleton<PVPLeagueManager>.Instance.LeagueCompleteMsg.earn_score = PlayerPrefs.GetInt(Singleton<OptionManager>.Instance.GetPlayerPrefsKey("SaveLeagueCompleteEC"), -999);
		Singleton<PVPLeagueManager>.Instance.LeagueCompleteMsg.final_league = (byte)PlayerPrefs.GetInt(Singleton<OptionManager>.Instance.GetPlayerPrefsKey("SaveLeagueCompleteFL"), -999);
		Singleton<PVPLeagueManager>.Instance.LeagueCompleteMsg.pvp_score = PlayerPrefs.GetInt(Singleton<OptionManager>.Instance.GetPlayerPrefsKey("SaveLeagueCompletePS"), -999);
		Singleton<PVPLeagueManager>.Instance.LeagueCompleteMsg.earn_match_score = PlayerPrefs.GetInt(Singleton<OptionManager>.Instance.GetPlayerPrefsKey("SaveLeagueCompleteEMC"), -999);

		Singleton<PVPLeagueManager>.Instance.LeagueCompleteMsg.gp = msg.gp;
		Singleton<PVPLeagueManager>.Instance.LeagueCompleteMsg.gold = msg.gold;
		Singleton<PVPLeagueManager>.Instance.LeagueCompleteMsg.gold_plus = msg.gold_plus;
		Singleton<PVPLeagueManager>.Instance.LeagueCompleteMsg.stone_box = msg.spirit_stone_box;
		Singleton<PVPLeagueManager>.Instance.LeagueCompleteMsg.gp_daebak = msg.gp_daebak;
		Singleton<PVPLeagueManager>.Instance.LeagueCompleteMsg.gold_daebak = msg.gold_daebak;
		Singleton<PVPLeagueManager>.Instance.LeagueCompleteMsg.stone_box_daebak = msg.stone_box_daebak;

		if (SubSceneManager.Instance != null)
		{
			SubScene subScene = SubSceneManager.Instance.GetLoadedSubScene(eSUBSCENE.PVP);
			if (subScene != null)
			{
				SubScene_PVP pvpScene = (SubScene_PVP)subScene;
				pvpScene.SetShowLeagueRewardPopup();
			}
		}
	}

	/// <summary>
	/// 지니아 리그가 종료되었을 때
	/// </summary>
	/// <param name="msg">PACKET</param>
	private void OnRecv_SC_GalaxyLeagueComplete(SC_GalaxyLeagueComplete msg)
	{
		Singleton<PVPLeagueManager>.Instance.LeagueCompleteMsg = new SC_GalaxyLeagueComplete();
		Singleton<PVPLeagueManager>.Instance.LeagueComplete = true;
		Singleton<PVPLeagueManager>.Instance.IsLeagueRewardOnly = false;

		PlayerPrefs.SetInt(Singleton<OptionManager>.Instance.GetPlayerPrefsKey("SaveLeagueCompleteEC"), msg.earn_score);
		Singleton<PVPLeagueManager>.Instance.LeagueCompleteMsg.earn_score = msg.earn_score;
		PlayerPrefs.SetInt(Singleton<OptionManager>.Instance.GetPlayerPrefsKey("SaveLeagueCompleteFL"), msg.final_league);
		Singleton<PVPLeagueManager>.Instance.LeagueCompleteMsg.final_league = msg.final_league;
		PlayerPrefs.SetInt(Singleton<OptionManager>.Instance.GetPlayerPrefsKey("SaveLeagueCompletePS"), msg.pvp_score);
		Singleton<PVPLeagueManager>.Instance.LeagueCompleteMsg.pvp_score = msg.pvp_score;
		PlayerPrefs.SetInt(Singleton<OptionManager>.Instance.GetPlayerPrefsKey("SaveLeagueCompleteEMC"), msg.earn_match_score);
		Singleton<PVPLeagueManager>.Instance.LeagueCompleteMsg.earn_match_score = msg.earn_match_score;

		Singleton<PVPLeagueManager>.Instance.LeagueCompleteMsg.gp = msg.gp;
		Singleton<PVPLeagueManager>.Instance.LeagueCompleteMsg.gold = msg.gold;
		Singleton<PVPLeagueManager>.Instance.LeagueCompleteMsg.gold_plus = msg.gold_plus;
		Singleton<PVPLeagueManager>.Instance.LeagueCompleteMsg.stone_box = msg.stone_box;
		Singleton<PVPLeagueManager>.Instance.LeagueCompleteMsg.gp_daebak = msg.gp_daebak;
		Singleton<PVPLeagueManager>.Instance.LeagueCompleteMsg.gold_daebak = msg.gold_daebak;
		Singleton<PVPLeagueManager>.Instance.LeagueCompleteMsg.stone_box_daebak = msg.stone_box_daebak;

		if (SubSceneManager.Instance != null)
		{
			SubScene subScene = SubSceneManager.Instance.GetLoadedSubScene(eSUBSCENE.PVP);
			if (subScene != null)
			{
				SubScene_PVP pvpScene = (SubScene_PVP)subScene;
				pvpScene.SetShowLeagueRewardPopup();
			}
		}
	}

	/// <summary>
	/// 지니아 리셋 완료 패킷
	/// </summary>
	/// <param name="msg">PACKET</param>
	private void OnRecv_SC_GalaxyLeagueReset(SC_GalaxyLeagueReset msg)
	{
		Singleton<PVPLeagueManager>.Instance.RemainResetTime = msg.remain_reset_time;
		Singleton<PVPLeagueManager>.Instance.PrevEnterSeason = -1;
		Singleton<PVPLeagueManager>.Instance.PrevEnterScore = -1;
		Singleton<PVPLeagueManager>.Instance.PrevEnterStage = -1;

		if (msg.error_code == (int)eGalaxyLeagueReset.REAL_COIN_NOT_ENOUGH)
		{
			MsgBoxManager.Instance.MsgBoxNotice.Open(null, string.Empty, "ui_pvp_reset_error");
		}
		else if (msg.error_code == (int)eGalaxyLeagueReset.RESET_FAIL)
		{
			MsgBoxManager.Instance.MsgBoxNotice.Open(null,
													 "ui_pvp_reset_fail_title",
													 "ui_pvp_reset_fail");
		}
		else if (msg.error_code == (int)eGalaxyLeagueReset.RESET_WRONG_SITUATION)
		{
			MsgBoxManager.Instance.MsgBoxNotice.Open(null,
				"ui_pvp_initialization_popup_title",
				"ui_pvp_initialization_reset_fail");
		}
	}

	/// <summary>
	/// 지니아 없는 사이에 이긴 경우
	/// </summary>
	/// <param name="msg">PACKET</param>
	private void OnRecv_SC_GalaxyAwayReward(SC_GalaxyAwayReward msg)
	{
		Singleton<PVPLeagueManager>.Instance.AwayRewardMsg = new SC_GalaxyAwayReward();
		Singleton<PVPLeagueManager>.Instance.AwayReward = true;
		Singleton<PVPLeagueManager>.Instance.AwayRewardMsg.away_win_cnt = msg.away_win_cnt;
		Singleton<PVPLeagueManager>.Instance.AwayRewardMsg.total_gold_reward = msg.total_gold_reward;

		if (SubSceneManager.Instance == null)
			return;

		SubScene subScene = SubSceneManager.Instance.GetLoadedSubScene(eSUBSCENE.PVP);
		if (subScene != null)
		{
			SubScene_PVP pvpScene = (SubScene_PVP)subScene;
			pvpScene.SetShowAwayWinPopup();
		}
	}

	/// <summary>
	/// 리그 승급시 보상(재화)
	/// </summary>
	/// <param name="msg">PACKET</param>
	private void OnRecv_SC_GalaxyPromoteReward(SC_GalaxyPromoteReward msg)
	{
		Debug.Log(string.Format(" SC_GalaxyPromoteReward {0},{1},{2},{3}", msg.prev_league_index, msg.cur_league_index, msg.earn_crystal, msg.earn_chawonsuk));

		SC_GalaxyPromoteReward earnCoinMsg = new SC_GalaxyPromoteReward();
		earnCoinMsg.prev_league_index = msg.prev_league_index;
		earnCoinMsg.cur_league_index = msg.cur_league_index;
		earnCoinMsg.earn_crystal = msg.earn_crystal;
		earnCoinMsg.earn_chawonsuk = msg.earn_chawonsuk;

		Singleton<PVPLeagueManager>.Instance.PromoteReward = true;
		Singleton<PVPLeagueManager>.Instance.PromoteRewardMsg = earnCoinMsg;

		if (SubSceneManager.Instance != null)
		{
			SubScene subScene = SubSceneManager.Instance.GetLoadedSubScene(eSUBSCENE.PVP);
			if (subScene != null)
			{
				SubScene_PVP pvpScene = (SubScene_PVP)subScene;
				pvpScene.SetShowPromoteRewardPopup();
			}
		}
	}
	#endregion

	#region SpiritStone

	private void OnRecv_SC_Item_Add( SC_Item_Add msg )
	{
		// 인벤토리에 해당 영물을 추가
		Singleton<SpiritStoneInventory>.Instance.AddSpiritStone( new SpiritStone( msg.item ) );

		if( SpiritStoneManageMain.Instance != null )
		{
			SpiritStoneManageMain.Instance.OnRecvDel();
		}
	}

	private void OnRecv_SC_Item_Update( SC_Item_Update msg )
	{
		SpiritStone SpiritStone = Singleton<SpiritStoneInventory>.Instance.GetSpiritStone( msg.item.sid );
		if( SpiritStone != null )
		{
			SpiritStone.SetData( msg.item );
		}
	}

	private void OnRecv_SC_Item_Remove( SC_Item_Remove msg )
	{
		Singleton<SpiritStoneInventory>.Instance.RemoveSpiritStone( msg.sid );
	}

	private void OnRecv_SC_Item_Combine( SC_Item_Combine msg )
	{
		if( msg.result != 0 )
		{
			Debug.Log( string.Format( "Error Code - {0}", msg.result ) );

			if( msg.result == (int)eSpiritStoneError.SS_ERR_NOT_ENOUGH_CG )
			{
				MsgBoxManager.Instance.MsgBoxYN.OpenGotoShopForBuyGold( "ui_item_combine", "ui_ch_upg_run_fail_buy" );
				return;
			}

			MsgBoxManager.Instance.MsgBoxNotice.Open( null, "ui_item_combine_title", "ui_friend_server_error" );
			return;
		}

		SpiritStone SpiritStone = Singleton<SpiritStoneInventory>.Instance.GetSpiritStone( msg.new_sid );

		if( SSCombineTab.Instance != null )
		{
			SSCombineTab.Instance.OnRecvCombine( SpiritStone );
		}
	}

	private void OnRecv_SC_Item_List( SC_Item_List msg, int attachedInfoStartOffset )
	{
		if( msg.login_send == true )
			Singleton<SpiritStoneInventory>.Instance.Clear();

		int itemSize = CNetConverter.GetSize<BasicItem>();
		for( int i = 0; i < msg.count; i++ )
		{
			BasicItem basicItem = CNetConverter.ByteArrayToObject<BasicItem>( m_RecvBuf, attachedInfoStartOffset + ( i * itemSize ) );
			Singleton<SpiritStoneInventory>.Instance.AddSpiritStone( new SpiritStone( basicItem ) );
		}

		if( msg.login_send == false )
			Singleton<SpiritStoneInventory>.Instance.IsInit = true;

		if( SpiritStonePopup.Instance != null )
		{
			SpiritStonePopup.Instance.OnRecvSpiritStoneList();
		}
	}

	private void OnRecv_SC_Item_Sell( SC_Item_Sell msg )
	{
		if( msg.result != 0 )
		{
			Debug.Log( string.Format( "Error Code - {0}", msg.result ) );
			return;
		}

		if( SSSellTab.Instance != null )
		{
			SSSellTab.Instance.OnRecvSell( );
		}
	}

	private void OnRecv_SC_Item_Enchant( SC_Item_Enchant msg )
	{
		if( SSEnchantPopupUI.Instance != null )
		{
			SSEnchantPopupUI.Instance.OnRecvEnchant( msg );

			if( SingletonBehaviour<TutorialManager>.Instance.IsTriggerState( (int)eTUTORIALSTATE.IDENTITY_MANAGE ) )
				SingletonBehaviour<TutorialManager>.Instance.SetNextStep();
		}
		else
		{
			if( msg.result != 0 )
			{
				Debug.Log( string.Format( "Error Code - {0}", msg.result ) );

				if( msg.result == (int)eSpiritStoneError.SS_ERR_ENCHANT_NOT_ENOUGH_CG )
				{
					MsgBoxManager.Instance.MsgBoxNotice.OpenShortageGoldNotice(MsgBoxManager.Instance.MsgBoxYN,
																			   "ui_item_none_gold",
																			   "ui_item_none_gold_enc_caution");
					return;
				}
				else if (msg.result == (int)eSpiritStoneError.SS_ERR_ENCHANT_NOT_ENOUGH_STONE)
				{
					MsgBoxManager.Instance.MsgBoxNotice.Open( null,
															  "ui_item_justenc_notenough",
															  "ui_item_justenc_notenough_info" );
					return;
				}
			}
		}

		if (CardManageMain.Instance != null)
		{
			CardManageMain.Instance.OnEvolutionFinished();
		}

		if (MenuMain.instance != null)
		{
			Singleton<MissionRewardManager>.Instance.ShowMissionRewardPopup();
		}
	}

	private void OnRecv_SC_Item_Option_Regrant( SC_Item_Option_Regrant msg, int attachedInfoStartOffset )
	{
		if( msg.result != 0 )
		{
			Debug.Log( string.Format( "Error Code - {0}", msg.result ) );

			if( msg.result == (int)eSpiritStoneError.SS_ERR_OPTREFRESH_NOT_ENOUGH_VIP )
			{
				MsgBoxManager.Instance.MsgBoxNotice.Open( null, "ui_cashshop_vipstone_lack_title", "ui_cashshop_vipstone_lack_info" );
			}

			return;
		}

		SingletonBehaviour<PlayerAssetManager>.Instance.DimensionStone = msg.remain_cost;

		BasicItem basicItem = CNetConverter.ByteArrayToObject<BasicItem>( m_RecvBuf, attachedInfoStartOffset );
		SpiritStone regrantSpiritStone = new SpiritStone( basicItem );

		Singleton<SpiritStoneInventory>.Instance.OptRefershSpiritStone = regrantSpiritStone;

		if( SSEnchantPopupUI.Instance != null )
		{
			SSEnchantPopupUI.Instance.OnRecvOptRefresh( basicItem );
		}
	}

	private void OnRecv_SC_Item_Option_Regrant_Commit( SC_Item_Option_Regrant_Commit msg, int attachedInfoStartOffset )
	{
		if( msg.result != 0 )
		{
			Debug.Log( string.Format( "Error Code - {0}", msg.result ) );
			return;
		}

		BasicItem basicItem = CNetConverter.ByteArrayToObject<BasicItem>( m_RecvBuf, attachedInfoStartOffset );

		Singleton<SpiritStoneInventory>.Instance.OptRefershSpiritStone = null;

		SpiritStone tempItem = Singleton<SpiritStoneInventory>.Instance.SpiritStones[basicItem.sid];
		tempItem.SetData( basicItem );

		if( SSEnchantPopupUI.Instance != null )
		{
			SSEnchantPopupUI.Instance.OnRecvOptSelectDone( basicItem );
		}
	}

	private void OnRecv_SC_Item_Equip( SC_Item_Equip msg )
	{
		if( msg.result != 0 )
		{
			Debug.Log( string.Format( "Error Code - {0}", msg.result ) );
			return;
		}

		if( SpiritStoneManageMain.Instance != null )
		{
			SpiritStoneManageMain.Instance.OnRecvEquip();
		}
	}

	private void OnRecv_SC_Item_Evol( SC_Item_Evol msg )
	{
		if( msg.result != 0 )
		{
			if( msg.result == (int)eSpiritStoneError.SS_ERR_EVOLUTION_NOT_ENOUGH_CG )
			{
				MsgBoxManager.Instance.MsgBoxNotice.OpenShortageGoldNotice(MsgBoxManager.Instance.MsgBoxYN,
																		   "ui_item_none_gold",
																		   "ui_item_none_gold_evol_caution");
			}

			Debug.Log( string.Format( "Error Code - {0}", msg.result ) );
			return;
		}

		MsgBoxManager.Instance.MsgBoxReward.OpenSpiritStoneEvolution( Singleton<SpiritStoneInventory>.Instance.GetSpiritStone( msg.item_sid ) );
	}

	private void OnRecv_SC_Item_Count( SC_Item_Count msg )
	{
		Singleton<SpiritStoneInventory>.Instance.CurSpiritStoneCnt = msg.count;
	}
	#endregion

	#region Daily Event
	private void OnRecv_SC_PrepareDailyEvent( SC_PrepareDailyEvent msg )
	{
		SingletonBehaviour<PlayerAssetManager>.Instance.AssetInfo.DailyLogin = msg.turn;
		SingletonBehaviour<PlayerAssetManager>.Instance.AssetInfo.DailyLoginXml = msg.using_resource;
		SingletonBehaviour<PlayerAssetManager>.Instance.AssetInfo.RemainDailyTime = msg.remain_this_event;
		SingletonBehaviour<PlayerAssetManager>.Instance.EndDailyEvent = DateTime.Now.AddSeconds( msg.remain_this_event );
	}
	#endregion

	/// <summary>
	/// 전력을 변경시 자원정보를 변경해준다.
	/// </summary>
	private void OnRecv_SC_UpdateGlobe(SC_UpdateGlobe msg)
	{
		SingletonBehaviour<PlayerAssetManager>.Instance.Globe = msg.globe;
		SingletonBehaviour<PlayerAssetManager>.Instance.Globe_RemainRefill_Time = msg.remain_next_refill_time;
	}

	private void OnRecv_SC_Update_ClubBall(SC_Update_ClubBall msg)
	{
		SingletonBehaviour<PlayerAssetManager>.Instance.ClubGlobe = msg.remain;
		SingletonBehaviour<PlayerAssetManager>.Instance.ClubGlobe_RemainRefill_Time = msg.remain_second * 1000;
	}
	/// <summary>
	/// new club item List
	/// </summary>
	/// <param name="msg"></param>
	/// <param name="attachedInfoStartOffset"></param>
	private void OnRecv_SC_Club_Item_List(SC_Club_Item_List msg, int attachedInfoStartOffset)
	{
		if((msg.master == true && Singleton<ClubItemInventory>.Instance.IsInitMaster == true) ||
			(msg.master == false && Singleton<ClubItemInventory>.Instance.IsInitNormal == true))
			return;

		Int32 clubItemSize = CNetConverter.GetSize<Club_Item>();
		Singleton<ClubItemInventory>.Instance.Clear(msg.master);
		//리스트로 받아옴
		for(int i = 0; i < msg.count; ++i)
		{
			Club_Item clubItem = CNetConverter.ByteArrayToObject<Club_Item>(SingletonBehaviour<NetworkManager>.Instance.RecvBuf, attachedInfoStartOffset + (i * clubItemSize));
			Singleton<ClubItemInventory>.Instance.SetClubItem(clubItem);
		}

		if(msg.master == true)
			Singleton<ClubItemInventory>.Instance.IsInitMaster = true;
		else
			Singleton<ClubItemInventory>.Instance.IsInitNormal = true;
	}

	private void OnRecv_SC_Club_Item_List_Login(SC_Club_Item_List_Login msg, int attachedInfoStartOffset)
	{
		Singleton<ClubItemInventory>.Instance.ClearAll();

		Int32 clubItemSize = CNetConverter.GetSize<Club_Item>();
		for(int i = 0; i < msg.count; i++)
		{
			Club_Item clubItem = CNetConverter.ByteArrayToObject<Club_Item>(m_RecvBuf, attachedInfoStartOffset + (i * clubItemSize));
			Singleton<ClubItemInventory>.Instance.SetClubItem(clubItem);
		}

		Singleton<ClubItemInventory>.Instance.IsInitNormal = true;
	}

	private void OnRecv_SC_UpdateGiftBox(SC_UpdateGiftBox msg)
	{
		Singleton<CashPriceManager>.Instance.OnUpdateGiftBox(msg);
		if(MenuMain.instance != null && MenuMain.instance.CurPage == eMAINPAGE.MAIN)
			MenuMain.instance.GiftBox.Refresh();
	}

	private void OnRecv_SC_UseGiftBox(SC_UseGiftBox msg)
	{
		if(msg.result == 0 && MsgBoxManager.Instance != null)
		{
			MsgBoxManager.Instance.MsgBoxReward.OpenGiftResult((eRewardType)msg.type, msg.value);
		}
	}

	private void OnRecv_SC_Buff(SC_Buff msg)
	{
		if(msg.type == 0)
		{
			//교체 후 추가
			BasicBuffInfo rBuff = SingletonBehaviour<PlayerAssetManager>.Instance.GetBasicBuffInfo(msg.buff.buff_id);
			if(rBuff != null)
				SingletonBehaviour<PlayerAssetManager>.Instance.BuffList.Remove(rBuff);

			BasicBuffInfo buffinfo = new BasicBuffInfo();
			buffinfo.BuffInfo = msg.buff;
			buffinfo.EndTime = System.DateTime.Now.AddSeconds(msg.buff.remain_time);
			SingletonBehaviour<PlayerAssetManager>.Instance.BuffList.Add(buffinfo);
		}
		else if(msg.type == 1)
		{
			//연장일때
			BasicBuffInfo rBuff = SingletonBehaviour<PlayerAssetManager>.Instance.GetBasicBuffInfo(msg.buff.buff_id);
			if(rBuff != null)
			{
				rBuff.BuffInfo = msg.buff;
				rBuff.EndTime = System.DateTime.Now.AddSeconds(msg.buff.remain_time);

				BuffItem rItem = SingletonBehaviour<DBManager>.Instance.GetBuffItem(rBuff.BuffInfo.buff_id);
				if(rItem != null && rItem.buff_type == 1)
					MsgBoxManager.Instance.MsgBoxNotice.Open(null, "ui_buffevent_extend_title", "ui_buffevent_extend_exp");
				else if(rItem != null && rItem.buff_type == 2)
					MsgBoxManager.Instance.MsgBoxNotice.Open(null, "ui_buffevent_extend_title", "ui_buffevent_extend_gold");
			}
		}
		else if(msg.type == 2)
		{
			//리스트에서 지워줍니다.
			BasicBuffInfo rBuff = SingletonBehaviour<PlayerAssetManager>.Instance.GetBasicBuffInfo(msg.buff.buff_id);
			if(rBuff != null)
				SingletonBehaviour<PlayerAssetManager>.Instance.BuffList.Remove(rBuff);
		}

		SingletonBehaviour<PlayerAssetManager>.Instance.UpdateBuffItem();
	}

	private void OnRecv_SC_BuffList(SC_BuffList msg, int attachedInfoStartOffset)
	{
		SingletonBehaviour<PlayerAssetManager>.Instance.BuffList.Clear();

		int loopint = CNetConverter.GetSize<BasicBuff>();

		for(int i = 0; i < msg.buff_count; ++i)
		{
			BasicBuff rBuff = CNetConverter.ByteArrayToObject<BasicBuff>(m_RecvBuf, attachedInfoStartOffset + (loopint * i));
			BasicBuffInfo buffinfo = new BasicBuffInfo();
			buffinfo.BuffInfo = rBuff;
			buffinfo.EndTime = System.DateTime.Now.AddSeconds(rBuff.remain_time);
			SingletonBehaviour<PlayerAssetManager>.Instance.BuffList.Add(buffinfo);
		}

		SingletonBehaviour<PlayerAssetManager>.Instance.UpdateBuffItem();
	}

	private void OnRecv_SC_LoveList(SC_LoveList msg, int attachedInfoStartOffset)
	{
		// * 팀호감 리셋
		SingletonBehaviour<PlayerAssetManager>.Instance.TeamAffectionCard = 0;
		SingletonBehaviour<PlayerAssetManager>.Instance.TeamAffectionId = 0;

		// * 팀호감 데이터 리스트
		SingletonBehaviour<PlayerAssetManager>.Instance.m_TeamAffectionList.Clear();

		Int32 basicLoveSize = CNetConverter.GetSize<BasicLove>();
		for(int i = 0; i < msg.love_count; ++i)
		{
			BasicLove love = CNetConverter.ByteArrayToObject<BasicLove>(m_RecvBuf, attachedInfoStartOffset + (i * basicLoveSize));
			BasicTeamAffection BTA = new BasicTeamAffection(love);
			SingletonBehaviour<PlayerAssetManager>.Instance.m_TeamAffectionList.Add(BTA.card_tid, BTA);
		}
	}

	private void OnRecv_SC_LoveEvent(SC_LoveEvent msg)
	{
		SingletonBehaviour<PlayerAssetManager>.Instance.TeamAffectionCard = msg.love_card_tid;
		SingletonBehaviour<PlayerAssetManager>.Instance.TeamAffectionId = msg.love_id;

		SingletonBehaviour<PlayerAssetManager>.Instance.TeamAffectionCard = 0;
		SingletonBehaviour<PlayerAssetManager>.Instance.TeamAffectionId = 0;

	}

	private void OnRecv_SC_LoveResult(SC_LoveResult msg)
	{
	}

	private void OnRecv_SC_Club_Pvp_Before_Rank(SC_Club_Pvp_Before_Rank msg)
	{
		// * 클럽 정보가 뿌려지기전에 받아오는 일정 패킷. 
		Singleton<ClubManager>.Instance.ClubRankDueTime = System.DateTime.Now + new TimeSpan(0, 0, msg.vaild_second);
		if(msg.before_season_id != 0 )
			Singleton<ClubManager>.Instance.PrevSeasonRank = msg;
	}

	private void OnRecv_SC_UpdateBossMileage(SC_UpdateBossMileage msg)
	{
		SingletonBehaviour<PlayerAssetManager>.Instance.SeasonEndTime = System.DateTime.Now.AddSeconds(msg.remain_second);
		SingletonBehaviour<PlayerAssetManager>.Instance.IsBossOpen = msg.isOpen;
		SingletonBehaviour<PlayerAssetManager>.Instance.BossPoint = msg.value;
		SingletonBehaviour<PlayerAssetManager>.Instance.BossPointIcon = msg.icon;
	}

	private void OnRecv_SC_UpdateEventMileage(SC_UpdateEventMileage msg)
	{
		SingletonBehaviour<PlayerAssetManager>.Instance.EventMileageSeasonEndTime = System.DateTime.Now.AddSeconds(msg.remain_second);
		SingletonBehaviour<PlayerAssetManager>.Instance.IsEventMileageOpen = msg.isOpen;
		SingletonBehaviour<PlayerAssetManager>.Instance.EventMileage = msg.value;
		SingletonBehaviour<PlayerAssetManager>.Instance.EventMileageIcon = msg.icon;
	}

	private void OnRecv_SC_SkillUse_ItemGacha(SC_SkillUse_ItemGacha msg)
	{
		if(ManagementMain.Instance != null)
		{
			ManagementMain.Instance.SpiritStoneProduceID = msg.item_id;
		}
	}

	private void OnRecv_SC_ArenaInfo(SC_ArenaInfo msg, int attachedInfoStartOffset)
	{
		// * Arena 토너먼트 정보 구조체를 파싱하여 정보 갱신
		Singleton<PVPArenaManager>.Instance.SetPVPArenaInfo(msg, attachedInfoStartOffset);

		if (SubSceneManager.Instance != null)
		{
			SubScene subScene = SubSceneManager.Instance.GetLoadedSubScene(eSUBSCENE.PVP);
			if (subScene != null)
			{
				SubScene_PVP pvpScene = (SubScene_PVP)subScene;
				pvpScene.UpdatePVPArenaInfo();
			}
			else
			{
				Debug.Log(@"Unloaded PVP Scene");
			}
		}
	}

	private void OnRecv_SC_ArenaTargetInfo(SC_ArenaTargetInfo msg)
	{
		// * Arena 토너먼트 상대 매치 정보 로비로 (unit.packet)
		Singleton<PVPArenaManager>.Instance.SetPVPArenaTargetInfo(msg);
	}

	private void OnRecv_SC_ArenaMatchStart(SC_ArenaMatchStart msg)
	{
		if(msg.error_code == 1)
		{ 
			MsgBoxManager.Instance.MsgBoxNotice.Open(null, "ui_pvp_arena_title", "ui_battleresult_love_error");
		}
		else
		{
			MenuMain.instance.teamformationView.OnGameStart();
		}
	}

}
