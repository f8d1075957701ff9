/*
 * Gold shop rows: each row shows a Gold entry with an optional 20 percent sale. GoldListItems
 * fills its rows in order from the DB's purchase table. The buy button sends the player to the
 * cash shop when cash is short; otherwise it opens the purchase confirmation.
 */
using UnityEngine;

public class GoldListItem : MonoBehaviour {

    public const int SaleEventPercent = 20;

    public UILabel m_LabelCount;
    public UILabel m_LabelCost;

    public UISprite m_IconGold;

    public GameObject m_SaleEventObj;

    public UILabel m_SaleEventNoticeLabel;
    public UILabel m_SaleEventOriginPriceLabel;

    private Gold m_Info;

    private int m_Price;

    public void SetData(Gold GoldData, bool bSaleEvent)
    {
        m_Info = GoldData;
        // The sale price is truncated to an int. For example, 500 becomes 400, and 333 * 0.8 =
        // 266.4 becomes 266.
        m_Price = bSaleEvent ? (int)(GoldData.Gold_price * (1f - (float)SaleEventPercent / 100)) : GoldData.Gold_price;

        m_LabelCount.text = UIUtil.ConvertToNumStrWithComma(GoldData.Gold_number);
        m_LabelCost.text = string.Format(SingletonBehaviour<DBManager>.Instance.GetText("dailyevent_reward3"), UIUtil.ConvertToNumStrWithComma(m_Price));

        m_SaleEventObj.SetActive(bSaleEvent);
        if (bSaleEvent)
        {
            m_SaleEventNoticeLabel.text = string.Format(SingletonBehaviour<DBManager>.Instance.GetText("ui_cashshop_gold_sale"), SaleEventPercent);
            // During a sale, the original price is also shown beside the reduced one.
            m_SaleEventOriginPriceLabel.text = string.Format(SingletonBehaviour<DBManager>.Instance.GetText("dailyevent_reward3"), UIUtil.ConvertToNumStrWithComma(GoldData.Gold_price));
        }
    }

    private void OnClickBuyBtn()
    {
        // Compares against the price after any sale reduction.
        if (SingletonBehaviour<PlayerAssetManager>.Instance.AssetInfo.Cash < m_Price)
        {
            MsgBoxManager.Instance.MsgBoxYN.OpenGotoShopForBuyCash("ui_cashshop_gold_buy", "ui_cashshop_chrono_shortage");
            return;
        }

        MsgBoxManager.Instance.MsgBoxYN_Shop.OpenBuyGold(m_Info);
    }
}

public class GoldListItems : MonoBehaviour {

    public GoldListItem[] m_Items;

    public void Reset(bool bSaleEvent)
    {
        for (int i = 0; i < m_Items.Length; ++i)
        {
            // Row i shows purchase entry i, so the number of rows sets how many entries are read.
            Gold goldData = SingletonBehaviour<DBManager>.Instance.GetPurchaseGold(i);
            m_Items[i].SetData(goldData, bSaleEvent);
        }
    }
}
