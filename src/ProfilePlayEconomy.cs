/*
 * Economy statistics panel. It owns the GOLD and HONOR entries, which ProfilePlayBase writes into
 * this panel's Gold and GP rows. It sets its title at Start, and its overrides only defer to the
 * base.
 */
using UnityEngine;

public class ProfilePlayEconomy : ProfilePlayBase 
{
    void Start()
    {
        transform.Find("LabelTitle").GetComponent<UILabel>().text = SingletonBehaviour<DBManager>.Instance.GetText("ui_profile_economy_main");
    }

    override public bool IsThisGroup(ePROFILE eType)
    {        
        switch(eType)
        {
            case ePROFILE.GOLD :
            case ePROFILE.HONOR :
            {
                return true;
            }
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
