using UnityEngine;

/// <summary>
/// Counts the label on this object up from 0 to the number over fTime seconds, between the front
/// and back strings (for example "/120" after the stamina), then calls the end action and removes
/// itself.
/// </summary>
public class CIncreaseNum : MonoBehaviour {
    private UILabel m_Label;
    private int m_nGoalNum;
    private float m_fTotalTime;
    private float m_fLocalTime;
    private System.Action m_EndAction;
    private string m_FrontString;
    private string m_BackString;

    private void Awake() {
        m_Label = transform.GetComponent<UILabel>();
    }

    public void SetIncreaseNumber(int GoalNum, float fTime, System.Action EndAction, string FrontString, string BackString) {
        m_nGoalNum = GoalNum;
        m_fTotalTime = fTime;
        m_EndAction = EndAction;
        m_FrontString = FrontString;
        m_BackString = BackString;
        m_fLocalTime = 0f;
    }

    private void FixedUpdate() {
        m_fLocalTime += Time.fixedDeltaTime;
        float fRate = m_fTotalTime > 0f ? Mathf.Clamp01(m_fLocalTime / m_fTotalTime) : 1f;
        m_Label.text = m_FrontString + ((int)(m_nGoalNum * fRate)).ToString() + m_BackString;

        if (fRate >= 1f) {
            Destroy(this);
            if (m_EndAction != null) {
                m_EndAction();
            }
        }
    }
}
