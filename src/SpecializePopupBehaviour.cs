/*
 * Lets the player spend a card's remaining specialization points across its skill slots and send
 * the result to the server. Open fills each slot from the card and enables the plus buttons. Each
 * plus click raises a slot's level and lowers RemainPoint, whose setter clamps at zero and
 * disables every plus button once no points remain. Confirm sends every slot's level. Reset asks
 * for confirmation first and then sends a reset request. Both close the popup.
 */
using UnityEngine;
using System.Collections.Generic;

public class SpecializePopupBehaviour : MonoBehaviour
{
	public InvenCard CardInfo { get; private set; }

	public List<SpecializeSlotBehaviour> m_Slots;
	public List<UIButton> m_PlusBtns;
	public List<UILabel> m_DescNameLabels;
	public UILabel m_CharNameLabel;
	public UILabel m_PointLabel;
	public UIButton m_ResetBtn;
	public UIButton m_ConfirmBtn;

	public MsgBoxYNBehaviour m_MsgBoxYN;
	public MsgBoxYNBehaviour m_MsgBoxNotice;

	private int m_RemainPoint;
	public int RemainPoint
	{
		get { return m_RemainPoint; }
		// Because of the clamp, decrementing at zero leaves the value at 0.
		set {
			m_RemainPoint = Mathf.Max(value, 0);
			RefreshPoint();
		}
	}

	public void Open(InvenCard card)
	{
		gameObject.SetActive(true);
		CardInfo = card;

		m_CharNameLabel.text = DBManager.Instance.GetText(card.CharInfo.Ch_Name_ID_Symbol);

		// m_PlusBtns and m_DescNameLabels are indexed by slot, so each needs at least as many
		// entries as m_Slots.
		int count = m_Slots.Count;
		for (int i = 0; i < count; i++)
		{
			SpecializeSlotBehaviour slot = m_Slots[i];
			slot.SetData(card.GetSpecializedSkill(i), card.GetSpecializeLv(i), card.Lv);
			m_PlusBtns[i].isEnabled = slot.SkillInfo != null && !slot.IsMaxLv;
			m_DescNameLabels[i].text = (slot.SkillInfo == null) ? string.Empty : DBManager.Instance.GetText(slot.SkillInfo.Sk_na_id_Symbol);

			if (slot.m_ScrollPanel != null)
			{
				slot.m_ScrollPanel.ResetPositionOrigin();
			}
		}

		// Set after the loop so that zero points overrides the per-slot plus button enabling
		// above.
		RemainPoint = CardInfo.CurRemainSpecializePoint;

		m_ResetBtn.SetEnableWithOtherWidgets(!card.IsDidNotSpecialize, true);
		m_ConfirmBtn.SetEnableWithLabel(false, true);
	}

	private void RefreshPoint()
	{
		m_PointLabel.text = RemainPoint.ToString();

		if (RemainPoint <= 0)
		{
			foreach (var btn in m_PlusBtns)
			{
				btn.isEnabled = false;
			}
		}
	}

	private void OnClickPlusBtn(GameObject btnObj)
	{
		// The slot is found two transform levels above the clicked button.
		var slot = btnObj.transform.parent.parent.gameObject.GetComponent<SpecializeSlotBehaviour>();

		if (slot.LvUp())
		{
			RemainPoint--;			
			m_ConfirmBtn.SetEnableWithLabel(true, false);
		}

		if (slot.IsMaxLv)
		{
			btnObj.GetComponent<UIButton>().isEnabled = false;
		}
	}

	private void OnClickResetBtn()
	{
		// The text key ends in TotalValue, so 3 gives ui_ch_specialization_reset3. The text is
		// then formatted with the player's gold.
		string descStr = string.Format(DBManager.Instance.GetText(string.Format("ui_ch_specialization_reset{0}", CardInfo.TotalValue)), PlayerAssetManager.Instance.Gold);

		m_MsgBoxYN.Open(OnConfirmReset, "ui_ch_specialization_reset", descStr, null, null, false);
	}

	private void OnConfirmReset()
	{
		var packet = new CS_UpdatePassive();
		packet.type = (byte)CS_UpdatePassive.PacketType.RESET;
		packet.card_sid = CardInfo.Handle;
		// A reset sends only the first level entry, set to 1.
		packet.passive_lv[0] = 1;

		NetworkManager.Instance.ReqSendMsg(packet, false);
		gameObject.SetActive(false);
	}

	public void OpenMsgBoxNoticeShortageGold()
	{
		m_MsgBoxNotice.OpenShortageGoldNotice(m_MsgBoxYN, "ui_ch_specialization_reset_fail_title", "ui_ch_specialization_reset_fail");
	}

	private void OnClickCacelBtn()
	{
		gameObject.SetActive(false);
	}

	private void OnClickConfirmBtn()
	{
		var packet = new CS_UpdatePassive();
		packet.type = (byte)CS_UpdatePassive.PacketType.SPECIALIZE;
		packet.card_sid = CardInfo.Handle;
		for (int i = 0; i < m_Slots.Count; i++)
		{
			packet.passive_lv[i] = m_Slots[i].SkLv;
		}

		NetworkManager.Instance.ReqSendMsg(packet, false);
		gameObject.SetActive(false);
	}


	public void OnAppBackButtonClick()
	{
		OnClickCacelBtn();
	}
}
