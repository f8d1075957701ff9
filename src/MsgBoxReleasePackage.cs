/*
 * Popup for the two release packages, ids 101 and 102. Open waits for the purchase manager to
 * initialize, then ConfirmOpen ignores other ids, takes the term length from the package's table
 * start and end, and activates the popup. It next checks expiry, applies the pack 1 or pack 2
 * styling and binds the purchase item. FixedUpdate refreshes the countdown. Once the bar reaches 1
 * the popup clears ReleasePackageID, asks the package notice to stop and request info, and closes,
 * and closing also opens MsgBoxFP. The extension methods open an existing popup or load the
 * subscene with a deferred open.
 */
using System;
using UnityEngine;

public class MsgBoxReleasePackage : MonoBehaviour
{
    public const int RELEASE_PACK_1_ID = 101;
    public const int RELEASE_PACK_2_ID = 102;

    public UISprite m_TopTitleSpr;
    public UISprite m_TopTitleBgSpr;
    public UISprite m_TitleBgSpr;
    public UISlider m_RemainTimeProgressBar;
    public UILabel m_RemainTimeLabel;
    public TweenPosition m_TwSticker;
    public UILabel m_StickerValueLabel;

    public PackageItem m_Item1;
    public PackageItem m_Item2;

    public GameObject m_LebiBalanceObj;
    public UILabel m_LebiBalanceValueLabel;
    
    public PurchaseBottomNoticeBar m_BottomNoticeBar;

    /// <summary>
    /// Full term length in seconds, from the table start to the table end. UpdateEndTime uses it as
    /// the length of the progress bar.
    /// </summary>
    public uint ReleasePackageTermSec { get; private set; }
    public int PackageID { get; private set; }

    private DateTime m_EndTime;

    public void Open(int packageID, DateTime endTime)
    {
        SingletonBehaviour<C2SInAppPurchaseManager>.Instance.CheckInitialized(() =>
        {
            ConfirmOpen(packageID, endTime);
        });
    }

    public static bool IsReleasePackage(int packageID)
    {
        return (packageID == RELEASE_PACK_1_ID || packageID == RELEASE_PACK_2_ID);
    }

    private void ConfirmOpen(int packageID, DateTime endTime)
    {
        if (packageID == 0)
        {
            return;
        }

        // Only ids 101 and 102 continue. Any other id, including 0, leaves the popup unchanged.
        if (!IsReleasePackage(packageID))
        {
            return;
        }
        
        PackageID = packageID;
        m_EndTime = endTime;

        package release_package = DBManager.Instance.GetPackage(packageID);

        DateTime tmpStartTime = Util.GetDateTime(release_package.package_start.ToString(), release_package.package_start_time);
        DateTime tmpEndTime = Util.GetDateTime(release_package.package_end.ToString(), release_package.package_end_time);

        // The span is taken from the table dates, not from endTime. For example, start and end one
        // day apart give 86400.
        ReleasePackageTermSec = (uint)(tmpEndTime - tmpStartTime).TotalSeconds;

        gameObject.SetActive(true);
        CashPriceManager.Instance.IsPackagePopupOpened = true;

        // An already expired package is closed inside UpdateEndTime, so setup stops here.
        if (UpdateEndTime())
        {
            return;
        }

        m_TwSticker.Play(true);
        m_TwSticker.Reset();

        PackageItem firstItem = null;
        if (packageID == RELEASE_PACK_1_ID)
        {
            m_StickerValueLabel.text = "1";

            m_Item1.gameObject.SetActive(true);
            m_Item2.gameObject.SetActive(false);

            firstItem = m_Item1;

            m_TitleBgSpr.spriteName = "results_layerPopupBg";
            m_TopTitleSpr.spriteName = "package_release_title01";
            m_TopTitleBgSpr.spriteName = "package_title_back";
        }
        else
        {
            m_StickerValueLabel.text = "2";

            m_Item1.gameObject.SetActive(false);
            m_Item2.gameObject.SetActive(true);

            firstItem = m_Item2;

            m_TitleBgSpr.spriteName = "results_layerPopupBg_violet";
            m_TopTitleSpr.spriteName = "package_release_title02";
            m_TopTitleBgSpr.spriteName = "package_title_back_violet";
        }
        // Only the visible item is given data, with the price info for package_number1 and OnBuy
        // as the purchase callback.
        firstItem.SetData(CashPriceManager.Instance.GetCashPriceInfo(release_package.package_number1), OnBuy);

        UIUtil.SetLebiBalance(m_LebiBalanceObj, m_LebiBalanceValueLabel);
        // The bottom bar is told whether the balance object ended up hidden.
        m_BottomNoticeBar.Refresh(!m_LebiBalanceObj.activeSelf);
    }

    private void OnEnable()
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

    private bool UpdateEndTime()
    {
        UIUtil.SetRemainTime(m_RemainTimeProgressBar, m_EndTime, ReleasePackageTermSec);
        m_RemainTimeLabel.text = UIUtil.ConvertToRemainTime(m_EndTime, "ui_crystal_litre_content_1", "ui_crystal_litre_content_2", "ui_crystal_litre_content_3");

        // A slider value of 1 or more is treated as the end of the term.
        if (m_RemainTimeProgressBar.sliderValue >= 1f)
        {
            CashPriceManager.Instance.ReleasePackageID = 0;
            if (MenuMain.instance != null)
            {
                MenuMain.instance.PackageNotice.StopAndReqInfo(true);
            }
            OnClickCloseBtn();
            return true;
        }

        return false;
    }

    void FixedUpdate()
    {
        UpdateEndTime();
    }

    public void Close()
    {
        // PackageID is reset to 0 before the subscene is unloaded.
        PackageID = 0;
        SubSceneManager.Instance.UnloadSubScene(eSUBSCENE.PACKAGE_RELEASE);
    }

    private void OnClickCloseBtn()
    {
        Close();
        MsgBoxManager.Instance.MsgBoxFP.Open();
    }

    private void OnBuy(BasicCash item)
    {
        Util.BuyItem(item.id);
    }
}

public static class MsgBoxReleasePackageExt
{
    public static void OpenSafe(this MsgBoxReleasePackage msgBox, int packageID, DateTime endTime)
    {
        if (msgBox != null)
        {
            msgBox.Open(packageID, endTime);
        }
        else
        {
            // When no instance exists, the open call is stored in
            // SubScene_ReleasePackage.OpenFunc, capturing packageID and endTime, and the subscene
            // is loaded.
            SubScene_ReleasePackage.OpenFunc = (m) => { m.Open(packageID, endTime); };
            SubSceneManager.Instance.LoadSubScene(eSUBSCENE.PACKAGE_RELEASE, MenuMain.instance.AnchorTrans);
        }
    }

    public static void UpdateDataSafe(this MsgBoxReleasePackage msgBox, int packageID, DateTime endTime)
    {
        // Reopens only a popup that exists and is active. Otherwise it does nothing.
        if (msgBox != null && msgBox.gameObject.activeSelf)
        {
            msgBox.Open(packageID, endTime);
        }
    }
}
