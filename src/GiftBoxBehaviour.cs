/*
 * Drives the gift box button through three states. NONE means no gifts remain, WAIT means a
 * cooldown is running, and CAN_OPEN means a gift can be opened. UpdateState computes the state
 * from CashPriceManager and also sets the sprite, effect and label. While in WAIT, a coroutine
 * polls every fixed update until the state changes. Refresh, OnEnable and OnDisable start or stop
 * that polling with the object's active state.
 */
using UnityEngine;
using System;
using System.Collections;

public class GiftBoxBehaviour : MonoBehaviour
{
    private enum eGiftBoxState {
        NONE,
        WAIT,
        CAN_OPEN,
    }

    /// <summary>
    /// Denominator of the remaining-count label, for example "3/10".
    /// </summary>
    private const int MAX_GIFT_CNT = 10;

    public UISprite m_Background;
    public TweenAlpha m_Eff;
    public UILabel m_InfoLabel;
    
    private eGiftBoxState m_State;

    public void Refresh()
    {
        // Stops any running poll first, before the state is computed again.
        StopAllCoroutines();

        gameObject.SetActive(Singleton<CashPriceManager>.Instance.IsGiftBoxInfoValid);
        if (Singleton<CashPriceManager>.Instance.IsGiftBoxInfoValid == false)
            return;

        UpdateState();

        if (m_State == eGiftBoxState.WAIT)
        {
            // Coroutines cannot start on an inactive object, so the poll starts only when the box
            // is visible in the hierarchy.
            if (gameObject.activeInHierarchy)
            {
                StartCoroutine(UpdateTmRoutine());
            }
        }
    }


    public void OnDisable()
    {
        StopAllCoroutines();
    }

    public void OnEnable()
    {
        // Polling resumes when the object is shown again, since disabling stopped it.
        if (m_State == eGiftBoxState.WAIT)
        {
            StartCoroutine(UpdateTmRoutine());
        }
    }

    public void Stop()
    {
        StopAllCoroutines();
        gameObject.SetActive(false);
    }

    private IEnumerator UpdateTmRoutine()
    {
        while (true)
        {
            yield return new WaitForFixedUpdate();

            UpdateState();
            if (m_State != eGiftBoxState.WAIT)
            {
                break;
            }
        }
    }

    private void UpdateState()
    {
        // A positive remaining time means the cooldown is still running.
        TimeSpan remainTime = Singleton<CashPriceManager>.Instance.GiftBoxCooldownTm - DateTime.Now;

        // Having no gifts left takes priority over the cooldown when choosing between NONE and
        // WAIT.
        if (Singleton<CashPriceManager>.Instance.GiftBoxRemainCnt <= 0 || remainTime.TotalSeconds > 0)
        {
            m_Eff.enabled = false;
            m_Eff.gameObject.SetActive(false);
            m_Background.GetComponent<UISpriteAnimation>().enabled = false;
            m_Background.spriteName = "giftBox_normal";
            m_Background.MakePixelPerfect();

            if (Singleton<CashPriceManager>.Instance.GiftBoxRemainCnt <= 0)
            {
                m_InfoLabel.text = SingletonBehaviour<DBManager>.Instance.GetText("ui_giftbox_title");
                m_State = eGiftBoxState.NONE;
            }
            else
            {
                // TimeSpan.Hours is the hour part within one day. For example, 1 h 5 m 9 s shows
                // as 1:05:09.
                m_InfoLabel.text = string.Format("{0}:{1:d2}:{2:d2}", remainTime.Hours, remainTime.Minutes, remainTime.Seconds);
                m_State = eGiftBoxState.WAIT;
            }
        }
        else
        {
            m_Eff.gameObject.SetActive(true);
            m_Eff.Play(true);
            m_Eff.Reset();

            UISpriteAnimation ani = m_Background.GetComponent<UISpriteAnimation>();
            ani.enabled = true;
            ani.Reset();

            m_InfoLabel.text = string.Format("{0}/{1}", Singleton<CashPriceManager>.Instance.GiftBoxRemainCnt, MAX_GIFT_CNT);
            m_State = eGiftBoxState.CAN_OPEN;
        }
    }

    private void OnClickGiftBox()
    {
        // Any state other than NONE, WAIT included, opens the open-gift dialog.
        if (m_State == eGiftBoxState.NONE)
        {
            MsgBoxManager.Instance.MsgBoxBuyGiftBox.Open();
        }
        else
        {
            MsgBoxManager.Instance.MsgBoxOpenGiftBox.Open();
        }
    }
}
