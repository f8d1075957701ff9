/*
 * Entry condition allowing only cards whose Ch_Value is at least condition_value1, with extra
 * cards skipped in both checks. IsValidEnterMatch stops at the first card below it among the local
 * battle user's cards, while GetReasonInvalidEnter gathers every such card from the per-line lists
 * it is given.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 해당 코스트 이상인 것들만 출전.
/// </summary>
public class ENTER_VALUE_OVER : COLOSSEUMEXT_BASE{

	public override eC2MATCHTYPE IsValidEnterMatch(ref Card CauseCardInfo)
	{
		for(int iIndex = 0; iIndex < Singleton<BattleInfo>.Instance.UserPlayer.m_CardList.Count; iIndex ++)
		{
			Card Card = (Card)Singleton<BattleInfo>.Instance.UserPlayer.m_CardList[iIndex];
			Character ch = SingletonBehaviour<DBManager>.Instance.GetCharacter(Card.data.CharInfo.Ch_Number);
			// 확장은 스킵한다.
			if(InvenCard.IsExtraCardID(ch.Ch_ID,ch.Ch_Position,ch.Ch_Element))
				continue;
			
			// With condition_value1 = 5, a card of value 4 is rejected and written to
			// CauseCardInfo, while 5 passes.
			if(ch.Ch_Value < condition_value1)
			{
				CauseCardInfo = Card;
				return eC2MATCHTYPE.ENTER_VALUE_OVER;
			}
		}
		
		return eC2MATCHTYPE.NOTHING;
	}
	
	public override eC2MATCHTYPE GetReasonInvalidEnter(List<InvenCard>[] CardList, ref List<InvenCard> FailCardList)
	{
		// Offenders are appended, so comparing with this starting count keeps earlier entries in
		// FailCardList from turning the result into a failure; FailCardList, CardList and each
		// inner list must be non-null.
		int iOriginalCount = FailCardList.Count;
		
		for(int iBackIndex = 0; iBackIndex < CardList.Length  ; iBackIndex ++)
		{
			for(int iIndex = 0; iIndex < CardList[iBackIndex].Count; iIndex ++)
			{
				InvenCard Card = CardList[iBackIndex][iIndex];
				Character ch = SingletonBehaviour<DBManager>.Instance.GetCharacter(Card.CharInfo.Ch_Number);
				// 확장은 스킵한다.
				if(InvenCard.IsExtraCardID(ch.Ch_ID,ch.Ch_Position,ch.Ch_Element))
					continue;
				
				if(ch.Ch_Value < condition_value1)
				{
					FailCardList.Add(Card);
				}
			}
		}
		
		if(FailCardList.Count !=  iOriginalCount)
		{
			return eC2MATCHTYPE.ENTER_VALUE_OVER;
		}
		return eC2MATCHTYPE.NOTHING;
	}
	
}
