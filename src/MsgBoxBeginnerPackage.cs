/*
 * Shows one of three beginner package tiers, package IDs 1, 2 and 3, each with its own title
 * colour, sprites, flags and notice text. Open waits for the purchase manager. ConfirmOpen then
 * reads the tier's term in days, decodes buyState into one purchased bit per item, and gives each
 * item its cash info and bit. The remain-time bar appears only when the term is positive and the
 * first two items are not both bought, and only then does FixedUpdate check for expiry.
 * UpdateDataSafe calls Open again only on a visible instance, while OpenSafe loads the sub-scene
 * when no instance exists.
 */
using UnityEngine;
using System.Collections;

public class MsgBoxBeginnerPackage : MonoBehaviour
{
    public UISprite m_TitleGradation;
    public UISprite m_TitleTxtSpr;
    public UISprite m_TitleTxtBgSpr;
    public Transform m_FlagsTrans;
    public UILabel m_NoticeLabel;
    public GameObject m_RemainTimeObj;
    public UISlider m_RemainTimeProgressBar;
    public UILabel m_RemainTimeLabel;
    public BeginnerPackageItem[] m_Items;

    public GameObject m_LebiBalanceObj;
    public UILabel m_LebiBalanceValueLabel;
    public PurchaseBottomNoticeBar m_BottomNoticeBar;

    private System.DateTime m_EndTime;

    /// <summary>
    /// Stored even for ID zero, just before that case closes the popup.
    /// </summary>
    public int PackageID { get; private set; }
    /// <summary>
    /// The tier's period in days converted to seconds. For example, a 7-day period gives 7 × 24 ×
    /// 3600 = 604800.
    /// </summary>
    public uint PackageTermSec { get; private set; }

    public void Open(int packageID, byte buyState, System.DateTime endTime)
    {
        SingletonBehaviour<C2SInAppPurchaseManager>.Instance.CheckInitialized(() =>
            {
                ConfirmOpen(packageID, buyState, endTime);
            });
    }

    private void ConfirmOpen(int packageID, byte buyState, System.DateTime endTime)
    {
        PackageID = packageID;

        // A zero ID unloads the sub-scene instead of just returning.
        if (packageID == 0)
        {
            Close();
            return;
        }

        m_EndTime = endTime;

        var beginner = SingletonBehaviour<DBManager>.Instance.GetBeginnerPackage(packageID);
        PackageTermSec = (uint)(beginner.beginner_period * 24 * 3600);

        gameObject.SetActive(true);
        
        // BitArray reads the byte least significant bit first, so bit i is item i's purchased
        // flag. For example, buyState 3 sets bits 0 and 1.
        var bit = new System.Collections.BitArray(new byte[] { buyState });
        // Only bits 0 and 1 are checked. For example, buyState 1 leaves this false, so the timer
        // can still be shown.
        bool isAllPurchaes = bit.Get(0) && bit.Get(1);
        m_RemainTimeObj.SetActive(PackageTermSec > 0 && !isAllPurchaes);
        // Expiry is checked only when the timer is shown. If the time has run out, the popup has
        // already closed and the setup stops.
        if (m_RemainTimeObj.activeSelf && UpdateEndTime())
            return;

        m_TitleGradation.color = GetGradationColor(packageID);
        m_TitleTxtSpr.spriteName = GetTitleTxtSprName(packageID);
        m_TitleTxtBgSpr.spriteName = GetTitleTxtBgSprName(packageID);

        var flagSpriteName = GetFlagSprName(packageID);
        // Every sprite under the flags root gets the same name; an ID outside 1 to 3 sets them all
        // to null.
        foreach (var sprite in m_FlagsTrans.GetComponentsInChildren<UISprite>())
            sprite.spriteName = flagSpriteName;

        m_NoticeLabel.text = SingletonBehaviour<DBManager>.Instance.GetText(GetNoticeTxtID(packageID));

        // Each item reads the bit at its own index. The single byte yields eight bits, indexes 0
        // to 7.
        for (int i = 0; i < m_Items.Length; i++)
            m_Items[i].SetData(Singleton<CashPriceManager>.Instance.GetCashPriceInfo(beginner.GetCrystalID(i)), bit.Get(i), OnBuy);

        UIUtil.SetLebiBalance(m_LebiBalanceObj, m_LebiBalanceValueLabel);
        m_BottomNoticeBar.Refresh(!m_LebiBalanceObj.activeSelf);
    }

