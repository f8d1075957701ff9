using UnityEngine;

/// <summary>
/// Enabling it pumps this object's scale once: from m_vStartScale up to m_vEndScale and back over
/// m_fTotalTime seconds. Then it disables itself and calls the end action.
/// </summary>
public class CScalePumping : MonoBehaviour {
    public Vector3 m_vStartScale = Vector3.one;
    public Vector3 m_vEndScale = Vector3.one * 1.5f;
    public float m_fTotalTime = 0.2f;

    private float m_fLocalTime;
    private System.Action m_EndAction;

    private void OnEnable() {
        m_fLocalTime = 0f;
        transform.localScale = m_vStartScale;
    }

    public void SetEndAction(System.Action EndAction) {
        m_EndAction = EndAction;
    }

    private void FixedUpdate() {
        m_fLocalTime += Time.fixedDeltaTime;
        // Up during the first half, back down during the second.
        float fRate = Mathf.Clamp01(m_fLocalTime / m_fTotalTime);
        transform.localScale = Vector3.Lerp(m_vStartScale, m_vEndScale, 1f - Mathf.Abs(fRate * 2f - 1f));

        if (fRate >= 1f) {
            enabled = false;
            if (m_EndAction != null) {
                m_EndAction();
            }
        }
    }
}
