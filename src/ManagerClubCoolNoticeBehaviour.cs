/*
 * Shows a badge counting items that are ready: one for a club check-in whose time has passed, plus
 * every manager whose charge has completed. FixedUpdate recounts every fixed step, and the badge
 * changes only when the count changes.
 */
using System;
using UnityEngine;

public class ManagerClubCoolNoticeBehaviour : MonoBehaviour
{
    public GameObject m_MainObj;
    public TweenAlphaGroupCustom m_TwNum;
    public UILabel m_NumLabel;
    
    /// <summary>
    /// The last count shown. 0 means the badge is hidden.
    /// </summary>
    int m_NoticeNum = 0;

    /**
    @brief	Update Data
    */
    void UpdateData()
    {
        int curNoticeNum = 0;
        // The check-in counts only when the player has a club and its check-in time is earlier
        // than the local time.
        if (Singleton<ClubManager>.Instance.IsMyClubExist &&
            Singleton<ClubManager>.Instance.CheckInPossibleTime < DateTime.Now)
            curNoticeNum += 1;
        curNoticeNum += Singleton<ManagementManager>.Instance.GetChargeCompletedManagerCnt();
     
        if (curNoticeNum != m_NoticeNum)
        {
            m_NumLabel.text = curNoticeNum.ToString();
            if (curNoticeNum == 0)
                Stop(false);
            else if (m_NoticeNum == 0)
            {
                m_MainObj.SetActive(true);
                m_TwNum.Play(true);
                m_TwNum.Reset();
            }
            m_NoticeNum = curNoticeNum;
        }
    }

    void FixedUpdate()
    {
        UpdateData();
    }

    /// <summary>
    /// Stop(false) keeps this object running so the badge can reappear. The default also
    /// deactivates this object, which halts FixedUpdate until Refresh is called.
    /// </summary>
    public void Stop(bool bIncludeSelf = true)
    {
        m_TwNum.alpha = 0;
        m_TwNum.enabled = false;
        m_MainObj.SetActive(false);
        if (bIncludeSelf)
            gameObject.SetActive(false);
        m_NoticeNum = 0;
    }
    
    public void Refresh()
    {
        gameObject.SetActive(true);
        UpdateData();
    }

    void OnClickBtn()
    {
        if (MenuMain.instance != null)
            MenuMain.instance.RightArrowClick();
    }
}
