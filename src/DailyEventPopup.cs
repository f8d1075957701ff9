/*
 * Shows the 28-slot daily login calendar for the player's current reward table. On enable it reads
 * DailyLoginXml as the table type and DailyLogin - 1 as the zero-based current day, then fills
 * each child DailyEventItem. It also records in PlayerPrefs that this day was shown and registers
 * with the main popup queue and the back-button manager. Callers use IsValidShowDailyEvent to
 * decide whether to open it, and closing passes control to the next queued popup.
 */
using UnityEngine;
using System;

public class DailyEventPopup : MonoBehaviour 
{
    private const int c_nOneMinuteSeconds = 60;
    private const int c_nOneHourSeconds = 3600;
    private const int c_nOneDaySeconds = 86400;

    /// <summary>
    /// PlayerPrefs key, formatted with the user handle so each account keeps its own marker.
    /// </summary>
    private const string c_strSaveDay = "DailyEvent{0}";

    private const int c_nSaveYear = 1000;
    private const int c_nSaveMonth = 50;

	private const int c_MaxEventCount = 28;

	public Transform m_ParentBox;
    public Transform m_ParentBottom;
    public Transform m_ParentList;
    public Transform m_ParentFull;

    public UILabel LabelInfo;
    public UILabel LabelRemainTime;
	public UISlider SliderTime;

    private int m_nDay;
    private int m_nType;
    private Dailyevent m_DailyEventData;

    public System.Action ActClosePopup { get; set; }
    
    public string SaveUserDaily
    {
        get
        {
            return string.Format( c_strSaveDay, SingletonBehaviour<PlayerAssetManager>.Instance.AssetInfo.UserHandle );
        }
    }

    private void OnEnable()
    {
        AppBackButtonManager.Instance.AddObject( this );

        m_nType = SingletonBehaviour<PlayerAssetManager>.Instance.AssetInfo.DailyLoginXml;
        // DailyLogin is 1-based. A value of 5 gives m_nDay 4, which is the fifth slot.
        m_nDay = SingletonBehaviour<PlayerAssetManager>.Instance.AssetInfo.DailyLogin - 1;
        m_DailyEventData = SingletonBehaviour<DBManager>.Instance.GetDailyEvent( m_nType, m_nDay );

        SetStaticText();
        // Saving here means a later IsValidShowDailyEvent(true) on the same login day returns
        // false.
        SaveDailyEvent();

        for ( int i = 0; i < c_MaxEventCount; ++i )
        {
            Dailyevent Item = SingletonBehaviour<DBManager>.Instance.GetDailyEvent( m_nType, i );
            // Comparison is by reference, so today's slot is the one whose row object matches the
            // row fetched for m_nDay.
            bool bToday = (Item == m_DailyEventData ) ? true : false;

            // Children must be named DailyEventItem0 to DailyEventItem27, or Find returns null.
            m_ParentList.Find( string.Format("DailyEventItem{0}", i ) ).GetComponent<DailyEventItem>().SetEventItem( m_nDay, Item, bToday );
        }

		// From day 29 on (m_nDay 28 or more) no slot is today; the full overlay shows and
		// SetStaticText switches to the dailyevent_reward_29 text.
		bool bIsFind = m_nDay >= c_MaxEventCount ? true : false;
        m_ParentFull.gameObject.SetActive( bIsFind );

        m_ParentBottom.gameObject.SetActive( true );

        var Tween = m_ParentBottom.GetComponent<TweenPosition>();
        Tween.Play(true);
        // Play followed by Reset restarts the bottom tween from its start on every enable.
        Tween.Reset();
        SingletonBehaviour<MainDirectShowPopupManager>.Instance.AddObject( this.gameObject, MainDirectShowPopupManager.MainShowPopupOrder.DailyEvent );
        SingletonBehaviour<MainDirectShowPopupManager>.Instance.PlayShowPopup();
    }

    private void OnDisable()
    {
        AppBackButtonManager.Instance.RemoveObject( this );
    }
    
    private void SetStaticText()
    {
        LabelInfo.text = string.Format( SingletonBehaviour<DBManager>.Instance.GetText( "dailyevent_reward0" ), m_nDay + 1 );
		if( m_nDay >= c_MaxEventCount )
		{
			LabelInfo.text = SingletonBehaviour<DBManager>.Instance.GetText( "dailyevent_reward_29" );
		}
    }

    /// <summary>
    /// Returns false during a normal or trigger tutorial, and when QuietDailyLogin is not NORMAL.
    /// With byLogin, it returns true only if the stored marker differs from the current day's, so
    /// the popup opens at most once per login day for each user.
    /// </summary>
    public bool IsValidShowDailyEvent( bool byLogin )
    {
        if( SingletonBehaviour<TutorialManager>.Instance.IsProgressTutorial( eTutorialType.NORMAL ) || 
            SingletonBehaviour<TutorialManager>.Instance.IsProgressTutorial( eTutorialType.TRIGGER ) )
        {
            return false;
        }

        if( SingletonBehaviour<PlayerAssetManager>.Instance.AssetInfo.QuietDailyLogin != (int)eQuietDayLoginType.NORMAL )
        {
            return false;
        }



        if ( byLogin )
        {
            string strDailyEvent = "DailyEventDay_" + SingletonBehaviour<PlayerAssetManager>.Instance.AssetInfo.DailyLogin;

            if ( PlayerPrefs.GetString( SaveUserDaily ) != strDailyEvent )
                return true;            
            else
                return false;
        }
        
        return true;
    }

    private void SaveDailyEvent()
    {
        string strDailyEvent = "DailyEventDay_" + SingletonBehaviour<PlayerAssetManager>.Instance.AssetInfo.DailyLogin;
        PlayerPrefs.SetString( SaveUserDaily,  strDailyEvent);
    }

    public void EnableByButtonClick()
    {
        // Clears the today highlight on every slot and hides the bottom area.
        for (int i = 0; i < c_MaxEventCount; ++i)
        {
            Dailyevent Item = SingletonBehaviour<DBManager>.Instance.GetDailyEvent(m_nType, i);

            m_ParentList.Find(string.Format("DailyEventItem{0}", i)).GetComponent<DailyEventItem>().EnableByButtonClick();
        }
        m_ParentBottom.gameObject.SetActive( false );
    }

    private void CloseBtnClick()
    {
        // Deactivating first runs OnDisable, which removes the back-button registration before the
        // callback runs and the next queued popup appears.
        this.gameObject.SetActive( false );
        if ( ActClosePopup != null )
        {
            ActClosePopup();
        }
        SingletonBehaviour<MainDirectShowPopupManager>.Instance.ShowNextPopup( this.gameObject );
    }

    public void AppBackButtonClick()
    {
        CloseBtnClick();
    }
}
