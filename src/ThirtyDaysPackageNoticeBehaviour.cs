/*
 * Drives the notice widget for a 30-day crystal package through three states: BUYABLE, WAITING and
 * GETTABLE. Refresh reads the package day and end time from CashPriceManager and picks a state.
 * SetState switches the widgets and restarts the coroutine for that state. BUYABLE alternates the
 * title every 3 seconds, WAITING fills a 24-hour cooldown slider, and GETTABLE moves the day count
 * forward each time its end time passes. Setting DayCnt above 30 switches back to BUYABLE.
 * Coroutines stop on disable and restart from m_CurState on enable, and the button either opens
 * the purchase box or sends the claim message.
 */
using System;
using System.Collections;

using UnityEngine;

public class ThirtyDaysPackageNoticeBehaviour : MonoBehaviour
{
    enum e30DaysPackageState
    {
        /// <summary>
        /// NONE runs no coroutine and is the state after Stop.
        /// </summary>
        NONE,

        BUYABLE,
        WAITING,
        GETTABLE
    }

    public UILabel m_TitleLabel;
    public GameObject m_SpinEffObj;
    public UILabel m_CrystalCntLabel;
    public GameObject m_RemainTimeObj;
    public UISlider m_RemainTimeProgressBar;
    public UILabel m_RemainTimeLabel;
    public GameObject m_DayObj;
    public UILabel m_DayLabel;
    public GameObject m_GetObj;

    private BasicCash m_PriceInfo;
    private uint m_TotalCrystalCnt;

    private e30DaysPackageState m_CurState = e30DaysPackageState.NONE;

    private bool m_TitleLabelFlag;
    private DateTime m_CoolEndTime;

    int m_DayCnt;
    int DayCnt
    {
        set
        {
            m_DayCnt = value;
            m_DayLabel.text = string.Format( SingletonBehaviour<DBManager>.Instance.GetText( "ui_crystal_month_package_content8" ), value );
            // A count above 30 switches to BUYABLE; the day coroutines also end right after an
            // increment that takes the count past 30.
            if ( value > 30 )
            {
                SetState( e30DaysPackageState.BUYABLE );
            }
        }
        get
        {
            return m_DayCnt;
        }
    }

    private void Awake()
    {
        Init();
    }

    private void Init()
    {
        if ( m_PriceInfo == null )
        {
            package info = SingletonBehaviour<DBManager>.Instance.GetPackage( 13 );
            m_PriceInfo = Singleton<CashPriceManager>.Instance.GetCashPriceInfo( info.package_number1 );

            if ( m_PriceInfo != null )
            {
                // The buyable total is 30 daily bonuses plus the stone amount; for example, bonus
                // 100 and stone 300 give 3300.
                m_TotalCrystalCnt = 30 * m_PriceInfo.bonus + m_PriceInfo.stone;
            }
        }
    }

    public void Stop()
    {
        StopAllCoroutines();
        // Setting NONE means a later OnEnable starts no coroutine.
        m_CurState = e30DaysPackageState.NONE;
        gameObject.SetActive( false );
    }

    void OnDisable()
    {
        StopAllCoroutines();
    }

    void OnEnable()
    {
        RestartCoroutine();
    }

    public void Refresh()
    {
        // A package ID of 0 hides the widget and stops its timers.
        if ( Singleton<CashPriceManager>.Instance.ThirtyDaysPackageID == 0 )
        {
            Stop();
            return;
        }

        Init();

        gameObject.SetActive( true );

        // A negative day count is shown as day 0 in the buyable state.
        if ( Singleton<CashPriceManager>.Instance.ThirtyDaysPackageDay < 0 )
        {
            DayCnt = 0;
            SetState( e30DaysPackageState.BUYABLE );
        }
        else if ( Singleton<CashPriceManager>.Instance.ThirtyDaysPackageEndTime >= DateTime.Now )
        {
            DayCnt = Singleton<CashPriceManager>.Instance.ThirtyDaysPackageDay;
            m_CoolEndTime = Singleton<CashPriceManager>.Instance.ThirtyDaysPackageEndTime;
            SetState( e30DaysPackageState.WAITING );
        }
        else
        {
            DayCnt = Singleton<CashPriceManager>.Instance.ThirtyDaysPackageDay;
            // Once the end time has passed, the next day boundary is placed 24 hours after it.
            m_CoolEndTime = Singleton<CashPriceManager>.Instance.ThirtyDaysPackageEndTime.AddHours( 24 );
            SetState( e30DaysPackageState.GETTABLE );
        }
    }

