/*
 * Shows the quiet-daily login reward popup with its 14 day cells and remembers, per user, which
 * login day it was last shown for. OnEnable records the current day in PlayerPrefs, fills each
 * cell and joins the main auto-popup queue. IsValidShowDailyEvent reads that record, so a
 * login-driven show happens once per login day. Closing hands control back to the queue so the
 * next popup can appear.
 */
using UnityEngine;

public class QuietDailyEventPopup : MonoBehaviour 
{
    /// <summary>
    /// The prefs key is made per user by formatting in the user handle; the stored value is the day
    /// prefix followed by the QuietDailyLogin count.
    /// </summary>
    private const string c_strSaveDay = "QuietDailyEvent{0}";
    private const string c_strSaveDayData = "QuietDailyEventDay_";
    private const int c_MaxEventCount = 14;

    public Transform m_ParentBox;
    public Transform m_ParentBottom;

    public Transform m_ParentList;

    public QuietDailyEventItem[] arQuietDailyEventItems = new QuietDailyEventItem[c_MaxEventCount];

    public UILabel LabelBottomInfo;

    int m_nDay;

    ReturnUser m_QuietDailyEventData;

    public string SaveUserDaily
    {
        get { return string.Format(c_strSaveDay, SingletonBehaviour<PlayerAssetManager>.Instance.AssetInfo.UserHandle); }
    }

    void OnEnable()
    {
        AppBackButtonManager.Instance.AddObject(this);
        // QuietDailyLogin is a 1-based day count and m_nDay is the 0-based table index, so a count
        // of 1 gives index 0.
        m_nDay = SingletonBehaviour<PlayerAssetManager>.Instance.AssetInfo.QuietDailyLogin - 1;

        m_QuietDailyEventData = SingletonBehaviour<DBManager>.Instance.GetQuietDailyEvent(m_nDay);

        // Saving happens on every open, so afterwards the login check in IsValidShowDailyEvent
        // returns false until QuietDailyLogin changes.
        SaveDailyEvent();

        for (int nCntRP = 0; nCntRP < c_MaxEventCount; nCntRP++)
        {
            ReturnUser Curdata = SingletonBehaviour<DBManager>.Instance.GetQuietDailyEvent(nCntRP);
            // Today's cell is the one whose table entry equals, by ==, the entry fetched for
            // m_nDay.
            bool bToday = Curdata == m_QuietDailyEventData ? true : false;

            arQuietDailyEventItems[nCntRP].SetEventItem(m_nDay, Curdata, bToday);
        }

        LabelBottomInfo.text = string.Format(SingletonBehaviour<DBManager>.Instance.GetText("ui_returnuser_reward_give"), (m_nDay + 1));

        m_ParentBottom.gameObject.SetActive(true);
        TweenPosition tweenComp = m_ParentBottom.GetComponent<TweenPosition>();

        tweenComp.Play(true);
        tweenComp.Reset();

        // 메인 자동 팝업 큐에 넣음
        SingletonBehaviour<MainDirectShowPopupManager>.Instance.AddObject(this.gameObject, MainDirectShowPopupManager.MainShowPopupOrder.DailyEvent);
        // After queuing itself, the popup asks the manager to start showing queued popups;
        // CloseBtnClick calls ShowNextPopup to continue the sequence.
        SingletonBehaviour<MainDirectShowPopupManager>.Instance.PlayShowPopup();
    }

    void OnDisable()
    {
        AppBackButtonManager.Instance.RemoveObject(this);
    }

    public bool IsValidShowDailyEvent(bool ByLogin)
    {
        if (SingletonBehaviour<TutorialManager>.Instance.IsProgressTutorial(eTutorialType.NORMAL) || SingletonBehaviour<TutorialManager>.Instance.IsProgressTutorial(eTutorialType.TRIGGER))
            return false;

        // A count of 0 means there is no quiet-daily day to show.
        if (SingletonBehaviour<PlayerAssetManager>.Instance.AssetInfo.QuietDailyLogin == 0)
            return false;

        // Without a login trigger, the popup is allowed whenever no tutorial is running and the
        // count is nonzero.
        if (ByLogin)
        {
            string strData = c_strSaveDayData + SingletonBehaviour<PlayerAssetManager>.Instance.AssetInfo.QuietDailyLogin;
            if (PlayerPrefs.GetString(SaveUserDaily) != strData)
            {
                return true;
            }
            return false;
        }

        return true;
    }

    void SaveDailyEvent()
    {
        string strData = c_strSaveDayData + SingletonBehaviour<PlayerAssetManager>.Instance.AssetInfo.QuietDailyLogin;
        PlayerPrefs.SetString(SaveUserDaily, strData);
    }

    /// <summary>
    /// 클릭후 활성화(중간에 Toggle색 변경때문에 변경)
    /// </summary>
    public void EnableByButtonClick()
    {
        for (int nCntRP = 0; nCntRP < c_MaxEventCount; nCntRP++)
        {
            ReturnUser Curdata = SingletonBehaviour<DBManager>.Instance.GetQuietDailyEvent(nCntRP);

            arQuietDailyEventItems[nCntRP].EnableByButtonClick();
        }

        // Hides the bottom info panel that OnEnable activated.
        m_ParentBottom.gameObject.SetActive(false);
    }

    void CloseBtnClick()
    {
        this.gameObject.SetActive(false);
        SingletonBehaviour<MainDirectShowPopupManager>.Instance.ShowNextPopup(this.gameObject);
    }

    /// <summary>
    /// 하드웨어 백키
    /// </summary>
    public void AppBackButtonClick() { CloseBtnClick(); }
}
