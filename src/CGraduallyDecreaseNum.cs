using UnityEngine;

/// <summary>
/// Counts the label on this object down from the start number to the end number over fTime
/// seconds, after fDelayTime seconds, then calls the end action and removes itself.
/// </summary>
public class CGraduallyDecreaseNum : MonoBehaviour {
    private UILabel m_Label;
    private int m_nStartNum;
    private int m_nEndNum;
    private float m_fTotalTime;
    private float m_fDelayTime;
    private float m_fLocalTime;
    private System.Action m_EndAction;

    private void Awake() {
        m_Label = transform.GetComponent<UILabel>();
    }

    public void SetDecreaseNumber(int StartNum, int EndNum, float fTime, float fDelayTime, System.Action EndAction = null) {
        m_nStartNum = StartNum;
        m_nEndNum = EndNum;
        m_fTotalTime = fTime;
        m_fDelayTime = fDelayTime;
        m_EndAction = EndAction;
        m_fLocalTime = 0f;
        m_Label.text = StartNum.ToString();
    }

    private void FixedUpdate() {
        m_fLocalTime += Time.fixedDeltaTime;
        if (m_fLocalTime < m_fDelayTime) {
            return;
        }

        float fRate = m_fTotalTime > 0f ? Mathf.Clamp01((m_fLocalTime - m_fDelayTime) / m_fTotalTime) : 1f;
        m_Label.text = (m_nStartNum + (int)((m_nEndNum - m_nStartNum) * fRate)).ToString();

        if (fRate >= 1f) {
            Destroy(this);
            if (m_EndAction != null) {
                m_EndAction();
            }
        }
    }
}
