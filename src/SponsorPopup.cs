/*
 * Base class for sponsor popups, holding the logo slot indexes shared with derived popups, a
 * cached transform and the IsShow flag. Derived popups override UpdateSponsorLogoBtn to react to a
 * logo selection.
 */
using UnityEngine;

//-------------------------------------------------------------------------------------------------
// 도전 과제 UI 팝업.
//-------------------------------------------------------------------------------------------------
public class SponsorPopup : MonoBehaviour
{
    /// <summary>
    /// Slot indexes into a derived popup's logo list and the sponsor mission list: 0 daily, 1
    /// season, 2 challenge.
    /// </summary>
    protected const int c_nSMissionDayIdx = 0;
    protected const int c_nSMissionSeasonIdx = 1;
    protected const int c_nCMissionIdx = 2;
    protected const int c_nMaxSponsorLogo = 2;

    protected Transform m_trasform;

    /// <summary>
    /// Set by a derived popup's Show to the requested visibility.
    /// </summary>
    public bool IsShow;

    //===============================================================================================
    //
    //      로직
    //
    //===============================================================================================

    //-----------------------------------------------------------------------------------------------
    public virtual void UpdateSponsorLogoBtn( int SelectId )
    {
    }

    //-----------------------------------------------------------------------------------------------
    protected void ClearGridItemListDirect( Transform ParentGrid )
    {
    }
}
