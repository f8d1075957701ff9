/*
 * Shows the pending friend-request count and turns on a marker when it is above zero. It listens
 * to the manager only while enabled and refreshes on enable, so it shows the current count without
 * waiting for a change.
 */
using UnityEngine;

public class FriendUpdater : MonoBehaviour
{
    public UILabel m_ReqCntLabel;
    public GameObject m_NewObj;

    void OnEnable()
    {
        FriendListManager.Instance.RegisterUpdater(this);
        UpdateData();
    }

    void OnDisable()
    {
        FriendListManager.Instance.DeregisterUpdater(this);
    }

    public virtual void UpdateData()
    {
        int reqCnt = FriendListManager.Instance.FriendReqCnt;

        if (m_ReqCntLabel != null)
        {
            m_ReqCntLabel.text = reqCnt.ToString();
        }

        if (m_NewObj != null)
        {
            m_NewObj.SetActive(reqCnt > 0);
        }
    }
}
