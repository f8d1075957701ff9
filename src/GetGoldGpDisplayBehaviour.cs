/*
 * Shows a popup for gold and GP gains in chained tween steps. Open resets it and plays the
 * background tween, whose finish fades in the item objects. The gold item's finish allows skipping
 * after 0.5 seconds and closes the popup after 2 seconds, and when the root tween finishes after
 * Close, the object is deactivated. Init wires these handlers once.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

// 모든 정보가 하드 코딩임

public class GetGoldGpDisplayBehaviour : MonoBehaviour
{
    public UITweener m_BgTw;
    public GameObject m_InfoParentObj;
    public GameObject m_GoldObj;
    public UILabel m_GoldLabel;
    public GameObject m_GpObj;
    public UILabel m_GpLabel;

    bool m_IsInit;
    /// <summary>
    /// Called from Close. Stop clears it, so an aborted popup never calls it.
    /// </summary>
    Action m_OnCloseFunc;

    /// <summary>
    /// The item objects to fade in. The list is rebuilt on each Open.
    /// </summary>
    List<GameObject> m_MainObjList = new List<GameObject>();

    public bool IsCanSkip
    { get; private set; }

    void Init()
    {
        if (!m_IsInit)
        {
            m_BgTw.onFinished = (tween) =>
            {
                StartMainObjFadeIn();
            };

            m_GoldObj.GetComponent<TweenAlphaGroup>().onFinished = (tween) =>
            {
                Invoke("CanSkip", 0.5f);
                Invoke("Close", 2);
            };

            gameObject.GetComponent<UITweener>().onFinished = (tween) =>
            {
                gameObject.SetActive(false);
            };

            m_IsInit = true;
        }
    }

    public void Open(int gold, int gp, Action onCloseFunc = null)
    {
        Init();
        
        IsCanSkip = false;
        m_OnCloseFunc = onCloseFunc;

        gameObject.SetActive(true);
        gameObject.GetComponent<UITweener>().Reset();

        m_MainObjList.Clear();

        // An amount of 0 or less leaves the label empty.
        m_GoldLabel.text = gold > 0 ? "+" + string.Format(DBManager.Instance.GetText("dailyevent_reward4"), gold) : string.Empty;
        m_GpLabel.text = gp > 0 ? "+" + string.Format(DBManager.Instance.GetText("dailyevent_reward6"), gp) : string.Empty;

        m_GoldObj.SetActive(false);
        m_GpObj.SetActive(false);

        Vector3 pos = Vector3.zero;

        // With no GP, the GP object is left out and the parent is shifted by the negated gold x,
        // which centers gold. For example, gold at x = 80 puts the parent at -80. Gold is always
        // added.
        if (gp > 0)
            m_MainObjList.Add(m_GpObj);
        else
            pos.x = -m_GoldObj.transform.localPosition.x;

        m_MainObjList.Add(m_GoldObj);
        
        m_InfoParentObj.transform.localPosition = pos;

        m_BgTw.Play(true);
        m_BgTw.Reset();
    }

    private void StartMainObjFadeIn()
    {
        foreach (GameObject go in m_MainObjList)
        {
            go.SetActive(true);
            foreach (UITweener tween in go.GetComponentsInChildren<UITweener>())
            {
                tween.Play(true);
                tween.Reset();
            }
        }

        CSoundManager.Instance.PlaySound("snd_sell");
    }

    /// <summary>
    /// Aborts at once without calling the close callback. It does nothing if the popup is already
    /// hidden.
    /// </summary>
    public void Stop()
    {
        if (!gameObject.activeSelf)
            return;

        // Cancels the pending CanSkip and Close calls.
        CancelInvoke();
        m_OnCloseFunc = null;
        IsCanSkip = false;

        m_BgTw.enabled = false;

        foreach (GameObject go in m_MainObjList)
        {
            if (go.activeSelf)
            {
                foreach (UITweener tween in go.GetComponentsInChildren<UITweener>())
                {
                    tween.enabled = false;
                }
                go.SetActive(false);
            }
        }
        
        gameObject.GetComponent<UITweener>().enabled = false;
        gameObject.SetActive(false);
    }

    private void Close()
    {
        // Cancels the pending calls, so a skip click and the 2-second timer cannot both close the
        // popup.
        CancelInvoke();
        IsCanSkip = false;

        UITweener tween = gameObject.GetComponent<UITweener>();
        tween.Play(true);
        tween.Reset();
        
        // The callback runs right away, before the fade-out ends.
        if (m_OnCloseFunc != null)
            m_OnCloseFunc();
    }

    private void CanSkip()
    {
        IsCanSkip = true;
    }

    /// <summary>
    /// Clicks are ignored until CanSkip has run.
    /// </summary>
    public void OnClick()
    {
        if (IsCanSkip)
            Close();
    }
}
