/*
 * Shows the popup for one of the weekday packages, IDs 2 to 8, with a one-day countdown. Awake
 * maps the children of the role root to eChRole values by name. After the purchase manager is
 * initialized, ConfirmOpen picks one of two layouts based on the package's first cash item. A card
 * box layout lights the roles the box can drop; otherwise a ticket and gold layout is shown.
 * FixedUpdate keeps checking for expiry, which clears the stored daily ID, refreshes the main menu
 * notice and closes the popup. OpenSafe opens an existing instance or captures the call and loads
 * the sub-scene.
 */
using UnityEngine;
using System.Collections.Generic;

public class MsgBoxDailyPackage : MonoBehaviour
{
    /// <summary>
    /// One day in seconds, 86400, used as the full span of the remain-time bar.
    /// </summary>
    public const uint DailyPackageTermSec = 24 * 3600;

    /// <summary>
    /// Seven consecutive IDs, 2 to 8; IsDailyPackage accepts exactly these.
    /// </summary>
    public const int DAILY_MON_PACK_ID = 2;
    public const int DAILY_TUES_PACK_ID = 3;
    public const int DAILY_WED_PACK_ID = 4;
    public const int DAILY_THURS_PACK_ID = 5;
    public const int DAILY_FRI_PACK_ID = 6;
    public const int DAILY_SAT_PACK_ID = 7;
    public const int DAILY_SUN_PACK_ID = 8;

    public UISlider m_RemainTimeProgressBar;
    public UILabel m_RemainTimeLabel;

    public TweenPosition m_TwSticker;

    public GameObject m_CardBoxPackObj;
    public PackageItem m_CardBoxPackItem;
    public UILabel m_CardBoxPackBoxTitleLabel;
    public Transform m_CardBoxPackRoleRoot;
    /// <summary>
    /// Filled once in Awake, keyed by the role parsed from each child's name.
    /// </summary>
    private Dictionary<eChRole, Transform> m_RoleCtrls = new Dictionary<eChRole, Transform>();

    public GameObject m_TicketGoldPackObj;
    public PackageItem m_TicketGoldPackItem;

    public MsgBoxCardList m_MsgBoxCardList;

    public MsgBoxYNBehaviour m_MsgboxNotice;
    public MsgBox2BtnBehaviour m_MsgBox2Btn_hub;

    public GameObject m_LebiBalanceObj;
    public UILabel m_LebiBalanceValueLabel;
    public PurchaseBottomNoticeBar m_BottomNoticeBar;

    private System.DateTime m_EndTime;
    private Box m_CardBox;

    /// <summary>
    /// True only for the seven weekday IDs; ConfirmOpen returns early for anything else.
    /// </summary>
    public static bool IsDailyPackage(int packageID)
    {
        switch (packageID)
        {
            case DAILY_MON_PACK_ID:
            case DAILY_TUES_PACK_ID:
            case DAILY_WED_PACK_ID:
            case DAILY_THURS_PACK_ID:
            case DAILY_FRI_PACK_ID:
            case DAILY_SAT_PACK_ID:
            case DAILY_SUN_PACK_ID:
                return true;
        }
        return false;
    }

    public static string GetDailyPackageTitle(int packageID)
    {
        // Stays null for a non-daily ID, so the method returns null without a text lookup.
        string titleID = null;
        switch (packageID)
        {
            case DAILY_MON_PACK_ID:     // 월요일
                titleID = "ui_crystal_daily_renewal_icon_1";
                break;
            case DAILY_TUES_PACK_ID:    // 화요일
                titleID = "ui_crystal_daily_renewal_icon_2";
                break;
            case DAILY_WED_PACK_ID:     // 수요일
                titleID = "ui_crystal_daily_renewal_icon_3";
                break;
            case DAILY_THURS_PACK_ID:   // 목요일
                titleID = "ui_crystal_daily_renewal_icon_4";
                break;
            case DAILY_FRI_PACK_ID:     // 금요일
                titleID = "ui_crystal_daily_renewal_icon_5";
                break;
            case DAILY_SAT_PACK_ID:     // 토요일
                titleID = "ui_crystal_daily_renewal_icon_6";
                break;
            case DAILY_SUN_PACK_ID:     // 일요일
                titleID = "ui_crystal_daily_renewal_icon_7";
                break;
        }

        return (titleID == null) ? null : SingletonBehaviour<DBManager>.Instance.GetText(titleID);
    }

    void Awake()
    {
        for (int i = 0; i < m_CardBoxPackRoleRoot.childCount; i++)
        {
            var c = m_CardBoxPackRoleRoot.GetChild(i);
            // Each child name must parse as an eChRole member; Enum.Parse throws otherwise, and
            // Dictionary.Add throws on a repeated role.
            m_RoleCtrls.Add((eChRole)System.Enum.Parse(typeof(eChRole), c.name), c);
        }
    }

    public void Open(int packageID, System.DateTime endTime)
    {
        SingletonBehaviour<C2SInAppPurchaseManager>.Instance.CheckInitialized(() =>
            {
                ConfirmOpen(packageID, endTime);
            });
    }

