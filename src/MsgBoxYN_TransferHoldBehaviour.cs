/*
 * Confirms holding or releasing a transfer slot. A positive index counts as holding and picks the
 * title and which of the m_HoldOn or m_HoldOff objects show. Confirming sends that index to the
 * server.
 */
using System.Collections.Generic;
using UnityEngine;

public class MsgBoxYN_TransferHoldBehaviour : MsgBoxYNBehaviour
{
	public List<GameObject> m_HoldOn = new List<GameObject>();

	public List<GameObject> m_HoldOff = new List<GameObject>();

	public void OpenTransferHold(int index, int price)
	{
		bool isOn = index > 0;
		Open(delegate
		{
			OnTransferHold(index);
		}, isOn ? "ui_transfer_hold_title" : "ui_transfer_holdcancel_title");
		m_DescLabel.text = string.Format(SingletonBehaviour<DBManager>.Instance.GetText("ui_transfer_hold_info1"), price);
		foreach (GameObject holdOnObj in m_HoldOn)
		{
			holdOnObj.SetActive(isOn);
		}
		foreach (GameObject holdOffObj in m_HoldOff)
		{
			holdOffObj.SetActive(!isOn);
		}
	}

	private void OnTransferHold(int index)
	{
		CS_Transfer_Hold cS_Transfer_Hold = new CS_Transfer_Hold();
		// The index is narrowed to a byte, so values above 255 wrap.
		cS_Transfer_Hold.hold_slot = (byte)index;
		SingletonBehaviour<NetworkManager>.Instance.ReqSendMsg(cS_Transfer_Hold);
	}
}
