/*
 * Card statistics panel. It owns CARD, MANAGER, SUPER_RARE and COLLECTION_RATE, and sets its title
 * at Start. Its SetPlayEnd derives the collection rate from the collection count after all values
 * have been placed.
 */
using UnityEngine;

public class ProfilePlayCard : ProfilePlayBase 
{
    void Start()
    {
        transform.Find("LabelTitle").GetComponent<UILabel>().text = SingletonBehaviour<DBManager>.Instance.GetText("ui_profile_card_main");
    }

    override public bool IsThisGroup(ePROFILE eType)
    {        
        switch(eType)
        {
            case ePROFILE.CARD :
            case ePROFILE.MANAGER :
            case ePROFILE.SUPER_RARE :
            case ePROFILE.COLLECTION_RATE :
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

    override public void SetPlayEnd()
    {
        // Owned count over the total collectable count, as a percent truncated by the ulong cast.
        // For example, 154 of 600 gives 0.2566, which becomes 25.66 and then 25.
        float percent = (float)m_CollectionCount / (float)SingletonBehaviour<DBManager>.Instance.GetTotalCollectionCardCount();
        ulong value = (ulong)(percent * 100.0f);
        SetPlayItem(ePROFILE.COLLECTION_RATE, value);
    }
}
