/*
 * Counts a UILabel down from a start number to a goal over a set time, with an optional text
 * prefix. When the time is up, it calls the end action and removes itself. FixedUpdate runs from
 * the start, so SetDecreaseNumber must supply its values before the first fixed step.
 */
using UnityEngine;

public class CDecreaseNum : MonoBehaviour {
    #region 멤버변수
    private UILabel m_Label;
    private float m_fTotalTime;
    private float m_fLocalTime;
    private int m_nCurrentNum;
    private int m_nGoalNum;
    private System.Action m_EndAction;
    private string m_AddString;
    #endregion

    #region 유니티
    private void Awake() {
        m_Label = transform.GetComponent<UILabel>();
    }

    public void SetDecreaseNumber(int CurrentNum, int GoalNum, float fTime, System.Action EndAction, string AddString = null) {
        m_nCurrentNum = CurrentNum;
        m_nGoalNum = GoalNum;
        m_fTotalTime = fTime;
        m_EndAction = EndAction;
        m_AddString = AddString;
    }

    #endregion
    private void FixedUpdate() {
        int nNum = 0;

        m_fLocalTime += Time.fixedDeltaTime;
        int Gap = m_nGoalNum - m_nCurrentNum;
        // Example: 100 to 40 over 2 s gives a Gap of -60; at 0.5 s that is -15, so the label shows
        // 85.
        float fNum = (float)Gap / m_fTotalTime * m_fLocalTime;
        nNum = m_nCurrentNum + (int)fNum;

        // The label is held at the goal once the count reaches or passes it, so a count down never
        // shows less than the goal.
        if (nNum <= m_nGoalNum) {
            nNum = m_nGoalNum;
        }

        if (string.IsNullOrEmpty(m_AddString)) {
            m_Label.text = nNum.ToString();
        }
        else {
            m_Label.text = m_AddString + nNum.ToString();
        }

        // The final frame shows the goal, because the interpolated value has reached or passed it.
        if (m_fLocalTime >= m_fTotalTime) {
            if (m_EndAction != null) {
                m_EndAction();
            }
            Destroy(this);
        }
    }
}
