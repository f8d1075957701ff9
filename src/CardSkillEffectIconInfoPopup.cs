using System.Collections.Generic;
using UnityEngine;

public class CardSkillEffectIconInfoPopup : MonoBehaviour
{
	const int c_IconTypeCount = 30;

	public CardSkillEffectIconInfoItemPopup InfoItemPopup;

	public List<CardSkillEffectIconInfoItem> ItemList = new List<CardSkillEffectIconInfoItem>();

	private System.Action m_ActionEndOpenComplete;


	private void Start()
	{
		int cnt = 0;
        // Walks enum values 0 to 29 and skips NOTHING, so ItemList is filled in order and needs one
        // entry for every other value in that range.
        for (int i = 0; i < c_IconTypeCount; i++)
		{
            eSKEFFECT_ICON IconType = (eSKEFFECT_ICON)i;
            if (IconType == eSKEFFECT_ICON.NOTHING)
                continue;
			ItemList[cnt].SetItem(this, IconType);
			cnt++;
		}

		// Runs once, after the items are set, so ActionOpenComplete only has an effect if it is
		// called before Start.
		if( m_ActionEndOpenComplete != null )
		{
			m_ActionEndOpenComplete();
		}
	}


	public void ActionOpenComplete( System.Action ActionEndOpenComplete )
	{
		m_ActionEndOpenComplete = ActionEndOpenComplete;
	}
	

	public void ShowItemInfoPopup( eSKEFFECT_ICON eEffectIcon )
	{
		InfoItemPopup.gameObject.SetActive(true);
		InfoItemPopup.SetInfoItemPopup(eEffectIcon);
	}
}
