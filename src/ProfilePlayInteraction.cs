/*
 * Interaction statistics panel. It owns the ranking, best score, tournament and best league
 * entries, and sets its title at Start. Its SetPlayItem also forwards the best score value to the
 * best league row.
 */
using UnityEngine;

public class ProfilePlayInteraction : ProfilePlayBase 
{
    void Start()
    {
        transform.Find("LabelTitle").GetComponent<UILabel>().text = SingletonBehaviour<DBManager>.Instance.GetText("ui_profile_player_main");
    }

	override public bool IsThisGroup(ePROFILE eType)
	{		
		switch(eType)
		{
			case ePROFILE.INTERATION_RANKING :
			case ePROFILE.INTERATION_BESTSCORE :
			case ePROFILE.INTERATION_TOURNAMENT :
			case ePROFILE.INTERATION_BESTLEAGUE :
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

		// The best score value is reused for the BestLeague row, which shows a league name from
		// that number. The recursive call carries BESTLEAGUE, so it does not forward again.
		if(eType == ePROFILE.INTERATION_BESTSCORE)
		{
			SetPlayItem(ePROFILE.INTERATION_BESTLEAGUE, nValue);
		}
	}
}
