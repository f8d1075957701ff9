/*
 * Handles server replies for club search, join and join-cancel, member check-in, club war suit
 * equip and enchant, and the hub guest-account bind, plus setting the cipher key and the login
 * seed. Handlers with attached data read it from m_RecvBuf, starting at the offset passed in.
 * Guest binding is a chain: HubGuestBind and AcquireUidDone ask the server whether data exists,
 * and the reply leads to GuestBindData. GuestBindDone then runs twice, first fetching "user/me"
 * and then sending CS_GuestBind, with saveUseGuest and m_jsonBind holding state between the steps.
 * A successful bind resets the network and chat managers and returns to the login scene.
 */
using System.Collections.Generic;
using UnityEngine;
using System;
using System.Text;
using System.Runtime.InteropServices;
using Random = UnityEngine.Random;

public partial class NetworkManager : SingletonBehaviour<NetworkManager>
{
	private void OnRecv_SC_Club_Search_List(SC_Club_Search_List msg, int attachedInfoStartOffset)	//	검색결과
	{
		// Club records lie back to back after the offset, so record i starts at offset + i * size;
		// with size 40 and count 3 they start at offset, offset+40 and offset+80.
		int nBasicClubSizeWON = CNetConverter.GetSize<BasicClubOther>();
		var list = new List<BasicClub>();
		for (int i = 0; i < msg.count; i++)
		{
			BasicClubOther c = CNetConverter.ByteArrayToObject<BasicClubOther>(m_RecvBuf, attachedInfoStartOffset + i * nBasicClubSizeWON);
			list.Add(c.ToBasicClub());
		}
		// With no panel open, the parsed list is dropped.
		if (ClubMainPanel.Instance != null)
		{
			ClubMainPanel.Instance.SetSearchClubList(list);
		}
	}

	private void OnRecv_SC_Club_Join(SC_Club_Join msg)									//	가입신청 결과
	{
		// Result 1 gets its own DB-error text. Other unaccepted codes build a key from the code,
		// so result 7 opens "ui_club_join_popup_error7". Codes 0, 205 and 8 go on to the panel,
		// and only 8 sets the second argument to true.
		if (msg.result == 1)//DB Error
		{
			if (MsgBoxManager.Instance != null)
				MsgBoxManager.Instance.MsgBoxNotice.Open(null, "ui_club_join_popup_title", "ui_forum_error_db_error", null, null, false);
			return;
		}
		else if (msg.result != 0 && msg.result != 205 && msg.result != 8) //SUCCESS or IS_CLUB_MEMBER or IS_CLUB_MEMBER_DELETED
		{
			if (MsgBoxManager.Instance != null)
				MsgBoxManager.Instance.MsgBoxNotice.Open(null, "ui_club_join_popup_title", "ui_club_join_popup_error" + msg.result, null, null, false);
			return;
		}

		if (ClubMainPanel.Instance != null)
			ClubMainPanel.Instance.RecvJoinMsg(msg.club_sid, msg.result == 8);
	}

	private void OnRecv_SC_Club_Join_Cancel(SC_Club_Join_Cancel msg)					//가입신청 취소 결과
	{
		if (msg.result == 1)//DB Error
		{
			if (MsgBoxManager.Instance != null)
				MsgBoxManager.Instance.MsgBoxNotice.Open(null, "ui_club_join_cancel_button", "ui_forum_error_db_error", null, null, false);
			return;
		}
		else if (msg.result != 0 && msg.result != 2)//SUCCESS or IS_NOT_CLUB_MEMBER
		{
			if (MsgBoxManager.Instance != null)
				MsgBoxManager.Instance.MsgBoxNotice.Open(null, "ui_club_join_cancel_button", "ui_club_join_cancel_error" + msg.result, null, null, false);
			return;
		}

		if (ClubMainPanel.Instance != null)
			ClubMainPanel.Instance.RecvJoinCancelMsg();
	}


	private void OnRecv_SC_Club_Mem_CheckIn(SC_Club_Mem_CheckIn msg)
	{
		Singleton<MissionRewardManager>.Instance.ShowMissionRewardPopup();
	}


	private void OnRecv_SC_Encryption(SC_Encryption msg, int attachedInfoStartOffset)
	{
		// The key is a Base64 string of msg.key_length bytes. Convert.FromBase64String throws
		// FormatException on invalid Base64, and then Init is never reached.
		string encKey = Util.GetStringTrimNull(m_RecvBuf, attachedInfoStartOffset, msg.key_length);

		byte[] key = Convert.FromBase64String(encKey);

		Cipher.NetCipher.Init(key);
	}

	public void ReqClubItemList(bool isMaster)														//	클럽원 아이템 리스트 요청
	{
		// The local inventory for the given isMaster flag is cleared before the request goes out.
		Singleton<ClubItemInventory>.Instance.Clear(isMaster);

		var pckMsg = new CS_Club_Item_List();
		pckMsg.club_sid = Singleton<ClubManager>.Instance.GetClubSID();
		pckMsg.master = isMaster;
		ReqSendMsg(pckMsg, false);
	}

