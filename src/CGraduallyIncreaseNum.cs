using UnityEngine;

/// <summary>
/// Counts the label on this object up from the start number to the end number over fTime seconds,
/// after fDelayTime seconds, then removes itself.
/// </summary>
public class CGraduallyIncreaseNum : MonoBehaviour {
    private UILabel m_Label;
    private long m_nStartNum;
    private long m_nEndNum;
    private float m_fTotalTime;
    private float m_fDelayTime;
    private float m_fLocalTime;

    private void Awake() {
        m_Label = transform.GetComponent<UILabel>();
    }

    public void SetIncreaseNumber(int StartNum, int EndNum, float fTime, float fDelayTime) {
        SetIncreaseNumber64(StartNum, EndNum, fTime, fDelayTime);
    }

    public void SetIncreaseNumber64(long StartNum, long EndNum, float fTime, float fDelayTime) {
        m_nStartNum = StartNum;
        m_nEndNum = EndNum;
        m_fTotalTime = fTime;
        m_fDelayTime = fDelayTime;
        m_fLocalTime = 0f;
        m_Label.text = StartNum.ToString();
    }

    private void FixedUpdate() {
        m_fLocalTime += Time.fixedDeltaTime;
        if (m_fLocalTime < m_fDelayTime) {
            return;
        }

        float fRate = m_fTotalTime > 0f ? Mathf.Clamp01((m_fLocalTime - m_fDelayTime) / m_fTotalTime) : 1f;
        m_Label.text = (m_nStartNum + (long)((m_nEndNum - m_nStartNum) * fRate)).ToString();

        if (fRate >= 1f) {
            Destroy(this);
        }
    }
}