    private void ConfirmOpen(int packageID, System.DateTime endTime)
    {
        if (packageID == 0)
            return;

        // A nonzero ID that is not a weekday package is ignored before the object is activated.
        if (!IsDailyPackage(packageID))
            return;

        m_EndTime = endTime;

        gameObject.SetActive(true);

        Singleton<CashPriceManager>.Instance.IsPackagePopupOpened = true;

        // If the sale has already ended, the popup has closed and the setup stops here.
        if (UpdateEndTime())
            return;

        m_TwSticker.Play(true);
        m_TwSticker.Reset();

        var package = SingletonBehaviour<DBManager>.Instance.GetPackage(packageID);
        var basicCash = Singleton<CashPriceManager>.Instance.GetCashPriceInfo((int)package.package_number1);

        // 개강 패키지는 패턴이 다르므로 필드 확인
        if (basicCash.card_box[0] != 0)
        {
            // A nonzero first card box selects the card box layout; zero shows the ticket and gold
            // layout instead.
            m_CardBox = SingletonBehaviour<DBManager>.Instance.GetBox((int)basicCash.card_box[0]);

            m_CardBoxPackObj.SetActive(true);
            m_TicketGoldPackObj.SetActive(false);

            m_CardBoxPackItem.SetData(basicCash, OnBuy);

            // The box title text ID is built from the package ID. For example, ID 4 gives
            // "ui_crystal_daily_renewal_boxname_4".
            m_CardBoxPackBoxTitleLabel.text = SingletonBehaviour<DBManager>.Instance.GetText(string.Format("ui_crystal_daily_renewal_boxname_{0}", packageID));

            // Collects the distinct roles among the box's droppable characters. A role icon lights
            // up if at least one card has that role.
            var cardList = m_CardBox.GetDropCharList(null, false);
            var cardMap = new HashSet<eChRole>();
            foreach (var card in cardList)
                cardMap.Add(card.Ch_Role);

            // Every mapped role is set either lit or dimmed, so the state from an earlier open is
            // overwritten.
            foreach (var ctrl in m_RoleCtrls)
                SetActiveRole(ctrl.Value, cardMap.Contains(ctrl.Key));
        }
        else
        {
            m_CardBoxPackObj.SetActive(false);
            m_TicketGoldPackObj.SetActive(true);

            m_TicketGoldPackItem.SetData(basicCash, OnBuy);
        }

        UIUtil.SetLebiBalance(m_LebiBalanceObj, m_LebiBalanceValueLabel);
        m_BottomNoticeBar.Refresh(!m_LebiBalanceObj.activeSelf);
    }

    /// <summary>
    /// Needs children named Icon and Label. A lit role restarts the icon's alpha tween and whitens
    /// the label; a dimmed role greys the label.
    /// </summary>
    void SetActiveRole(Transform ctrlRoot, bool isActive)
    {
        UISprite sprite = ctrlRoot.Find("Icon").GetComponent<UISprite>();
        TweenAlpha tw = sprite.GetComponent<TweenAlpha>();
        UILabel label = ctrlRoot.Find("Label").GetComponent<UILabel>();

        if (isActive)
        {
            tw.Play(true);
            tw.Reset();
            label.color = Color.white;
        }
        else
        {
            sprite.alpha = 0.2f;
            // Disabling the tween keeps it from animating the alpha away from the fixed 0.2.
            tw.enabled = false;
            label.color = Color.grey;
        }
    }

    private void OnClickDropListBtn()
    {
        // m_CardBox is null until a card box layout has been shown, and until then the button does
        // nothing.
        if (m_CardBox != null)
            m_MsgBoxCardList.OpenBoxBySeason(m_CardBox, "ui_crystal_daily_content4");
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
        // Besides closing, this resets the back button manager's Waiting flag.
        AppBackButtonManager.Instance.Waiting = false;
    }

    bool UpdateEndTime()
    {
        UIUtil.SetRemainTime(m_RemainTimeProgressBar, m_EndTime, DailyPackageTermSec);
        m_RemainTimeLabel.text = UIUtil.ConvertToRemainTime(m_EndTime, "ui_crystal_litre_content_1", "ui_crystal_litre_content_2", "ui_crystal_litre_content_3");

        // A full slider counts as expiry. It clears the daily ID, refreshes the main menu notice
        // if a menu exists, and closes.
        if (m_RemainTimeProgressBar.sliderValue >= 1.0f)
        {
            Singleton<CashPriceManager>.Instance.DailyPackageID = 0;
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

    public void Close()
    {
        SubSceneManager.Instance.UnloadSubScene(eSUBSCENE.PACKAGE_DAILY);
    }

    void OnClickCloseBtn()
    {
        Close();
        MsgBoxManager.Instance.MsgBoxFP.Open();
    }

    private void OnBuy(BasicCash item)
    {
        Util.BuyItem(item.id);
    }
}

public static class MsgBoxDailyackageExt
{
    public static void OpenSafe(this MsgBoxDailyPackage msgBox, int packageID, System.DateTime endTime)
    {
        if (msgBox != null)
        {
            msgBox.Open(packageID, endTime);
        }
        else
        {
            // With no instance yet, the open call is captured in OpenFunc, and the sub-scene is
            // loaded under the main menu anchor.
            SubScene_DailyPackage.OpenFunc = (m) => { m.Open(packageID, endTime); };
            SubSceneManager.Instance.LoadSubScene(eSUBSCENE.PACKAGE_DAILY, MenuMain.instance.AnchorTrans);
        }
    }
}
