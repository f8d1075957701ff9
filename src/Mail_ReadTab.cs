/*
 * Drives the inbox tab of the mail screen. It asks the server for the mail list, fills a draggable
 * list panel from the mail manager's list, and turns player clicks into open, claim, claim-all and
 * delete-all requests. Each server reply is handled by a matching receive method that updates the
 * shared mail data, the clicked row and the unread count. m_CurClickItem links a single-mail
 * request to its reply, and a reply whose handle doesn't match it is dropped and clears it.
 * Network receivers are registered on enable and removed on disable.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
public class Mail_ReadTab : MonoBehaviour
{
	public UIDraggablePanel2 m_DragPanel;
	public ShowEffect m_ShowEffect;
	/// <summary>
	/// The row whose single-mail request is waiting for a reply. Replies are matched against its
	/// mail handle, and it is cleared on a mismatch, a failure or a deletion.
	/// </summary>
	private MailListItem m_CurClickItem;
	private void OnEnable()
	{
		// Starts from an empty panel with no pending row, so rows from an earlier visit aren't
		// shown before the fresh list arrives.
		this.ClearList();
		// Receivers are registered before the load request below is sent, so the list reply can be
		// handled when it comes back.
		SingletonBehaviour<NetworkManager>.Instance.RegMsgReceiver(MSG_COMMAND.SC_MAIL_LOAD, this);
		SingletonBehaviour<NetworkManager>.Instance.RegMsgReceiver(MSG_COMMAND.SC_MAIL_OPEN, this);
		SingletonBehaviour<NetworkManager>.Instance.RegMsgReceiver(MSG_COMMAND.SC_MAIL_DELETE, this);
		SingletonBehaviour<NetworkManager>.Instance.RegMsgReceiver(MSG_COMMAND.SC_MAIL_ITEM_RECEIVE, this);
		SingletonBehaviour<NetworkManager>.Instance.RegMsgReceiver(MSG_COMMAND.SC_MAIL_ITEM_RECEIVE_ALL, this);
		SingletonBehaviour<NetworkManager>.Instance.RegMsgReceiver(MSG_COMMAND.SC_MAIL_DELETE_ALL, this);
		this.ReqMailLoad();
	}
	private void OnDisable()
	{
		// The panel is emptied and scrolled back to its origin so the next OnEnable starts from
		// the top. The six commands removed here are the same ones registered in OnEnable.
		this.m_DragPanel.OnDestroy();
		this.m_DragPanel.ResetPositionOrigin();
		SingletonBehaviour<NetworkManager>.Instance.DeregMsgReceiver(MSG_COMMAND.SC_MAIL_LOAD, this);
		SingletonBehaviour<NetworkManager>.Instance.DeregMsgReceiver(MSG_COMMAND.SC_MAIL_OPEN, this);
		SingletonBehaviour<NetworkManager>.Instance.DeregMsgReceiver(MSG_COMMAND.SC_MAIL_DELETE, this);
		SingletonBehaviour<NetworkManager>.Instance.DeregMsgReceiver(MSG_COMMAND.SC_MAIL_ITEM_RECEIVE, this);
		SingletonBehaviour<NetworkManager>.Instance.DeregMsgReceiver(MSG_COMMAND.SC_MAIL_ITEM_RECEIVE_ALL, this);
		SingletonBehaviour<NetworkManager>.Instance.DeregMsgReceiver(MSG_COMMAND.SC_MAIL_DELETE_ALL, this);
	}
	private void ReqMailLoad()
	{
		CS_MailLoad msg = new CS_MailLoad();
		SingletonBehaviour<NetworkManager>.Instance.ReqSendMsg(msg, false);
	}
	private void OnRecv_SC_MailLoad(SC_MailLoad msg, int attachedInfoStartOffset)
	{
		// The reply carries msg.count fixed-size records after its header, and record i starts at
		// attachedInfoStartOffset + i * size. For example, with a size of 40, the third record (i
		// = 2) starts 80 bytes past the offset.
		int size = CNetConverter.GetSize<BasicMailListNode>();
		List<MailData> mails = new List<MailData>();
		for (int i = 0; i < msg.count; i++)
		{
			BasicMailListNode info = CNetConverter.ByteArrayToObject<BasicMailListNode>(SingletonBehaviour<NetworkManager>.Instance.RecvBuf, attachedInfoStartOffset + i * size, default(int?));
			mails.Add(new MailData(info));
		}
		// The panel is then rebuilt from the manager's whole list, not from this batch alone.
		Singleton<MailManager>.Instance.AddMail(mails, true);
		this.ReloadList();
	}
	private void ClearList()
	{
		this.m_DragPanel.OnDestroy();
		this.m_CurClickItem = null;
	}
	private void ReloadList()
	{
		// ClearList empties the panel first, so each call shows exactly the manager's current
		// list, in its order.
		this.ClearList();
		List<MailData> mailList = Singleton<MailManager>.Instance.MailList;
		for (int i = 0; i < mailList.Count; i++)
		{
			this.m_DragPanel.AddDataObject(mailList[i]);
		}
		// The scroll position is reset before Init so the rebuilt list is shown from its start.
		this.m_DragPanel.ResetPositionOrigin();
		this.m_DragPanel.Init(null, null);
	}
	private MailData GetMailData(long handle)
	{
		// Linear search of the manager's list that returns the first mail with the given handle,
		// or null when none matches.
		foreach (MailData current in Singleton<MailManager>.Instance.MailList)
		{
			if (current.Handle == handle)
			{
				return current;
			}
		}
		return null;
	}
	public void OnClickMailListItemBody(MailListItem item)
	{
		// Remembered so that the open reply can be matched to this row.
		this.m_CurClickItem = item;
		CS_MailOpen cS_MailOpen = new CS_MailOpen();
		cS_MailOpen.mail_sid = item.Mail.Handle;
		SingletonBehaviour<NetworkManager>.Instance.ReqSendMsg(cS_MailOpen, false);
	}
	private void OnRecv_SC_MailOpen(SC_MailOpen msg, int attachedInfoStartOffset)
	{
		// A reply that arrives with nothing pending, or for a different mail, is ignored.
		if (this.m_CurClickItem == null || this.m_CurClickItem.Mail.Handle != msg.handle)
		{
			this.m_CurClickItem = null;
			return;
		}
		// Only a NEW mail changes state here. One with no reward becomes READ_AND_GET, while one
		// with a reward becomes READ and can still be claimed.
		if (this.m_CurClickItem.Mail.SealState == eMailSealState.NEW)
		{
			this.m_CurClickItem.Mail.SealState = ((this.m_CurClickItem.Mail.RewardType == eRewardType.NONE) ? eMailSealState.READ_AND_GET : eMailSealState.READ);
		}
		this.m_CurClickItem.RefreshInfo();
		// The mail body is read from the receive buffer as a string of msg.len_content bytes
		// starting at attachedInfoStartOffset.
		MsgBoxManager.Instance.MsgBoxOpenMail.Open(this.m_CurClickItem.Mail, this.m_CurClickItem.IsErasable(), Util.GetStringTrimNull(SingletonBehaviour<NetworkManager>.Instance.RecvBuf, attachedInfoStartOffset, msg.len_content));
		Singleton<MailManager>.Instance.RefreshNewMailCount();
	}
	private void OnRecv_SC_MailDelete(SC_MailDelete msg)
	{
		// Result 3 shows a delete-failure notice and keeps the pending row. Any other non-zero
		// result, or a reply for another mail, ends the request without a message.
		if (msg.result == 3)
		{
			MsgBoxManager.Instance.MsgBoxNotice.Open(null, "ui_mail_item_delete_fail_title", "ui_mail_item_delete_fail_content", null, null, false);
			return;
		}
		if (msg.result != 0 || this.m_CurClickItem == null || this.m_CurClickItem.Mail.Handle != msg.info.handle)
		{
			this.m_CurClickItem = null;
			return;
		}
		// The seal state comes from the server. Only when it is DELETE is the mail removed from
		// both the panel and the manager; otherwise the row is just redrawn with the new state.
		this.m_CurClickItem.Mail.SealState = (eMailSealState)msg.info.seal;
		if (this.m_CurClickItem.Mail.SealState == eMailSealState.DELETE)
		{
			MailData mailData = this.GetMailData(msg.info.handle);
			if (mailData != null)
			{
				this.m_DragPanel.RemoveDataObject(mailData);
				this.m_DragPanel.ForceUpdateCurrentPosition();
			}
			Singleton<MailManager>.Instance.RemoveMail(msg.info.handle);
			this.m_CurClickItem = null;
		}
		else
		{
			this.m_CurClickItem.RefreshInfo();
		}
		Singleton<MailManager>.Instance.RefreshNewMailCount();
		MsgBoxManager.Instance.MsgBoxNotice.Open(null, "ui_mail_delete_complete_title", "ui_mail_delete_complete", null, null, false);
	}
	public void OnClickMailListItemReceiveBtn(MailListItem item)
	{
		// Both inventory checks run before any type-specific prompt, so a claim that would
		// overfill cards or stones is never sent.
		if (!this.ValidReceiveCardItem(item.Mail))
		{
			MsgBoxManager.Instance.MsgBoxNotice.Open(null, "ui_mail_inventory_acquisition_title", "ui_mail_inventory_impossible_acquisition", null, null, false);
			return;
		}
		if (!this.ValidReceiveStoneItem(item.Mail))
		{
			MsgBoxManager.Instance.MsgBoxNotice.Open(null, "ui_mail_inventory_acquisition_title", "ui_mail_inventory_impossible_acquisition", null, null, false);
			return;
		}
		switch (item.Mail.RewardType)
		{
		case eRewardType.CARD:
			// For cards, the claim stops if MsgBoxLodgeLimitOver.Open returns true; otherwise it
			// falls through to the request at the end.
			if (MsgBoxManager.Instance.MsgBoxLodgeLimitOver.Open())
			{
				return;
			}
			break;
		case eRewardType.BP:
			// When spirit is already full, nothing is sent. If the reward would pass the maximum
			// or stay below it, a yes/no box asks first. Only a reward that lands exactly on
			// MaxSpirit, such as 40 + 10 with a maximum of 50, skips the prompt and is sent
			// directly.
			if (SingletonBehaviour<PlayerAssetManager>.Instance.AssetInfo.Spirit == SingletonBehaviour<PlayerAssetManager>.Instance.AssetInfo.MaxSpirit)
			{
				MsgBoxManager.Instance.MsgBoxNotice.Open(null, "ui_mail_item_impossible_title", "ui_mail_item_impossible_bp", null, null, false);
				return;
			}
			if (item.Mail.RewardCount + SingletonBehaviour<PlayerAssetManager>.Instance.AssetInfo.Spirit > SingletonBehaviour<PlayerAssetManager>.Instance.AssetInfo.MaxSpirit)
			{
				MsgBoxManager.Instance.MsgBoxYN.Open(delegate
				{
					this.OkMailItemReceive(item);
				}, "ui_mail_item_over_title", "ui_mail_item_over_bp", null, null, false);
				return;
			}
			if (item.Mail.RewardCount + SingletonBehaviour<PlayerAssetManager>.Instance.AssetInfo.Spirit < SingletonBehaviour<PlayerAssetManager>.Instance.AssetInfo.MaxSpirit)
			{
				MsgBoxManager.Instance.MsgBoxYN.Open(delegate
				{
					this.OkMailItemReceive(item);
				}, "ui_mail_item_use_title", "ui_mail_item_use_bp", null, null, false);
				return;
			}
			break;
		case eRewardType.ST:
		{
			// The 999 check comes before the MaxStamina check, so a total at or above 999 gets the
			// max-over prompt, for example 995 + 10 = 1005. Every stamina claim opens a
			// confirmation box before anything is sent.
			int newStamina = item.Mail.RewardCount + SingletonBehaviour<PlayerAssetManager>.Instance.AssetInfo.Stamina;
			if (newStamina >= 999)
			{
				MsgBoxManager.Instance.MsgBoxYN.Open(delegate
				{
					this.OkMailItemReceive(item);
				}, "ui_mail_item_max_over_title", "ui_mail_item_max_over_st", null, null, false);
				return;
			}
			if (newStamina >= SingletonBehaviour<PlayerAssetManager>.Instance.AssetInfo.MaxStamina)
			{
				MsgBoxManager.Instance.MsgBoxYN.Open(delegate
				{
					this.OkMailItemReceive(item);
				}, "ui_mail_item_over_title", "ui_mail_item_over_st", null, null, false);
				return;
			}
			if (newStamina < SingletonBehaviour<PlayerAssetManager>.Instance.AssetInfo.MaxStamina)
			{
				MsgBoxManager.Instance.MsgBoxYN.Open(delegate
				{
					this.OkMailItemReceive(item);
				}, "ui_mail_item_use_title", "ui_mail_item_use_st", null, null, false);
				return;
			}
			break;
		}
		case eRewardType.CARDSEL:
		case eRewardType.ITEMSEL:
			// Selection rewards open the SELECT_ITEM sub-scene. The request is sent later by
			// FinalSelectItemAction, carrying the chosen selection id.
			SubSceneManager.Instance.LoadSubScene(eSUBSCENE.SELECT_ITEM, MenuMain.instance.MainSceneRootTrans, delegate(SubScene SubSceneData)
			{
				this.SelectItemSubSceneLoadComplete(SubSceneData, item);
			}, null);
			// Set here so that the eventual receive reply matches this row's handle.
			this.m_CurClickItem = item;
			return;
		}
		this.m_CurClickItem = item;
		CS_MailItemReceive cS_MailItemReceive = new CS_MailItemReceive();
		cS_MailItemReceive.mail_sid = item.Mail.Handle;
		SingletonBehaviour<NetworkManager>.Instance.ReqSendMsg(cS_MailItemReceive, false);
	}
	private void SelectItemSubSceneLoadComplete(SubScene SubSceneData, MailListItem MailItem)
	{
		// The mail's RewardCardID is passed as the category, FinalSelectItemAction as the choice
		// callback, and MailItem as the object argument.
		MenuMain.instance.SelectItemPanel.SetCategory(MailItem.Mail.RewardCardID, new Action<Vipstore, Select, object>(this.FinalSelectItemAction), MailItem);
	}
	private void FinalSelectItemAction(Vipstore VipStoreData, Select SelectData, object ObjectData)
	{
		// Builds the same receive request as a plain claim, with the chosen Sl_id added in select.
		MailData mailData = (MailData)ObjectData;
		CS_MailItemReceive cS_MailItemReceive = new CS_MailItemReceive();
		cS_MailItemReceive.mail_sid = mailData.Handle;
		cS_MailItemReceive.select = SelectData.Sl_id;
		SingletonBehaviour<NetworkManager>.Instance.ReqSendMsg(cS_MailItemReceive, false);
	}
	private bool ValidReceiveCardItem(MailData data)
	{
		// Returns true for non-card rewards. For CARD, CARDBOX and CARDSEL, it returns true only
		// when the current count plus the reward stays within MaxCardCnt; for example, 95 + 5 with
		// a maximum of 100 passes, but 95 + 6 fails.
		return data.RewardType != eRewardType.CARD && data.RewardType != eRewardType.CARDBOX && data.RewardType != eRewardType.CARDSEL || Singleton<Inventory>.Instance.CurCardCnt + data.RewardCount <= Singleton<Inventory>.Instance.MaxCardCnt;
	}
	private bool ValidReceiveStoneItem(MailData data)
	{
		// Applies the same rule to stones: ITEM, ITEMBOX and ITEMSEL rewards must fit within
		// MaxSpiritStoneCnt.
		return data.RewardType != eRewardType.ITEM && data.RewardType != eRewardType.ITEMBOX && data.RewardType != eRewardType.ITEMSEL || Singleton<SpiritStoneInventory>.Instance.CurSpiritStoneCnt + data.RewardCount <= Singleton<SpiritStoneInventory>.Instance.MaxSpiritStoneCnt;
	}
	private void OkMailItemReceive(MailListItem item)
	{
		// Yes-callback of the confirmation boxes. It sets the pending row again before sending so
		// that the reply matches this item.
		this.m_CurClickItem = item;
		CS_MailItemReceive cS_MailItemReceive = new CS_MailItemReceive();
		cS_MailItemReceive.mail_sid = item.Mail.Handle;
		SingletonBehaviour<NetworkManager>.Instance.ReqSendMsg(cS_MailItemReceive, false);
	}
	private void OnRecv_SC_MailItemReceive(SC_MailItemReceive msg)
	{
		// On failure or mismatch, result 1 shows a notice whose callback reloads the mail list,
		// and result 3 shows an error notice. Any other case ends without a message, and the
		// pending row is cleared in every case.
		if (msg.result != 0 || this.m_CurClickItem == null || this.m_CurClickItem.Mail.Handle != msg.info.handle)
		{
			if (msg.result == 1)
			{
				MsgBoxManager.Instance.MsgBoxNotice.Open(new Action(this.ReqMailLoad), "ui_mail_remain_time_over_title", "ui_mail_remain_time_over", null, null, true);
			}
			else if (msg.result == 3)
			{
				MsgBoxManager.Instance.MsgBoxNotice.Open(null, "ui_mail_exp_error_title", "ui_mail_exp_error", null, null, false);
			}
			this.m_CurClickItem = null;
			return;
		}
		this.m_CurClickItem.Mail.SealState = (eMailSealState)msg.info.seal;
		this.m_CurClickItem.RefreshInfo();
		Singleton<MailManager>.Instance.RefreshNewMailCount();
		// When all three v entries are zero, there is nothing to present once the row and the
		// count are updated. v[0] is used as a reward type value, and v[1] as the card or item id,
		// or as the value passed to the reward box.
		if (msg.v[0] == 0 && msg.v[1] == 0 && msg.v[2] == 0)
		{
			return;
		}
		// Values 11 and 12 play a card or stone animation when m_ShowEffect is set, and the
		// mission reward popup waits for the animation's finished callback. When m_ShowEffect is
		// null, they fall through to the random-box popup below.
		if (msg.v[0] == 11 || msg.v[0] == 12)
		{
			if (this.m_ShowEffect != null)
			{
				Action finished = delegate
				{
					Singleton<MissionRewardManager>.Instance.ShowMissionRewardPopup();
				};
				if (msg.v[0] == 11)
				{
					this.m_ShowEffect.StartCardAni(new InvenCard(0L, (int)msg.v[1], 1, 0, 0, 0, 0, 0, 0, 0, null, null, 0, 0, 0, 0, 0L, false), finished, null, null);
				}
				else if (msg.v[0] == 12)
				{
					this.m_ShowEffect.StartStoneAni(SingletonBehaviour<DBManager>.Instance.GetItem(msg.v[1]), finished);
				}
				return;
			}
		}
		else
		{
			// Any other value is mapped to a mission reward type and shown in a reward box, but
			// only when the main menu instance exists.
			eMissionRewardType missionRewardType = Util.GetMissionRewardType((eRewardType)msg.v[0]);
			if (MenuMain.instance != null)
			{
				MsgBoxManager.Instance.MsgBoxReward.OpenMissionReward(missionRewardType, (int)msg.v[1], null, null);
			}
		}
		if (msg.v[0] == 11 || msg.v[0] == 12)
		{
			MsgBoxManager.Instance.MsgBoxReward.OpenMailRandomBox((int)msg.v[0], (int)msg.v[1], null);
		}
		// The mission popup is then shown, and the SELECT_ITEM sub-scene opened for CARDSEL and
		// ITEMSEL rewards is unloaded.
		Singleton<MissionRewardManager>.Instance.ShowMissionRewardPopup();
		SubSceneManager.Instance.UnloadSubScene(eSUBSCENE.SELECT_ITEM, true);
	}
	private void OnClickCloseBtn()
	{
		MenuMain.instance.onGotoBack();
	}
	/// <summary>
	/// Projects the result of claiming every NOT_READ or READ mail. cardTotal is the card total,
	/// stoneTotal the stone total, otherRewards the count of other claimable rewards, and allRewards
	/// the count of all rewards.
	/// </summary>
	private void OnClickReceiveAllBtn()
	{
		// Projected totals start from the current inventory counts, and each claimable mail's
		// reward is added to them.
		int cardTotal = Singleton<Inventory>.Instance.CurCardCnt;
		int stoneTotal = Singleton<SpiritStoneInventory>.Instance.CurSpiritStoneCnt;
		int otherRewards = 0;
		int allRewards = 0;
		for (int i = 0; i < Singleton<MailManager>.Instance.MailList.Count; i++)
		{
			MailData mailData = Singleton<MailManager>.Instance.MailList[i];
			// Only NEW and READ mails are counted here; mails in other seal states are skipped.
			if (mailData.SealState == eMailSealState.NEW || mailData.SealState == eMailSealState.READ)
			{
				if (mailData.RewardType == eRewardType.CARD || mailData.RewardType == eRewardType.CARDBOX)
				{
					cardTotal += mailData.RewardCount;
				}
				else if (mailData.RewardType == eRewardType.ITEM || mailData.RewardType == eRewardType.ITEMBOX)
				{
					stoneTotal += mailData.RewardCount;
				}
				else if (this.ValidReceiveAllItem(mailData))
				{
					otherRewards += mailData.RewardCount;
				}
				// Every mail with a reward adds to allRewards, whichever branch it took above, so
				// a total of zero means there is nothing to claim.
				if (mailData.RewardType != eRewardType.NONE)
				{
					allRewards += mailData.RewardCount;
				}
			}
		}
		if (allRewards == 0)
		{
			MsgBoxManager.Instance.MsgBoxNotice.Open(null, "ui_mail_inventory_acquisition_title", "ui_mail_inventory_receive_fail", null, null, false);
			return;
		}
		// A flag is set only when that type overflows, at least one reward of that type exists,
		// and nothing else is claimable. For example, 98 cards with max 100 and mails giving 5
		// cards only gives 103 > 100, so the claim is blocked. A single gold mail sets otherRewards
		// and lets the request through.
		bool cardsOverflow = cardTotal > Singleton<Inventory>.Instance.MaxCardCnt && otherRewards == 0 && cardTotal != Singleton<Inventory>.Instance.CurCardCnt;
		bool stonesOverflow = stoneTotal > Singleton<SpiritStoneInventory>.Instance.MaxSpiritStoneCnt && otherRewards == 0 && stoneTotal != Singleton<SpiritStoneInventory>.Instance.CurSpiritStoneCnt;
		if (cardsOverflow && stonesOverflow)
		{
			MsgBoxManager.Instance.MsgBoxNotice.Open(null, "ui_mail_inventory_acquisition_title", "ui_mail_inventory_impossible_acquisition", null, null, false);
			return;
		}
		// When only cards overflow, the claim is blocked only if no stone reward is pending; a
		// pending stone reward lets the request through.
		if (cardsOverflow && otherRewards == 0 && stoneTotal == Singleton<SpiritStoneInventory>.Instance.CurSpiritStoneCnt)
		{
			MsgBoxManager.Instance.MsgBoxNotice.Open(null, "ui_mail_inventory_acquisition_title", "ui_mail_inventory_impossible_acquisition", null, null, false);
			return;
		}
		// Mirror of the card case: overflowing stones block the claim only if no card reward is
		// pending.
		if (stonesOverflow && otherRewards == 0 && cardTotal == Singleton<Inventory>.Instance.CurCardCnt)
		{
			MsgBoxManager.Instance.MsgBoxNotice.Open(null, "ui_mail_inventory_acquisition_title", "ui_mail_inventory_impossible_acquisition", null, null, false);
			return;
		}
		// A partial acquisition is reported back as result 1 in OnRecv_SC_MailItemReceiveAll.
		CS_MailItemReceiveAll msg = new CS_MailItemReceiveAll();
		SingletonBehaviour<NetworkManager>.Instance.ReqSendMsg(msg, false);
	}
	/// <summary>
	/// In OnClickReceiveAllBtn, CARD and ITEM are already caught by earlier branches, so only the
	/// other listed types reach otherRewards.
	/// </summary>
	private bool ValidReceiveAllItem(MailData data)
	{
		switch (data.RewardType)
		{
		case eRewardType.GOLD:
		case eRewardType.CASH:
		case eRewardType.CARD:
		case eRewardType.FP:
		case eRewardType.GP:
		case eRewardType.TICKET:
		case eRewardType.ITEM:
		case eRewardType.VSTONE:
			return true;
		default:
			return false;
		}
	}
	private void OnClickDeleteAllBtn()
	{
		// Delete-all is sent only after the player answers yes in the confirmation box.
		MsgBoxManager.Instance.MsgBoxYN.Open(new Action(this.SendMailDeleteAllMsg), "ui_mail_mail_delete", "ui_mail_item_delete", null, null, false);
	}
	private void SendMailDeleteAllMsg()
	{
		CS_MailDeleteAll msg = new CS_MailDeleteAll();
		SingletonBehaviour<NetworkManager>.Instance.ReqSendMsg(msg, false);
	}
	private void OnRecv_SC_MailItemReceiveAll(SC_MailItemReceiveAll msg, int attachedInfoStartOffset)
	{
		// Result 0 shows a completion notice whose callback shows the mission reward popup, and
		// result 1 reports a partial claim. Other results show nothing, but the mail updates below
		// are applied in every case.
		if (msg.result == 0)
		{
			MsgBoxManager.Instance.MsgBoxNotice.Open(new Action(this.OkMailItemReceiveAllBox), "ui_mail_get_complete", "ui_mail_all_get_complete", null, null, false);
		}
		else if (msg.result == 1)
		{
			MsgBoxManager.Instance.MsgBoxNotice.Open(null, "ui_mail_inventory_acquisition_title", "ui_mail_inventory_part_acquisition", null, null, false);
		}
		// Each BasicMailUpdate record is read at attachedInfoStartOffset + i * size and merged
		// into the manager, and the panel is rebuilt once afterwards.
		int size = CNetConverter.GetSize<BasicMailUpdate>();
		for (int i = 0; i < msg.count; i++)
		{
			BasicMailUpdate info = CNetConverter.ByteArrayToObject<BasicMailUpdate>(SingletonBehaviour<NetworkManager>.Instance.RecvBuf, attachedInfoStartOffset + i * size, default(int?));
			Singleton<MailManager>.Instance.UpdateMail(info);
		}
		this.ReloadList();
		Singleton<MailManager>.Instance.RefreshNewMailCount();
	}
	private void OkMailItemReceiveAllBox()
	{
		Singleton<MissionRewardManager>.Instance.ShowMissionRewardPopup();
	}
	private void OnRecv_SC_MailDeleteAll(SC_MailDeleteAll msg, int attachedInfoStartOffset)
	{
		// Same update-and-rebuild as claim-all, but with no result check, so the completion notice
		// always opens.
		int size = CNetConverter.GetSize<BasicMailUpdate>();
		for (int i = 0; i < msg.count; i++)
		{
			BasicMailUpdate info = CNetConverter.ByteArrayToObject<BasicMailUpdate>(SingletonBehaviour<NetworkManager>.Instance.RecvBuf, attachedInfoStartOffset + i * size, default(int?));
			Singleton<MailManager>.Instance.UpdateMail(info);
		}
		this.ReloadList();
		Singleton<MailManager>.Instance.RefreshNewMailCount();
		MsgBoxManager.Instance.MsgBoxNotice.Open(null, "ui_mail_delete_complete", "ui_mail_all_delete_complete", null, null, false);
	}
}