    void SetState( e30DaysPackageState state )
    {
        m_CurState = state;
        StopAllCoroutines();

        SetTitleLabelActive( state == e30DaysPackageState.BUYABLE );
        m_SpinEffObj.SetActive( state == e30DaysPackageState.GETTABLE );
        // BUYABLE shows the 30-day total; other states show one day's bonus, or 0 when there is no
        // price info.
        m_CrystalCntLabel.text = (state == e30DaysPackageState.BUYABLE ? m_TotalCrystalCnt : (m_PriceInfo == null ? 0 : m_PriceInfo.bonus)).ToString();
        m_RemainTimeObj.SetActive( state == e30DaysPackageState.WAITING );
        m_DayObj.SetActive( state != e30DaysPackageState.BUYABLE );
        m_GetObj.SetActive( state == e30DaysPackageState.GETTABLE );

        // Coroutines are started only while the object is active; otherwise OnEnable starts them
        // from m_CurState.
        if ( gameObject.activeInHierarchy )
        {
            RestartCoroutine();
        }
    }

    void RestartCoroutine()
    {
        switch ( m_CurState )
        {
            case e30DaysPackageState.BUYABLE:
                // This routine is started by name while the other two use an IEnumerator;
                // StopAllCoroutines stops both kinds.
                StartCoroutine( "TitleLabelRoutine" );
                break;
            case e30DaysPackageState.WAITING:
                StartCoroutine( UpdateCoolTimeRoutine() );
                break;
            case e30DaysPackageState.GETTABLE:
                StartCoroutine( UpdateGettableTimeRoutine() );
                break;
        }
    }

    IEnumerator UpdateCoolTimeRoutine()
    {
        while ( true )
        {
            // The slider spans 86400 seconds, one day, ending at m_CoolEndTime.
            UIUtil.SetRemainTime( m_RemainTimeProgressBar, m_CoolEndTime, 86400 );
            m_RemainTimeLabel.text = UIUtil.ConvertToRemainTimeBuff( (m_CoolEndTime - DateTime.Now), "ui_buffevent_day_title" );

            // A full slider counts one more day, moves the end 24 hours later and switches to
            // GETTABLE, which stops this routine and starts the gettable one.
            if ( m_RemainTimeProgressBar.sliderValue >= 1.0f )
            {
                DayCnt++;
                if ( DayCnt > 30 )
                {
                    yield break;
                }
                m_CoolEndTime = m_CoolEndTime.AddHours(24);
                SetState( e30DaysPackageState.GETTABLE );
                yield break;
            }
            // The time is checked again on every fixed update.
            yield return new WaitForFixedUpdate();
        }
    }

    IEnumerator UpdateGettableTimeRoutine()
    {
        while ( true )
        {
            // Each time the end time passes, the day count goes up by one and the end time moves
            // forward 24 hours; for example, day 5 becomes day 6.
            if ( m_CoolEndTime <= DateTime.Now )
            {
                DayCnt++;
                if (DayCnt > 30)
                {
                    yield break;
                }
                m_CoolEndTime = m_CoolEndTime.AddHours(24);
            }
            yield return new WaitForFixedUpdate();
        }
    }

    void SetTitleLabelActive( bool bActive )
    {
        if ( bActive )
        {
            // The flag is reset so the routine first shows the content text and then the price 3
            // seconds later.
            m_TitleLabelFlag = false;
            m_TitleLabel.gameObject.SetActive( true );
        }
        else
        {
            m_TitleLabel.gameObject.SetActive( false );
        }
    }

    IEnumerator TitleLabelRoutine()
    {
        while ( true )
        {
            if ( m_TitleLabelFlag )
            {
                m_TitleLabel.text = m_PriceInfo == null ? string.Empty : UIUtil.GetPriceText( m_PriceInfo.id );
            }
            else
            {
                m_TitleLabel.text = SingletonBehaviour<DBManager>.Instance.GetText( "ui_crystal_month_package_content1" );
            }

            yield return new WaitForSeconds( 3.0f );

            // The flag flips after each 3-second wait, so the title alternates between the price
            // and the content text.
            m_TitleLabelFlag = !m_TitleLabelFlag;
        }
    }

    void OnClickBtn()
    {
        if ( m_CurState == e30DaysPackageState.BUYABLE )
        {
            if ( m_PriceInfo != null )
            {
                // The purchase box gets the crystal package id of the purchase record that matches
                // the price info id.
                MsgBox30DaysPackageExt.OpenSafe( MenuMain.instance.MsgBox30DaysPackage, SingletonBehaviour<DBManager>.Instance.GetPurchaseCash( (int)m_PriceInfo.id ).crystal_package_id );
            }
        }
        else if ( m_CurState == e30DaysPackageState.GETTABLE )
        {
            // GETTABLE sends the claim message, while clicks in WAITING or NONE do nothing.
            CS_WallJungEk csWJG = new CS_WallJungEk();
            SingletonBehaviour<NetworkManager>.Instance.ReqSendMsg( csWJG, false );
        }
    }
}
