/*
 * Shows the popup for a 30-day package. Open waits for the purchase manager to be initialized.
 * ConfirmOpen then activates the object, looks up the package's main cash item, and fills the
 * sticker labels with the daily bonus and the total for the whole term. It also sets up the item
 * widget and the balance display. OpenSafe opens an existing instance, or captures the call in
 * SubScene_30DaysPackage.OpenFunc and loads the sub-scene.
 */
using UnityEngine;

public class MsgBox30DaysPackage : MonoBehaviour
{
    public const int THIRTYDAYS_PACK_ID = 13;

    public const uint ThirtyDaysPackageTermDay = 30u;
    /// <summary>
    /// The term in seconds: 30 × 24 × 3600 = 2592000.
    /// </summary>
    public const uint ThirtyDaysPackageTermSec = ThirtyDaysPackageTermDay * 24 * 3600;

    public TweenPosition m_TwSticker;
    public UILabel m_StickerTitleLabel;
    public UILabel m_StickerValueLabel;

    public PackageItem m_Item;
    public UILabel m_DailyTotalCrystalCntLabel;

    public GameObject m_LebiBalanceObj;
    public UILabel m_LebiBalanceValueLabel;
    public PurchaseBottomNoticeBar m_BottomNoticeBar;

    public void Open(int packageID)
    {
        SingletonBehaviour<C2SInAppPurchaseManager>.Instance.CheckInitialized(() =>
        {
            ConfirmOpen(packageID);
        });
    }

    private void ConfirmOpen(int packageID)
    {
        // Only zero is rejected here; any other ID activates the popup.
        if (packageID == 0)
            return;

        gameObject.SetActive(true);

        var package = SingletonBehaviour<DBManager>.Instance.GetPackage(packageID);
        var basicCash = Singleton<CashPriceManager>.Instance.GetCashPriceInfo((int)package.package_number1);

        // Without a cash record, the three labels keep their earlier text, but the sticker tween
        // and the item are still set.
        if (basicCash != null)
        {
            // The bonus over the whole term. For example, a daily bonus of 10 gives 30 × 10 = 300.
            var totalBonusCrystalCnt = ThirtyDaysPackageTermDay * basicCash.bonus;

            m_DailyTotalCrystalCntLabel.text = totalBonusCrystalCnt.ToString();
            m_StickerTitleLabel.text = string.Format(SingletonBehaviour<DBManager>.Instance.GetText("ui_crystal_month_package_content6"), basicCash.bonus);
            // The second sticker line shows the term bonus plus the base stone amount. For
            // example, 300 + 100 gives 400.
            m_StickerValueLabel.text = string.Format(SingletonBehaviour<DBManager>.Instance.GetText("ui_crystal_month_package_content7"), (totalBonusCrystalCnt + basicCash.stone));
        }

        m_TwSticker.Play(true);
        m_TwSticker.Reset();

        m_Item.SetData(Singleton<CashPriceManager>.Instance.GetCashPriceInfo((int)package.package_number1), OnBuy);

        UIUtil.SetLebiBalance(m_LebiBalanceObj, m_LebiBalanceValueLabel);
        m_BottomNoticeBar.Refresh(!m_LebiBalanceObj.activeSelf);
    }

    private void OnEnable()
    {
        AppBackButtonManager.Instance.AddObject(this);
    }

    private void OnDisable()
    {
        AppBackButtonManager.Instance.RemoveObject(this);
    }

    void AppBackButtonClick()
    {
        OnClickCloseBtn();
    }

    public void Close()
    {
        SubSceneManager.Instance.UnloadSubScene(eSUBSCENE.PACKAGE_30DAYS);
    }

    void OnClickCloseBtn()
    {
        Close();
        // Closing unloads the sub-scene and opens MsgBoxFP.
        MsgBoxManager.Instance.MsgBoxFP.Open();
    }

    private void OnBuy(BasicCash item)
    {
        Util.BuyItem(item.id);
    }
}

public static class MsgBox30DaysPackageExt
{
    public static void OpenSafe(this MsgBox30DaysPackage msgBox, int packageID)
    {
        if (msgBox != null)
        {
            msgBox.Open(packageID);
        }
        else
        {
            SubScene_30DaysPackage.OpenFunc = (m) => { m.Open(packageID); };
            SubSceneManager.Instance.LoadSubScene(eSUBSCENE.PACKAGE_30DAYS, MenuMain.instance.AnchorTrans);
        }
    }
}
