/*
 * Shows one chat notice line and places a separator below the text unless it is the last line. It
 * then adds a collider fitted to its widgets and destroys itself when disabled.
 */
using UnityEngine;

public class ChatNoticeLine : MonoBehaviour
{
    public UILabel m_Notice;
    public GameObject m_NoticeLine;

    public void SetData(string txt, bool last = false)
    {
        m_Notice.text = txt;

        if (m_NoticeLine != null)
        {
            if (!last)
            {
                // The separator starts at -15 and moves 20 further down per unit of the label's
                // relative height; a height of 2 gives -55.
                float y = -15f - Mathf.Round(m_Notice.relativeSize.y) * 20;
                Vector3 pos = m_NoticeLine.transform.localPosition;
                pos.y = y;
                m_NoticeLine.transform.localPosition = pos;
                m_NoticeLine.SetActive(true);
            }
            else
            {
                m_NoticeLine.SetActive(false);
            }
        }

        NGUITools.AddWidgetCollider(this.gameObject);
    }

    void OnDisable()
    {
        GameObject.Destroy(this.gameObject);
    }
}
