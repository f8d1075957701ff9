/*
 * Colosseum statistics panel. It owns COLO_CHAMPLEVEL, COLO_HIGH_MATCH, COLO_HIGH_SCORE and
 * COLOEXT_HIGH_MATCH, and sets its title at Start. Its overrides only defer to ProfilePlayBase for
 * row lookup and text.
 */
using UnityEngine;

public class ProfilePlayColosseum : ProfilePlayBase 
{
    void Start()
    {
        transform.Find("LabelTitle").GetComponent<UILabel>().text = SingletonBehaviour<DBManager>.Instance.GetText("ui_profile_arena_title");
    }

    override public bool IsThisGroup(ePROFILE eType)
    {        
        switch(eType)
        {
            case ePROFILE.COLO_CHAMPLEVEL :
            case ePROFILE.COLO_HIGH_MATCH :
            case ePROFILE.COLO_HIGH_SCORE :
            case ePROFILE.COLOEXT_HIGH_MATCH :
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
