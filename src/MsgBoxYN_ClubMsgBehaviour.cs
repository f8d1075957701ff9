/*
 * Opens the yes/no box for a club message, then fills in the club emblem, the main text and an
 * optional sub text (empty when desc2 is null). With btn_n set, the no button shows and yes sits
 * at x = 100. Otherwise no is hidden, yes moves to x = 0 and m_IsCallFuncWhenClose becomes true.
 */
using System;
using UnityEngine;

public class MsgBoxYN_ClubMsgBehaviour : MsgBoxYNBehaviour
{
	public EmblemBehaviour m_Emblem;
	public UILabel m_SubDesc;

	public void OpenClubMsg(Action onClickYes, BasicClub club, string titleId, string desc1, string desc2 = null, bool btn_n = true, string y_text_id = null)
	{
		Open(onClickYes, titleId, null, y_text_id, null, false);
		m_Emblem.SetData(club.emblem);
		m_DescLabel.text = desc1;
		m_SubDesc.text = ((desc2 != null) ? desc2 : string.Empty);
		GameObject yesButton = m_YBtnLabel.transform.parent.gameObject;
		GameObject noButton = m_NBtnLabel.transform.parent.gameObject;
		if (btn_n)
		{
			m_IsCallFuncWhenClose = false;
			noButton.SetActive(value: true);
			Vector3 localPosition = yesButton.transform.localPosition;
			localPosition.x = 100f;
			yesButton.transform.localPosition = localPosition;
		}
		else
		{
			m_IsCallFuncWhenClose = true;
			noButton.SetActive(value: false);
			Vector3 localPosition = yesButton.transform.localPosition;
			localPosition.x = 0f;
			yesButton.transform.localPosition = localPosition;
		}
	}
}