    bool UpdateEndTime()
    {
        UIUtil.SetRemainTime(m_RemainTimeProgressBar, m_EndTime, PackageTermSec);
        m_RemainTimeLabel.text = UIUtil.ConvertToRemainTime(m_EndTime, "ui_crystal_litre_content_1", "ui_crystal_litre_content_2", "ui_crystal_litre_content_3");

        if (m_RemainTimeProgressBar.sliderValue >= 1.0f)
        {
            // On expiry, this asks the network manager for fresh beginner package info and then
            // closes; no stored package ID is cleared.
            SingletonBehaviour<NetworkManager>.Instance.ReqBeginnerPackageInfo();
            OnClickCloseBtn();
            return true;
        }
        return false;
    }

    void FixedUpdate()
    {
        // Skipped while the timer is hidden, so a zero-length term or a fully bought package never
        // closes on its own.
        if (m_RemainTimeObj.activeSelf)
            UpdateEndTime();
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

    void OnClickCloseBtn()
    {
        // Closing only unloads the sub-scene; no other popup is opened.
        Close();
    }

    public void Close()
    {
        SubSceneManager.Instance.UnloadSubScene(eSUBSCENE.PACKAGE_BEGINNER);
    }

    /// <summary>
    /// IDs 1, 2 and 3 each map to a fixed gradation colour; any other ID falls back to white.
    /// </summary>
    private Color GetGradationColor(int packageID)
    {
        switch (packageID)
        {
            case 1:
                return new Color32(0x69, 0x5A, 0x4F, 0xFF);
            case 2:
                return new Color32(0x49, 0x64, 0xA2, 0xFF);
            case 3:
                return new Color32(0xA3, 0x3B, 0x3B, 0xFF);
        }
        return Color.white;
    }

    /// <summary>
    /// DynamicIconRefreshBeginnerTitle.cs에서 스프라이트 변경을 위해 호출하므로 수정시 꼭 같이 처리한다.
    /// </summary>
    public static string GetTitleTxtSprName(int packageID)
    {
        // For example, ID 2 gives "step2_package_title".
        return string.Format("step{0}_package_title", packageID);
    }

    /// <summary>
    /// DynamicIconRefreshBeginnerTitle.cs에서 스프라이트 변경을 위해 호출하므로 수정시 꼭 같이 처리한다.
    /// </summary>
    public static string GetTitleTxtBgSprName(int packageID)
    {
        // For example, ID 3 gives "step3_package_titlebg".
        return string.Format("step{0}_package_titlebg", packageID);
    }

    /// <summary>
    /// Returns null for any ID outside 1 to 3.
    /// </summary>
    private string GetFlagSprName(int packageID)
    {
        switch (packageID)
        {
            case 1:
                return "colosseumFlag_brown";
            case 2:
                return "colosseumFlag_blue";
            case 3:
                return "colosseumFlag_red";
        }
        return null;
    }

    /// <summary>
    /// Text IDs for the three tiers; any other ID returns null.
    /// </summary>
    private string GetNoticeTxtID(int packageID)
    {
        switch (packageID)
        {
            case 1:
                return "ui_crystal_Beginner_package_content2";
            case 2:
                return "ui_crystal_middle_package_content2";
            case 3:
                return "ui_crystal_high_package_content2";
        }
        return null;
    }

    private void OnBuy(BasicCash item)
    {
        Util.BuyItem(item.id);
    }
}

public static class MsgBoxBeginnerPackageExt
{
    public static void OpenSafe(this MsgBoxBeginnerPackage msgBox, int packageID, byte buyState, System.DateTime endTime)
    {
        if (msgBox != null)
        {
            msgBox.Open(packageID, buyState, endTime);
        }
        else
        {
            SubScene_BeginnerPackage.OpenFunc = (m) => { m.Open(packageID, buyState, endTime); };
            SubSceneManager.Instance.LoadSubScene(eSUBSCENE.PACKAGE_BEGINNER, MenuMain.instance.AnchorTrans);
        }
    }

    /// <summary>
    /// Does nothing when the popup is missing or hidden, so new data refreshes an open popup
    /// without opening a new one.
    /// </summary>
    public static void UpdateDataSafe(this MsgBoxBeginnerPackage msgBox, int packageID, byte buyState, System.DateTime endTime)
    {
        if (msgBox != null && msgBox.gameObject.activeSelf)
        {
            msgBox.Open(packageID, buyState, endTime);
        }
    }
}
