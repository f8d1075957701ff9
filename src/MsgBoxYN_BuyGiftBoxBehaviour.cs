/*
 * Prompts the player to buy a gift box. Open hands ConfirmOpen to the in-app purchase manager's
 * CheckInitialized as a callback. ConfirmOpen then loads the gift-box product, fills the price and
 * balance displays, and opens the inherited yes/no box. Confirming starts the purchase of the
 * stored product id.
 */
using UnityEngine;

public class MsgBoxYN_BuyGiftBoxBehaviour : MsgBoxYNBehaviour
{
    public UISprite m_GateKeeperSpr;
    
    public GameObject m_LebiBalanceObj;
    public UILabel m_LebiBalanceValueLabel;

    public PurchaseBottomNoticeBar m_BottomNoticeBar;

    private crystal m_GiftInfo;
    private string m_strPrice;
    
    public void Open()
    {
        C2SInAppPurchaseManager.Instance.CheckInitialized(ConfirmOpen);
    }

    private void ConfirmOpen()
    {   
        m_GiftInfo = DBManager.Instance.GetPurchaseCashGiftBox();
        m_strPrice = UIUtil.GetPriceText(m_GiftInfo.crystal_id);

        UIUtil.SetLebiBalance(m_LebiBalanceObj, m_LebiBalanceValueLabel);

        m_BottomNoticeBar.Refresh(true);

        // The price string is passed in the yes-text slot, so Render shows it through
        // DBManager.GetText.
        Open(OnBuyGiftBox, "ui_giftbox_title" , null, m_strPrice, "ms_ui_close");
    }

    void Start()
    {
        Singleton<ResourceManager>.Instance.SetCharThumbnailImgSpr(m_GateKeeperSpr, DBManager.Instance.GetCharacter(10901));
    }

    void OnBuyGiftBox()
    {
        string pid = m_GiftInfo.product_id;
        Debug.Log(string.Format("GiftBox PID - {0}", pid));

        // Guests get a two-button choice between buying anyway and binding a hub account; other
        // players buy directly.
        if (PlayerAssetManager.Instance.AssetInfo.IsGuest == true)
        {
            MsgBoxManager.Instance.MsgBox2Btn_hub.Open(
           DBManager.Instance.GetText("ui_hub_select_contents_title"),
           DBManager.Instance.GetText("login_guest_purchase"),
           DBManager.Instance.GetText("login_guest_continue_play"),
           DBManager.Instance.GetText("login_galrarex_hub_title"),
           () => { C2SInAppPurchaseManager.Instance.BuyItem(pid); },
           () => { NetworkManager.Instance.HubGuestBind(); });
        }
        else
        {
            C2SInAppPurchaseManager.Instance.BuyItem(pid);
        }           
    }
}
