/*
 * Builds shop purchase confirmations on the shared yes/no box. Each OpenBuy* method first calls
 * Reset to clear the icons, box position and notice bar. It then opens the box with a closure or
 * method that sends the matching purchase, and sets its own description and icon. Confirming cash
 * goes to the in-app purchase manager, and the other purchases send a request message through the
 * network manager.
 */
using System;
using UnityEngine;

public class MsgBoxYN_ShopBehaviour : MsgBoxYNBehaviour
{
	private const float BuyMatchBoxY = -36f;

	public UISprite m_CashIcon;

	public UISprite m_OtherIcon;

	public Transform m_BoxTrans;

	public GameObject m_NoticeBarObj;

	public UILabel m_NoticeLabel0;

	public UILabel m_NoticeLabel1;

	private ushort m_Count;

	private void Reset()
	{
		// Hides each optional part so nothing from an earlier opening stays visible.
		m_CashIcon.gameObject.SetActive(value: false);
		m_OtherIcon.gameObject.SetActive(value: false);
		m_BoxTrans.localPosition = Vector3.zero;
		m_NoticeBarObj.SetActive(value: false);
	}

	public void OpenBuyCash(BasicCash info)
	{
		Reset();
		// The closure captures info, so confirming buys the item shown at open time.
		Open(delegate
		{
			OnBuyCash(info);
		}, "ui_cashshop_chrono_title", null, "ui_cashshop_buy_button");
		m_DescLabel.text = string.Format(SingletonBehaviour<DBManager>.Instance.GetText("ui_cashshop_chrono_popup"), info.stone);
		m_CashIcon.gameObject.SetActive(value: true);
		m_CashIcon.spriteName = Singleton<ResourceManager>.Instance.GetCashSprName(info.id);
		Singleton<ResourceManager>.Instance.SetSpriteOriginScale(m_CashIcon);
	}

	public void OpenBuyGold(Gold GoldData)
	{
		Reset();
		Open(delegate
		{
			OnBuyGold(GoldData);
		}, "ui_cashshop_gold_buy", null, "ui_cashshop_buy_button");
		m_DescLabel.text = string.Format(SingletonBehaviour<DBManager>.Instance.GetText("ui_cashshop_gold_popup"), GoldData.Gold_number);
		m_CashIcon.gameObject.SetActive(value: true);
		m_CashIcon.spriteName = Singleton<ResourceManager>.Instance.GetGoldSprName(GoldData.Gold_id);
		Singleton<ResourceManager>.Instance.SetSpriteOriginScale(m_CashIcon);
	}

	public void OpenBuyMatch(BasicMatchMakret data)
	{
		Reset();
		Open(delegate
		{
			OnBuyMatch(data);
		}, "ui_cashshop_quest_complete_title", null, "ui_cashshop_buy_button");
		// price_type 2 and 1 pick different texts; any other value leaves the description as Open
		// set it.
		if (data.price_type == 2)
		{
			m_DescLabel.text = string.Format(SingletonBehaviour<DBManager>.Instance.GetText("ui_cashshop_quest_content_1"), data.price);
		}
		else if (data.price_type == 1)
		{
			m_DescLabel.text = string.Format(SingletonBehaviour<DBManager>.Instance.GetText("ui_cashshop_quest_content_2"), data.price);
		}
		m_BoxTrans.localPosition = new Vector3(0f, -36f, 0f);
		m_OtherIcon.gameObject.SetActive(value: true);
		m_OtherIcon.spriteName = "subMenu_shop_06";
		m_OtherIcon.MakePixelPerfect();
		MatchMarket matchMarket = SingletonBehaviour<DBManager>.Instance.GetMatchMarket(data.index);
		// The notice bar shows only when the match market table has a row for data.index.
		if (matchMarket != null)
		{
			m_NoticeBarObj.SetActive(value: true);
			m_NoticeLabel0.text = string.Format(SingletonBehaviour<DBManager>.Instance.GetText("ui_store_match_lv"), SingletonBehaviour<DBManager>.Instance.GetText(matchMarket.market_level_Symbol));
			m_NoticeLabel1.text = SingletonBehaviour<DBManager>.Instance.GetText(matchMarket.market_caution_Symbol);
		}
	}

