/*
 * Shows and animates a notice icon while either free gacha flag on GachaScenePanel is true,
 * checking every physics step and hiding the icon when the component is disabled.
 */
using UnityEngine;

public class FreeGachaNoticeBehaviour : MonoBehaviour
{
    public TweenAlphaGroup m_TwIcon;

    private bool m_IsNotice;

    void UpdateData()
    {
        bool isNotice = GachaScenePanel.IsFreeGachaTime || GachaScenePanel.IsFreeFriendGachaTime;

        // Acts only when the flag changes, so the tween is not restarted every FixedUpdate.
        if (m_IsNotice != isNotice)
        {
            if (isNotice)
            {
                m_IsNotice = true;
                m_TwIcon.gameObject.SetActive(true);
                m_TwIcon.Play(true);
                m_TwIcon.Reset();
            }
            else
            {
                Stop();
            }
        }
    }

    void Stop()
    {
        m_TwIcon.enabled = false;
        m_TwIcon.gameObject.SetActive(false);
        m_IsNotice = false;
    }

    void FixedUpdate()
    {
        UpdateData();
    }

    void OnDisable()
    {
        Stop();
    }

    void OnEnable()
    {
        UpdateData();
    }
}
