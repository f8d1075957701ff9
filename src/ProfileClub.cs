/*
 * Shows a profile's club name, emblem and club link from account info; without a club it shows the
 * database's none text and hides the link.
 */
using System.Collections.Generic;
using UnityEngine;

public class ProfileClub : MonoBehaviour
{
    public UILabel LabelClubName;
    public EmblemBehaviour Emblem;
    public GameObject LinkObj;
    private List<object> m_SearchClub = new List<object>();

    // Methods
    private void ClubBtnClick()
    {
		MsgBoxManager.Instance.MsgBoxNotice.Open( null, "ui_club_main" , "story_999999" );
    }

    public void SetAccountInfo(BasicProfileAccount accountinfo)
    {
        string name = Util.GetStringTrimNull(accountinfo.club_name);
        // A null or empty result from Util.GetStringTrimNull counts as having no club.
        bool hasClub = !string.IsNullOrEmpty(name);
        this.LabelClubName.text = !hasClub ? SingletonBehaviour<DBManager>.Instance.GetText("ui_club_profile_none") : name;
        this.Emblem.SetData(accountinfo.emblem);
        this.LinkObj.SetActive(hasClub);
        // Cleared on every call so no club ID or name carries over from the previous profile; with
        // a club it holds the ID followed by the name.
        this.m_SearchClub.Clear();
        if (hasClub)
        {
            this.m_SearchClub.Add(accountinfo.club_sid);
            this.m_SearchClub.Add(name);
        }
    }
}
