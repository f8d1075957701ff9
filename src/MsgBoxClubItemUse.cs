/*
 * Popup that shows one club item and the actions for it: OpenItem for a generic item with an
 * optional use callback, OpenSuit for a suit with equip, unequip and upgrade buttons, and
 * OpenSuitUpgradeStone for the upgrade stone. Each Open shows a single child of m_ClubItemsRoot
 * and the chosen buttons under m_BtnsRoot, then restyles the shared labels. Button handlers read
 * the state the last Open stored and send a CS_Suit_Equip or CS_Suit_Enchant request, open another
 * popup, or hand off to a two-button confirm box. Most handlers close the popup afterwards, but
 * some return early after showing a notice.
 */
using UnityEngine;
using System;

public class MsgBoxClubItemUse : MonoBehaviour
{
	// 공통
	public Transform m_ClubItemsRoot;


	// 정장 클럽 아이템
	public Transform m_SuitTr;
	public Transform m_SuitUpgradeStoneTr;


	// 클럽 아이템 (승급석 외)
	public Transform m_ItemTr;
	public UILabel m_ItemTypeLabel;
	public UILabel m_CntGradeLabel;
	public UISprite m_TitleBg;
	public UILabel m_TitleLabel;
	public UILabel m_DescLabel;


	// 버튼
	public Transform m_BtnsRoot;
	public Transform m_UpgradeBtnTr;
	public Transform m_UnequipBtnTr;
	public Transform m_EquipBtnTr;
	public Transform m_OkBtnTr;
	public Transform m_UseBtnTr;
	public UISprite m_UseBtnIcon;


	// 서브팝업들
	public MsgBox2BtnBehaviour m_MsgBoxSuitEquipConfirm; // 정장장착변경
	public UISprite m_MsgBoxSuitEquipConfirmTopIcon;
	public UILabel[] m_MsgBoxSuitEquipGoldCostLabels;


	// 컬러씬 폰트
	public UIFont m_SuitGradeFont;
	public UIFont m_ItemCntFont;
	public UIFont m_SuitUpgradeStoneCntFont;

	public Color m_SuitTypeColor;
	public Color m_ItemTypeColor;
	public Color m_SuitTitleNameColor;
	public Color m_SuitTitleNameEffColor;
	public Color m_ItemTitleNameColor;
	public Color m_ItemTitleNameEffColor;


	// 외부 전달 데이타
	public Action OnClickUseBtnFunc { get; private set; }

	public ClubWarSuit SuitInfo { get; private set; }
	public InvenCard SuitEquipedCard { get; private set; }
	public bool IsForcedEquip { get; private set; }

	void OnEnable()
	{
        AppBackButtonManager.Instance.AddObject(this);
	}

	void OnDisable()
	{
        AppBackButtonManager.Instance.RemoveObject(this);
	}

	void AppBackButtonClick()
	{
		OnClickCloseBtn();
	}

	void OnClickCloseBtn()
	{
		gameObject.SetActive(false);
	}

