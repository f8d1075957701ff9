/*
 * Null-tolerant accessors for a card's handle and position, plus a list wrapper for cards keyed by
 * a 64-bit handle through IDataList.
 */
using System;
using System.Collections.Generic;

public static class InvenCardExt
{
	public static long GetHandleSafe(this InvenCard card)
	{
		return card == null ? 0 : card.Handle;
	}

	public static eChPosition GetPositionSafe(this InvenCard card)
	{
		return card == null ? 0 : card.CharInfo.Ch_Position;
	}
};

public class InvenCards : IDataList<InvenCard, Int64>
{
    public InvenCards()
    {
    }

    public List<InvenCard> DataList { get; set; }
};
