/*
 * Shows a blinking notice while the event for schedule m_Schedule is active at server time. Each
 * FixedUpdate re-checks the event's start and end against local time shifted by the server offset.
 * When the event becomes active, the tween object is shown and a fade in starts; when it ends,
 * Stop hides everything. OnFinished chains the fades by waiting m_StayTimeSec after each direction
 * and then playing the opposite one.
 */
using UnityEngine;
using System;

public class EventNoticeBehaviour : MonoBehaviour
{
    public eSCHEDULE m_Schedule;
    public TweenAlphaGroupCustom m_Tween;

    public float m_StayTimeSec = 1.0f;

    private bool m_IsNotice;

    private void Awake()
    {
        m_Tween.onFinished = OnFinished;
    }

    void UpdateData()
    {
        bool bIsNotice = false;
        EventDate EventDate = SingletonBehaviour<PlayerAssetManager>.Instance.GetEventDateInfo( m_Schedule );

        if ( EventDate != null )
        {
            // Server time is local time plus the stored server offset.
            DateTime ServerTime = DateTime.Now.AddSeconds( SingletonBehaviour<NetworkManager>.Instance.m_ServerTimeSpan.TotalSeconds);

            if (SpecialScheduleItem.IsValidDate( EventDate.StartTime, EventDate.EndTime, ServerTime ) )
            {
                bIsNotice = true;
            }
        }

        // Acts only on a change of state, so the running fade loop is not restarted on every fixed
        // step.
        if ( m_IsNotice != bIsNotice )
        {
            if (bIsNotice)
            {
                m_IsNotice = true;
                m_Tween.gameObject.SetActive(true);
                FadeIn();
            }
            else
            {
                Stop();
            }
        }
    }

    void OnFinished(UITweener tween)
    {
        // After a forward fade (fade in) it schedules the fade out, and after a reverse fade it
        // schedules the fade in.
        if (tween.direction == AnimationOrTween.Direction.Forward)
        {
            Invoke("FadeOut", m_StayTimeSec);
        }
        else
        {
            Invoke("FadeIn", m_StayTimeSec);
        }
    }

    void FadeIn()
    {
        Play(true);
    }

    void FadeOut()
    {
        Play(false);
    }

    void Play(bool forward)
    {
        m_Tween.Play(forward);
        m_Tween.Reset();
    }

    void Stop()
    {
        // Cancels pending FadeIn and FadeOut calls so a scheduled fade cannot replay the tween
        // after it is hidden.
        CancelInvoke();
        m_Tween.alpha = 0.0f;
        m_Tween.enabled = false;
        m_Tween.gameObject.SetActive(false);
        m_IsNotice = false;
    }

    void FixedUpdate()
    {
        UpdateData();
    }

    private void OnDisable()
    {
        Stop();
    }

    private void OnEnable()
    {
        // Checks at once on enable, so an active event shows without waiting for the first
        // FixedUpdate.
        UpdateData();
    }
}