	public void OpenItem(bool isMaster, string iconSprName, string itemTypeTxtID, string titleNameTxtID, string descTxtID, int cnt, Action onClickUseBtnFunc = null)
	{
		gameObject.SetActive(true);

		ShowItem(m_ItemTr);

		// Buttons change only when a use callback is given; without one, ShowBtn isn't called and
		// the buttons keep the state a previous Open left.
		if (onClickUseBtnFunc != null)
		{
			ShowBtn(m_UseBtnTr);
			// The use button stays visible but is enabled only when cnt is above 0.
			m_UseBtnTr.GetComponent<UIButton>().SetEnableWithOtherWidgets(cnt > 0);
			m_CntGradeLabel.transform.parent.gameObject.SetActive(true);
		}
		else
		{
			m_CntGradeLabel.transform.parent.gameObject.SetActive(false);
		}

		m_ItemTr.GetComponentInChildren<UISprite>().spriteName = iconSprName;
		m_UseBtnIcon.spriteName = iconSprName;

		m_ItemTypeLabel.color = m_ItemTypeColor;
		m_ItemTypeLabel.text = SingletonBehaviour<DBManager>.Instance.GetText(itemTypeTxtID);

		m_TitleBg.spriteName = isMaster ? "results_layerPopupBg" : "layerPop_backBar";
		m_TitleLabel.color = m_ItemTitleNameColor;
		m_TitleLabel.effectColor = m_ItemTitleNameEffColor;
		m_TitleLabel.text = SingletonBehaviour<DBManager>.Instance.GetText(titleNameTxtID);

		m_DescLabel.text = SingletonBehaviour<DBManager>.Instance.GetText(descTxtID);

		m_CntGradeLabel.font = m_ItemCntFont;
		m_CntGradeLabel.text = string.Format("*{0}", cnt);

		OnClickUseBtnFunc = onClickUseBtnFunc;
	}

	public void OpenSuit(ClubWarSuit suitInfo, InvenCard equipedCard = null, bool bForceEquip = false, bool bNoUse = false)
	{
		gameObject.SetActive(true);

		// bNoUse hides the count/grade box and skips ShowBtn, so this call switches no buttons on.
		m_CntGradeLabel.transform.parent.gameObject.SetActive(!bNoUse);

		SuitInfo = suitInfo;
		SuitEquipedCard = equipedCard;
		IsForcedEquip = bForceEquip;

		ShowItem(m_SuitTr);
		m_SuitTr.GetComponent<ClubWarSuitBehaviour>().SetData(suitInfo);

		var cwi = Singleton<ClubItemInventory>.Instance;

		// Unequip replaces Equip only when the open isn't forced and the given card already wears
		// a suit (SuitID not 0). A null card or a forced open shows Equip.
		var useTr = !bForceEquip && equipedCard != null && equipedCard.SuitID != 0 ? m_UnequipBtnTr : m_EquipBtnTr;

		if (!bNoUse)
		{
			ShowBtn(m_UpgradeBtnTr, useTr);
		}

		var hasSuit = cwi.GetClubItemCnt((eClubWarItemType)suitInfo.Key) > 0;
		// Upgrade needs a nonzero ClubWar_Suit_Evolution plus one of two things: the given card
		// already wears this very suit, or the open is forced and the inventory holds at least one
		// of this suit.
		var enableUpgrade = ((!bForceEquip && equipedCard != null && equipedCard.SuitID == suitInfo.Key) || (bForceEquip && hasSuit)) && suitInfo.ClubWar_Suit_Evolution != 0;
		m_UpgradeBtnTr.GetComponent<UIButton>().SetEnableWithOtherWidgets(enableUpgrade);

		// Equip is touched only while it is active; it is then enabled only when the inventory
		// holds this suit.
		if (m_EquipBtnTr.gameObject.activeSelf)
		{
			m_EquipBtnTr.GetComponent<UIButton>().SetEnableWithLabel(hasSuit);
		}

		m_ItemTypeLabel.color = m_SuitTypeColor;
		m_ItemTypeLabel.text = SingletonBehaviour<DBManager>.Instance.GetText("ui_clubwar_item_type_permanent");

		m_TitleBg.spriteName = "results_layerPopupBg_violet";
		m_TitleLabel.color = m_SuitTitleNameColor;
		m_TitleLabel.effectColor = m_SuitTitleNameEffColor;
		// Reads the Unequip button's active state, so this line must stay after ShowBtn.
		m_TitleLabel.text = SingletonBehaviour<DBManager>.Instance.GetText(m_UnequipBtnTr.gameObject.activeSelf ? "ui_clubwar_item_info_suit_use_title" : "ui_clubwar_item_info_suit_title");

		m_DescLabel.text = SingletonBehaviour<DBManager>.Instance.GetText("ui_clubwar_item_info_suit_content");

		m_CntGradeLabel.font = m_SuitGradeFont;
		m_CntGradeLabel.text = string.Format("+{0}", suitInfo.ClubWar_Suit_Effect_Value);
	}

