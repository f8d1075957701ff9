/*
 * Base behaviour for store list entries that show or hide themselves through IsShow and can count
 * down to an end time. StartUpdateEndTime runs a coroutine that refreshes the remaining-time bar
 * and label every fixed update. When the bar is full it calls OnEndTime, asks the parent store to
 * refresh, and stops. Subclasses override IsShow, PeriodSec, OnEndTime and OnClickViewBtn.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

public class PackageListItem : MonoBehaviour
{
    public GameObject m_RemainTimeObj;
    public UISlider m_RemainTimeProgressBar;
    public UILabel m_RemainTimeLabel;

    /// <summary>
    /// Set by Init; the countdown calls RefreshContents on it, so Init must run before
    /// StartUpdateEndTime.
    /// </summary>
    protected MsgBoxMainStore m_Parent;
    /// <summary>
    /// Target time for the countdown; subclasses set it before starting the update routine.
    /// </summary>
    protected DateTime m_EndTime;


    public virtual uint PeriodSec { get { return 0; } }
    public virtual bool IsShow { get { return true; } }

    public virtual void Init(MsgBoxMainStore parent)
    {
        m_Parent = parent;
        ResetShow();
    }

    void OnDisable()
    {
        // Disabling the entry, including when ResetShow hides it, stops the countdown; it has to
        // be started again after the entry is re-enabled.
        StopAllCoroutines();
    }

    protected bool ResetShow()
    {
        bool show = IsShow;
        gameObject.SetActive(show);
        return show;
    }

    protected void StartUpdateEndTime()
    {
        StartCoroutine(UpdateEndTimeRoutine());
    }
    protected virtual System.Collections.IEnumerator UpdateEndTimeRoutine()
    {
        while (true)
        {
            yield return new WaitForFixedUpdate();
            if (UpdateEndTime())
            {
                m_Parent.RefreshContents();
                yield break;
            }
        }
    }

    protected bool UpdateEndTime()
    {
        UIUtil.SetRemainTime(m_RemainTimeProgressBar, m_EndTime, PeriodSec);
        m_RemainTimeLabel.text = UIUtil.ConvertToRemainTime(m_EndTime, "ui_crystal_bonusp_content_1", "ui_crystal_bonusp_content_2", "ui_crystal_bonusp_content_3");
        // The countdown counts as finished once the slider reaches 1.0; this returns true only on
        // that update, which ends the coroutine.
        if (m_RemainTimeProgressBar.sliderValue >= 1.0f)
        {
            OnEndTime();
            return true;
        }
        return false;
    }

    protected virtual void OnEndTime() { }

    protected virtual void OnClickViewBtn() { }
}

public class PackageListItem_30Days : PackageListItem
{
    /// <summary>
    /// Shown only when a 30-day package ID is set (non-zero) and its day count is negative.
    /// </summary>
    public override bool IsShow { get { return 0 != Singleton<CashPriceManager>.Instance.ThirtyDaysPackageID && (Singleton<CashPriceManager>.Instance.ThirtyDaysPackageDay < 0); } }

    protected override void OnClickViewBtn()
    {
        MsgBox30DaysPackageExt.OpenSafe(MenuMain.instance.MsgBox30DaysPackage, Singleton<CashPriceManager>.Instance.ThirtyDaysPackageID);
    }

}
