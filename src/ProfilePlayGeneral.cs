/*
 * General statistics panel. It owns the MATCH, MISSION and S_MISSION entries, shown in the
 * PlayCount, MissionCount and SMissionCount rows. It sets its title at Start and otherwise defers
 * to ProfilePlayBase.
 */
using UnityEngine;

public class ProfilePlayGeneral : ProfilePlayBase 
{
    void Start()
    {
        transform.Find("LabelTitle").GetComponent<UILabel>().text = SingletonBehaviour<DBManager>.Instance.GetText("ui_profile_normal_main");
    }

    override public bool IsThisGroup(ePROFILE eType)
    {        
        switch(eType)
        {
            case ePROFILE.MATCH :
            case ePROFILE.MISSION :
            case ePROFILE.S_MISSION :
                return true;
                
        }

        return false;
    }

    override protected ProfilePlayBase GetProfilePlay(ePROFILE eType)
    {
        return base.GetProfilePlay(eType);
    }

    override public void SetPlayItem(ePROFILE eType, ulong nValue)
    {
        base.SetPlayItem(eType, nValue);        
    }
}