	public void OpenSuitUpgradeStone(int cnt, bool bNoUse = false)
	{
		gameObject.SetActive(true);

		m_CntGradeLabel.transform.parent.gameObject.SetActive(!bNoUse);

		ShowItem(m_SuitUpgradeStoneTr);

		if (!bNoUse)
		{
			ShowBtn(m_OkBtnTr);
		}

		m_ItemTypeLabel.color = m_SuitTypeColor;
		m_ItemTypeLabel.text = SingletonBehaviour<DBManager>.Instance.GetText("ui_clubwar_item_type_use");

		m_TitleBg.spriteName = "results_layerPopupBg_violet";
		m_TitleLabel.color = m_SuitTitleNameColor;
		m_TitleLabel.effectColor = m_SuitTitleNameEffColor;
		m_TitleLabel.text = SingletonBehaviour<DBManager>.Instance.GetText("ui_clubwar_item_info_suit_up_title");

		m_DescLabel.text = SingletonBehaviour<DBManager>.Instance.GetText("ui_clubwar_item_info_suit_up_content");

		m_CntGradeLabel.font = m_SuitUpgradeStoneCntFont;
		m_CntGradeLabel.text = string.Format("*{0}", cnt);
	}

	void OnClickUseBtn()
	{
		if (OnClickUseBtnFunc != null)
		{
			// The callback is cleared before it runs, so it fires at most once per OpenItem, even
			// if another click arrives before the popup closes.
			var tempUseBtnFunc = OnClickUseBtnFunc;
			OnClickUseBtnFunc = null;
			tempUseBtnFunc();
		}

		OnClickCloseBtn();
	}

	void OnClickEquipBtn()
	{
		// With no card, the player picks a card for this suit. If the card already wears this
		// suit, a notice shows and the method returns without closing. Otherwise the request
		// carries the card handle, its current suit and the new suit.
		if (SuitEquipedCard == null)
		{
			MenuMain.instance.OpenSuitEquipSelection(SuitInfo.Key);
		}
		else
		{
			if (SuitEquipedCard.SuitID != 0 && SuitEquipedCard.SuitID == SuitInfo.Key)
			{
				MsgBoxManager.Instance.MsgBoxNotice.Open(null, "ui_clubwar_item_info_suit_change_fail_title", "ui_clubwar_item_info_suit_equal_fail_content");
				return;
			}

			var msg = new CS_Suit_Equip();
			msg.inven_sid = SuitEquipedCard.Handle;
			msg.suit_id = SuitEquipedCard.SuitID;
			msg.new_suit_id = SuitInfo.Key;
			SingletonBehaviour<NetworkManager>.Instance.ReqSendMsg(msg);
		}

		OnClickCloseBtn();
	}

	void OnClickUnequipBtn()
	{
		// Copies the suit icon and gold cost into the confirm box before opening it. Its first
		// button leads to OnClickChangeSuitBtn and its second to OnClickConfirmUnequipBtn.
		m_MsgBoxSuitEquipConfirmTopIcon.spriteName = m_SuitTr.GetComponent<ClubWarSuitBehaviour>().m_MainIcon.spriteName;
		for (int i = 0; i < m_MsgBoxSuitEquipGoldCostLabels.Length; ++i)
		{
			m_MsgBoxSuitEquipGoldCostLabels[i].text = UIUtil.ConvertToNumStrWithComma(SuitInfo.ClubWar_Suit_Gold);
		}
		m_MsgBoxSuitEquipConfirm.Open(SingletonBehaviour<DBManager>.Instance.GetText("ui_clubwar_item_info_suit_change_button"), SingletonBehaviour<DBManager>.Instance.GetText("ui_clubwar_item_info_suit_change_content"),
			SingletonBehaviour<DBManager>.Instance.GetText("ui_clubwar_item_info_suit_change_suit_button"), SingletonBehaviour<DBManager>.Instance.GetText("ui_clubwar_item_info_suit_change_remove_button"),
			OnClickChangeSuitBtn, OnClickConfirmUnequipBtn);
	}

