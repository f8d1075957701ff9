/*
 * Shows the club check-in cooldown on a label. While the player has a club, each FixedUpdate
 * writes the time left until check-in becomes possible. Once that time has passed, the label
 * blinks between a zeroed clock and the attendance text through the alpha tween. Two cached flags
 * keep the last club-present and check-in-ready states, so the tween and visibility are reset only
 * when a state changes. Disabling hides the label and clears both flags, so the next enable starts
 * from a fresh comparison.
 */
using System;
using UnityEngine;

public class ClubCheckInCoolNoticeBehaviour : MonoBehaviour
{
    public UILabel m_Label;
    public TweenAlpha m_TwLabel;

    private bool m_IsMyClubExist;
    private bool m_IsNoticeCheckInState;
    
    private void Awake()
    {
        m_TwLabel.onFinished = OnTwFinished;
    }

    /// <summary>
    /// Each time a fade finishes, the text flips between "00:00:00" and the attendance text and the
    /// tween restarts, so the two texts keep alternating.
    /// </summary>
    private void OnTwFinished(UITweener tween)
    {
        if (m_Label.text == "00:00:00")
        {
            m_Label.text = SingletonBehaviour<DBManager>.Instance.GetText("ui_club_attendance_button");
        }
        else
        {
            m_Label.text = "00:00:00";
        }

        tween.Play(true);
        tween.Reset();
    }

    void UpdateData()
    {
        bool isMyClubExist = Singleton<ClubManager>.Instance.IsMyClubExist;

        if (isMyClubExist)
        {
            if (m_IsMyClubExist != isMyClubExist)
            {
                m_TwLabel.alpha = 1.0f;
                m_Label.gameObject.SetActive(true);
                m_IsMyClubExist = true;
            }

            // Check-in counts as ready only when the possible time is strictly before now.
            bool isNoticeCheckInState = Singleton<ClubManager>.Instance.CheckInPossibleTime < DateTime.Now;

            if (m_IsNoticeCheckInState != isNoticeCheckInState)
            {
                m_IsNoticeCheckInState = isNoticeCheckInState;

                if (isNoticeCheckInState)
                {
                    m_Label.text ="00:00:00";
                    m_TwLabel.Play(true);
                    m_TwLabel.Reset();
                }
                else
                {
                    m_TwLabel.alpha = 1.0f;
                    m_TwLabel.enabled = false;
                }
            }

            // Once ready, the countdown text is skipped, so OnTwFinished alone writes the label.
            if (isNoticeCheckInState)
                return;

            TimeSpan timespan = Singleton<ClubManager>.Instance.CheckInPossibleTime - DateTime.Now;
            m_Label.text = UIUtil.ConvertToCoolTimeStr2(ref timespan);
        }
        else if (m_IsMyClubExist != isMyClubExist)
        {
            Stop();
        }
    }

    private void Stop()
    {
        m_TwLabel.alpha = 1.0f;
        m_TwLabel.enabled = false;
        m_Label.gameObject.SetActive(false);

        m_IsMyClubExist = false;
        m_IsNoticeCheckInState = false;
    }

    private void FixedUpdate()
    {
        UpdateData();
    }

    private void OnDisable()
    {
        Stop();
    }

    private void OnEnable()
    {
        UpdateData();
    }
}
