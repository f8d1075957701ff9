/*
 * Raises a card's ATB in fixed time steps while playing. FixedUpdate adds up fixed delta time, and
 * each time the total reaches 0.025 seconds it increments ATB, clears HaveOneMoreAction and calls
 * both update callbacks. SetATB must be called before Play or InitATB, because the card and the
 * callbacks are dereferenced without null checks.
 */
using UnityEngine;

public class CIncATBCompo : MonoBehaviour
{
    const float c_fTickTime = 0.025f;

    private Card m_CardInfo;
    bool m_bPlay = false;

    float m_fTickTime = 0f;

    System.Action m_ActionATBUpdate;
    System.Action m_ActionHPUpdate;
    System.Action m_ActionCompleteMaxATB;

    public void SetATB(Card CardInfo, System.Action ActionATBUpdate, System.Action ActionHPUpdate)
    {
        m_CardInfo = CardInfo;

        m_ActionATBUpdate = ActionATBUpdate;
        m_ActionHPUpdate = ActionHPUpdate;
    }

    public void Play()
    {
        m_bPlay = true;
        m_fTickTime = 0f;
    }

    public void Stop()
    {
        m_bPlay = false;
    }

    void FixedUpdate()
    {
        if (m_bPlay == false)
            return;

        m_fTickTime += Time.fixedDeltaTime;
        // The timer is reset to 0 instead of reduced by the step, so any leftover time is dropped.
        // With a 0.02 s fixed step, a tick fires every second step, every 0.04 s.
        if(m_fTickTime >= c_fTickTime)
        {
            m_fTickTime = 0f;
            m_CardInfo.IncATB();
            m_CardInfo.HaveOneMoreAction = false;

            m_ActionATBUpdate();
            m_ActionHPUpdate();
        }
    }

    public void InitATB()
    {
        m_bPlay = false;

        // Resetting stops the ticking first and then notifies only the ATB callback, not the HP
        // one.
        m_CardInfo.InitATB();
        m_ActionATBUpdate();
    }
}
