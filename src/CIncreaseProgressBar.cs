/*
 * Animates a UISlider toward a goal value over m_fTotalTime in fixed steps, alternating every
 * m_fChangeTickTime between the goal and the linearly interpolated value, then settling on the
 * goal, calling the end callback and disabling itself. SetParam relies on the start value that
 * OnEnable captures, so it should follow enabling.
 */
using UnityEngine;

public class CIncreaseProgressBar : MonoBehaviour
{
    public float       m_fTotalTime;
    public float       m_fChangeTickTime;

    private UISlider   m_ProgressBar;
    private float      m_fCurrentValue;
    private float      m_fGoalValue;
    private float      m_fLocalTime     = 0.0f;
    private float      m_fTickLocalTime = 0.0f;
    private bool       m_bFullValueFlag = true;
    private EndAction  m_EndAction;

    public delegate void EndAction(float fValue);
    void Awake()
    {
        m_ProgressBar = GetComponent<UISlider>();
    }

    void OnEnable()
    {
        m_fLocalTime     = 0.0f;
        m_fTickLocalTime = 0.0f;
        m_bFullValueFlag = true;
        m_fCurrentValue  = m_ProgressBar.sliderValue;
    }

    public void SetParam(float GoalValue, EndAction EndFunc)
    {
        // Stores the remaining delta rather than the goal: a start of 0.2 and a goal of 0.8 give
        // 0.6.
        m_fGoalValue = GoalValue - m_fCurrentValue;
       	m_EndAction  = EndFunc;
    }

    void FixedUpdate()
    {
        m_fLocalTime     += Time.fixedDeltaTime;
        m_fTickLocalTime += Time.fixedDeltaTime;
        if (m_fLocalTime >= m_fTotalTime)
        {
            m_ProgressBar.sliderValue = m_fCurrentValue + m_fGoalValue;
            if(m_EndAction != null)
            {
                m_EndAction(m_ProgressBar.sliderValue);
            }
            this.enabled = false;
            return;
        }

        if (m_fTickLocalTime >= m_fChangeTickTime)
        {
            m_fTickLocalTime = 0.0f;
            // The flag starts true, so the first tick shows the interpolated value.
            m_bFullValueFlag = !m_bFullValueFlag;
            if (m_bFullValueFlag)
            {
                m_ProgressBar.sliderValue = m_fCurrentValue + m_fGoalValue;
            }
            else
            {
                // Halfway through m_fTotalTime, start 0.2 and delta 0.6 give 0.5.
                m_ProgressBar.sliderValue = m_fCurrentValue + (m_fGoalValue / m_fTotalTime) * m_fLocalTime;
            }
        }
    }
}