	public void OpenBuyOther(eShopCategory category, ushort count = 1)
	{
		if (category == eShopCategory.CASH)
		{
			return;
		}
		Action onClickYesBtnFunc = null;
		string titleId = null;
		string textNId = null;
		string descFullStr = null;
		bool hasFullDesc = false;
		string spriteName = null;
		// A category not handled here leaves callback, title and sprite null and still opens the
		// box.
		switch (category)
		{
		case eShopCategory.ST:
			onClickYesBtnFunc = OnBuyST;
			titleId = "ui_cashshop_st_title";
			textNId = "ui_cashshop_st_popup";
			spriteName = "subMenu_shop_02";
			break;
		case eShopCategory.BP:
			onClickYesBtnFunc = OnBuyLP;
			titleId = "ui_cashshop_lp_title";
			textNId = "ui_cashshop_lp_popup";
			spriteName = "subMenu_shop_03";
			break;
		case eShopCategory.INVENTORY:
			hasFullDesc = true;
			// Stored because the confirm callbacks take no argument; they read m_Count when the
			// user confirms.
			m_Count = count;
			onClickYesBtnFunc = OnBuyInventory;
			titleId = "ui_cashshop_inn_title";
			// With count = 2 the text gets 10 and 6.
			descFullStr = string.Format(SingletonBehaviour<DBManager>.Instance.GetText("ui_cashshop_inn_popup"), count * 5, count * 3);
			spriteName = "subMenu_shop_04";
			break;
		case eShopCategory.ITEM_INVENTORY:
			hasFullDesc = true;
			m_Count = count;
			onClickYesBtnFunc = OnBuyItemInventory;
			titleId = "ui_item_inven_title";
			descFullStr = string.Format(SingletonBehaviour<DBManager>.Instance.GetText("ui_item_inven_info"), count * 5, count * 3);
			spriteName = "stoneBox_extension";
			break;
		}
		Reset();
		if (hasFullDesc)
		{
			// Full-description categories pass a formatted string, the others pass a text id.
			OpenByFullStrDesc(onClickYesBtnFunc, titleId, descFullStr);
		}
		else
		{
			Open(onClickYesBtnFunc, titleId, textNId);
		}
		m_OtherIcon.gameObject.SetActive(value: true);
		m_OtherIcon.spriteName = spriteName;
		m_OtherIcon.MakePixelPerfect();
	}

	private void OnBuyCash(BasicCash info)
	{
		// Maps the cash id to a store product id and hands the purchase to the in-app purchase
		// manager instead of sending a server message.
		string product_id = SingletonBehaviour<DBManager>.Instance.GetPurchaseCash((int)info.id).product_id;
		SingletonBehaviour<C2SInAppPurchaseManager>.Instance.BuyItem(product_id);
	}

	private void OnBuyST()
	{
		CS_ShopST cS_ShopST = new CS_ShopST();
		SingletonBehaviour<NetworkManager>.Instance.ReqSendMsg(cS_ShopST);
	}

	private void OnBuyLP()
	{
		CS_ShopLP cS_ShopLP = new CS_ShopLP();
		SingletonBehaviour<NetworkManager>.Instance.ReqSendMsg(cS_ShopLP);
	}

	private void OnBuyInventory()
	{
		CS_ShopExtendInven cS_ShopExtendInven = new CS_ShopExtendInven();
		// Uses the count from the latest OpenBuyOther call for an inventory category, so reopening
		// with another count overwrites it.
		cS_ShopExtendInven.count = m_Count;
		SingletonBehaviour<NetworkManager>.Instance.ReqSendMsg(cS_ShopExtendInven);
	}

	private void OnBuyItemInventory()
	{
		CS_ShopExtendItemInven cS_ShopExtendItemInven = new CS_ShopExtendItemInven();
		cS_ShopExtendItemInven.count = m_Count;
		SingletonBehaviour<NetworkManager>.Instance.ReqSendMsg(cS_ShopExtendItemInven);
	}

	private void OnBuyGold(Gold GoldData)
	{
		CS_BuyGold cS_BuyGold = new CS_BuyGold();
		cS_BuyGold.id = GoldData.Gold_id;
		SingletonBehaviour<NetworkManager>.Instance.ReqSendMsg(cS_BuyGold);
	}

	private void OnBuyMatch(BasicMatchMakret data)
	{
		CS_ShopMatch cS_ShopMatch = new CS_ShopMatch();
		cS_ShopMatch.index = data.index;
		SingletonBehaviour<NetworkManager>.Instance.ReqSendMsg(cS_ShopMatch);
	}
}
