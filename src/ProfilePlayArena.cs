/*
 * Arena statistics panel. It owns the four ARENA_ entries and sets its own title at Start. Its
 * overrides only defer to ProfilePlayBase, which writes into the WinCount, MaxVictories, Gold and
 * GP rows under this panel.
 */
using UnityEngine;

public class ProfilePlayArena : ProfilePlayBase 
{
    void Start()
    {
        transform.Find("LabelTitle").GetComponent<UILabel>().text = SingletonBehaviour<DBManager>.Instance.GetText("ui_profile_pvp_arena_title");
    }

    override public bool IsThisGroup(ePROFILE eType)
    {        
        switch (eType)
        {            
            case ePROFILE.ARENA_WIN_COUNT:
            case ePROFILE.ARENA_MAX_WIN_COUNT:
            case ePROFILE.ARENA_GOLD:
            case ePROFILE.ARENA_GP:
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
