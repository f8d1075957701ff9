using UnityEngine;

/// <summary>
/// Raises the slider on this object from the start value to the end value over fTime seconds,
/// after fDelayTime seconds, and removes itself. The bar stops at full: then the full action runs
/// (the exp bar's rank-up); the end action runs whenever it stops.
/// </summary>
public class CSmoothIncreaseUISlider : MonoBehaviour {
    private UISlider m_Slider;
    private float m_fStartValue;
    private float m_fEndValue;
    private float m_fTotalTime;
    private float m_fDelayTime;
    private float m_fLocalTime;
    private System.Action m_FullAction;
    private System.Action m_EndAction;

    private void Awake() {
        m_Slider = transform.GetComponent<UISlider>();
    }

    public void SetParam(float StartValue, float EndValue, float fTime, float fDelayTime = 0f) {
        m_fStartValue = StartValue;
        m_fEndValue = EndValue;
        m_fTotalTime = fTime;
        m_fDelayTime = fDelayTime;
        m_fLocalTime = 0f;
        m_Slider.sliderValue = Mathf.Min(1f, StartValue);
    }

    public void SetEndAction(System.Action FullAction, System.Action EndAction = null) {
        m_FullAction = FullAction;
        m_EndAction = EndAction;
    }

    private void FixedUpdate() {
        m_fLocalTime += Time.fixedDeltaTime;
        if (m_fLocalTime < m_fDelayTime) {
            return;
        }

        float fRate = m_fTotalTime > 0f ? Mathf.Clamp01((m_fLocalTime - m_fDelayTime) / m_fTotalTime) : 1f;
        float fValue = Mathf.Lerp(m_fStartValue, m_fEndValue, fRate);
        if (fValue >= 1f) {
            fValue = 1f;
            fRate = 1f;
        }
        m_Slider.sliderValue = fValue;

        if (fRate >= 1f) {
            Destroy(this);
            if (fValue >= 1f && m_FullAction != null) {
                m_FullAction();
            }
            if (m_EndAction != null) {
                m_EndAction();
            }
        }
    }
}
