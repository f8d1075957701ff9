/*
 * Base for colosseum match conditions: each subclass overrides the hooks it needs, and the
 * defaults here let every entry check pass, report success with no failure, and count nothing.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 이김,
/// </summary>
public class COLOSSEUMEXT_BASE
{
	public eC2MATCHTYPE condition = eC2MATCHTYPE.NOTHING;
	/// <summary>
	/// condition_value1 and condition_value2 are the parameters subclasses read, as a threshold, an
	/// enum value or a range bound.
	/// </summary>
	public int condition_value1 = 0;
	public int condition_value2 = 0;

	protected int m_Count
	{
		get;
		set;
	}

	public virtual eC2MATCHTYPE IsValidEnterMatch(ref Card CauseCardInfo)
	{
		return eC2MATCHTYPE.NOTHING;
	}

	public virtual eC2MATCHTYPE GetReasonInvalidEnter(List<InvenCard>[] CardList,ref List<InvenCard> FailCardList)
	{
		return eC2MATCHTYPE.NOTHING;
	}

	public virtual bool IsSuccess()
	{
		return true;
	}

	public virtual bool IsFail()
	{
		return false;
	}

	public virtual bool IsNowFailCondition()
	{
		return false;
	}

	public virtual bool IsCountType()
	{
		return false;
	}

	public virtual bool IsCountCheckType( eC2MATCH_ACTIONTYPE ActionType  )
	{
		return false;
	}

	public virtual void IncCount()
	{
		m_Count++;
	}

	public virtual int GetCount()
	{
		return m_Count;
	}

	public virtual bool IsValidActiveSkill(Card CardInfo)
	{
		return true;
	}

	public virtual int GetCompleteValue()
	{
		// Reports 1 when IsSuccess holds and 0 otherwise, so subclasses that override IsSuccess
		// change this result too.
		return (IsSuccess()? 1 : 0);
	}

	public virtual string  GetState()
	{
		return string.Empty;
	}

}
