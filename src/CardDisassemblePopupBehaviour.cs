/*
 * Shows a yes/no popup with the base card in the first slot, then one new card per limit-break
 * step, built from the base card's character number.
 */
using UnityEngine;
using System.Collections.Generic;

public class CardDisassemblePopupBehaviour : MsgBoxYNBehaviour
{
	public List<CardListUIContentCopy> m_CardContentList	= null;

	public void Open(InvenCard baseCard, int limitBreakCnt)
	{
		base.Open(null, "ui_guide_limit_break_down_title", "ui_guide_limit_break_down");

		m_CardContentList[0].CardInfo = baseCard;
		m_CardContentList[0].PrintCategory(CardListUI.eSortCategory.LV);

		for(int i = 1; i < m_CardContentList.Count; ++i)
		{
			CardListUIContentCopy Content = m_CardContentList[i];
			Content.gameObject.SetActive(i <= limitBreakCnt);
			if(Content.gameObject.activeSelf == true)
			{
				Content.CardInfo = new InvenCard(0, baseCard.CharInfo.Ch_Number, 1);
				Content.PrintCategory(CardListUI.eSortCategory.LV);
			}
		}

		Transform ParentTransform = m_CardContentList[0].transform.parent;
		Vector3 Position = ParentTransform.localPosition;
		// Shifts the grid left by half a cell per extra card to centre the row: cellWidth 100 and
		// limitBreakCnt 2 give x = -100.
		Position.x = ParentTransform.GetComponent<UIGrid>().cellWidth * -0.5f * limitBreakCnt;
		ParentTransform.localPosition = Position;
	}
}
