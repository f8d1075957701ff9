/*
 * Shows the popup for package 12. Open waits for the in-app purchase manager to be initialized,
 * and ConfirmOpen then loads the package record, works out the term length from its start and end
 * dates, and fills the item, card box and balance widgets. FixedUpdate calls UpdateEndTime on
 * every physics step. Once the remain-time slider is full, UpdateEndTime clears the stored
 * one-year ID, refreshes the main menu notice and closes the sub-scene. Awake and Start run a ship
 * landing animation whose callback starts the steam and crash tweens. OpenSafe either opens an
 * existing instance or stores the call in SubScene_1YearPackage.OpenFunc and loads the sub-scene.
 */
using UnityEngine;
using System.Collections;

public class MsgBox1YearPackage : MonoBehaviour
{
    /// <summary>
    /// ConfirmOpen returns without doing anything for any package ID other than this one.
    /// </summary>
    public const int ONEYEAR_PACK_ID = 12;

    public MsgBoxCardList m_MsgBoxCardList;

    public UISlider m_RemainTimeProgressBar;
    public UILabel m_RemainTimeLabel;
    public PackageItem m_Item;
    public UILabel m_DimensionStoneBonusLabel;
    public UIButton m_BuyBtn;

    public GachaShipBehaviour[] m_Ships;
    public Transform[] m_ShipStartPoints;
    public Transform[] m_ShipLandingPoints;
    public CCameraShakeLocal m_Shake;

    public GameObject m_LargeSteamEffObj;
    public UITweener[] m_TwListOnCrash;

    public UILabel m_CardBoxCntLabel;
    public UILabel m_CardBoxCntLabelEff;
    public MsgBoxYNBehaviour m_MsgboxNotice;
    public MsgBox2BtnBehaviour m_MsgBox2Btn_hub;

    public GameObject m_LebiBalanceObj;
    public UILabel m_LebiBalanceValueLabel;
    public PurchaseBottomNoticeBar m_BottomNoticeBar;

    /// <summary>
    /// Set in ConfirmOpen before the object is activated, so the first FixedUpdate already compares
    /// against the real end time.
    /// </summary>
    private System.DateTime m_EndTime;
    private package m_PackInfo;
    private Box m_CardBox;

    /// <summary>
    /// The package's full sale window in seconds, derived from its start and end dates. For
    /// example, dates one day apart give 86400. UpdateEndTime uses it as the full span of the
    /// progress bar.
    /// </summary>
    public uint PackageTermSec { get; private set; }

    void Awake()
    {
        // When the steam alpha tween finishes, the steam object is hidden again, so
        // StartSplashEffect can reactivate it and play it again.
        var tween = m_LargeSteamEffObj.transform.Find("LargeSteamEff").GetComponent<TweenAlpha>();
        tween.onFinished = delegate { m_LargeSteamEffObj.SetActive(false); };
    }

    IEnumerator Start()
    {
        yield return new WaitForSeconds(0.5f);

        // Launches only the first ship, from its start point to its landing point with the shared
        // camera shake, and hands it StartSplashEffect2nd as its callback.
        m_Ships[0].Create(5, m_ShipStartPoints[0], m_ShipLandingPoints[0], m_Shake, StartSplashEffect2nd, 0);
    }

    void StartSplashEffect()
    {
        // Passing true also returns tweens on inactive children, so they are found before the
        // object is activated.
        var tList = m_LargeSteamEffObj.GetComponentsInChildren<UITweener>(true);

        m_LargeSteamEffObj.gameObject.SetActive(true);

        foreach (UITweener t in tList)
        {
            t.Play(true);
            t.Reset();
        }
    }

    void StartSplashEffect2nd()
    {
        StartSplashEffect();

        UITweener tw = null;
        for (int i = 0; i < m_TwListOnCrash.Length; i++)
        {
            tw = m_TwListOnCrash[i];
            // Each crash tween's object is activated before its tween is restarted with Play and
            // Reset.
            tw.gameObject.SetActive(true);
            tw.Play(true);
            tw.Reset();
        }
    }

    public void Open(int packageID, System.DateTime endTime)
    {
        // ConfirmOpen is reached only through this callback, after the purchase manager reports
        // that it is initialized.
        SingletonBehaviour<C2SInAppPurchaseManager>.Instance.CheckInitialized(() =>
            {
                ConfirmOpen(packageID, endTime);
            });
    }

