using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The skins of one character: first its basic skins (one for each evolution step, m_BasicSkinCnt
/// of them), then its special skins, as the server's SC_SkinInfo gives them. Opened from a card's
/// info popup a skin can be equipped; special skins can be bought. After a purchase or an equip the
/// list is asked for again.
/// </summary>
public class MsgBoxSkinList : MsgBoxSkinBase
{
	public List<SkinListContent> m_ContentList = new List<SkinListContent>();
	public int m_BasicSkinCnt = 3;

	private int m_CharBaseID;

	public void Open(int charBaseID, CardInfoPopup cardInfoPopup)
	{
		m_CharBaseID = charBaseID;
		CardInfoPopup = cardInfoPopup;
		gameObject.SetActive(true);
		ReqSkinInfo();
	}

	private void ReqSkinInfo()
	{
		Singleton<CharSkinManager>.Instance.RegWaitMsgBox(this);
		CS_SkinInfo msg = new CS_SkinInfo();
		msg.card_base_id = m_CharBaseID;
		SingletonBehaviour<NetworkManager>.Instance.ReqSendMsg(msg, false);
	}

	/// <summary>
	/// basic_skin_open has one bit for each basic skin owned; basic_skin_equip is the equipped basic
	/// skin's index plus one (0 for none).
	/// </summary>
	public override void ConfirmOpen(SC_SkinInfo msg)
	{
		for (int i = 0; i < m_ContentList.Count; i++)
		{
			SkinListContent content = m_ContentList[i];
			content.SetParent(this);
			if (i < m_BasicSkinCnt)
			{
				content.m_Index = i;
				content.SetBasicSkin(msg.card_base_id, (msg.basic_skin_open & (1 << i)) != 0, msg.basic_skin_equip == i + 1, CardInfoPopup);
			}
			else if (i - m_BasicSkinCnt < msg.special_skin_info.Length)
			{
				content.m_Index = i - m_BasicSkinCnt;
				content.SetSpecialSkin(msg.card_base_id, ref msg.special_skin_info[i - m_BasicSkinCnt], CardInfoPopup);
			}
			else
			{
				content.gameObject.SetActive(false);
			}
		}
	}

	public override void OnBuy(SC_BuySkin msg)
	{
		ReqSkinInfo();
	}

	public override void OnEquip()
	{
		ReqSkinInfo();
	}

	public void OnClickCloseBtn()
	{
		gameObject.SetActive(false);
		if (CardInfoPopup != null)
			CardInfoPopup.SetPlayVoiceBtnColliderUp(false);
	}
}