	void OnRecv_SC_Suit_Equip(SC_Suit_Equip msg)				//	슈트 장착 결과
	{
		// Only result 4 (gold shortage) shows a message. Any other failure returns without
		// feedback.
		if (msg.result != 0)
		{
			if (msg.result == 4)
				MsgBoxManager.Instance.MsgBoxNotice.OpenShortageGoldNotice(MsgBoxManager.Instance.MsgBoxYN, "ui_item_none_gold", "ui_item_none_gold_unequip_caution");

			return;
		}

		SubScene subScene = SubSceneManager.Instance.GetLoadedSubScene(eSUBSCENE.SUIT_EQUIP_SELECTION);
		if (subScene != null)
		{
			(subScene as SubScene_SuitEquipSelection).m_SuitEquipSelection.OnClickCloseBtn();

			if (MsgBoxManager.Instance != null)
				MsgBoxManager.Instance.MsgBoxNotice.Open(null, "ui_clubwar_equip_success_title", "ui_clubwar_equip_success_content", null, null, false);
		}

		// Shared tail with the enchant handler: an open ClubWarItemPopup is refreshed in place,
		// otherwise the item list is requested from the server again.
		if (CardInfoPopup.Instance != null && CardInfoPopup.Instance.gameObject.activeSelf)
			CardInfoPopup.Instance.CloseClubWarItemPopup();

		if (ClubWarItemPopup.Instance != null && ClubWarItemPopup.Instance.gameObject.activeSelf)
			ClubWarItemPopup.Instance.RefreshItems();
		else
			ReqClubItemList(false);

		if (CardManageMain.Instance != null)
			CardManageMain.Instance.OnEvolutionFinished();
	}

	void OnRecv_SC_Suit_Enchant(SC_Suit_Enchant msg)
	{
		if (msg.result != 0)
		{
			if (msg.result == 3)
				MsgBoxManager.Instance.MsgBoxNotice.Open(null, "ui_clubwar_suit_fail_title", "ui_clubwar_suit_fail_content", null, null, false);
			return;
		}

		if (MsgBoxManager.Instance != null)
		{
			// The notice needs the suit row for next_id. If it is missing, no message is shown,
			// but the refresh below still runs. The text receives the value minus one and the
			// value, so an effect value of 5 formats as 4 and 5.
			ClubWarSuit suit = SingletonBehaviour<DBManager>.Instance.GetClubWarSuit(msg.next_id);

			if (suit != null)
			{
				string text = SingletonBehaviour<DBManager>.Instance.GetText("ui_clubwar_item_powerup_success_complete_content");
				MsgBoxManager.Instance.MsgBoxNotice.OpenByFullStrDesc(null, "ui_clubwar_item_powerup_success_complete_title", string.Format(text, suit.ClubWar_Suit_Effect_Value - 1, suit.ClubWar_Suit_Effect_Value), null, null, false);
			}
		}

		if (ClubWarItemPopup.Instance != null && ClubWarItemPopup.Instance.gameObject.activeSelf)
			ClubWarItemPopup.Instance.RefreshItems();
		else
			ReqClubItemList(false);

		if (CardManageMain.Instance != null)
			CardManageMain.Instance.OnEvolutionFinished();
	}


	public void HubGuestBind()
	{
		TurnOnWaitUI(true, eWaitID.NONE);
		// The current guest UID is saved before the hub manager acquires a new one. AcquireUidDone
		// runs when that finishes.
		guestUid = SingletonBehaviour<DRATADEXHubManager>.Instance.GuestUID;
		SingletonBehaviour<DRATADEXHubManager>.Instance.GuestAcquireUid(AcquireUidDone);
	}

	void AcquireUidDone()
	{
		CS_GuestExistData sendMsg = new CS_GuestExistData();
		byte[] uidStr = Encoding.ASCII.GetBytes(SingletonBehaviour<DRATADEXHubManager>.Instance.CandidateUID);
		// CandidateUID is ASCII-encoded, and exactly its byte count is copied into the fixed
		// new_uid field.
		CNetConverter.ByteCopy(uidStr, sendMsg.new_uid, uidStr.Length);
		ReqSendMsg(sendMsg, false);
	}

