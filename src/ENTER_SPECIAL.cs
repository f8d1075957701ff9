/*
 * Entry condition allowing only cards whose Character has IsSpecial set, with extra cards skipped
 * in both checks. IsValidEnterMatch scans the local battle user's cards and stops at the first
 * non-special one, while GetReasonInvalidEnter gathers every non-special card from the per-line
 * lists it is given.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 입장 조건 일반 특수만
/// </summary>
public class ENTER_SPECIAL : COLOSSEUMEXT_BASE{

	public override eC2MATCHTYPE IsValidEnterMatch(ref Card CauseCardInfo)
	{
		for(int iIndex = 0; iIndex < Singleton<BattleInfo>.Instance.UserPlayer.m_CardList.Count; iIndex ++)
		{
			Card Card = (Card)Singleton<BattleInfo>.Instance.UserPlayer.m_CardList[iIndex];
			Character ch = SingletonBehaviour<DBManager>.Instance.GetCharacter(Card.data.CharInfo.Ch_Number);
			// 확장은 스킵한다.
			if(InvenCard.IsExtraCardID(ch.Ch_ID,ch.Ch_Position,ch.Ch_Element))
				continue;

			if(!ch.IsSpecial)
			{
				// The first non-special card is written to CauseCardInfo; when all are special it
				// stays untouched.
				CauseCardInfo = Card;
				return eC2MATCHTYPE.ENTER_SPECIAL;
			}
		}

		return eC2MATCHTYPE.NOTHING;
	}

	public override eC2MATCHTYPE GetReasonInvalidEnter(List<InvenCard>[] CardList, ref List<InvenCard> FailCardList)
	{
		// Offenders are appended, so comparing with this starting count keeps earlier entries in
		// FailCardList from turning the result into a failure.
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

				if(!ch.IsSpecial)
				{
					FailCardList.Add(Card);
				}
			}
		}

		if(FailCardList.Count !=  iOriginalCount)
		{
			return eC2MATCHTYPE.ENTER_SPECIAL;
		}
		return eC2MATCHTYPE.NOTHING;
	}
}
