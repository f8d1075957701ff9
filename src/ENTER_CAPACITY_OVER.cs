/*
 * Entry condition requiring team strength at or above a rank: the capacity of every non-extra card
 * is summed, turned into a team rank by GetTeamRank, and compared with condition_value1 read as an
 * eTEAMRANK. IsValidEnterMatch reads the local battle user's cards, GetReasonInvalidEnter the
 * per-line lists it is given.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 입장위해 전력이 크거나 같은 조건으로 해야된다. MATCH 프리셋에서 대표카드 설정한다.
/// </summary>
public class ENTER_CAPACITY_OVER : COLOSSEUMEXT_BASE{

	/// <summary>
	/// NOTHING means entry is allowed. The test is on the team total, so CauseCardInfo is left
	/// unchanged.
	/// </summary>
	public override eC2MATCHTYPE IsValidEnterMatch(ref Card CauseCardInfo)
	{
		// 전력을 계산한다.
		int iCapa = 0;
		for(int iIndex = 0; iIndex < Singleton<BattleInfo>.Instance.UserPlayer.m_CardList.Count; iIndex ++)
		{
			Card Card = (Card)Singleton<BattleInfo>.Instance.UserPlayer.m_CardList[iIndex];
			Character ch = SingletonBehaviour<DBManager>.Instance.GetCharacter(Card.data.CharInfo.Ch_Number);
			// 확장은 스킵한다.
			if(InvenCard.IsExtraCardID(ch.Ch_ID,ch.Ch_Position,ch.Ch_Element))
				continue;

			iCapa += UIUtil.GetCardCapacity(Card.data);
		}

		eTEAMRANK eRank = Singleton<ResourceManager>.Instance.GetTeamRank(iCapa);
		// Enum values compare by their underlying integers, so with condition_value1 = 3 a total
		// whose rank maps to 3 or above passes.
		if(eRank >= (eTEAMRANK) condition_value1)
			return eC2MATCHTYPE.NOTHING;

		return eC2MATCHTYPE.ENTER_CAPACITY_OVER;
	}

	/// <summary>
	/// FailCardList is never filled here, as no single card is blamed; CardList and each list
	/// inside it must be non-null.
	/// </summary>
	public override eC2MATCHTYPE GetReasonInvalidEnter(List<InvenCard>[] CardList, ref List<InvenCard> FailCardList)
	{
		// 전력을 계산한다.
		int iCapa = 0;

		for(int iBackIndex = 0; iBackIndex < CardList.Length  ; iBackIndex ++)
		{
			for(int iIndex = 0; iIndex < CardList[iBackIndex].Count; iIndex ++)
			{
				InvenCard Card = CardList[iBackIndex][iIndex];
				Character ch = SingletonBehaviour<DBManager>.Instance.GetCharacter(Card.CharInfo.Ch_Number);
				// 확장은 스킵한다.
				if(InvenCard.IsExtraCardID(ch.Ch_ID,ch.Ch_Position,ch.Ch_Element))
					continue;

				iCapa += UIUtil.GetCardCapacity(Card);
			}
		}

		eTEAMRANK eRank = Singleton<ResourceManager>.Instance.GetTeamRank(iCapa);
		if(eRank >= (eTEAMRANK) condition_value1)
			return eC2MATCHTYPE.NOTHING;
		
		return eC2MATCHTYPE.ENTER_CAPACITY_OVER;
	}

}
