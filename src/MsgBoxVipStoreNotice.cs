/*
 * Opens the inherited box with the given text ids, then shows or hides the top icon.
 */
using UnityEngine;

public class MsgBoxVipStoreNotice : MsgBoxYNBehaviour
{
    public GameObject m_TopIconObj = null;
    
    public void Open(string title_id = null, string desc_id = null, bool bShowTopIcon = false)
    {
        Open(null, title_id, desc_id);

        m_TopIconObj.SetActive(bShowTopIcon);
    }
}
