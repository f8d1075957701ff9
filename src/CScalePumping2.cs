using UnityEngine;

/// <summary>
/// Pumps this object's scale between the start and end scales a set number of times, one step per
/// delay time, then settles on the final scale and calls the pumping end action. When the total
/// time has passed it calls the total end action and removes itself.
/// </summary>
public class CScalePumping2 : MonoBehaviour {
    private Vector3 m_vStartScale;
    private Vector3 m_vEndScale;
    private Vector3 m_vFinalScale;

    private int m_nPumpingCount;
    private int m_nCount;
    private float m_fDelayTime;
    private float m_fTotalTime;
    private float m_fLocalTime;
    private float m_fTickTime;
    private bool m_bUp;
    private System.Action m_EndPumping;
    private System.Action m_TotalEndPumping;

    public void SetScalePumpingParam(Vector3 StartScale, Vector3 EndScale, Vector3 FinalScale) {
        m_vStartScale = StartScale;
        m_vEndScale = EndScale;
        m_vFinalScale = FinalScale;
        transform.localScale = StartScale;
    }

    public void SetPumpingOption(int nCount, float fDelayTime, float fTotalTime, System.Action EndPumping, System.Action TotalEndPumping) {
        m_nPumpingCount = nCount;
        m_fDelayTime = fDelayTime;
        m_fTotalTime = fTotalTime;
        m_EndPumping = EndPumping;
        m_TotalEndPumping = TotalEndPumping;
        m_nCount = 0;
        m_fLocalTime = 0f;
        m_fTickTime = 0f;
        m_bUp = false;
    }

    private void FixedUpdate() {
        m_fLocalTime += Time.fixedDeltaTime;
        m_fTickTime += Time.fixedDeltaTime;

        if (m_nCount < m_nPumpingCount && m_fTickTime >= m_fDelayTime) {
            m_fTickTime = 0f;
            m_bUp = !m_bUp;
            transform.localScale = m_bUp ? m_vEndScale : m_vStartScale;
            // One pump is a step up and a step back down.
            if (!m_bUp && ++m_nCount >= m_nPumpingCount) {
                transform.localScale = m_vFinalScale;
                if (m_EndPumping != null) {
                    m_EndPumping();
                }
            }
        }

        if (m_fLocalTime >= m_fTotalTime) {
            Destroy(this);
            if (m_TotalEndPumping != null) {
                m_TotalEndPumping();
            }
        }
    }
}
