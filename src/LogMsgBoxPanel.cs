/*
 * Panel that appends log lines to a label, can be cleared, and toggles between the open box and an
 * open button.
 */
using System.Collections;
using UnityEngine;

public class LogMsgBoxPanel : MonoBehaviour 
{
    public GameObject m_LogMsgBoxObj;
    public GameObject m_OpenBtnObj;

    public UIDraggablePanel m_ScrollPanel;
    public GameObject m_ContentObj;
    public UILabel m_Label;

    public void AddLog(string logStr, bool bClearPrevLogs = false)
    {
        if (bClearPrevLogs)
        {
            m_Label.text = logStr;
        }
        else
        {
            // Every line after the first is joined with a newline, so an empty label never starts
            // with a blank line.
            m_Label.text += string.IsNullOrEmpty(m_Label.text) ? logStr : string.Format("\n{0}", logStr);
        }
    }

    void OnClickClearBtn()
    {
        AddLog(string.Empty, true);
    }

    void OnClickCloseBtn()
    {
        m_LogMsgBoxObj.SetActive(false);
        m_OpenBtnObj.SetActive(true);
    }

    void OnClickOpenBtn()
    {
        m_LogMsgBoxObj.SetActive(true);
        m_OpenBtnObj.SetActive(false);

        StartCoroutine(ResetScrollRoutine());
    }

    IEnumerator ResetScrollRoutine()
    {
        // Waiting two fixed steps lets the opened content lay out before a collider is sized to
        // it. The drag amount (0, 1) is then applied twice, first without and then with the
        // scrollbar update flag.
        yield return new WaitForFixedUpdate();
        yield return new WaitForFixedUpdate();

        NGUITools.AddWidgetCollider(m_ContentObj);
        m_ScrollPanel.SetDragAmount(0.0f, 1.0f, false);
        m_ScrollPanel.SetDragAmount(0.0f, 1.0f, true);
    }
}
