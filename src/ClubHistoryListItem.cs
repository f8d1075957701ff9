/*
 * Shows one ClubHistory row. Setting the ClubHistory property redraws the row at once. An entry
 * whose Sid is -1 is drawn as the end row with its message in the "more" label. Any other entry
 * shows its message and its creation time, converted to local time.
 */
using UnityEngine;
using System;
using System.Globalization;

public class ClubHistoryListItem : MonoBehaviour
{
    #region Variables
    public GameObject m_ContentP;
    public GameObject m_EndContentP;

    public UISprite m_Bg;
    public UILabel m_DescLabel;
    public UILabel m_MoreLabel;
    public UILabel m_DateLabel;

    ClubHistory m_ClubHistory = null;
    #endregion

    #region Properties
    public ClubHistory ClubHistory
    {
        get { return m_ClubHistory; }
        set
        {
            m_ClubHistory = value;
            RefreshInfo();
        }
    }
    #endregion

    #region Methods
    public void RefreshInfo()
    {
        // Notice entries get a partly visible background; all other entries have it fully
        // transparent.
        m_Bg.alpha = (ClubHistory.ListType == eBBSListType.NOTICE) ? 0.4f : 0f ;

        if(ClubHistory.Sid == -1)
        {
            m_ContentP.SetActive(false);
            m_EndContentP.SetActive(true);

            m_MoreLabel.text = ClubHistory.Message;
        }
        else
        {
            m_ContentP.SetActive(true);
            m_EndContentP.SetActive(false);

            m_DescLabel.text = ClubHistory.Message;
            DateTime regDate = DateTime.MinValue;
            // CreateDate carries no offset, so +09:00 is appended and it is read as UTC+9. Because
            // an offset is present and the style is None, the result is converted to the device's
            // local zone: 12:00:00 stored is 03:00 UTC. If parsing fails, regDate is
            // DateTime.MinValue.
            DateTime.TryParseExact(ClubHistory.CreateDate + " +09:00", "yyyy-MM-dd HH:mm:ss zzz",
                new CultureInfo("en-US"), System.Globalization.DateTimeStyles.None, out regDate);         
            m_DateLabel.text = regDate.ToString("yyyy-MM-dd HH:mm");
            
        }
    }
    #endregion




}