    private void ConfirmOpen(int packageID, System.DateTime endTime)
    {
        // A zero ID, or any ID other than ONEYEAR_PACK_ID, leaves the popup inactive and
        // unchanged.
        if (packageID == 0)
            return;

        if (packageID != ONEYEAR_PACK_ID)
            return;

        m_EndTime = endTime;

        m_PackInfo = SingletonBehaviour<DBManager>.Instance.GetPackage(packageID);

        System.DateTime startDT = Util.GetDateTime(m_PackInfo.package_start.ToString(), m_PackInfo.package_start_time);
        System.DateTime endDT = Util.GetDateTime(m_PackInfo.package_end.ToString(), m_PackInfo.package_end_time);
        PackageTermSec = (uint)(endDT - startDT).TotalSeconds;

        gameObject.SetActive(true);

        // This is set before the expiry check, so it stays true even when the popup closes at once
        // below.
        Singleton<CashPriceManager>.Instance.IsPackagePopupOpened = true;

        // If the sale has already ended, UpdateEndTime has already closed the popup, and the rest
        // of the setup is skipped.
        if (UpdateEndTime())
            return;

        var basicCash = Singleton<CashPriceManager>.Instance.GetCashPriceInfo((int)m_PackInfo.package_number1);

        // Only the first card box of the cash item is kept; OnClickListBtn shows it in the card
        // list.
        m_CardBox = SingletonBehaviour<DBManager>.Instance.GetBox((int)basicCash.card_box[0]);

        uint cnt = UIUtil.GetDimensionStoneCnt(basicCash.stone);

        m_Item.SetData(basicCash, OnBuy, 0, 0, 0, 0);
        m_CardBoxCntLabelEff.text = m_CardBoxCntLabel.text;

        UIUtil.SetLebiBalance(m_LebiBalanceObj, m_LebiBalanceValueLabel);
        // The notice bar receives the inverse of whether SetLebiBalance left the balance object
        // shown.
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

    bool UpdateEndTime()
    {
        UIUtil.SetRemainTime(m_RemainTimeProgressBar, m_EndTime, PackageTermSec);
        m_RemainTimeLabel.text = UIUtil.ConvertToRemainTime(m_EndTime, "ui_crystal_litre_content_1", "ui_crystal_litre_content_2", "ui_crystal_litre_content_3");

        // A full slider counts as expiry. The popup then clears the one-year ID, asks the main
        // menu notice to stop and request info if a menu exists, and closes.
        if (m_RemainTimeProgressBar.sliderValue >= 1.0f)
        {
            Singleton<CashPriceManager>.Instance.OneYearPackageID = 0;
            if (MenuMain.instance != null)
                MenuMain.instance.PackageNotice.StopAndReqInfo(true);
            OnClickCloseBtn();
            return true;
        }
        return false;
    }

    void FixedUpdate()
    {
        // Runs on every physics step while the popup is active, so expiry is caught even if the
        // popup stays open.
        UpdateEndTime();
    }

    public void Close()
    {
        SubSceneManager.Instance.UnloadSubScene(eSUBSCENE.PACKAGE_1YEAR);
    }

    void OnClickListBtn()
    {
        if (m_CardBox != null)
            m_MsgBoxCardList.OpenBoxBySeason(m_CardBox);
    }

    void OnClickCloseBtn()
    {
        // The back button, expiry and the close button all come through here: the sub-scene is
        // unloaded and MsgBoxFP is opened.
        Close();
        MsgBoxManager.Instance.MsgBoxFP.Open();
    }

    private void OnBuy(BasicCash item)
    {
        Util.BuyItem(item.id);
    }
}

public static class MsgBox1YearPackageExt
{
    public static void OpenSafe(this MsgBox1YearPackage msgBox, int packageID, System.DateTime endTime)
    {
        if (msgBox != null)
        {
            msgBox.Open(packageID, endTime);
        }
        else
        {
            // With no instance yet, the open call and its arguments are captured in OpenFunc, and
            // the sub-scene is loaded under the main menu anchor.
            SubScene_1YearPackage.OpenFunc = (m) => { m.Open(packageID, endTime); };
            SubSceneManager.Instance.LoadSubScene(eSUBSCENE.PACKAGE_1YEAR, MenuMain.instance.AnchorTrans);
        }
    }
}
