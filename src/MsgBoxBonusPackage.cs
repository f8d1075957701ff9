/*
 * Shows the bonus package popup with a 30-day countdown, a count of remaining purchases, and one
 * PackageItem per cash item listed in the package. Open waits for the purchase manager.
 * ConfirmOpen then activates the object and checks expiry and the remaining count first, stopping
 * the setup if either one closes the popup. FixedUpdate keeps checking for expiry; when time runs
 * out, the stored bonus ID is cleared, the main menu notice is refreshed and the popup closes. The
 * extension methods let callers open the popup, update the count or refresh the first-purchase
 * marker whether or not an instance exists.
 */
using UnityEngine;
using System.Collections.Generic;

public class MsgBoxBonusPackage : MonoBehaviour
{
    public const int BONUS_PACK_ID = 1;
    /// <summary>
    /// 30 days in seconds, 2592000, used as the full span of the remain-time bar.
    /// </summary>
    public const uint BonusPackageTermSec = 30 * 24 * 3600;

    public UISlider m_RemainTimeProgressBar;
    public UILabel m_RemainTimeLabel;

    public TweenPosition m_TwSticker;
    public UILabel m_RemainCntLabel;

    public List<PackageItem> m_PackageItemList;

    public GameObject m_FirstPurchaseObj;

    public GameObject m_LebiBalanceObj;
    public UILabel m_LebiBalanceValueLabel;
    public PurchaseBottomNoticeBar m_BottomNoticeBar;
    public MsgBoxYNBehaviour m_MsgboxNotice;
    public MsgBox2BtnBehaviour m_MsgBox2Btn_hub;

    private System.DateTime m_EndTime;

    public void Open(int packageID, System.DateTime endTime, int remainCnt)
    {
        SingletonBehaviour<C2SInAppPurchaseManager>.Instance.CheckInitialized(() =>
            {
                ConfirmOpen(packageID, endTime, remainCnt);
            });
    }

    private void ConfirmOpen(int packageID, System.DateTime endTime, int remainCnt)
    {
        if (packageID == 0)
            return;

        m_EndTime = endTime;

        gameObject.SetActive(true);

        // This is set before the checks below, so it stays true even if the popup closes at once.
        Singleton<CashPriceManager>.Instance.IsPackagePopupOpened = true;

        // Expiry is checked before the count, so an expired package closes even when purchases
        // remain.
        if (UpdateEndTime())
            return;

        // A count of zero or less has already closed the popup; a positive count has also
        // refreshed the balance display.
        if (UpdateRemainCnt(remainCnt))
            return;

        m_RemainCntLabel.text = remainCnt.ToString();

        // Runs after UpdateRemainCnt has set the balance object, so its activeSelf is current.
        m_BottomNoticeBar.Refresh(!m_LebiBalanceObj.activeSelf);

        m_TwSticker.Play(true);
        m_TwSticker.Reset();

        var pack = SingletonBehaviour<DBManager>.Instance.GetPackage(packageID);

        // Items beyond the widget list are skipped. For example, five package numbers with three
        // widgets fill only the first three, and each widget also receives its index.
        for (int i = 0; i < pack.package_numbers.Count; i++)
        {
            if (i < m_PackageItemList.Count)
                m_PackageItemList[i].SetData(Singleton<CashPriceManager>.Instance.GetCashPriceInfo((int)pack.package_numbers[i]), OnBuy, i);
        }

        RefreshFirstPurchase();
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

    public void RefreshFirstPurchase()
    {
        // The marker is visible exactly while CashPriceManager reports IsBonusPackageFirstPurchase
        // as true.
        m_FirstPurchaseObj.SetActive(Singleton<CashPriceManager>.Instance.IsBonusPackageFirstPurchase);
    }

    public bool UpdateRemainCnt(int remainCnt)
    {
        m_RemainCntLabel.text = remainCnt.ToString();

        // A count of zero or below refreshes the main menu notice and closes. It returns true so
        // callers know the popup is gone.
        if (remainCnt <= 0)
        {
            if (MenuMain.instance != null)
                MenuMain.instance.PackageNotice.StopAndReqInfo(true);
            OnClickCloseBtn();
            return true;
        }
        // The balance is refreshed only when the popup stays open.
        UIUtil.SetLebiBalance(m_LebiBalanceObj, m_LebiBalanceValueLabel);

        return false;
    }

    bool UpdateEndTime()
    {
        UIUtil.SetRemainTime(m_RemainTimeProgressBar, m_EndTime, BonusPackageTermSec);
        m_RemainTimeLabel.text = UIUtil.ConvertToRemainTime(m_EndTime,
            "ui_crystal_bonusp_content_1", "ui_crystal_bonusp_content_2", "ui_crystal_bonusp_content_3");

        if (m_RemainTimeProgressBar.sliderValue >= 1.0f)
        {
            Singleton<CashPriceManager>.Instance.BonusPackageID = 0;
            if (MenuMain.instance != null)
                MenuMain.instance.PackageNotice.StopAndReqInfo(true);
            OnClickCloseBtn();
            return true;
        }
        return false;
    }

    void FixedUpdate()
    {
        UpdateEndTime();
    }

    void Close()
    {
        SubSceneManager.Instance.UnloadSubScene(eSUBSCENE.PACKAGE_BONUS);
    }

    void OnClickCloseBtn()
    {
        Close();
        MsgBoxManager.Instance.MsgBoxFP.Open();
    }

    void OnBuy(BasicCash item)
    {
        Util.BuyItem(item.id);
    }
}

public static class MsgBoxBonusPackageExt
{
    public static void OpenSafe(this MsgBoxBonusPackage msgBox, int packageID, System.DateTime endTime, int remainCnt)
    {
        if (msgBox != null)
        {
            msgBox.Open(packageID, endTime, remainCnt);
        }
        else
        {
            SubScene_BonusPackage.OpenFunc = (m) => { m.Open(packageID, endTime, remainCnt); };
            SubSceneManager.Instance.LoadSubScene(eSUBSCENE.PACKAGE_BONUS, MenuMain.instance.AnchorTrans);
        }
    }

    public static bool UpdateRemainCntSafe(this MsgBoxBonusPackage msgBox, int remainCnt)
    {
        if (msgBox != null)
            return msgBox.UpdateRemainCnt(remainCnt);
        // With no instance, this returns true, the same value reported when the popup has closed.
        return true;
    }

    public static void RefreshFirstPurchaseSafe(this MsgBoxBonusPackage msgBox)
    {
        if (msgBox != null)
            msgBox.RefreshFirstPurchase();
    }

}