	void OnClickChangeSuitBtn()
	{
		// Acts only when this popup is the one CardInfoPopup holds. With no suit in the inventory,
		// a notice shows and the method returns without closing; the item popup opens only if the
		// gold check passes.
		if (SuitEquipedCard != null && CardInfoPopup.Instance != null && CardInfoPopup.Instance.MsgBoxClubItemUse == this)
		{
			if (Singleton<ClubItemInventory>.Instance.HasSuit() == false)
			{
				MsgBoxManager.Instance.MsgBoxNotice.Open(null, "ui_clubwar_item_info_suit_change_fail_title", "ui_clubwar_item_info_suit_change_fail_content");
				return;
			}

			if(CheckUnequipCost())
				CardInfoPopup.Instance.OpenClubWarItemPopup();
		}

		OnClickCloseBtn();
	}

	void OnClickConfirmUnequipBtn()
	{
		if (SuitEquipedCard != null && CheckUnequipCost())
		{
			var msg = new CS_Suit_Equip();
			msg.inven_sid = SuitEquipedCard.Handle;
			msg.suit_id = SuitEquipedCard.SuitID;
			// Sends 0 as the new suit, the same value OpenSuit reads as no suit on a card.
			msg.new_suit_id = 0;
			SingletonBehaviour<NetworkManager>.Instance.ReqSendMsg(msg);
		}

		OnClickCloseBtn();
	}

	bool CheckUnequipCost()
	{
		// Equal gold passes: 500 gold against a cost of 500 returns true, while 499 shows the
		// shortage notice and returns false.
		if(PlayerAssetManager.Instance.Gold < SuitInfo.ClubWar_Suit_Gold)
		{
			MsgBoxManager.Instance.MsgBoxNotice.OpenShortageGoldNotice(MsgBoxManager.Instance.MsgBoxYN, "ui_item_none_gold", "ui_item_none_gold_unequip_caution");
			return false;
		}
		return true;
	}

	void OnClickUpgradeBtn()
	{
		if (SuitInfo != null)
		{
			var msg = new CS_Suit_Enchant();
			// Sends handle 0 when there is no card or the open was forced, otherwise the equipped
			// card's handle.
			msg.inven_sid = SuitEquipedCard == null || IsForcedEquip ? 0 : SuitEquipedCard.Handle;
			msg.suit_id = SuitInfo.Key;
			SingletonBehaviour<NetworkManager>.Instance.ReqSendMsg(msg);
		}

		OnClickCloseBtn();
	}

	/// <summary>
	/// Turns on only the listed children of m_BtnsRoot and turns off all others. With no arguments
	/// every button is hidden, and listed transforms outside m_BtnsRoot are ignored.
	/// </summary>
	private void ShowBtn(params Transform[] btnTrs)
	{
		var bFound = false;
		for (int i = 0; i < m_BtnsRoot.childCount; ++i)
		{
			var childBtnTr = m_BtnsRoot.GetChild(i);
			bFound = false;
			for (int j = 0; j < btnTrs.Length; ++j)
			{
				if (childBtnTr == btnTrs[j])
				{
					bFound = true;
					break;
				}
			}
			childBtnTr.gameObject.SetActive(bFound);
		}
	}

	/// <summary>
	/// Same pattern for m_ClubItemsRoot, with exactly the given item shown.
	/// </summary>
	private void ShowItem(Transform itemTr)
	{
		for (int i = 0; i < m_ClubItemsRoot.childCount ; ++i)
		{
			var childTr = m_ClubItemsRoot.GetChild(i);
			childTr.gameObject.SetActive(childTr == itemTr);
		}
	}
}