	void OnRecv_SC_GuestExistData(SC_GuestExistData msg)
	{
		// The wait UI turned on in HubGuestBind is turned off here. Code 0 offers a choice between
		// the present and the existing account. Code 2 binds with useGuest true at once. Code 1
		// and any other code show the same error notice.
		TurnOnWaitUI(false, eWaitID.NONE);
		Debug.Log("SC_GuestExistData " + msg.error_code + "," + Util.GetStringTrimNull(msg.new_uid, 0, 0) + "," + Util.GetStringTrimNull( msg.exist_nickname, 0, 0));
		if (msg.error_code == 0)
		{
			MsgBoxManager.Instance.MsgBox2Btn_hub.Open(SingletonBehaviour<DBManager>.Instance.GetText("ui_hub_select_contents_title"),
				SingletonBehaviour<DBManager>.Instance.GetText("ui_hub_select_contents"),
				Util.GetStringTrimNull(SingletonBehaviour<PlayerAssetManager>.Instance.AssetInfo.NickName, 0, 0) + "\n" + SingletonBehaviour<DBManager>.Instance.GetText("ui_hub_select_present"),
				Util.GetStringTrimNull(msg.exist_nickname, 0, 0) + "\n" + SingletonBehaviour<DBManager>.Instance.GetText("ui_hub_select_existing"),
				() => { GuestBindData(true); },
				() => { GuestBindData(false); },
				null);
		}
		else if( msg.error_code == 1)
		{
			MsgBoxManager.Instance.MsgBoxNotice.Open(null, "G_ui_ios_data_error_title_2", "G_ui_ios_data_error_content_2", null, null, false);
		}
		else if( msg.error_code == 2)
		{
			GuestBindData(true);
		}
		else
		{
			MsgBoxManager.Instance.MsgBoxNotice.Open(null, "G_ui_ios_data_error_title_2", "G_ui_ios_data_error_content_2", null, null, false);
		}
	}

	private void GuestBindData(bool useGuest)
	{
		// The choice is kept in saveUseGuest, because GuestBindDone reads it only after the hub
		// bind call returns.
		saveUseGuest = useGuest;
		TurnOnWaitUI(true, eWaitID.NONE);
		SingletonBehaviour<DRATADEXHubManager>.Instance.GuestBind(GuestBindDone);
	}

	void GuestBindDone( )
	{
		// First pass: with no stored JSON, "user/me" is requested, and the plugin reports back by
		// calling the method named "BindHubUserCallback" on this GameObject, so that name must
		// match. Once the JSON is stored, this branch is skipped and the bind message is sent.
		if( m_jsonBind == null)
		{
			string url = "user/me";

			DRATADEXHub2Plugin.DRATADEXHub.plugin.AsyncRequest(
				url,
				string.Empty,
				gameObject, "BindHubUserCallback");
		}
		else
		{
			TurnOnWaitUI(false, eWaitID.NONE);

			CS_GuestBind sendMsg = new CS_GuestBind();
			// int.Parse throws FormatException if GAME_INDEX is not numeric. Choosing the guest
			// account sends 0, and the other account sends 1.
			sendMsg.game_index = int.Parse(DRATADEXHub2Plugin.DRATADEXHub.GAME_INDEX);
			sendMsg.choice_another_account = (byte)(saveUseGuest ? 0 : 1);

			byte[] uidStr = Encoding.ASCII.GetBytes(SingletonBehaviour<DRATADEXHubManager>.Instance.UID);
			CNetConverter.ByteCopy(uidStr, sendMsg.new_uid, uidStr.Length);

			ReqSendMsg(sendMsg, false);
		}
	}

	void BindHubUserCallback(string strJSON)
	{
		m_jsonBind = new JSONObject(strJSON);
		// On failure, the JSON is reset to null so a later attempt fetches again, and the wait UI
		// is released. On success, GuestBindDone runs again and takes the sending branch.
		if( !m_jsonBind.IsErrorCodeSuccess())
		{
			MsgBoxManager.Instance.MsgBoxNotice.OpenByFullStrDesc(null, "G_ui_ios_hub_error_title_1",
				string.Format(SingletonBehaviour<DBManager>.Instance.GetText("login_galrarex_hive_error"), m_jsonBind.GetField("error_code")), null, null, false);
			m_jsonBind = null;
			TurnOnWaitUI(false, eWaitID.NONE);
			return;
		}
		
		GuestBindDone();
	}

	void OnRecv_SC_GuestBind(SC_GuestBind msg)
	{
		// Codes 0 and 1 both count as bound. IsGuest is cleared before the managers reset, and
		// then the login scene loads.
		if (msg.error_code == 0 || msg.error_code == 1)
		{
			SingletonBehaviour<PlayerAssetManager>.Instance.AssetInfo.IsGuest = false;
			// Previous Log-Out.
			SingletonBehaviour<NetworkManager>.Instance.Initialize();
			SingletonBehaviour<ChatNetworkManager>.Instance.Initialize();
			Singleton<FlagManager>.Instance.Clear();

			SingletonBehaviour<LoadSceneManager>.Instance.LoadScene(eSCENE.LOGIN);
		}
		else
		{
			// already bounded.
			MsgBoxManager.Instance.MsgBoxNotice.Open(null, "ui_hub_select_contents_title", "ui_hub_select_contents", null, null, false);
		}
	}

	void OnRecv_SC_XignCodeSeed(SC_XignCodeSeed msg, int attachedInfoStartOffset)
	{
		// The seed is stored before ReqLogin, so the login request is sent only after this message
		// arrives.
		m_XigncodeCookieSeed = Util.GetStringTrimNull(m_RecvBuf, attachedInfoStartOffset, msg.xigncode_seed_length);
		ReqLogin();
	}
}

public class NetworkWaitUI : MonoBehaviour
{
	public GameObject m_SpinObject;

	protected void Awake()
	{
		// The wait object survives scene loads, including the login reload after a guest bind.
		DontDestroyOnLoad(gameObject);
	}
}
