/*
 * Entry condition allowing only cards whose Ch_Type equals condition_value1 read as an eChType,
 * with extra cards skipped in both checks. IsValidEnterMatch scans the local battle user's cards
 * and stops at the first mismatch, while GetReasonInvalidEnter gathers every mismatch from the
 * per-line lists it is given.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 입장 조건 해당 타입만
/// </summary>
public class ENTER_TYPE : COLOSSEUMEXT_BASE{

	public override eC2MATCHTYPE IsValidEnterMatch(ref Card CauseCardInfo)
	{
		eChType elementType = (eChType)condition_value1;

		for(int iIndex = 0; iIndex < Singleton<BattleInfo>.Instance.UserPlayer.m_CardList.Count; iIndex ++)
		{
			Card Card = (Card)Singleton<BattleInfo>.Instance.UserPlayer.m_CardList[iIndex];
			Character ch = SingletonBehaviour<DBManager>.Instance.GetCharacter(Card.data.CharInfo.Ch_Number);
			// 확장은 스킵한다.
			if(InvenCard.IsExtraCardID(ch.Ch_ID,ch.Ch_Position,ch.Ch_Element))
				continue;

			if(ch.Ch_Type != elementType)
			{
				// The first mismatching card is written to CauseCardInfo; when all cards match it
				// stays untouched.
				CauseCardInfo = Card;
				return eC2MATCHTYPE.ENTER_TYPE;
			}
		}
		
		return eC2MATCHTYPE.NOTHING;
	}

	public override eC2MATCHTYPE GetReasonInvalidEnter(List<InvenCard>[] CardList, ref List<InvenCard> FailCardList)
	{
		// Offenders are appended, not replaced, so comparing with the count taken here keeps
		// earlier entries in FailCardList from turning the result into a failure. FailCardList,
		// CardList and each inner list must be non-null.
		int iOriginalCount = FailCardList.Count;
		eChType  elementType = (eChType)condition_value1;
		
		for(int iBackIndex = 0; iBackIndex < CardList.Length  ; iBackIndex ++)
		{
			for(int iIndex = 0; iIndex < CardList[iBackIndex].Count; iIndex ++)
			{
				InvenCard Card = CardList[iBackIndex][iIndex];
				Character ch = SingletonBehaviour<DBManager>.Instance.GetCharacter(Card.CharInfo.Ch_Number);
				// 확장은 스킵한다.
				if(InvenCard.IsExtraCardID(ch.Ch_ID,ch.Ch_Position,ch.Ch_Element))
					continue;
				
				if(ch.Ch_Type != elementType)
				{
					FailCardList.Add(Card);
				}
			}
		}
		
		if(FailCardList.Count !=  iOriginalCount)
		{
			return eC2MATCHTYPE.ENTER_TYPE;
		}
		return eC2MATCHTYPE.NOTHING;
	}
}
