/*
 * Badge that shows the new-mail count and toggles a marker object. It registers with MailManager
 * while enabled and refreshes itself on each enable.
 */
using UnityEngine;

public class MailUpdater : MonoBehaviour
{
    public UILabel m_NewCntLabel;
    public UnityEngine.GameObject m_NewObj;

    public bool m_IsShowTotalCnt;

	void OnEnable () 
    {
        MailManager.Instance.RegisterUpdater(this);

        UpdateData();
	}
	
	void OnDisable () 
    {
        MailManager.Instance.DeregisterUpdater(this);
	}

    public virtual void UpdateData()
    {
        int newCnt = MailManager.Instance.NewMailCount;

        if(m_NewCntLabel != null)
        {
            if(m_IsShowTotalCnt)
            {
                // With m_IsShowTotalCnt set, the label reads new over total; for example, 3 new of
                // 12 shows as "[FED83F]3[-]/12", with the new count coloured.
                m_NewCntLabel.text = string.Format("[FED83F]{0}[-]/{1}", newCnt, MailManager.Instance.MailList.Count);
            }
            else
            {
                m_NewCntLabel.text = newCnt.ToString();
            }
        }

        if(m_NewObj != null)
        {
            m_NewObj.SetActive(newCnt > 0);
        }
    }
}
