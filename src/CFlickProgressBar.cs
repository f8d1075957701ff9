/*
 * Blinks a UISlider between its value at SetFlick and a given end value at each tick interval.
 * EndFlick puts back the start value and removes the component. SetFlick must be called first,
 * because it looks up the slider FixedUpdate uses.
 */
using UnityEngine;

public class CFlickProgressBar : MonoBehaviour {

    private float m_fStartValue;
    private float m_fEndValue;
    private float m_fTickTime;
    private float m_fLocalTime;
    private bool m_bFlag;
    private UISlider m_ProgressBar;

    public CFlickProgressBar() {

    }

	public void SetFlick(float EndValue, float TickTime) {
        m_ProgressBar = transform.GetComponent<UISlider>();
        m_fStartValue = m_ProgressBar.sliderValue;
        m_fEndValue = EndValue;
        m_fTickTime = TickTime;
        m_fLocalTime = 0.0f;
        m_bFlag = false;
    }


    private void FixedUpdate() {
        m_fLocalTime += Time.fixedDeltaTime;
        if (m_fLocalTime >= m_fTickTime) {
            m_fLocalTime = 0.0f;
            // m_bFlag starts false, so the first tick shows the end value.
            m_ProgressBar.sliderValue = m_bFlag ? m_fStartValue : m_fEndValue;
            m_bFlag = !m_bFlag;
        }
    }

    public void EndFlick() {
        m_ProgressBar.sliderValue = m_fStartValue;
        Destroy(this);
    }
}
