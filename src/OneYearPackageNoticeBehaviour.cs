/*
 * Shows a scaling banner for the one-year package, the daily package, or both in turn. Refresh
 * resets both, then picks every package that has an id, a remaining count and an unexpired end
 * time. With two packages it starts a loop: PerformRoutine waits 3.5 seconds and plays the current
 * tween forward, then SwitchPack swaps to the other tween played backwards, whose finish restarts
 * the wait. Stop ends the loop and hides the object, and OnClickBtn opens the popup for the pack
 * currently shown.
 */
using System;
using UnityEngine;
using System.Collections;

public class OneYearPackageNoticeBehaviour : MonoBehaviour
{
    public TweenScale m_Tw1YearPack = null;
    public TweenScale m_TwDailyPack = null;
    public UILabel m_DailyLabel = null;

    /// <summary>
    /// m_CurPack is the visible pack; m_NextPack is set only when both packs apply, and the two
    /// swap on each switch.
    /// </summary>
    private TweenScale m_CurPack = null;
    private TweenScale m_NextPack = null;

    public void Refresh()
    {
        gameObject.SetActive(true);
        // Stopping coroutines and clearing onFinished keeps an earlier rotation from firing into
        // the new state.
        StopAllCoroutines();
        m_Tw1YearPack.onFinished = null;
        m_Tw1YearPack.enabled = false;
        m_Tw1YearPack.gameObject.SetActive(false);
        m_TwDailyPack.onFinished = null;
        m_TwDailyPack.enabled = false;
        m_TwDailyPack.gameObject.SetActive(false);
        m_CurPack = null;
        m_NextPack = null;

        // End times are compared against local DateTime.Now, not server time.
        if (Singleton<CashPriceManager>.Instance.OneYearPackageID != 0 &&
            Singleton<CashPriceManager>.Instance.OneYearPackageRemainCnt > 0 &&
            DateTime.Now <= Singleton<CashPriceManager>.Instance.OneYearPackageEndTime)
        {
            m_CurPack = m_Tw1YearPack;
        }
        if (Singleton<CashPriceManager>.Instance.DailyPackageID != 0 &&
            Singleton<CashPriceManager>.Instance.DailyPackageRemainCnt > 0 &&
            DateTime.Now <= Singleton<CashPriceManager>.Instance.DailyPackageEndTime)
        {
            // The one-year pack is shown first when it applies; the daily pack becomes the second
            // only when both apply.
            if (m_CurPack != null)
            {
                m_NextPack = m_TwDailyPack;
            }
            else
            {
                m_CurPack = m_TwDailyPack;
            }

            // The daily label is set whenever the daily pack applies, even when it is shown
            // second.
            m_DailyLabel.text = MsgBoxDailyPackage.GetDailyPackageTitle(Singleton<CashPriceManager>.Instance.DailyPackageID);
        }

        if (m_CurPack != null)
        {
            // The current pack starts at its from scale and the next at its to scale, because the
            // switch plays the next tween backwards from to toward from.
            m_CurPack.scale = m_CurPack.from;

            if (m_NextPack != null)
            {
                m_NextPack.scale = m_NextPack.to;

                m_CurPack.gameObject.SetActive(true);
                StartPerform();
            }
            else
            {
                m_CurPack.gameObject.SetActive(true);
            }
        }
        else
        {
            // With neither pack available, Stop hides the whole object.
            Stop();
        }
    }

    public void Stop()
    {
        // CancelInvoke and StopAllCoroutines end any pending switch before the tweens are reset.
        CancelInvoke();
        StopAllCoroutines();

        m_Tw1YearPack.onFinished = null;
        m_Tw1YearPack.scale = m_Tw1YearPack.from;
        m_Tw1YearPack.enabled = false;
        m_Tw1YearPack.gameObject.SetActive(false);

        m_TwDailyPack.onFinished = null;
        m_TwDailyPack.scale = m_TwDailyPack.from;
        m_TwDailyPack.enabled = false;
        m_TwDailyPack.gameObject.SetActive(false);

        m_CurPack = null;
        m_NextPack = null;

        gameObject.SetActive(false);
    }

    private void SwitchPack(UITweener tween = null)
    {
        m_CurPack.onFinished = null;
        m_CurPack.enabled = false;
        m_CurPack.gameObject.SetActive(false);
        // The next pack becomes visible as the current one is hidden, and its reverse tween leads
        // back into StartPerform, which keeps the rotation going.
        m_NextPack.gameObject.SetActive(true);

        m_NextPack.onFinished = StartPerform;
        m_NextPack.Play(false);
        m_NextPack.Reset();

        // Swapping the references keeps m_CurPack pointing at the visible pack, which OnClickBtn
        // relies on.
        TweenScale temp = m_CurPack;
        m_CurPack = m_NextPack;
        m_NextPack = temp;
    }

    private void StartPerform(UITweener tween = null)
    {
        StartCoroutine(PerformRoutine());
    }

    private IEnumerator PerformRoutine()
    {
        yield return new WaitForSeconds(3.5f);

        m_CurPack.onFinished = SwitchPack;
        m_CurPack.Play(true);
        m_CurPack.Reset();
    }

    // OnClick callback ¼³Á¤ÇÒ°Í
    private void OnClickBtn()
    {
        // Clicks do nothing while no pack is shown or the main menu instance is absent.
        if (m_CurPack != null && MenuMain.instance != null)
        {
            if (m_CurPack == m_Tw1YearPack)
            {
                Singleton<CashPriceManager>.Instance.Open1YearPackagePopup();
            }
            else if (m_CurPack == m_TwDailyPack)
            {
                Singleton<CashPriceManager>.Instance.OpenDailyPackagePopup();
            }
        }
    }
}
