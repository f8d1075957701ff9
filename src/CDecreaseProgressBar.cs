/*
 * Moves a UISlider from the value it has when enabled toward a goal over m_fTotalTime. Every
 * m_fChangeTickTime it blinks between the final value and the value interpolated so far. When the
 * time is up, it reports the final value and disables itself. OnEnable captures the start value,
 * so SetParam must come after enabling.
 */
using UnityEngine;

public class CDecreaseProgressBar : MonoBehaviour {
    #region 델리게이트
    public delegate void EndAction(float fValue);
    #endregion

    #region 멤버변수
    public float m_fTotalTime;
    public float m_fChangeTickTime;

    private UISlider m_ProgressBar;
    private float m_fCurrentValue;
    private float m_fGoalValue;
    private float m_fLocalTime;
    private float m_fTickLocalTime;
    private EndAction m_EndAction;
    private bool m_bFullValueFlag = true;
    #endregion
    
    #region 유니티
    private void Awake() {
        m_ProgressBar = transform.GetComponent<UISlider>();
    }

    void OnEnable()
    {
        m_fLocalTime = 0.0f;
        m_fTickLocalTime = 0.0f;
        m_bFullValueFlag = true;
        m_fCurrentValue = m_ProgressBar.sliderValue;
    }

    public void SetParam(float GoalValue, EndAction EndFunc) {
        // This stores the change, not the target. Example: a current value of 0.8 and a goal of
        // 0.3 give -0.5.
        m_fGoalValue = GoalValue - m_fCurrentValue;
        m_EndAction = EndFunc;
    }
    #endregion


    void FixedUpdate () {

        m_fLocalTime += Time.fixedDeltaTime;
        m_fTickLocalTime += Time.fixedDeltaTime;

        // The callback receives the slider value after the final value is applied.
        if (m_fLocalTime >= m_fTotalTime) {
            m_ProgressBar.sliderValue = m_fCurrentValue + m_fGoalValue;
            if (m_EndAction != null) {
                m_EndAction(m_ProgressBar.sliderValue);
            }
            this.enabled = false;
        }

        if (m_fTickLocalTime >= m_fChangeTickTime) {
            m_fTickLocalTime = 0.0f;
            m_bFullValueFlag = !m_bFullValueFlag;
            if (m_bFullValueFlag) {
                m_ProgressBar.sliderValue = m_fCurrentValue + m_fGoalValue;
            }
            else {
                // Example: a change of -0.5 over 2 s shows 0.8 - 0.25 = 0.55 at 1 s.
                m_ProgressBar.sliderValue = m_fCurrentValue + (m_fGoalValue / m_fTotalTime * m_fLocalTime);
            }
        }
    }
}
