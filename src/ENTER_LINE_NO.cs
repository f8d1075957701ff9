/*
 * Entry condition forbidding any non-extra card on the line given by condition_value1 read as an
 * eBATTLEPLAY_POSITION. IsValidEnterMatch reads each placed card's eFormationPos and stops at the
 * first card on that line; GetReasonInvalidEnter collects every card from the matching list.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 시작 배치에서 해당 라인은 설정하면 안 된다.
/// </summary>
public class ENTER_LINE_NO : COLOSSEUMEXT_BASE{

	public override eC2MATCHTYPE IsValidEnterMatch(ref Card CauseCardInfo)
	{
		eBATTLEPLAY_POSITION eChLine = (eBATTLEPLAY_POSITION)condition_value1;

		for(int iIndex = 0; iIndex < Singleton<BattleInfo>.Instance.UserPlayer.m_CardList.Count; iIndex ++)
		{
			Card Card = (Card)Singleton<BattleInfo>.Instance.UserPlayer.m_CardList[iIndex];

			Character ch = SingletonBehaviour<DBManager>.Instance.GetCharacter(Card.data.CharInfo.Ch_Number);
			// 확장은 스킵한다.
			if(InvenCard.IsExtraCardID(ch.Ch_ID,ch.Ch_Position,ch.Ch_Element))
				continue;


			// The first card on the forbidden line is written to CauseCardInfo; otherwise the
			// parameter stays untouched.
			if(Card.eFormationPos ==  eChLine)
			{
				CauseCardInfo = Card;
				return eC2MATCHTYPE.ENTER_LINE_NO;
			}
		}

		return eC2MATCHTYPE.NOTHING;
	}

	public override eC2MATCHTYPE GetReasonInvalidEnter(List<InvenCard>[] CardList, ref List<InvenCard> FailCardList)
	{
		// Offenders are appended, so the count taken here lets earlier entries in FailCardList not
		// change the result.
		int iOriginalCount = FailCardList.Count;
		eBATTLEPLAY_POSITION eChLine = (eBATTLEPLAY_POSITION)condition_value1;

		for(int iBackIndex = 0; iBackIndex < CardList.Length  ; iBackIndex ++)
		{
			for(int iIndex = 0; iIndex < CardList[iBackIndex].Count; iIndex ++)
			{
				InvenCard Card = CardList[iBackIndex][iIndex];
				
				Character ch = SingletonBehaviour<DBManager>.Instance.GetCharacter(Card.CharInfo.Ch_Number);
				// 확장은 스킵한다.
				if(InvenCard.IsExtraCardID(ch.Ch_ID,ch.Ch_Position,ch.Ch_Element))
					continue;
				
				// The line comes from the outer array index, not from the card, so CardList must
				// be ordered by eBATTLEPLAY_POSITION value: with condition_value1 = 2, every
				// non-extra card in CardList[2] is added.
				eBATTLEPLAY_POSITION eCardLine = (eBATTLEPLAY_POSITION)iBackIndex;
				
				if(eCardLine == eChLine)
				{
					FailCardList.Add(Card);
				}
			}
		}
		
		if(FailCardList.Count !=  iOriginalCount)
		{
			return eC2MATCHTYPE.ENTER_LINE_NO;
		}
		return eC2MATCHTYPE.NOTHING;
	}
}
